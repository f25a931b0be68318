/*
 * Fishing camera positioned from the rod. Apply discards its speed argument and uses
 * g_LongCameraSpeed times g_BaseCameraSpeed times the frame time. The horizontal facing points
 * from the hooked fish, or else the lure, toward the rod's sea position, and falls back to the
 * rod's front. The goal sits along that facing from a point above the rod. The boat-side sideways
 * shift is kept in m_Side and m_CrossTime, and Init resets both.
 */
using UnityEngine;

public class CameraFishing : CameraBase
{
	private const float CrossTimeMax = 3f;

	public float	g_LongTargetHeight		= 1.2f;	// ターゲット高さ

	public float	g_LongDefCameraDistance	= 3.4f;	// 距離
	public float	g_LongCameraHeight		= 1f;	// 高さ
	public float	g_LongCameraSpeed		= 0.8f;	// カメラ移動速度

	public float	g_ShortCameraSpeed		= 2f;	// カメラ移動速度

	public float	g_ShortRange			= 10f;	// 近く見れる距離

	public float	g_ShortDefCameraDistance= 10f;	// 距離
	public float	g_ShortCameraHeight		= 1f;	// 高さ
	
	private int		m_Side					= -10;	// 初期値用
	private float	m_CrossTime				= 0f;	// カメラ切替カウント.

	//-------------------------------------------.
	// カメラ初期化
	//-------------------------------------------.
	public override void Init ()
	{
		m_Side		= -10;
		m_CrossTime	= 0f;
	}
	
	//-------------------------------------------.
	// カメラ再設置
	//-------------------------------------------.
	public override void CamUpdate(ref Vector3 pos, ref Quaternion qua)
	{
		// The 0 passed here is ignored, because Apply computes its own step.
		Apply(ref pos, ref qua, 0);
	}

	//-------------------------------------------.
	// カメラの距離によって変える
	//-------------------------------------------.
	public override void Apply(ref Vector3 pos, ref Quaternion qua, float speed)
	{
		// With the defaults 0.8 and 1 at 60 fps, the step is about 0.013 per frame.
		speed = g_LongCameraSpeed*g_BaseCameraSpeed*Time.deltaTime;

		LongDistance(ref pos, ref qua, speed);
	}
	
	//-------------------------------------------.
	// カメラの距離が遠いとき
	//-------------------------------------------.
	private void LongDistance(ref Vector3 pos, ref Quaternion qua, float speed)
	{
		BoatBase boat		= null;
		RodBase rod			= null;
		sFishBase hit_fish	= null;
		LureBase lure		= null;
		int nNowSide = 0;

		Vector3 vUp		= Vector3.up;
		Vector3 vFwd	= Vector3.forward;
		Vector3 vDir	= Vector3.zero;
		Vector3 vTarget	= Vector3.zero;
		Vector3 vTargetPos = Vector3.zero;
		Vector3 vRight	= Vector3.zero;
		Vector3 vBoatRight	= Vector3.zero;
		Quaternion qTargetQua = Quaternion.identity;

		// rod is used below without a check, so this mode requires a rod to exist.
		rod		= Main.GetRod();
		boat	= Main.GetBoat();

		//非キャスト時は釣り対象者正面に.
		hit_fish = Main.GetHitFish();
		lure = Main.GetLure();

		// A hooked fish takes priority over the lure. Each facing is flattened and normalised, so
		// the camera turns only about the vertical axis.
		if(hit_fish != null)
		{
			vFwd = rod.GetSeaPosition()-hit_fish.transform.position;
			vFwd.y = 0f;
			vFwd = Vector3.Normalize(vFwd);
		}
		else if(lure != null){
			vFwd = rod.GetSeaPosition()-lure.transform.position;
			vFwd.y = 0f;
			vFwd = Vector3.Normalize(vFwd);
		}
		else
		{
			vFwd	= rod.GetRotationFront();	//ロッド方向
			vFwd.y	= 0f;
			vFwd = Vector3.Normalize(vFwd);
		}

		//基準点
		vTarget = rod.GetPosition() + vUp*g_LongTargetHeight;
		//カメラ位置
		vTargetPos = vTarget + vFwd*g_LongDefCameraDistance + vUp*g_LongCameraHeight;

		//横方向のベクトル
		vRight = Vector3.Cross(vFwd, Vector3.up);
		
		//船の手前が右か左か
		if(boat != null)
		{
			vBoatRight = Vector3.Cross(Vector3.up, -boat.transform.forward);
			vBoatRight = Vector3.Normalize(vBoatRight);
			// m_CrossTime counts up to 3 seconds on the held side and must drain to zero before a
			// new side is taken. Its ratio to the cap scales the 0.2-unit sideways shift.
			nNowSide = Common.PointPolySide(vTargetPos, boat.transform.position, vBoatRight);
			if(m_Side == -10){ m_Side = nNowSide; }

			//方向が違う場合
			if(m_Side != nNowSide)
			{
				//引いて行って位置が逆になったら切り替え
				m_CrossTime -= Time.deltaTime;
				if(m_CrossTime <= 0f)
				{
					m_Side = nNowSide;
				}
			}
			else
			{
				m_CrossTime += Time.deltaTime;
			}

			//最大
			if(m_CrossTime > CrossTimeMax)
			{
				m_CrossTime = CrossTimeMax;
			}

			if(m_CrossTime > 0)
			{
				if(m_Side > 0)
				{
					vTargetPos += vRight*0.2f*(m_CrossTime/CrossTimeMax);
				}
				else
				{
					vTargetPos -= vRight*0.2f*(m_CrossTime/CrossTimeMax);
				}
			}
		}

		//カメラ向き
		vDir = vTarget - vTargetPos;
		
		//カメラ位置を記憶
		SetTargetPosition (vTargetPos);

		// When the camera is 2 units or more from its goal, the step is multiplied by five (about
		// 0.067 per frame at 60 fps), so large gaps close faster. The rotation uses the same
		// boosted step.
		if(Vector3.Distance(vTargetPos, pos) >= 2f)
		{
			speed *= 5f;
		}

		pos = Vector3.Lerp(pos, g_TargetPosition, speed);

		//注視情報記憶
		SetTargetDirection(vDir);
		qTargetQua = Quaternion.LookRotation(vDir, Vector3.up);
		qua = Quaternion.Lerp(qua, qTargetQua, speed);
	}
}
