/*
 * Declares what a touch-receiving GUI part provides: name, object, settable distance and
 * generation, phase flags, an init call, and began, moved and ended touch handlers.
 */
using UnityEngine;

/// <summary>
/// タッチを受けるGUI部品（GUIForemanが管理する）
/// </summary>
public interface ITouchEvent
{
	string gName { get; }
	GameObject gObject { get; }
	float distance { get; set; }
	int generation { get; set; }
	bool useSubPhase { get; set; }
	bool removePhase { get; }
	bool isTouchBegan { get; }
	bool isTouchMoved { get; }
	bool isTouchEnded { get; }
	void OnTouchInit();
	void OnTouchBegan(Touch touch, Vector2 pos);
	void OnTouchMoved(Touch touch, Vector2 pos);
	void OnTouchEnded(Touch touch, Vector2 pos, bool flag);
}
