/*
 * Camera for casting. It aims at a point above the rod and places its goal along the rod's
 * horizontal forward direction. When a boat exists, it tests which side of the boat the goal lies
 * on and shifts the goal sideways by up to 0.2 units. m_Side and m_CrossTime keep that choice
 * across frames, so the shift fades out before it flips. Init resets that state. The position and
 * rotation are lerped by g_CameraSpeed times the frame time.
 */
using UnityEngine;

public class CameraCasting : CameraBase
{
	/// <summary>
	/// Seconds the sideways shift takes to reach full size. It is also the cap on m_CrossTime.
	/// </summary>
	private const float CrossTimeMax = 3f;

	public float	g_TargetHeight		= 1.2f;						// ターゲット高さ
	public float	g_DefCameraDistance	= 2f;						// 距離
	public float	g_CameraHeight		= 0.4f;						// 高さ
	public float	g_CameraSpeed		= 3f;						// カメラ移動速度

	/// <summary>
	/// The value -10 marks that no side has been chosen yet. The first Apply with a boat replaces
	/// it with the measured side.
	/// </summary>
	private int		m_Side				= -10;						// 初期値用
	private float	m_CrossTime			= 0f;						// カメラ切替カウント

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
		float fSpeed = g_CameraSpeed*Time.deltaTime;
		Apply(ref pos, ref qua, fSpeed);
	}

	//-------------------------------------------.
	// モデル、ロッドの回転を適用させる
	//-------------------------------------------.
	public override void Apply(ref Vector3 pos, ref Quaternion qua, float speed)
	{
		RodBase   rod	= null;
		BoatBase  boat	= null;
		GameObject obj	= null;
		
		Vector3 vUp		= Vector3.up;
		Vector3 vFwd	= Vector3.forward;

		Vector3 vDir	= Vector3.zero;
		Vector3 vTarget	= Vector3.zero;
		Vector3 vTargetPos = Vector3.zero;

		Vector3 vRight	= Vector3.zero;
		Vector3 vBoatRight	= Vector3.zero;
		Quaternion qTargetQua = Quaternion.identity;
		
		int nNowSide = 0;

		//ロッド、無ければ戻る
		rod = Main.GetRod();

		//船
		boat = Main.GetBoat();

		if(rod != null){ obj = rod.gameObject; }
		// Without a rod the camera is not moved. Past this point rod is known to be non-null.
		if(obj == null){ return; }

		//キャラ前方
		vFwd = obj.transform.forward;
		// Flattening keeps the camera offset horizontal when the rod tilts. A rod pointing
		// straight up would normalise to a zero vector.
		vFwd.y = 0f;
		vFwd = Vector3.Normalize(vFwd);

		//基準点
		vTarget = rod.GetPosition() + vUp*g_TargetHeight;
		
		//カメラ位置
		vTargetPos = vTarget + vFwd*g_DefCameraDistance + vUp*g_CameraHeight;
		
		//横方向のベクトル
		vRight = Vector3.Cross(vFwd, Vector3.up);
		
		//船の手前が右か左か
		if(boat != null)
		{
			// Crossing up with the boat's backward axis gives a horizontal vector across the
			// boat's width. This vector is passed to the side test.
			vBoatRight = Vector3.Cross(Vector3.up, -boat.transform.forward);
			vBoatRight = Vector3.Normalize(vBoatRight);
			nNowSide = Common.PointPolySide(vTargetPos, boat.transform.position, vBoatRight);
			if(m_Side == -10){ m_Side = nNowSide; }
				
			//方向が違う場合
			if(m_Side != nNowSide)
			{
				//引いて行って位置が逆になったら切り替え
				m_CrossTime -= Time.deltaTime;
				// While the goal is on the other side, the counter drains. The new side is adopted
				// only when the counter reaches zero, so the old shift shrinks away first. From
				// the 3-second cap, the flip takes 3 seconds.
				if(m_CrossTime <= 0f)
				{
					m_Side = nNowSide;
				}
			}
			else
			{
				// On the held side the counter grows back, reaching full shift after 3 seconds.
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
					// The shift is 0.2 times m_CrossTime over CrossTimeMax. For example, 1.5
					// seconds gives 0.1 units along vRight.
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
		// This uses a straight-line Lerp toward the stored goal.
		pos = Vector3.Lerp(pos, g_TargetPosition, speed);
		
		//注視情報記憶
		SetTargetDirection(vDir);
		qTargetQua = Quaternion.LookRotation(vDir, Vector3.up);
		qua = Quaternion.Lerp(qua, qTargetQua, speed);
	}
}
