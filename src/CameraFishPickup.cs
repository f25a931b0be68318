/*
 * Camera for showing the hooked fish, or the lure when no fish is hooked. Its goal lies beside and
 * along the line from the player to that object, measured from sea height, and it looks at the
 * object itself. The blend factor m_Speed starts at zero after Init and grows by g_CameraSpeed
 * times the frame time on each CamUpdate. It is clamped at 1, so the camera closes in slowly and
 * then locks onto the goal.
 */
using UnityEngine;

public class CameraFishPickup : CameraBase
{
	public float	g_CameraHeight;										// 高さ

	public float	g_TargetHeight		= 1f;							// ターゲット高さ
	public float	g_DefCameraDistance	= -1f;							// 距離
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
		
		// At 0.1 per second the factor reaches 1 after ten seconds of updates. From then on, the
		// pose is set exactly to the goal each frame.
		m_Speed += g_CameraSpeed*Time.deltaTime;
		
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
		sFishBase hit_fish	= null;
		LureBase lure		= null;
		GameObject obj		= null;
		Player chr			= null;

		// This up vector is tilted 45 degrees toward negative x. It both raises the camera and
		// serves as the roll reference for LookRotation.
		Vector3 vUp		= (Vector3.up-Vector3.right).normalized;
		Vector3 vFwd	= Vector3.zero;
		Vector3 vDir	= Vector3.zero;
		Vector3 vTarget	= Vector3.zero;
		Vector3 vSide	= Vector3.zero;
		Vector3 vPos	= Vector3.zero;
		Vector3 vNextPos = Vector3.zero;
		Quaternion qTargetQua = Quaternion.identity;

		//獲物
		hit_fish = Main.GetHitFish();
		lure = Main.GetLure();
		if(hit_fish != null){ obj = hit_fish.gameObject; }
		else if(lure != null){ obj = lure.gameObject; }
		if(obj == null){ return; }

		//キャラ左右
		chr = Main.GetPlayer();

		// A player is required here. The direction runs from the player to the tracked object.
		vFwd = obj.transform.position - chr.transform.position;
		vFwd = Vector3.Normalize(vFwd);
		vSide = Vector3.Cross (vFwd, Vector3.up);
		vSide = Vector3.Normalize(vSide);

		//獲物回転
		vPos = obj.transform.position;
		// The aim point uses the sea surface height instead of the object's own height.
		vPos.y = Main.GetSeaHeight();
		vTarget = vPos + Vector3.up*g_TargetHeight;
		
		//カメラ位置	
		vNextPos = vTarget+vSide*g_DefCameraDistance*2+vFwd*g_DefCameraDistance + vUp*g_CameraHeight;
		SetTargetPosition(vNextPos);
		pos = Vector3.Lerp(pos, g_TargetPosition, speed);

		//カメラ向き
		vDir = obj.transform.position - vNextPos;
		SetTargetDirection(vDir);
		qTargetQua = Quaternion.LookRotation(vDir, vUp);
		qua = Quaternion.Lerp(qua, qTargetQua, speed);
	}
}
