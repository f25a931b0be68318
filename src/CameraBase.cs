/*
 * Base class for the camera modes. It holds the camera reference, a speed factor, and the target
 * position and direction that a mode last aimed at. Subclasses override Init, CamUpdate and Apply
 * to move a position and rotation that the caller owns and passes by ref. Each mode records its
 * goal through SetTargetPosition and SetTargetDirection. CheckMoveComplete then compares the
 * camera's current pose against that goal.
 */
using System;
using UnityEngine;

///カメラの基本クラス
public class CameraBase : MonoBehaviour
{
	public Camera						g_MainCamera;					// メインカメラ
	/// <summary>
	/// Only CameraFishing multiplies its blend step by this. SetCameraSpeed replaces it.
	/// </summary>
	public float						g_BaseCameraSpeed		= 1f;			//カメラアニメーションに関わらず、速度を一定に保つため			
	
	/////注視坐標
	public Vector3						g_TargetPosition;
	/////注視方向
	public Vector3						g_TargetDirection;				

	//-------------------------------------------.
	// カメラ初期化
	//-------------------------------------------.
	public void BaseInit ()
	{
		// A camera assigned in the inspector is kept. Camera.main is used only when no camera is
		// set and a main camera exists.
		if (!g_MainCamera && Camera.main)
		{
			g_MainCamera = Camera.main;
		}
	}

	//-------------------------------------------.
	// カメラ初期化
	//-------------------------------------------.
	public virtual void Init ()
	{
		
	}
	
	//-------------------------------------------.
	// カメラ再設置
	//-------------------------------------------.
	public virtual void CamUpdate(ref Vector3 pos, ref Quaternion qua)
	{
		
	}

	//-------------------------------------------.
	// カメラターゲットセット
	//-------------------------------------------.
	public void SetTarget( Vector3 pos, Vector3 dir )
	{
		g_TargetPosition = pos;
		// Stored unit length, as SetTargetDirection does, for CheckMoveComplete.
		g_TargetDirection = Vector3.Normalize( dir );
	}
	
	public virtual void LateUpdate()
	{
	}
	
	//-------------------------------------------.
	// モデル、ロッドの回転を適用させる
	//-------------------------------------------.
	public virtual void Apply(ref Vector3 pos, ref Quaternion qua, float speed)
	{
		
	}
	
	//-------------------------------------------.
	// ターゲットセット
	//-------------------------------------------.
	public void SetTargetPosition(Vector3 pos)
	{
		g_TargetPosition = pos;
	}

	//-------------------------------------------.
	// 注視ターゲットセット
	//-------------------------------------------.
	public void SetTargetDirection(Vector3 dir)
	{
		// Normalising lets CheckMoveComplete compare directions given at any length. A zero vector
		// stays zero.
		dir = Vector3.Normalize( dir );
		g_TargetDirection = dir;
	}
	//-------------------------------------------.
	// カメラ移動完了の確認
	// 入力：pos(今の位置)
	// margin(誤差)
	// 出力：bool(判定)
	//-------------------------------------------.
	public bool CheckMoveComplete(Vector3 pos, float posMargin, Vector3 dir, float dirMargin)
	{
		//カメラ座標
		float fDis = Vector3.Distance(pos, g_TargetPosition);
		// Position is tested first. The direction is checked only once the camera is within
		// posMargin of the stored target.
		if(fDis > posMargin){ return false; }

		//カメラ向き
		dir = Vector3.Normalize( dir );
		// Unit vectors are compared by the length of their difference. This is 0 when they are
		// aligned, about 1.41 at 90 degrees and 2 when they are opposite, so dirMargin is
		// meaningful in the 0 to 2 range.
		Vector3 DirGap = g_TargetDirection - dir;
		float fDisDir = DirGap.magnitude;
		if(fDisDir > dirMargin){ return false; }

		//終わり
		return true;
	}

	//-------------------------------------------.
	// カメラ速度セット
	//-------------------------------------------.
	public void SetCameraSpeed(float speed)
	{
		g_BaseCameraSpeed = speed;
	}
}
