/*
 * Scrolls a list vertically by dragging. A touch move shifts selectLoc by the finger's y change,
 * limited to a border range wider than minLocate–maxLocate. When no drag is in progress, Update
 * pulls selectLoc back inside minLocate–maxLocate, applies the leftover fling speed and lets it
 * decay. Every frame it writes selectLoc to local y. Setting maxLocate, minLocate or
 * verticalMoveBorder recomputes the border range.
 */
using UnityEngine;
using System;

public class GUIListView : GUICollider {
	public bool isVertical;
	float verticalMoveBorder_;
	public GameObject listViewParts;
	protected float selectLoc;
	public bool nonUpdateScrollPos;
	float maxLocate_ = 1000.0f;
	float minLocate_ = -1000.0f;
	protected float borderMaxLocate = 1000.0f;
	protected float borderMinLocate = -1000.0f;
	public float verticalMoveBorder{
		set{
			verticalMoveBorder_ = value;
			calcMoveBorder();
		}
		get{
			return verticalMoveBorder_;
		}
	}
	public float maxLocate{
		set{
			maxLocate_ = value;
			calcMoveBorder();
		}
		get{
			return maxLocate_;
		}
	}
	public float minLocate{
		set{
			minLocate_ = value;
			calcMoveBorder();
		}
		get{
			return minLocate_;
		}
	}
	/// <summary>
	/// With maxLocate 1000, minLocate -1000 and border 160, the drag range is -1160 to 1160.
	/// </summary>
	void calcMoveBorder () {
		borderMaxLocate = maxLocate_ + verticalMoveBorder_;
		borderMinLocate = minLocate_ - verticalMoveBorder_;
	}
	protected GUIListViewScreen parent;
	protected Rect listViewRect;

	// Use this for initialization
	public override void Awake () {
		base.Awake();
		parent = transform.parent.gameObject.GetComponent<GUIListViewScreen>();
		listViewRect = boundingRect;
		// Set through the property so that the border range is recalculated.
		verticalMoveBorder = 160.0f;
	}
	
	bool touch_begin = false;
	Vector2 startLoc = new Vector2(0.0f, 0.0f);
	float scrollSpeed = 0.0f;
	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		if(activeCollider == false){return;}
		touch_begin = true;
		base.OnTouchBegan (touch, pos);
		startLoc = pos;
	}
	
	public override void OnTouchMoved (Touch touch, Vector2 pos)
	{
		if(activeCollider == false){return;}
		// Moves count only after a began touch that passed the activeCollider check.
		if(touch_begin == false){return;}
		base.OnTouchMoved (touch, pos);

		// The last frame's finger change is kept as the fling speed Update uses after release.
		scrollSpeed = startLoc.y - pos.y;
		selectLoc -= scrollSpeed;
		selectLoc = Mathf.Max(Mathf.Min(selectLoc, borderMaxLocate), borderMinLocate);

		startLoc = pos;
	}
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		base.OnTouchEnded (touch, pos, flag);
		touch_begin = false;
	}

	public override void Update () {
		base.Update ();
		if(isTouchMoved == false){
			if(selectLoc > maxLocate_){
				// Past the top edge, it pulls back in proportion to the overshoot plus 1. For
				// example, selectLoc 1080 with max 1000 and border 160 gives move 0.5, so
				// selectLoc drops by 21 to 1059.
				float move = (selectLoc - maxLocate_) / verticalMoveBorder_;
				selectLoc -= (move * 40.0f + 1.0f);
				if(selectLoc >= borderMaxLocate){
					scrollSpeed = 0.0f;
				}
			}else if(selectLoc < minLocate_){
				// Mirrors the top case: -1080 with min -1000 gives move -0.5, so selectLoc rises
				// by 21 to -1059.
				float move = (selectLoc - minLocate_) / verticalMoveBorder_;
				selectLoc -= (move * 40.0f - 1.0f);
				if(selectLoc <= borderMinLocate){
					scrollSpeed = 0.0f;
				}
			}
			selectLoc -= scrollSpeed;
			// Friction grows with speed: a speed of 20 loses 20^1.2 × 0.05 ≈ 1.82, leaving about
			// 18.18, and the sign is kept.
			scrollSpeed = Math.Sign(scrollSpeed) * Math.Max(Math.Abs(scrollSpeed) - (float)Math.Pow(Math.Abs(scrollSpeed), 1.2f) * 0.05f, 0.0f);
			// Speeds under 1 stop completely, so the list comes to rest.
			if(Math.Abs(scrollSpeed) < 1.0f){
				scrollSpeed = 0.0f;
			}
		}
		Vector3 pos = gameObject.transform.localPosition;
		pos.y = selectLoc;
		gameObject.transform.localPosition = pos;
	}
	public virtual float GetVerticalScrollPer () {
		return (gameObject.transform.localPosition.y - minLocate) / height;
	}
	public virtual float GetHorizontalScrollPer () {
		return (gameObject.transform.localPosition.x + minLocate) / width;
	}
}
