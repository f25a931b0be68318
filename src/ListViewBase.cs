/*
 * Generic list that scrolls by touch or mouse. Each frame runs the subclass hook UpdateArticle and
 * then UpdateView. UpdateView slows the scroll speed, lets the "list" child drift by inertia when
 * it is not held, and reads the first touch or the left mouse button. A press that hits a
 * "ListViewScroll" object starts a drag: TouchMove moves the list by the scaled pointer movement
 * and adds that movement to the speed. GetAddSpeed damps or reverses motion past the content
 * edges, and CullingPosition clamps the list to at most p_ScrollPullLength beyond them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListViewBase<Type> : MonoBehaviour
{
	/// <summary>
	/// These values match the integer in p_ScrollDir: 0 is horizontal, 1 vertical and 2 both.
	/// </summary>
	public enum SCROLL_DIR
	{
		HORIZON = 0,
		VERTICAL,
		ALL,
	};

	public int p_ScrollDir = 1;		// スクロール方向
	public Camera p_UICamera;
	public LayerMask p_ScrollLayer;

	public float p_ScrollWidth;		// スクロールできる横幅
	public float p_ScrollHeight;	// スクロールできる縦幅
	public float p_ScrollFriction = 0.7f;	// スクロールの摩擦
	public float p_ScrollPullLength = 60f;	// スクロールしていないとき引っ張る距離（最大値を設定する用のもの）
	public float p_ScrollPullFriction = 0.5f;	// 引っ張るときの摩擦
	public float p_ScrollPullSpeed = 10f;	// 引っ張る速度

	/// <summary>
	/// Stays true from a press that hit a scroll object until release. While it is true, inertia
	/// does not move the list.
	/// </summary>
	bool m_TouchFlag = false;		// タッチ判定フラグ

	//--- スクロール範囲
	bool m_CancelFlag = false;		// キャンセルフラグ

	//--- スクロール
	Vector3 m_TouchStartPos = Vector3.zero;	// 押下時の位置
	/// <summary>
	/// The last pointer position. Each TouchMove measures its movement from here, starting at the
	/// press point.
	/// </summary>
	Vector3 m_TouchParentPos = Vector3.zero;	// 押下時のリストオブジェクトの位置
	Vector3 m_ScrollSpeed = Vector3.zero;	// スクロールの速度
	
	protected exClipping m_ClipObject;			// クリップオブジェクト
	protected Transform m_ListObject;			// リストオブジェクト
	protected List<Type> m_List = new List<Type>();	// 登録オブジェクトリスト

	/// <summary>
	/// InitAwake overwrites this with the clip component's size when a "clip" child is found.
	/// </summary>
	public float m_ClipWidth;		// Untityにクリップオブジェクトを設定して表示できる横幅
	public float m_ClipHeight;	// Untityにクリップオブジェクトを設定して表示できる縦幅

	//-------- 初期化

	// 起動時の初期化
	public virtual void Awake()
	{
		// m_ListObject is used without null checks in UpdateView, so the "clip" child and its
		// "list" child must exist.
		InitAwake();
	}

	// リスト操作

	// オブジェクトの生成用のみ 
	public virtual bool AddList(Type obj)
	{
		return true;
	}

	// 必要な場合にオーバーライドして削除処理
	public virtual bool ReleaseList(Type obj)
	{
		return true;
	}

	// 必要な場合にオーバーライドしてクリア処理
	public virtual void ClearList()
	{
	}

	/// <summary>
	/// UpdateArticle runs first, so a subclass reads input before this frame's scroll changes.
	/// </summary>
	void Update()
	{
		UpdateArticle();
		UpdateView();
	}

	//-------- クラス
	public void InitAwake()
	{
		// クリップの取得
		Transform objTransform = transform.FindChild("clip");
		if (objTransform != null) {
			m_ClipObject = objTransform.GetComponent<exClipping>();
			if (m_ClipObject != null) {
				m_ClipWidth = m_ClipObject.width;
				m_ClipHeight = m_ClipObject.height;
			}
		}
		
		// リストオブジェクトの取得
		if (objTransform != null) {
			m_ListObject = objTransform.transform.FindChild("list");
		}
	}

	/// <summary>
	/// True once the current drag has moved 8 units or more from where it started. It is reset on
	/// each new press and on release.
	/// </summary>
	public bool IsCancelFlag()
	{
		return m_CancelFlag;
	}

	// リストビュー本体の更新
	public virtual void UpdateArticle()
	{
	}
	
	// スクロールの移動量を取得
	void GetAddSpeed(bool touch, ref Vector3 speed)
	{
		// The content bounds are x from 0 down to -(p_ScrollWidth - m_ClipWidth) and y from 0 up
		// to p_ScrollHeight - m_ClipHeight. While dragging past a bound, the whole move is scaled
		// by p_ScrollPullFriction. Otherwise both speed parts are replaced by a pull back in
		// proportion to the overshoot. Example: y = -30, pull length 60 and pull speed 10 give
		// speed.y = 5, back toward 0.
		bool dirFlag = false;

		float left = 0.0f;
		float right = -(p_ScrollWidth - m_ClipWidth);

		float up = 0.0f;
		float down = p_ScrollHeight - m_ClipHeight;
		
		float horizon = 0.0f;	//-1.0f 〜 1.0f
		float vertical = 0.0f;	//-1.0f 〜 1.0f
		if (m_ListObject.localPosition.x > left) {
			if (p_ScrollDir == 0 || p_ScrollDir == 2) {
				dirFlag = true;
				horizon = -(m_ListObject.localPosition.x - left) / p_ScrollPullLength;
			}
		}
		if (m_ListObject.localPosition.y < up) {
			if (p_ScrollDir == 1 || p_ScrollDir == 2) {
				dirFlag = true;
				vertical = -(m_ListObject.localPosition.y - up) / p_ScrollPullLength;
			}
		}
		// When the content is narrower than the clip, right is above 0 and both x tests can hold.
		// This later test then wins.
		if (m_ListObject.localPosition.x < right) {
			if (p_ScrollDir == 0 || p_ScrollDir == 2) {
				dirFlag = true;
				horizon = (right - m_ListObject.localPosition.x) / p_ScrollPullLength;
			}
		}
		if (m_ListObject.localPosition.y > down) {
			if (p_ScrollDir == 1 || p_ScrollDir == 2) {
				dirFlag = true;
				vertical = (down - m_ListObject.localPosition.y) / p_ScrollPullLength;
			}
		}
		
		if (dirFlag) {
			if (touch) {
				speed = speed * p_ScrollPullFriction;
			} else {
				speed.x = horizon * p_ScrollPullSpeed;
				speed.y = vertical * p_ScrollPullSpeed;
			}
		}		
	}

	// 表示の更新
	void UpdateView()
	{
		Vector3 touchPos = Vector3.zero;
		TouchPhase touchPhase = TouchPhase.Stationary;
		
		// スクロール速度を、少しずつ減速
		m_ScrollSpeed = m_ScrollSpeed * p_ScrollFriction;
		
		// タッチしていないときは慣性でスクロール
		if (!m_TouchFlag) {
			Vector3 pos = m_ListObject.localPosition;
			
			// スクロールの最大値を引っ張る処理
			Vector3 speed = m_ScrollSpeed;
			GetAddSpeed(false, ref speed);

			if (p_ScrollDir == (int)SCROLL_DIR.HORIZON) {
				pos.x += speed.x;
			}
			if (p_ScrollDir == (int)SCROLL_DIR.VERTICAL) {
				pos.y += speed.y;
			}
			if (p_ScrollDir == (int)SCROLL_DIR.ALL) {
				pos += speed;
			}
			
			m_ListObject.localPosition = pos;
			// 範囲外を補正したらスクロールを止める
			if (CullingPosition()) {
				m_ScrollSpeed = Vector3.zero;
			}
		}
		
		// タッチ更新
		if (Input.touchCount > 0) {
			touchPos = (Vector3)Input.GetTouch(0).position;
			touchPhase = Input.GetTouch(0).phase;
		} else if (Input.GetMouseButtonDown(0)) {
			touchPhase = TouchPhase.Began;
			touchPos = Input.mousePosition;
		} else if (Input.GetMouseButtonUp(0)) {
			touchPhase = TouchPhase.Ended;
			touchPos = Input.mousePosition;
		} else if (Input.GetMouseButton(0)) {
			touchPhase = TouchPhase.Moved;
			touchPos = Input.mousePosition;
		} else {
			return;
		}

		// タッチ押下
		if (touchPhase == TouchPhase.Began) {
			// Only a press whose raycast finds the "ListViewScroll" key on p_ScrollLayer starts a
			// drag; other presses leave the list alone.
			GameObject obj = Common.RaycastNearObject(p_UICamera, touchPos, 1000.0f, "ListViewScroll", p_ScrollLayer.value);
			if (obj != null) {
				m_TouchFlag = true;			// タッチON
				m_CancelFlag = false;		// タッチキャンセルOFF
				m_ScrollSpeed = Vector3.zero;	// スクロールストップ
				m_TouchStartPos = touchPos;
				// Starting from the press point means the first TouchMove measures the movement
				// since the press.
				m_TouchParentPos = m_TouchStartPos;
			}
		}
		
		// タッチ移動（ドラッグ、フリック）
		if (touchPhase == TouchPhase.Moved || touchPhase == TouchPhase.Stationary) {
			TouchMove(touchPos);
		}

		// タッチ終了
		if (touchPhase == TouchPhase.Ended || touchPhase == TouchPhase.Canceled) {
			// The release first applies the last movement. m_ScrollSpeed keeps what was gathered,
			// so the list keeps drifting on later frames.
			TouchMove(touchPos);
			m_TouchFlag = false;		// タッチOFF
			m_CancelFlag = false;		// タッチキャンセルOFF
		}
	}
	
	// リスト移動
	void TouchMove(Vector3 touchPos)
	{
		// タッチ移動値
		Vector3 moveVal = touchPos - m_TouchParentPos;
		// Scale値
		float scale = Property.screen.y / Screen.height;
		
		// タッチ中でなければ処理しない
		if (!m_TouchFlag) {
			return;
		}

		// スクロール判定
		if (!m_CancelFlag) {
			float subVal = Vector3.Distance(m_TouchStartPos, touchPos);
			// The threshold is measured in unscaled pixels from the press point, not from the last
			// frame.
			if (subVal >= 8f) {
				m_CancelFlag = true;
			}
		}
		
		m_TouchParentPos = touchPos;

		// Scale値をかける
		moveVal.x = moveVal.x * scale;
		moveVal.y = moveVal.y * scale;

		if (p_ScrollDir == (int)SCROLL_DIR.HORIZON) {
			moveVal.y = 0;
		}
		if (p_ScrollDir == (int)SCROLL_DIR.VERTICAL) {
			moveVal.x = 0;
		}

		// スクロールの最大値を引っ張る処理
		GetAddSpeed(true, ref moveVal);
		m_ListObject.localPosition += moveVal;
		// Together with the friction in UpdateView, this keeps a fading sum of recent movement
		// that becomes the inertia after release.
		m_ScrollSpeed += moveVal;
		// 範囲外を補正したらスクロールを止める
		if (CullingPosition()) {
			m_ScrollSpeed = Vector3.zero;
		}
	}
	
	// 画面からはみ出る位置を補正
	bool CullingPosition()
	{
		// The allowed range is p_ScrollPullLength wider than the bounds in GetAddSpeed. Example:
		// with 60 the list can go to y = -60 at most, and GetAddSpeed then pulls it back toward 0.
		bool cullingFlag = false;	// 補正を行ったかどうか
		Vector3 pos = m_ListObject.localPosition;
		
		// スクロールバーのデフォルト座標
		float left = 0.0f + p_ScrollPullLength;
		float right = -(p_ScrollWidth - m_ClipWidth + p_ScrollPullLength);

		float up = 0.0f - p_ScrollPullLength;
		float down = p_ScrollHeight - m_ClipHeight + p_ScrollPullLength;
		
		// 画面からはみ出る位置を補正
		// left
		if (m_ListObject.localPosition.x > left) {
			pos.x = left;
			cullingFlag = true;
		}
		
		// up
		if (m_ListObject.localPosition.y < up) {
			pos.y = up;
			cullingFlag = true;
		}
		
		// right
		if (m_ListObject.localPosition.x < right) {
			pos.x = right;
			cullingFlag = true;
		}
		
		// down
		if (m_ListObject.localPosition.y > down) {
			pos.y = down;
			cullingFlag = true;
		}
		
		// 補正値の反映
		if (cullingFlag) {
			m_ListObject.localPosition = pos;
			return true;
		}

		return false;
	}
}
