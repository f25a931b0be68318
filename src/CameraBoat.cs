/*
 * Chase camera for the boat. Its goal sits g_DefCameraDistance along the boat's forward axis from
 * a point raised g_TargetHeight on the boat's up axis, plus g_CameraHeight of world height. Each
 * update stores that goal through the base setters, then eases the caller's position and rotation
 * toward it by g_CameraSpeed times the frame time.
 */
using UnityEngine;

public class CameraBoat : CameraBase
{
	public float	g_CameraHeight;										// 高さ

	public float	g_TargetHeight		= 4f;							// ターゲット高さ
	public float	g_DefCameraDistance	= 1f;							// 距離
	public float	g_CameraSpeed		= 5f;							// カメラ移動速度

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
		// This is the frame-rate scaled blend factor. With speed 5 at 60 fps it is about 0.083, so
		// each frame covers roughly 8% of the remaining gap.
		float fSpeed = g_CameraSpeed*Time.deltaTime;
		Apply(ref pos, ref qua, fSpeed);
	}

	//-------------------------------------------.
	// モデル、ロッドの回転を適用させる
	//-------------------------------------------.
	public override void Apply(ref Vector3 pos, ref Quaternion qua, float speed)
	{
		BoatBase boat	= null;
		GameObject obj	= null;
		Vector3 vUp		= Vector3.up;
		Vector3 vFwd	= Vector3.forward;
		Vector3 vDir	= Vector3.zero;
		Vector3 vTarget	= Vector3.zero;
		Quaternion qTargetQua = Quaternion.identity;

		//船、無ければ戻る
		boat = Main.GetBoat();
		if(boat != null){ obj = boat.gameObject; }
		// When no boat is available, pos and qua are left untouched.
		if(obj == null){ return; }

		//キャラ前方
		vFwd = obj.transform.forward;

		//基準点
		vTarget = obj.transform.position + obj.transform.up * g_TargetHeight;

		//カメラ位置
		Vector3 vTargetPos = vTarget + vFwd*g_DefCameraDistance + vUp*g_CameraHeight;
		SetTargetPosition(vTargetPos);
		// Vector3.Slerp interpolates direction and length about the world origin, not along a
		// straight line between the two points.
		pos = Vector3.Slerp(pos, g_TargetPosition, speed);

		//カメラ向き
		vDir = vTarget - vTargetPos;
		SetTargetDirection(vDir);
		qTargetQua = Quaternion.LookRotation(vDir, vUp);
		qua = Quaternion.Lerp(qua, qTargetQua, speed);
	}
}
