/*
 * Drives one camera from a stack of CameraBase components added to this object. On each unpaused
 * LateUpdate, the top of the stack fills in a position and rotation, which are written to
 * m_Camera. Push adds and initializes the component for a mode, optionally destroying the previous
 * top first. Pop destroys the top and re-initializes the one below. ReqApply asks for a one-off
 * Apply on the next unpaused LateUpdate, before the regular update. Awake shares m_Camera through
 * the static field read by GetCamera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/* ------------------------------------------
 * 
 * カメラ制御クラス
 * 
 * ---------------------------------------------*/

public class sCameraManager : MonoBehaviour
{
	/* Field
	 * -------------------------------------------------------------*/
	public enum MODE {
		NONE = -1,
		BOAT = 0,
		LURE,
		CASTING,
		FISHING,
		BRINONO,
		FISH_PICKUP,
		LAND,
		SP_SHIP,
		OP_SHIP,
		FISH_NEAR,
		NUM,
	};
	//------------------
	//public
	//------------------
	public Camera m_Camera;	//	カメラ
	/// <summary>
	/// Static, so each manager's Awake overwrites it. It stays null until some manager has
	/// awakened.
	/// </summary>
	public static Camera m_MainCamera = null;
	public Stack<CameraBase> m_Stack = new Stack<CameraBase>();	//	カメラクラススタック
	//------------------
	//private
	//------------------
	private bool	m_Pause = false;
	private bool	m_ApplyFlag = false;
	/// <summary>
	/// The position and rotation persist between frames and are passed by ref to whichever camera
	/// is on top, including right after a push or pop.
	/// </summary>
	private Vector3 m_Position = Vector3.zero;
	private Quaternion m_Quaternion = Quaternion.identity;
	
	//---------------------------------------------------------------
	/* function
	 * -------------------------------------------------------------*/
	/* Unity Base
	 -------------------------------------------------------------------*/
	
	public void Awake()
	{
		m_MainCamera = m_Camera;
	}

	//-------------------------------------------------
	// 設定
	//-------------------------------------------------
	public void SetActive(bool active)
	{
		gameObject.SetActive( active );
	}
	
	//-------------------------------------------------
	// ポーズ設定
	//-------------------------------------------------
	public void SetPause(bool pause)
	{
		m_Pause = pause;
	}
	
	
	//-------------------------------------------------
	// カメラ取得
	//-------------------------------------------------
	public static Camera GetCamera()
	{
		return m_MainCamera;
	}
	
	//-------------------------------------------------
	// 更新 camera update
	//-------------------------------------------------
	void LateUpdate() {
		if( m_Pause )		return;	// ポーズ中
		
		// The flag is cleared only here, after the pause check. A request made while paused waits
		// until unpausing. Apply writes the pose, then CamUpdate below writes it again in the same
		// frame.
		if( m_ApplyFlag ) {		// 強制適用
			this.Apply();
			m_ApplyFlag = false;
		}
		
		// With an empty stack or a null top, the camera is left where it was.
		if(m_Stack.Count <= 0)	return;				// クラススタックなし
		CameraBase now = m_Stack.Peek();			//現在、動作中のカメラクラス
		if(now == null)			return;				// ヌルチェック

		now.CamUpdate( ref m_Position, ref m_Quaternion);	//ポジションの取得
		
		//位置の設定
		m_Camera.transform.position = m_Position;
		// This runs in LateUpdate, so the pose is set after every Update of the frame.
		m_Camera.transform.rotation = m_Quaternion;
	}
	
	//-------------------------------------------------
	// 強制適用要求
	//-------------------------------------------------
	public void ReqApply()
	{
		m_ApplyFlag = true;
	}
	
	//-------------------------------------------------
	// 適用　Apply the camera
	//-------------------------------------------------
	private void Apply()
	{
		if(m_Stack.Count <= 0)	return;				// クラススタックなし
		CameraBase now = m_Stack.Peek();			//現在、動作中のカメラクラス
		if(now == null)			return;				// ヌルチェック

		now.Apply( ref m_Position, ref m_Quaternion, 1.0f);	//ポジションの取得

		//位置の設定
		m_Camera.transform.position = m_Position;
		m_Camera.transform.rotation = m_Quaternion;
	}
	
	//-------------------------------------------------
	// クラスのプッシュ　Pushing the camera to the stack
	//-------------------------------------------------
	public void Push(MODE mode, bool destroy)
	{
		CameraBase cs = null;
		
		switch(mode) {
		case MODE.BOAT:
			// AddComponent is given a type name as a string. NONE, NUM and any other unlisted mode
			// leave cs null, so the push is abandoned and, when Property.debugLog is set, logged.
			cs = (CameraBase)gameObject.AddComponent("CameraBoat");
		break;
			
			case MODE.LURE:
				cs = (CameraBase)gameObject.AddComponent("CameraLure");
			break;
				
			case MODE.CASTING:
				cs = (CameraBase)gameObject.AddComponent("CameraCasting");
			break;
				
			case MODE.FISHING:
				cs = (CameraBase)gameObject.AddComponent("CameraFishing");
			break;
				
			case MODE.BRINONO:
				cs = (CameraBase)gameObject.AddComponent("CameraBrinono");
			break;
				
			case MODE.FISH_PICKUP:
				cs = (CameraBase)gameObject.AddComponent("CameraFishPickup");
			break;
				
			case MODE.LAND:
				cs = (CameraBase)gameObject.AddComponent("CameraLand");
			break;
			
			case MODE.SP_SHIP:
				cs = (CameraBase)gameObject.AddComponent("CameraSPShip");
			break;
			
			case MODE.OP_SHIP:
				cs = (CameraBase)gameObject.AddComponent("CameraOPShip");
			break;
			
			case MODE.FISH_NEAR:
				cs = (CameraBase)gameObject.AddComponent("CameraFishingNear");
			break;
		}
		if(cs == null) {
			if(Property.debugLog)	Debug.Log(name + " Push Error!!!!!! " + mode);
			return;
		}
		// BaseInit runs only here, once per instance. Init also runs again when Pop makes this
		// camera the top.
		cs.BaseInit ();	//ベースクラスの初期化
		cs.Init();	// クラス初期化

		
		//１つ前のカメラクラスを破棄する。
		if(destroy){
			CameraBase prev = null;
			if(m_Stack.Count > 0){
				prev = m_Stack.Pop();
				if(prev != null) {
					Destroy(prev);
				}
			}
		}

		m_Stack.Push(cs);
	}

	//-------------------------------------------------
	// ポップ　Pop camera
	//-------------------------------------------------
	public void Pop()
	{
		// Step 1, get the current camera on the stack.
		CameraBase prev = null;
		if(m_Stack.Count <= 0)	return;
		prev = m_Stack.Pop();
		
		if(prev != null) {
			if(Property.debugLog)	Debug.Log("CameraManager Pop " + prev);
			Destroy(prev);
		}

		// Step 2 get upper level camera on the stack.
		CameraBase now = null;
		// Popping the last camera leaves the stack empty, and LateUpdate then stops moving the
		// camera.
		if(m_Stack.Count <= 0)	return;
		now = m_Stack.Peek();
		if(now != null) {
			// Re-runs Init on the camera that becomes active again, without BaseInit.
			now.Init();		// 復帰
		}
	}

	//-------------------------------------------------
	// カメラ速度設定
	//-------------------------------------------------
	public bool SetCameraSpeed(float speed)
	{
		// Returns false when there is no camera to receive the speed.
		if(m_Stack.Count <= 0)	return false;
		CameraBase now = m_Stack.Peek();
		if(now == null)		return false;

		now.SetCameraSpeed( speed );
		return true;
	}
	
	//---------------------------------------------------------------
	// 移動完了チェック
	//---------------------------------------------------------------
	public bool CheckMoveComplete()
	{
		// Returns false with no camera on top. Otherwise the top camera's own check decides, using
		// the last stored position and the camera's current forward.
		if(m_Stack.Count <= 0)	return false;
		CameraBase now = m_Stack.Peek();
		if(now == null)		return false;

		return now.CheckMoveComplete( m_Position, 1.0f, m_Camera.transform.forward, 1.0f );
	}
	
	
	// 破棄
	public void AllRelease()
	{
		CameraBase v = null;
		// The count is read once into i so that popping does not shorten the loop. Null entries
		// are popped without destroying, and the stack ends empty.
		for(int i = m_Stack.Count, j = 0; j < i; j++){
			v = m_Stack.Pop();
			if(v != null) {
				Destroy(v);
				v = null;
			}
		}
	}
}
