/*
 * Scripted orbit camera around a Transform. Each update turns angle into a rotation, places the
 * camera distance units along that rotation's forward from the target plus an offset, and looks
 * back at that point. setLerp starts a timed blend of offset, angle and distance from their
 * current values to new ones, and CamUpdate advances it by the frame time. While no blend runs,
 * the start values follow the current ones.
 */
using UnityEngine;

public class CameraOPShip : CameraBase
{
	///カメラが回転する順番
	public enum ROTATION_TYPE
	{
		XYZ,	///左から行く
		ZYX,	///右から行く
	}

	///基準の場所
	public Transform					target;

	///補正位置
	public Vector3						target_pos_offset = Vector3.zero;

	///回転角度
	public Vector3						angle = Vector3.zero;

	///回転の種類
	public ROTATION_TYPE				rotation_type;

	///距離
	public float						distance = 10;

	///--- シーン開始時　中心位置 ---
	private Vector3						start_offset = Vector3.zero;

	///--- シーン終了時　中心位置 ---
	private Vector3						next_offset = Vector3.zero;

	///--- シーン開始時　角度 ---
	private Vector3						start_angle = Vector3.zero;

	///--- シーン終了時　角度 ---
	private Vector3						next_angle = Vector3.zero;

	/// <summary>
	/// Distances at the start and end of a blend. The start is refreshed on every idle frame.
	/// </summary>
	private float						start_distance;
	private float						next_distance;

	///--- 固定時間 ---
	private float						time;
	/// <summary>
	/// Blend length in seconds. A value of zero or less finishes the blend in one update.
	/// </summary>
	private float						limit_time;

	/// <summary>
	/// Set by setLerp. Cleared once time reaches limit_time.
	/// </summary>
	private bool						lerping;

	//-------------------------------------------.
	//	初期化
	//-------------------------------------------.
	public override void Init()
	{

	}

	//-------------------------------------------.
	//	カメラ更新
	//-------------------------------------------.
	public override void CamUpdate( ref Vector3 pos, ref Quaternion quat )
	{
		// Without a target, nothing advances, not even a running blend.
		if(target == null){ return; }

		if(lerping)
		{
			time += Time.deltaTime;
			// Clamping time makes the rate exactly 1 on the final frame.
			if( time >= limit_time )
			{
				lerping = false;
				time = limit_time;
			}

			// For example, a limit of 2 and a time of 0.5 give a rate of 0.25. A zero limit skips
			// the division and uses 1.
			float rate = ( limit_time > 0 ) ? time / limit_time : 1.0f;

			target_pos_offset = Vector3.Lerp( start_offset, next_offset, rate );
			// Angles are lerped per component in degrees. Going from 350 to 10 therefore sweeps
			// back through 180 instead of taking the short 20 degrees.
			angle = Vector3.Lerp( start_angle, next_angle, rate );
			distance = Mathf.Lerp( start_distance, next_distance, rate );
		}

		Vector3 look_at_position	= target.position + target_pos_offset;

		///見る位置
		SetTargetPosition(look_at_position);

		///クォータニオンを計算する
		Quaternion set_qua			= calcQuat(angle); 

		///中心から　ベクトル
		Vector3 look_at_dir = set_qua * Vector3.forward;

		///座標を決める
		pos							= look_at_position + look_at_dir * distance;

		///見る向き
		quat						= Quaternion.LookRotation( look_at_position - pos );

		///最後に
		if( !lerping )
		{
			// Keeping the start values current means a later blend begins from wherever the camera
			// is.
			start_offset =  target_pos_offset;
			start_angle  = angle;
			start_distance = distance;
		}
	}
	
	//-------------------------------------------.
	//	次の角度
	//-------------------------------------------.
	public void setLerp( Vector3 _offset, Vector3 _angle, float _distance, float limit )
	{
		// The blend starts from the current pose, also when a blend is still running.
		start_offset	= target_pos_offset;
		start_angle		= angle;
		start_distance	= distance;
		next_offset		= _offset;
		next_angle		= _angle;
		limit_time 		= limit;
		next_distance	= _distance;
		time			= 0;

		lerping = true;
	}

	//-------------------------------------------.
	//	クォータニオンを出す
	//-------------------------------------------.
	private Quaternion calcQuat( Vector3 _angle )
	{
		Quaternion r = Quaternion.identity;

		Quaternion x = Quaternion.AngleAxis( _angle.x, Vector3.right );
		Quaternion y = Quaternion.AngleAxis( _angle.y, Vector3.up );
		Quaternion z = Quaternion.AngleAxis( _angle.z, Vector3.forward );

		switch( rotation_type )
		{
		case ROTATION_TYPE.XYZ:

			// Quaternion products apply right to left, so XYZ turns about z first, then y, then x.
			// ZYX turns about x first.
			r = x * y * z;

			break;

		case ROTATION_TYPE.ZYX:

			r = z * y * x;

			break;
		}

		// An enum value not listed in the switch yields identity.
		return r;
	}

}
