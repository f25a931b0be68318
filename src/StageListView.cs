/*
 * Stage selection list built on ListViewBase. Start clones p_StageListObj into a grid of
 * p_ScrollElem.x columns by p_ScrollElem.y rows under the scrolling list object and registers each
 * clone. Each frame UpdateArticle sets m_PushIndex to -1. It sets the tapped entry's Index only on
 * the frame when a press over a stage entry is released close to where it began. GetPushIndex
 * gives that value for the current frame.
 */
using UnityEngine;
using System.Collections.Generic;
public class StageListView : ListViewBase<StageListObj>
{

	public StageListObj p_StageListObj;	// リスト生成するオブジェクト

	public Vector2 p_ListOffset = Vector2.zero;	// リスト開始座標（左上）
	public Vector2 p_ListSize = Vector2.zero;	// リストアイテムのサイズ（アイテム単品）
	public Vector3 p_ListBlank = Vector2.zero;	// リストの余白（左右上下ごと）
	public Vector2 p_ScrollElem = Vector2.zero;	// スクロールビュー最大要素数
	public float p_TapMagnitude = 30.0f;		// オブジェクトをタップしたのかを判断するための距離

	float	m_PressTime;			// 押下時間
	Vector3	m_StPos;				// 押下した座標
	Vector3	m_EdPos;				// 離した座標

	int m_PushIndex = -1;		// Index

	void Start()
	{
		m_PressTime= 0.0f;
		m_StPos = Vector3.zero;
		m_EdPos = Vector3.zero;

		exCollisionHelper coll = null;

		Vector3 setPos = Vector3.zero;	// 配置座標一単位

		// スクロールビューの長さ決め
		int maxScrollX = (int)p_ScrollElem.x;
		int maxScrollY = (int)p_ScrollElem.y;
		// The break below leaves only the inner loop, so a missing template is logged once per
		// column.
		for (int x = 0; x < maxScrollX; x++) {
			for (int y = 0; y < maxScrollY; y++) {

				if (p_StageListObj == null) {
					if (Property.debugLog) {
						Debug.Log("ListObj is Null !");
					}
					break;
				}

				StageListObj obj = (StageListObj)Instantiate(p_StageListObj);
				if (obj != null) {
					// 座標の設定
					setPos.x = p_ListOffset.x;
					setPos.y = -p_ListOffset.y;
					setPos += new Vector3(p_ListBlank.x, -p_ListBlank.y, p_ListBlank.z);
					// Example: offset (10, 20), size (100, 50), blank (5, 5), x = 1 and y = 2 give
					// x = 10 + 5 + 100 + 10 = 125 and y = -20 - 5 - 120 = -145.
					setPos.x += p_ListSize.x * x + x * p_ListBlank.x * 2.0f;
					setPos.y -= p_ListSize.y * y + y * p_ListBlank.y * 2.0f;
					setPos.z = -2.0f;		// Z軸統一、大きいほど奥になる（-10〜0）

					// 配置
					obj.transform.parent = m_ListObject;
					obj.transform.localPosition = setPos;
					// The name uses the zero-based index across each row and then down, while
					// Index is one-based. Example: 3 columns, x = 1 and y = 2 give "obj07" and
					// Index 8.
					obj.name = string.Format("obj{0:D2}", x + y * maxScrollX);
					obj.Index = x + y * maxScrollX + 1;
					// "{00}" reads as argument 0 with no format, so Index 8 gives "Lv.8" with no
					// padding.
					obj.SetDiffText("Lv." + string.Format("{00}", obj.Index));

					// 座標変換したのでColliderを更新する
					coll = obj.GetComponent<exCollisionHelper>();
					if (coll != null) {
						coll.UpdateCollider();
					}

					// リストに登録
					AddList(obj);
				}
			}
		}
		
	}

	// リストビュー本体の更新
	public override void UpdateArticle()
	{
		StageListObj obj = null;
		Vector3 touchPos = Vector3.zero;
		m_PushIndex = -1;
		
		#region タッチ位置の取得
		// タッチ更新
		TouchPhase touchPhase = TouchPhase.Stationary;
		// Touch wins over the mouse. A mouse held between press and release falls to the idle
		// branch, which clears m_PressTime and returns.
		if (Input.touchCount > 0) {
			touchPos = (Vector3)Input.GetTouch(0).position;
			touchPhase = Input.GetTouch(0).phase;
			if (m_PressTime == 0.0f) {
				m_PressTime= Time.time;
			}
			
		} else if (Input.GetMouseButtonDown(0)) {
			touchPhase = TouchPhase.Began;
			touchPos = Input.mousePosition;
			
			if (m_PressTime == 0.0f) {
				m_PressTime= Time.time;
			}
		} else if (Input.GetMouseButtonUp(0)) {
			touchPhase = TouchPhase.Ended;
			touchPos = Input.mousePosition;
		} else {
			// 何も入力されていないとき
			m_PressTime = 0.0f;
			return;
		}
		
		if (touchPhase == TouchPhase.Began) {
			// 開始地点記録
			m_StPos = touchPos;
			m_EdPos = m_StPos;
		}
		if (touchPhase == TouchPhase.Ended) {
			// 終了地点記録
			m_EdPos = touchPos;
		}
		#endregion
		
		// The entry under the pointer is found with the "ListView" key on the same layer used for
		// scrolling.
		GameObject col = Common.RaycastNearObject(p_UICamera, touchPos, 1000.0f, "ListView", p_ScrollLayer.value);
		if (col != null) {
			obj = col.GetComponent<StageListObj>();
			if (obj != null) {
				if (touchPhase == TouchPhase.Ended) {
					// The squared distance is compared directly, so a p_TapMagnitude of 30 allows
					// about 5.5 pixels of movement.
					if ((m_EdPos - m_StPos).sqrMagnitude < p_TapMagnitude) {
						m_PushIndex = obj.Index;
					}
				}
			}
		}
	}

	// 一度表示させる。
	//		ただしインスタンスが生成される
	public override bool AddList(StageListObj obj)
	{
		if (obj == null) {
			return false;
		}

		m_List.Add(obj);

		return true;
	}

	// 指定したリストを非表示にする
	public override bool ReleaseList(StageListObj obj)
	{
		StageListObj _tmp;
		// For an object that is not in the list, IndexOf returns -1 and the indexer throws
		// ArgumentOutOfRangeException.
		int index = m_List.IndexOf(obj);
		_tmp = m_List[index];
		if (_tmp != null) {
			m_List.Remove(_tmp);
			Destroy(_tmp.gameObject);
			_tmp = null;
		}

		return true;
	}

	// リストクリア
	public override void ClearList()
	{
		// Destroys every entry's GameObject, then empties the list.
		foreach (StageListObj obj in m_List) {
			// 指定したオブジェクトを探してキルする
			Destroy(obj.gameObject);
		}
		m_List.Clear();
	}

	public int GetPushIndex()
	{
		return m_PushIndex;
	}
}
