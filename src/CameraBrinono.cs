/*
 * Follow camera for the player character. It aims at a point raised along the player's up axis and
 * shifted by the world-space g_TargetOffset. Its goal sits g_DefCameraDistance along the player's
 * forward axis and g_CameraHeight above that point. Each CamUpdate records the goal in the base
 * class, then eases the caller's pose toward it by g_CameraSpeed times the frame time.
 */
using UnityEngine;

public class CameraBrinono : CameraBase
{
	public float	g_TargetHeight		= 0.5f;							// ターゲット高さ
	public float	g_DefCameraDistance	= 5f;							// 距離
	public float	g_CameraHeight		= 1f;							// 高さ
	public float	g_CameraSpeed		= 5f;							// カメラ移動速度

	public Vector3	g_TargetOffset		= Vector3.zero;					// ターゲットのオフセット

	//-------------------------------------------.
	// カメラ初期化
	//-------------------------------------------.
	public override void Init ()
	{
		
	}
	
	//-------------------------------------------.
	// カメラ再設置
	//-------------------------------------------.
	public override void CamUpdate(ref Vector3 pos, ref Quaternion qua)
	{
		float fSpeed = g_CameraSpeed*Time.deltaTime;
		Apply(ref pos, ref qua, fSpeed);
	}

	//-------------------------------------------.
	// モデル、ロッドの回転を適用させる
	//-------------------------------------------.
	public override void Apply(ref Vector3 pos, ref Quaternion qua, float speed)
	{
		Player player	= null;
		GameObject obj	= null;
		Vector3 vUp		= Vector3.up;
		Vector3 vFwd	= Vector3.forward;
		Vector3 vDir	= Vector3.zero;
		Vector3 vTarget	= Vector3.zero;
		Quaternion qTargetQua = Quaternion.identity;

		//プレイヤー、無ければ戻る
		player = Main.GetPlayer();
		if(player != null){ obj = player.gameObject; }
		// With no player, or a player without a game object, the camera pose stays unchanged.
		if(obj == null){ return; }

		//キャラ前方
		vFwd = obj.transform.forward;

		//基準点
		vTarget = obj.transform.position + obj.transform.up*g_TargetHeight + g_TargetOffset;

		//カメラ位置
		Vector3 vTargetPos = vTarget + vFwd*g_DefCameraDistance + vUp*g_CameraHeight;
		SetTargetPosition(vTargetPos);
		pos = Vector3.Slerp(pos, g_TargetPosition, speed);

		//カメラ向き
		vDir = vTarget - vTargetPos;
		SetTargetDirection(vDir);
		// vDir runs from the goal back to the aim point. With the defaults (distance 5, height 1),
		// the camera sits 5 units in front of the player, looking back at it and slightly
		// downward.
		qTargetQua = Quaternion.LookRotation(vDir, vUp);
		qua = Quaternion.Lerp(qua, qTargetQua, speed);
	}
}
