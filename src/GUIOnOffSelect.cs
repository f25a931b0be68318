/*
 * Keeps a two-state switch and its On/Off children in step. Every write to selectFlag reshows the
 * matching child, and a finished tap on the switch or on any child collider flips it.
 */
using UnityEngine;

/// <summary>
/// ON/OFFスイッチ（設定画面の各項目）
/// タップで selectFlag を切り替え、子の"On"と"Off"のどちらかを表示する。
/// 子にGUIColliderがあれば、そのタップでも切り替わる。
/// </summary>
public class GUIOnOffSelect : GUICollider
{
	private bool selectFlag_ = false;

	private GameObject onObject = null;
	private GameObject offObject = null;

	public bool selectFlag
	{
		get { return selectFlag_; }
		set {
			selectFlag_ = value;
			UpdateView();
		}
	}

	public override void Awake()
	{
		base.Awake();

		// Awakeより前にselectFlagが設定されていても表示を合わせる
		UpdateView();
	}

	public override void InitChild(Transform tm)
	{
		base.InitChild(tm);

		if (tm.name == "On") {
			onObject = tm.gameObject;
		} else if (tm.name == "Off") {
			offObject = tm.gameObject;
		}

		GUICollider col = tm.gameObject.GetComponent<GUICollider>();
		if (col != null) {
			col.onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
				if (flag) {
					selectFlag = !selectFlag;
				}
			};
		}
	}

	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		base.OnTouchEnded(touch, pos, flag);

		// activeCollider gates only a tap on the switch itself; taps on child colliders flip it
		// regardless.
		if (flag && activeCollider) {
			selectFlag = !selectFlag;
		}
	}

	private void UpdateView()
	{
		// A missing On or Off child is skipped, so a switch with only one child just shows or
		// hides that one.
		if (onObject != null) {
			onObject.SetActive(selectFlag_);
		}
		if (offObject != null) {
			offObject.SetActive(!selectFlag_);
		}
	}
}
