/*
 * Camera that orbits the world origin. Each Apply advances m_Angle by the frame time, so the view
 * circles a point g_TargetHeight above the origin at one degree per second. The camera sits
 * g_DefCameraDistance out and g_CameraHeight higher. Position snaps straight to the goal, while
 * rotation eases toward it by g_CameraSpeed times the frame time. Init restarts the orbit at angle
 * zero.
 */
using UnityEngine;

public class CameraLand : CameraBase
{
	public float	g_TargetHeight		= 5f;							// ターゲット高さ

	public float	g_DefCameraDistance	= 30f;							// 距離
	public float	g_CameraHeight		= 10f;							// 高さ
	public float	g_CameraSpeed		= 5f;							// カメラ移動速度

	private float m_Angle				= 0f;							// 地上での角度

	//-------------------------------------------.
	// カメラ初期化
	//-------------------------------------------.
	public override void Init ()
	{
		m_Angle		= 0f;
	}

	//-------------------------------------------.
	// カメラ再設置
	//-------------------------------------------.
	public override void CamUpdate(ref Vector3 pos, ref Quaternion qua)
	{
		float fSpeed = g_CameraSpeed*Time.deltaTime;	//移動スピード

		Apply(ref pos, ref qua, fSpeed);
	}

	//-------------------------------------------.
	// モデル、ロッドの回転を適用させる
	//-------------------------------------------.
	public override void Apply(ref Vector3 pos, ref Quaternion qua, float speed)
	{
		Vector3 vUp		= Vector3.up;
		Vector3 vFwd	= Vector3.forward;
		Vector3 vDir	= Vector3.zero;
		Vector3 vTarget	= Vector3.zero;

		Vector3 vTargetPos	= Vector3.zero;
		Vector3 vCenter		= Vector3.zero;

		Quaternion qTargetQua = Quaternion.identity;

		//キャラの回転
		m_Angle += Time.deltaTime;
		// Wrapping at 360 keeps the angle bounded without changing the resulting direction.
		m_Angle = m_Angle % 360f;	//Unityバグ対策

		vCenter = Vector3.zero;

		//基準点
		vTarget = vCenter + vUp*g_TargetHeight;

		//キャラ前方
		vFwd = Quaternion.AngleAxis(m_Angle, Vector3.up) * Vector3.forward;

		//カメラ位置
		vTargetPos = vTarget + (vFwd*g_DefCameraDistance + vUp*g_CameraHeight);
		SetTargetPosition(vTargetPos);
		// The position is assigned directly, so only rotation lags behind. At angle 90 the camera
		// sits 30 units along positive x and 15 units above the origin.
		pos = vTargetPos;

		//カメラ向き
		vDir = vTarget-vTargetPos;
		
		//注視情報記憶
		SetTargetDirection(vDir);
		qTargetQua = Quaternion.LookRotation(vDir, vUp);

		qua = Quaternion.Lerp(qua, qTargetQua, speed);
	}
}
