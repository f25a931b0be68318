/*
 * Close-up fishing camera. Apply discards its argument and uses g_ShortCameraSpeed times the frame
 * time. ShortDistance then aims at the hooked fish's head, or else the lure. The goal is pulled
 * back from that point by g_ShortDefCameraDistance along the direction from the rod's sea
 * position, and raised by g_ShortCameraHeight. The camera looks along that same direction.
 */
using UnityEngine;

public class CameraFishingNear : CameraBase
{
	private const float CrossTimeMax = 3f;

	public float	g_LongTargetHeight		= 1.2f;	// ターゲット高さ

	public float	g_LongDefCameraDistance	= 3.4f;	// 距離
	public float	g_LongCameraHeight		= 1f;	// 高さ
	public float	g_LongCameraSpeed		= 0.8f;	// カメラ移動速度

	public float	g_ShortCameraSpeed		= 2f;	// カメラ移動速度
	
	public float	g_ShortRange			= 10f;	// 近く見れる距離

	public float	g_ShortDefCameraDistance= 5f;	// 距離
	public float	g_ShortCameraHeight		= 1f;	// 高さ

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
		Apply(ref pos, ref qua, 0);
	}

	//-------------------------------------------.
	// カメラの距離によって変える
	//-------------------------------------------.
	public override void Apply(ref Vector3 pos, ref Quaternion qua, float speed)
	{
		speed = g_ShortCameraSpeed*Time.deltaTime;
		
		ShortDistance(ref pos, ref qua, speed);
	}

	//-------------------------------------------.
	// カメラの距離が近いとき
	//-------------------------------------------.
	private void ShortDistance(ref Vector3 pos, ref Quaternion qua, float speed)
	{
		RodBase rod			= null;
		sFishBase hit_fish	= null;
		LureBase lure		= null;

		Vector3 vDir		= Vector3.zero;
		Vector3 vTarget		= Vector3.zero;
		Vector3 vUp			= Vector3.up;
		Quaternion qTargetQua = Quaternion.identity;
		
		rod = Main.GetRod();
		hit_fish = Main.GetHitFish();
		lure = Main.GetLure();

		// The lure is read first and the fish overrides it, so the fish head wins when both exist.
		// With neither, the aim point stays at the world origin.
		if(lure != null)
		{
			vTarget = lure.GetPosition();
		}

		if(hit_fish != null)
		{
			vTarget = hit_fish.GetHeadPosition();
		}

		// The height is subtracted before the direction is taken and added back to the goal, so
		// the view tilts downward. A rod must exist for this line.
		vDir = (vTarget - vUp*g_ShortCameraHeight) - rod.GetSeaPosition();
		vDir = Vector3.Normalize(vDir);

		vTarget = vTarget - vDir*g_ShortDefCameraDistance + vUp*g_ShortCameraHeight;
		SetTargetPosition(vTarget);
		// Position and rotation share the step of about 0.033 per frame at 60 fps with the default
		// speed 2.
		pos = Vector3.Lerp(pos, g_TargetPosition, speed);
		
		//注視情報記憶
		SetTargetDirection( vDir );
		qTargetQua = Quaternion.LookRotation( vDir, vUp );
		qua = Quaternion.Lerp( qua, qTargetQua, speed );
	}
}
