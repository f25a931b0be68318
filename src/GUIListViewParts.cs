/*
 * Base list entry that passes its touches on to the parent GUIListView, so dragging on an entry
 * scrolls the list. It also clears the release flag for touches that moved too far.
 */
using UnityEngine;
using ex2D.Detail;

public class GUIListViewParts : GUICollider {
	public float border;
	protected GUIListView parent;
	bool touchFlag = false;
	Vector2 oldPos;
	public GUIGuageBar guageBar;
	public bool panelEnable = true;
	// Use this for initialization
	public override void Awake () {
		Vector3 pos = gameObject.transform.position;
		// The world z is set to 10000 before base.Awake runs.
		gameObject.transform.position = new Vector3(pos.x, pos.y, 10000.0f);
		base.Awake();
	}
	public override void InitChild(Transform tm){
		base.InitChild(tm);
		if(tm.name == "GuageBar"){
			guageBar = tm.gameObject.GetComponent<GUIGuageBar>();
		}
	}
	public override void ShowGUI () {
		// The parent list is found only here; before ShowGUI, touches are not forwarded.
		parent = transform.parent.gameObject.GetComponent<GUIListView>();
	}
	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		// When panelEnable is false, only the entry's own handling is skipped and the parent still
		// gets the touch.
		if(panelEnable){
			base.OnTouchBegan (touch, pos);
		}
		if(parent != null){
			parent.OnTouchBegan (touch, pos);
		}
		touchFlag = true;
		oldPos = pos;
	}
	
	public override void OnTouchMoved (Touch touch, Vector2 pos)
	{
		if(panelEnable){
			base.OnTouchMoved (touch, pos);
		}
		if(parent != null){
			parent.OnTouchMoved (touch, pos);
		}
		touchFlag = false;
	}
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		Vector2 diff = oldPos - pos;
		float diffD = diff.magnitude;
		// For example, a touch that starts at (0,0) and ends at (6,6) covers about 8.49 units, so
		// it is passed on with flag false.
		if(diffD > 8.0f || touchFlag == true){
			flag = false;
		}
		if(panelEnable){
			base.OnTouchEnded (touch, pos, flag);
		}
		if(parent != null){
			parent.OnTouchEnded (touch, pos, flag);
		}
	}
}
