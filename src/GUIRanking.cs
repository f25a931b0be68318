/*
 * Shows the daily or total ranking that RankingController sends back. Showing the screen, or
 * tapping the daily or total button, asks for one, and RankingController then calls the public
 * methods to fill the rows and the player's own line. Start finds the row template, own-score line
 * and buttons once, so rows cloned later are never taken for them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ランキング画面（GUI/UIRanking）
/// 表示時と"UIRankingDailyButton"/"UIRankingTotalButton"のタップでRankingControllerに
/// デイリー・トータルのランキングを要求し、返ってきた結果をRankingControllerが
/// ClearRanking / UpdateRanking / setMyScore / clearMyScore で表示させる。
/// 1行は子の"RankingRow"（非表示の原本）を複製して上から並べ、自分の順位は子の"MyScore"に出す。
/// 各行の"RANKING_RANK","RANKING_NAME","RANKING_SCORE"のexSpriteFontに順位・名前・スコアを入れる。
/// </summary>
public class GUIRanking : GUIScreen
{
	//! 1行の高さ
	public float rowSpace = 48f;

	//! デイリーを表示中か
	private bool daily = true;

	private Transform rowOriginal = null;
	private Transform myScore = null;
	private List<GameObject> rows = new List<GameObject>();

	public override void Start()
	{
		base.Start();

		foreach (Transform tm in transform) {
			if (tm.name == "RankingRow") {
				rowOriginal = tm;
				// The template stays hidden; only its clones are shown.
				tm.gameObject.SetActive(false);
			} else if (tm.name == "MyScore") {
				myScore = tm;
			} else if (tm.name == "UIRankingDailyButton" || tm.name == "UIRankingTotalButton") {
				GUICollider col = tm.gameObject.GetComponent<GUICollider>();
				if (col != null) {
					bool d = (tm.name == "UIRankingDailyButton");
					col.onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
						if (flag) {
							// d is fixed per button, so the daily/total choice it sets also
							// decides what the next ShowGUI asks for.
							daily = d;
							RequestRanking();
						}
					};
				}
			}
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		RequestRanking();
	}

	/**
	 * 表示中の種類のランキングを要求する（結果はRankingControllerから届く）
	 */
	private void RequestRanking()
	{
		RankingController rc = RankingController.GetInstance();
		if (daily) {
			rc.getDataDaily();
		} else {
			rc.getDataTotal();
		}
	}

	/**
	 * ランキングの行を消す
	 */
	public void ClearRanking()
	{
		foreach (GameObject row in rows) {
			Destroy(row);
		}
		rows.Clear();
	}

	/**
	 * ランキングを表示する
	 * @param list 1位から順のデータ
	 */
	public void UpdateRanking(List<RankingData> list)
	{
		// Old rows are removed even when there is no template, leaving the list empty.
		ClearRanking();
		if (rowOriginal == null) {
			return;
		}
		for (int i = 0; i < list.Count; i++) {
			GameObject row = Instantiate(rowOriginal.gameObject) as GameObject;
			row.name = "RankingRow" + (i + 1).ToString("D3");
			row.transform.parent = rowOriginal.parent;
			Util.clearTransform(row);
			// Rows step down from the template: with rowSpace 48, the third row (i = 2) sits 96
			// below it.
			row.transform.localPosition = rowOriginal.localPosition - new Vector3(0f, rowSpace * i, 0f);
			row.SetActive(true);
			// The rank shown is the list position plus one, not a value from the data.
			SetRow(row.transform, (i + 1).ToString(), list[i].score.ToString(), list[i].userName);
			rows.Add(row);
		}
	}

	/**
	 * 自分の順位を表示する
	 */
	public void setMyScore(string rank, string score, string userName)
	{
		if (myScore == null) {
			return;
		}
		SetRow(myScore, rank, score, userName);
		myScore.gameObject.SetActive(true);
	}

	/**
	 * 自分の順位を消す
	 * @param show 空の行を出したままにするか（ランキング外のときtrue）
	 */
	public void clearMyScore(bool show)
	{
		if (myScore == null) {
			return;
		}
		SetRow(myScore, string.Empty, string.Empty, string.Empty);
		// Blank texts are written in; show decides whether the empty line stays visible.
		myScore.gameObject.SetActive(show);
	}

	private void SetRow(Transform row, string rank, string score, string userName)
	{
		SetText(row, "RANKING_RANK", rank);
		SetText(row, "RANKING_NAME", userName);
		SetText(row, "RANKING_SCORE", score);
	}

	private void SetText(Transform row, string child, string text)
	{
		Transform tm = row.FindChild(child);
		// A row lacking the named child, or a font on it, is left as it is.
		if (tm == null) {
			return;
		}
		exSpriteFont font = tm.gameObject.GetComponent<exSpriteFont>();
		if (font != null) {
			font.text = text;
		}
	}
}
