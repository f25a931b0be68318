/*
 * Camera for watching the lure. Its goal lies g_DefCameraDistance from the lure toward the player
 * and g_CameraHeight above it, looking back at the lure. The blend factor m_Speed starts at zero
 * after Init and grows by g_CameraSpeed times the frame time. It is clamped to 1, so the approach
 * speeds up until the pose matches the goal exactly.
 */
using UnityEngine;

public class CameraLure : CameraBase
{
	public float	g_CameraHeight		= 2f;							// 高さ

	public float	g_TargetHeight		= 0f ;							// ターゲット高さ
	public float	g_DefCameraDistance	= 5f ;							// 距離
	public float	g_CameraSpeed		= 0.1f;							// カメラ移動速度

	private float	m_Speed;
	
	//-------------------------------------------.
	// カメラ初期化
	//-------------------------------------------.
	public override void Init ()
	{
		m_Speed	= 0f;
	}

	//-------------------------------------------.
	// カメラ再設置
	//-------------------------------------------.
	public override void CamUpdate(ref Vector3 pos, ref Quaternion qua)
	{
		
		m_Speed += g_CameraSpeed*Time.deltaTime;
		
		// At 0.1 per second the clamp is reached after ten seconds.
		if(m_Speed >= 1f)
		{ 
			m_Speed = 1f; 
		}
		
		Apply(ref pos, ref qua, m_Speed);
	}

	//-------------------------------------------.
	// モデル、ロッドの回転を適用させる
	//-------------------------------------------.
	public override void Apply(ref Vector3 pos, ref Quaternion qua, float speed)
	{
		LureBase lure	= null;
		GameObject obj	= null;
		Player player	= null;

		Vector3 vUp		= Vector3.up;
		Vector3 vFwd	= Vector3.forward;
		Vector3 vDir	= Vector3.zero;
		Vector3 vTarget	= Vector3.zero;
		Quaternion qTargetQua = Quaternion.identity;

		//ルアー、無ければ戻る
		lure = Main.GetLure();
		if( lure != null ){ obj = lure.gameObject; }
		if( obj == null ){ return; }

		player = Main.GetPlayer();

		//キャラ左右
		if(player != null)
		{
			// Without a player, vFwd stays world forward, so the camera sits on the lure's
			// positive z side.
			vFwd = Vector3.Normalize(player.transform.position - obj.transform.position);
		}
		
		//ルアー回転
		vTarget = obj.transform.position + obj.transform.up*g_TargetHeight;

		//カメラ位置
		Vector3 vTargetPos = vTarget + vFwd*g_DefCameraDistance + vUp*g_CameraHeight;
		SetTargetPosition(vTargetPos);
		// Because the factor only grows, each frame closes a larger share of the remaining gap. At
		// 0.5 the camera moves halfway in one frame.
		pos = Vector3.Lerp(pos, g_TargetPosition, speed);

		//カメラ向き
		vDir = vTarget - vTargetPos;
		SetTargetDirection(vDir);
		qTargetQua = Quaternion.LookRotation(vDir, vUp);
		qua = Quaternion.Lerp(qua, qTargetQua, speed);
	}
}
