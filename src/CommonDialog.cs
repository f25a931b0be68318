/*
 * Runs a dialog's life from open to close. Awake records its resting scale, InitChild turns child
 * colliders into numbered buttons, and Show grows the dialog from zero to that scale. A button tap
 * or ClosePanel shrinks it again, then EndPanel hides it and passes returnVal to the callback. The
 * flags showing, closing and startShow are shared by ClosePanel and Update, so the callback runs
 * at most once per Show.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 共通ダイアログ基底クラス
/// シーンに置かれたダイアログはAwakeでGUIForemanに名前で登録され（非表示になる）、
/// GUIForeman.ShowCommonDialog / GUIMain.Show*Dialog から Show で開く。
/// 子孫のGUIColliderはボタンになり、押されると番号（子の並び順、0がはい/OK）をreturnValに入れて閉じる。
/// ボタンの無いダイアログは本体のタップで閉じる（returnValは0）。
/// 閉じるアニメーションが終わったら非表示にし、GUIForeman.HideCommonDialog の後で callback(returnVal) を呼ぶ
/// （ClosePanelの後でreturnValを書き換えてもその値が返る）。
/// </summary>
public class CommonDialog : GUICollider
{
	//! trueの間は閉じない
	public bool permanentMode = false;

	//! 開くアニメーション中
	protected bool startShow = false;

	//! コールバックへ返す値
	protected int returnVal = 0;

	//! ボタンに登録したハンドラ
	protected List<Action<Touch, Vector2, bool>> eventList = new List<Action<Touch, Vector2, bool>>();

	/// <summary>
	/// Held from Show until EndPanel, which clears it before the call so that a Show made inside
	/// the callback keeps its new callback.
	/// </summary>
	private Action<int> callback = null;
	private List<GUICollider> buttonList = new List<GUICollider>();	// InitChildで見つけたボタン
	private bool showing = false;		// Showしてから閉じ終わるまで
	private bool closing = false;		// 閉じるアニメーション中
	private float animeTime = 0f;
	private float animeTimer = 0f;
	private Vector3 firstScale = Vector3.one;

	public override void Awake()
	{
		// InitChild(ボタン登録)はbase.Awakeの中で走る
		base.Awake();

		// Read after base.Awake, so the scale set on the scene object is the size Show grows to
		// and EndPanel restores.
		firstScale = transform.localScale;

		// 登録（非表示になる）
		GUIForeman.AddCommonDialog(this);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		// 外す
		GUIForeman.DeleteCommonDialog(this);
	}

	public override void InitChild(Transform tm)
	{
		base.InitChild(tm);

		GUICollider col = tm.gameObject.GetComponent<GUICollider>();
		if (col != null) {
			buttonList.Add(col);
			// A button's value is its place among the collider children found, counting from 0;
			// the second one found returns 1.
			AddButtonAction(buttonList.Count - 1, col);
		}
	}

	/**
	 * ボタンの登録
	 * @param index 返す値
	 * @param col ボタン
	 */
	public virtual void AddButtonAction(int index, GUICollider col)
	{
		Action<Touch, Vector2, bool> f = (Touch touch, Vector2 pos, bool flag) => {
			// Nothing happens when flag is false, and while permanentMode is set the dialog stays
			// open and returnVal is left as it was.
			if (flag && !permanentMode) {
				returnVal = index;
				ClosePanel();
			}
		};
		col.onTouchEnded += f;
		eventList.Add(f);
	}

	/**
	 * ダイアログを表示
	 * @param f コールバック関数
	 * @param sizeX ダイアログX（0未満ならそのまま）
	 * @param sizeY ダイアログY（0未満ならそのまま）
	 * @param aT 開く・閉じるアニメーションの時間
	 */
	public virtual void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		callback = f;
		// Reset so that a dialog closed without a button, by its own tap or by code, reports 0.
		returnVal = 0;
		showing = true;
		closing = false;

		gameObject.SetActive(true);

		if (sizeX >= 0f) {
			width = sizeX;
		}
		if (sizeY >= 0f) {
			height = sizeY;
		}

		// 0から元の大きさへ広げる
		animeTime = aT;
		animeTimer = 0f;
		startShow = true;
		transform.localScale = Vector3.zero;

		SetShowUI();
	}

	/**
	 * 表示時のUI設定：ボタンを出す（派生クラスが非アクティブにしたものも）
	 */
	public virtual void SetShowUI()
	{
		foreach (GUICollider col in buttonList) {
			col.gameObject.SetActive(true);
		}
	}

	/**
	 * パネルを閉じる
	 * @param animation falseならすぐ閉じる
	 */
	public virtual void ClosePanel(bool animation = true)
	{
		// A second close while closing, or a close of a dialog that is not shown, is ignored, so
		// EndPanel does not run twice.
		if (permanentMode || !showing || closing) {
			return;
		}

		startShow = false;
		if (animation && animeTime > 0f) {
			// コールバックはUpdateで閉じ終わってから
			closing = true;
			animeTimer = 0f;
		} else {
			EndPanel();
		}
	}

	private void EndPanel()
	{
		showing = false;
		closing = false;
		transform.localScale = firstScale;

		HideGUI();
		GUIForeman.HideCommonDialog();

		// コールバックの中で次のダイアログが開くことがあるので最後に呼ぶ
		Action<int> f = callback;
		callback = null;
		if (f != null) {
			f(returnVal);
		}
	}

	/**
	 * 非表示
	 */
	public override void HideGUI()
	{
		gameObject.SetActive(false);
	}

	/**
	 * 開く・閉じるアニメーション
	 */
	public override void Update()
	{
		base.Update();

		if (!startShow && !closing) {
			return;
		}

		animeTimer += Time.deltaTime;
		// Progress runs from 0 to 1. With aT 0.2 at 60 frames a second, six frames give 0.1/0.2 =
		// 0.5, half the scale; a zero time finishes on the first frame.
		float t = (animeTime > 0f) ? Mathf.Clamp01(animeTimer / animeTime) : 1f;
		if (startShow) {
			transform.localScale = firstScale * t;
			if (t >= 1f) {
				startShow = false;
			}
		} else {
			transform.localScale = firstScale * (1f - t);
			if (t >= 1f) {
				EndPanel();
			}
		}
	}

	/**
	 * ボタンの無いダイアログはタップで閉じる
	 */
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		base.OnTouchEnded(touch, pos, flag);

		if (flag && buttonList.Count == 0) {
			ClosePanel();
		}
	}
}
