/*
 * Lays out a horizontal cover flow of panels under a "list" child and scrolls it with drag and
 * inertia. Start builds the panels once. Each frame, Update decays the scroll speed, and when
 * nothing is held it coasts and snaps the strip. It then calls Apply to place, scale and turn
 * every panel from m_CoverFlowPosition, and finally reads touch or mouse input and hands drags to
 * TouchMove. CullingPosition keeps the position in range after every move, and Apply derives
 * m_PushIndex, the panel nearest the center, which GetCurrent looks up.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoverFlowManager : MonoBehaviour
{
	public Vector3 GetScrollSpeed()
	{
		return m_ScrollSpeed;
	}
	
	public bool IsTouch()
	{
		return m_TouchFlag;
	}
	
	public int GetPushIndex()
	{
		return m_PushIndex;
	}
	
	public int GetClickIndex()
	{
		return m_ClickIndex;
	}
	
	
	List<TestCoverFlow> m_CoverFlowList = new List<TestCoverFlow>();
	
	
	int m_PushIndex     = -1;
	int m_ClickIndex    = -1;
	
	int p_CoverFlowLength = 20;
	int p_CoverFlowMax    = 10;
	
	float p_CoverFlowWidth     = 400.0f;  //カバーフローの左右幅(上限サイズ)
	public float p_ScrollFriction = 0.7f; //減衰率
	public float p_ScrollPower    = 8.0f;//中央に移動する力
	
	public float m_CoverFlowPosition = 0.0f; //現在のカバーフローの位置
	public float m_CoverFlowSize     = 0.0f; //個々の画像の大きさ
	public float m_CoverFlowBlank    = 0.0f;
	
	GameObject m_ListObject = null;
	Vector3 m_TouchStartPos   = Vector3.zero; //押し始めた座標
	Vector3 m_TouchParentPos  = Vector3.zero; //1F前の座標
	Vector3 m_ScrollSpeed     = Vector3.zero; //スクロール量
	public Vector3 p_CoverFlowOffset = Vector3.zero; //カバーフロー全体のオフセット位置
	public float p_CoverFlowZ        = 10.0f; //表示奥行きのZ値
	
	/// <summary>
	/// The position stays between -m_WidthLength and 0, so panel i is centered when the position
	/// equals -i times m_CoverFlowBlank.
	/// </summary>
	float m_WidthLength       = 0.0f; //カバーフローの長さ
	
	bool  m_TouchFlag         = false; //押している
	bool  m_CancelFlag        = false; //動いた
	public TestCoverFlow p_CoverFlowBase = null;  //カバーフローでループするパネル
	
	public float p_TapMagnitude       = 30.0f;
	
	void Start()
	{
		TestCoverFlow obj = null;
		
		m_CoverFlowSize  = p_CoverFlowWidth / p_CoverFlowMax;
		//全体幅
		m_WidthLength    = m_CoverFlowBlank * (p_CoverFlowLength - 1);
		m_ListObject     = transform.FindChild ("list").gameObject;
		m_ListObject.transform.localPosition = p_CoverFlowOffset;

		//初期生成する分だけ生成
		for(int i=0; i<p_CoverFlowLength; i++ )
		{
			// Each copy gets its list slot as its index through Init, which GetCurrent later
			// matches against m_PushIndex.
			obj = (TestCoverFlow)Instantiate(p_CoverFlowBase);
			if(obj != null)
			{
				obj.transform.parent   = m_ListObject.transform;
				obj.transform.position = Vector3.zero;
				obj.transform.localPosition = new Vector3(m_CoverFlowBlank*i ,0.0f,0.0f);
				obj.Init (i);
				m_CoverFlowList.Add(obj);
			}
		}
		Apply();
	}
	
	void Apply()
	{
		CoverFlowBase baseObj = null;
		
		float size   = 0.0f;
		float length = 0.0f;
		int   now    = 0;
		Vector3		nowPos;
		Quaternion	qua;
		Quaternion	quaFrom;
		
		nowPos = Vector3.zero;
		qua    = Quaternion.identity;
		quaFrom= Quaternion.identity;
		m_ListObject.transform.localPosition = new Vector3 (m_CoverFlowPosition+p_CoverFlowOffset.x,p_CoverFlowOffset.y,p_CoverFlowOffset.z);
				
		// Picks the panel nearest the center. With spacing 100 and position -260, now is 2 and the
		// threshold -250 lies above -260, so the index becomes 3, since panel 3 is 40 away and
		// panel 2 is 60 away.
		now = (int)(Mathf.Abs(m_CoverFlowPosition)/m_CoverFlowBlank);
		
		if( ((-m_CoverFlowBlank*now)+(-m_CoverFlowBlank/2.0f)) > m_CoverFlowPosition)
		{
			m_PushIndex = now+1;
		}
		else
		{
			m_PushIndex = now;
		}
		
		if(m_PushIndex < 0){
			m_PushIndex = 0;
		}
		if(m_PushIndex >= p_CoverFlowLength){
			m_PushIndex = (p_CoverFlowLength - 1);
		}
		
		for(int i=0;i<m_CoverFlowList.Count;i++)
		{
			baseObj = m_CoverFlowList[i];
			
			if(baseObj != null )
			{
				// size shrinks as a panel moves away from center. With size 40 and a distance of
				// 80 it is 0.5, which pushes the panel back by half of p_CoverFlowZ and turns it
				// halfway from 80 degrees toward facing front. A panel exactly at center divides
				// by zero, and the resulting infinity is capped to 1.
				length = ((float)i*m_CoverFlowBlank)+m_CoverFlowPosition;

				// サイズ調整
				size = m_CoverFlowSize / Mathf.Abs(length);
				if(size > 1.0f){ size = 1.0f; }
				
				nowPos.x = i*m_CoverFlowBlank;
				nowPos.z = (p_CoverFlowZ)*(1-size);
				qua   = Quaternion.Euler(0,0,0);
				if(length < 0)
				{
					quaFrom = Quaternion.Euler(0,-80,0);
				}
				else
				{
					quaFrom = Quaternion.Euler(0,80,0);
				}
				baseObj.transform.localPosition = nowPos;
				baseObj.transform.rotation = Quaternion.Lerp (quaFrom,qua,size);
			}
		}
	}
	
	public TestCoverFlow GetCurrent()
	{
		for(int i=0;i<m_CoverFlowList.Count;i++)
		{
			if(m_CoverFlowList[i].GetIndex() == m_PushIndex)
			{
				return m_CoverFlowList[i];
			}
		}
		return null;
	}
	
	void Update()
	{
		TestCoverFlow obj  = null;
		Vector3 touchPos = Vector3.zero;
		TouchPhase phase = TouchPhase.Stationary;
		
		// Friction applies every frame whether held or not, so drag momentum fades geometrically:
		// at 0.7, a speed of 20 becomes 14, then 9.8.
		m_ScrollSpeed = m_ScrollSpeed * p_ScrollFriction;
		if(m_TouchFlag == false)
		{
			Vector3 speed = m_ScrollSpeed;
			float scrollGuard = 0.0f;
			GetAddSpeed(false,ref speed);
			// scrollGuard is how far the position sits past a slot boundary, and the snap stops
			// within 5% of a slot. The nudge goes only into the local copy, so it never builds
			// momentum. With spacing 100 and position -260, scrollGuard is 60, past half, so the
			// strip heads to -300 and centers panel 3.
			scrollGuard = Mathf.Abs( m_CoverFlowPosition % m_CoverFlowBlank );

			if(speed.magnitude < 10.0f &&
			   scrollGuard < m_CoverFlowBlank*0.95f &&
			   scrollGuard > m_CoverFlowBlank*0.05f )
			{
				if( scrollGuard > m_CoverFlowBlank/2.0f )
				{
					speed.x += -p_ScrollPower;
				}
				else
				{
					speed.x += p_ScrollPower;				
				}
			}
			
			m_CoverFlowPosition += speed.x;
			
			if( CullingPosition() == true )
			{
				m_ScrollSpeed = Vector3.zero;
			}
		}
	
	
		// Layout runs before input is read, so frames with no touch or button still place the
		// panels before returning.
		Apply();
			
		if(Input.touchCount > 0)
		{
			phase    = Input.GetTouch(0).phase;
			touchPos = Input.GetTouch(0).position;
		}
		else if(Input.GetMouseButtonDown(0)){
			phase    = TouchPhase.Began;
			touchPos = Input.mousePosition;
		}
		else if(Input.GetMouseButtonUp(0))
		{
			phase    = TouchPhase.Ended;
			touchPos = Input.mousePosition;
		}
		else if(Input.GetMouseButton(0))
		{
			phase    = TouchPhase.Moved;
			touchPos = Input.mousePosition;
		}
		else
		{
			return;
		}

		if(phase == TouchPhase.Began)
		{
			GameObject hitObj = null;
			hitObj = Common.RaycastNearObject(gameObject.camera,touchPos,1000.0f,string.Empty,gameObject.camera.cullingMask);
		
			
			// Only a press that hits an object starts a drag; elsewhere m_TouchFlag stays false
			// and TouchMove ignores the moves that follow.
			if( hitObj != null )
			{
				obj = hitObj.GetComponent<TestCoverFlow>();
				if(obj != null )
				{
					m_ClickIndex = obj.GetIndex(); // 中央に来るページ
				}
				
				m_TouchFlag     = true;
				m_CancelFlag    = false;
				
				m_ScrollSpeed   = Vector3.zero;
				m_TouchStartPos = touchPos;
				m_TouchParentPos= m_TouchStartPos;
			}
		}
		
		if(phase == TouchPhase.Stationary || phase == TouchPhase.Moved)
		{
			TouchMove(touchPos);
		}

		if(phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
		{
			TouchMove(touchPos);
			if(m_TouchFlag == true && m_CancelFlag == false)
			{
				TestCoverFlow hitObj = GetCurrent();

				if(hitObj != null &&
				   hitObj.GetIndex() == m_PushIndex &&
				   m_ClickIndex == m_PushIndex )
				{
				}
			}
			
			m_TouchFlag  = false;
			m_CancelFlag = false;
		}
	}
	
	void TouchMove( Vector3 touchPos )
	{
		Vector3 addSpeed = touchPos - m_TouchParentPos;//移動量
		
		float screen = Property.screen.y/Screen.height;
		
		if(m_TouchFlag==false)
		{
			return;
		}
		
		// Once the press strays 8 or more horizontally from its start, m_CancelFlag marks it as a
		// drag, not a tap, until release.
		if(m_CancelFlag==false)
		{
			//移動量
			m_TouchStartPos.y = 0.0f;
			m_TouchStartPos.z = 0.0f;
			touchPos.y = 0.0f;
			touchPos.z = 0.0f;
			float dist = Vector3.Distance(m_TouchStartPos,touchPos);
			if(dist >= 8.0f)
			{
				m_CancelFlag = true;
			}
		}
		
		m_TouchParentPos = touchPos;
		
		addSpeed.x = addSpeed.x * screen;
		addSpeed.y = 0.0f;
		addSpeed.z = 0.0f;
		
		// The drag moves the strip directly and also adds to m_ScrollSpeed, so releasing carries
		// that momentum into Update's coasting.
		GetAddSpeed(true,ref addSpeed);
		
		m_CoverFlowPosition += addSpeed.x;
		m_ScrollSpeed += addSpeed;
				
		if( CullingPosition() == true )
		{
			m_ScrollSpeed = Vector3.zero;
		}
	}
	
	
	
	//スクロール速度
	void GetAddSpeed( bool touch , ref Vector3 speed )
	{
		if(touch)
		{
			speed = speed * 0.7f;
		}
		else
		{
		}
	}
	
	//端処理
	bool CullingPosition()
	{
		// Clamps the position into -m_WidthLength..0 and reports whether it had to, so callers can
		// zero the speed at an edge.
		bool flag = false;
		Vector3 pos = Vector3.zero;
		
		float minLength = -m_WidthLength;
		float maxLength = 0.0f;
		
		pos.x = m_CoverFlowPosition;
		
		if( m_CoverFlowPosition < minLength )
		{
			pos.x = minLength;
			flag = true;
		}
		if( m_CoverFlowPosition > maxLength )
		{
			pos.x = maxLength;
			flag = true;
		}
		
		if(flag == true )
		{
			m_CoverFlowPosition = pos.x;
			return true;
		}
		
		return false;
	}
}
