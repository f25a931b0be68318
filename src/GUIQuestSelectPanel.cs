/*
 * Fills the list with one part per quest and ties each part's tap to a yes/no order dialog. Yes
 * starts that quest, or cancels it when it is the quest under way.
 */
using UnityEngine;

/// <summary>
/// クエスト選択画面（UIQuestSelect）のリスト。クエスト1つにパーツ1つ（"panel000"がQE_001）。
/// パーツを押すとクエストの依頼書を開き、はいで受ける。挑戦中のクエストは取り消しを聞く。
/// </summary>
public class GUIQuestSelectPanel : GUIVerticalListView
{
	public override void ShowGUI()
	{
		// リスト数設定
		partsStartNum = 0;
		partsNum = Main.GetParamManager().GetQuestNum();

		base.ShowGUI();

		foreach (GameObject obj in partsList)
		{
			// Characters five to seven of the name give the quest: "panel003" is 3, QE_004.
			// Copying it into a local gives each handler its own quest.
			QUEST_KIND kind = (QUEST_KIND)int.Parse(obj.name.Substring(5, 3));
			obj.GetComponent<GUICollider>().onTouchEnded += (touch, pos, flag) => {
				if (flag) {
					Order(kind);
				}
			};
		}
	}

	// 依頼書：はい(0)で受ける。挑戦中なら、はいで取り消す
	void Order(QUEST_KIND kind)
	{
		if (Data.GetQuestPlaying() == kind) {
			GUIMain.ShowQuestOrderDialogYN((int i) => {
				if (i == 0) {
					QuestUtil.ClearChallenge();
				}
			}, (int)kind, GUIMain.QuestMode.Cansel);
		} else {
			GUIMain.ShowQuestOrderDialogYN((int i) => {
				if (i == 0) {
					QuestUtil.SetPlaying(kind, Data.GetLevel());
				}
			}, (int)kind, GUIMain.QuestMode.Order);
		}
	}
}
