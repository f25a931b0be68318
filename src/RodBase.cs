/*
 * Aims, bends and animates a fishing rod model through a cast-and-retrieve cycle, and draws the
 * fishing line from its tip. Init must run first: it caches parts by fixed hierarchy paths,
 * registers the cast animation event and ends in Clear, which leaves the rod hidden in READY. Each
 * frame Update runs the handler for m_State, while the Req* methods change state, mostly only from
 * the expected previous one (CAST_TOUCH, CAST_PREV, CAST_NOW, WINDING, FISHING_NOW). A touched sea
 * point is clamped in yaw and distance to become the cast end. The rod is then aimed at a target
 * (cast point, lure or hooked fish head) by turning the whole object, pitching the root by the Z
 * angle and bending five bones by the carry power, and the line is drawn as a curve with timed
 * ripple effects. The clamped Y and Z angles are shared state that other code reads and pushes,
 * and UseApply wears down the equipped rod's HP.
 */
using UnityEngine;

/// <summary>
/// 釣り竿Base
/// </summary>
public class RodBase : MonoBehaviour
{
	/// <summary>
	/// 釣竿ボーン
	/// </summary>
	public enum BONE
	{
		TSURI_ROOT,		///< 釣竿Root
		TSURI_A,		///< 釣竿A
		TSURI_B,		///< 釣竿B
		TSURI_C,		///< 釣竿C
		TSURI_D,		///< 釣竿D
		TSURI_E,		///< 釣竿E
		/// <summary>
		/// Its value, 6, is the index GetTipPosition reads from m_SkinMesh.bones.
		/// </summary>
		TSURI_F,		///< 先端
		NUM,
	}
	
	/// <summary>
	/// 釣竿種類
	/// </summary>
	public enum KIND
	{
		/// <summary>
		/// m_RodKind starts as NONE and is set only by Init.
		/// </summary>
		NONE = -1,		///< なし
		DEFAULT = 0,	///< デフォルトの釣竿
		ROD_1,			///< 1番目の釣竿
		ROD_2,			///< 2番目の釣竿
		ROD_3,			///< 3番目の釣竿
		ROD_4,			///< 4番目の釣竿
		ROD_5,			///< 5番目の釣竿
		ROD_6,			///< 6番目の釣竿
		ROD_7,			///< 7番目の釣竿
		ROD_8,			///< 8番目の釣竿
		ROD_9,			///< 9番目の釣竿
		NUM,
	}
	
	/// <summary>
	/// 状態遷移
	/// </summary>
	public enum STATE
	{
		/// <summary>
		/// Update does no per-frame work in READY, CAST_PREV or SHOP; the other states aim the rod
		/// and draw the line every frame.
		/// </summary>
		READY,		///< 準備できている状態（未タッチ）
		CAST_TOUCH,		///< タッチ中状態
		CAST_PREV,		///< ドスン！と投げる直前状態
		CAST_NOW,		///< ドスン！と投げた状態
		WINDING,        ///< 巻いている状態
		FISHING_NOW,	///< 釣れているか待機状態
		SHOP,			///< ショップで購入した竿を使う竿に設定しています
		NUM,
	}
	
	/// <summary>
	/// Upper bound for m_RodZAngle in SetRodZAngle and AddRodZAngle, and the divisor in
	/// GetRodZAnglePower.
	/// </summary>
	public const float RodZAngleMax = 65.0f;		///< 限界曲がり
	public const float RodZAngleDef = 40.0f;		///< デフォルト曲がり
	/// <summary>
	/// Per-frame decay factor for the pending Y and Z additions drained in ExecFishingNow.
	/// </summary>
	public const float RodPullPower = 0.9f;

	/// <summary>
	/// Changed only through ReqState; Update dispatches on it.
	/// </summary>
	private STATE		m_State = STATE.READY;		///< 釣り状態
	private bool		m_Pause = false;			///< ポーズ中フラグ
	private Animation	m_Animation = null;			///< アニメーション
	/// <summary>
	/// Set by Event_Cast when the cast clip reaches its registered event time, and stays set until
	/// ClearEventCast.
	/// </summary>
	private bool		m_EventCastFlag = false;	///< castモーション：ドスン！タイミング
	
	private GameObject	m_TipObject = null;			///< 先端
	private GameObject	m_SkinObject = null;		///< 本体スキン
	private GameObject	m_GripObject = null;		///< グリップスキン
	private SkinnedMeshRenderer m_SkinMesh = null;	///< bone

	private GameObject	m_RodRoot = null;			///< ロッドroot
	private GameObject	m_ReelAttach = null;		///< リールの親
	private GameObject	m_TsuriA = null;			///< ボーンA
	private GameObject	m_TsuriB = null;			///< ボーンB
	private GameObject	m_TsuriC = null;			///< ボーンC
	private GameObject	m_TsuriD = null;			///< ボーンD
	private GameObject	m_TsuriE = null;			///< ボーンE
	private LineRenderer m_CastLineRender = null;	///< ヒモ

	private BoatBase	m_Boat = null;				///< 船
	private LureBase	m_Lure = null;				///< ルアー
	private ReelBase	m_Reel = null;				///< リール
	private RodParam	m_Param = null;				///< パラメータ
	/// <summary>
	/// True once SetCastPoint or ReqReCreate has fixed an end point; ExecCastTouch draws nothing
	/// while it is false.
	/// </summary>
	private bool		m_CastPointingFlag = false;	///< キャストポイント決まった
	/// <summary>
	/// Level of the FishArea under the cast point, MEDIUM when none is found; passed to the cast
	/// icon.
	/// </summary>
	private FishArea.LEVEL	m_FishAreaLevel = FishArea.LEVEL.SMALL;	///< 入力エリア

	private string		m_AnimString = string.Empty;	///< 再生中アニメーション
	private float		m_AnimSpeed = 1.0f;				///< ポーズ前のアニメーション速度
	private RodBase.KIND	m_RodKind = RodBase.KIND.NONE;	///< 釣竿の種類

	private float		m_RodYAngle		= 0.0f;		///< Y　角度
	private float		m_RodZAngle		= 0.0f;		///< Z　角度
	/// <summary>
	/// Pending additions queued by AccRodYAngle and AccRodZAngle and applied with decay in
	/// ExecFishingNow.
	/// </summary>
	private float		m_RodAddYAngle	= 0.0f;		///< Y　角度 加算用
	private float		m_RodAddZAngle	= 0.0f;		///< Z　角度 加算用
	/// <summary>
	/// Bend share passed to SetCarryOut, capped at 1 by SetCarryPower.
	/// </summary>
	private float		m_CarryPower	= 0.0f;		///< 余力
	/// <summary>
	/// Start is the rod tip and end the cast point on the sea; ReqCastNow places the lure from
	/// them.
	/// </summary>
	private Vector3		m_CastLineStartPosition	= Vector3.zero;	///< 出発点
	private Vector3		m_CastLineEndPosition	= Vector3.zero;	///< 到着点
	/// <summary>
	/// Set in ReqCastNow from the cast end and the lure's height.
	/// </summary>
	private Vector3		m_LureCastPoint			= Vector3.zero;	///< ルアー到着点
	/// <summary>
	/// Number of points DrawLine writes into the line renderer, indices 0 to m_CastLineLength-1.
	/// </summary>
	public int			m_CastLineLength	= 10;		///< ラインポイント数
	/// <summary>
	/// Last target from ExecWinding or ExecFishingNow; ReqCastTouch aims the rod at it when
	/// rodClearFlag is set.
	/// </summary>
	private Vector3		m_LastPoint			= Vector3.zero;
	/// <summary>
	/// Seconds between ripple spawns: ReqCastTouch sets 0.3 and ReqFishingNow 0.1, while
	/// m_LineRippleTime counts up in DrawLine and restarts on each spawn.
	/// </summary>
	private float		m_LineRippleCycle	= 0.0f;		///< ライン波紋周期
	private float		m_LineRippleTime	= 0.0f;		///< ライン波紋時間

	private GameObject	m_HitWaterSplash = null;			///< 着水しぶき
	private GameObject	m_EffectLineRipple = null;			///< line波紋エフェクト
	private GameObject	m_EffectHardRipple = null;			///< hit波紋エフェクト
	/// <summary>
	/// Fixed slots handed to Common.CreateEffect, then released together by ReleaseEffect and
	/// paused together by SetPauseEffect.
	/// </summary>
	private GameObject[] m_LineRippleObjects = new GameObject[16];	///< line波紋エフェクト
	private GameObject[] m_HardRippleObjects = new GameObject[16];	///< hit波紋エフェクト

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(KIND kind)
	{
		Transform tr = null;
		sParamManager param = null;
		
		m_Animation	= animation;
		m_RodKind = kind;
		
		m_EffectLineRipple = Main.GetEffectLineRipple();
		m_EffectHardRipple = Main.GetEffectLineHardRipple();

		// Unlike the lookups below, this result is dereferenced at once, so the rod object must
		// have a sao_root child; the other children are optional and leave their fields null.
		m_RodRoot = transform.Find ("sao_root").gameObject;
		
		param = Main.GetParamManager ();
		if(param!=null)
		{
			// The kind is cast to an index for the rod parameters; without a param manager m_Param
			// stays null and GetAttackPoint returns 0.
			m_Param = param.GetRodParam ((int)m_RodKind);
		}
		
		// Parts are found by fixed paths under sao_root; SetCarryOut writes to bones A to E and
		// needs all five.
		tr = m_RodRoot.transform.Find ("b_tsuri_rotation/b_tsuri_a/b_tsuri_b/b_tsuri_c/b_tsuri_d/b_tsuri_e/b_tsuri_f/sentan_loc");
		if(tr!=null)
		{
			m_TipObject = tr.gameObject;
		}
		
		tr = m_RodRoot.transform.Find ("b_tsuri_rotation/reel_attach");
		if(tr!=null)
		{
			m_ReelAttach = tr.gameObject;
		}

		tr = m_RodRoot.transform.Find ("b_tsuri_rotation/b_tsuri_a");
		if(tr!=null)
		{
			m_TsuriA = tr.gameObject;
		}
		
		tr = m_RodRoot.transform.Find ("b_tsuri_rotation/b_tsuri_a/b_tsuri_b");
		if(tr != null)
		{
			m_TsuriB = tr.gameObject;
		}
		
		tr = m_RodRoot.transform.Find ("b_tsuri_rotation/b_tsuri_a/b_tsuri_b/b_tsuri_c");
		if(tr != null)
		{
			m_TsuriC = tr.gameObject;
		}
		
		tr = m_RodRoot.transform.Find ("b_tsuri_rotation/b_tsuri_a/b_tsuri_b/b_tsuri_c/b_tsuri_d");
		if(tr != null)
		{
			m_TsuriD = tr.gameObject;
		}
		
		tr = m_RodRoot.transform.Find ("b_tsuri_rotation/b_tsuri_a/b_tsuri_b/b_tsuri_c/b_tsuri_d/b_tsuri_e");
		if(tr != null)
		{
			m_TsuriE = tr.gameObject;
		}
		
		tr = m_RodRoot.transform.Find("sao_obj");
		if(tr != null)
		{
			m_SkinObject = tr.gameObject;
		}
		
		tr = m_RodRoot.transform.Find("grip");
		if(tr != null)
		{
			m_GripObject = tr.gameObject;
		}
		
		if(m_SkinObject != null)
		{
			m_SkinMesh = m_SkinObject.GetComponent<SkinnedMeshRenderer>();
		}
		
		// With Property.debugLog set, missing parts are only logged and Init carries on.
		if(Property.debugLog)
		{
			if(m_TipObject == null)
			{
				Debug.LogError("RodBase::m_TipObject "+m_TipObject);
			}
			if(m_SkinObject == null)
			{
				Debug.LogError("RodBase::m_SkinObject "+m_SkinObject);
			}
			if(m_SkinMesh == null)
			{
				Debug.LogError("RodBase::m_SkinMesh "+m_SkinMesh);
			}
			if(m_SkinMesh != null)
			{
				for(int i=0; i<m_SkinMesh.bones.Length; i++)
				{
				}
			}
			if(animation.clip == null)
			{
				Debug.LogError(this+" animation.clip Error");
			}
		}
		
		// Makes the cast clip call Event_Cast 0.8 seconds into playback, which sets
		// m_EventCastFlag.
		RegEvent("cast","Event_Cast", 0.8f);
		
		if(m_GripObject != null)
		{
			m_GripObject.gameObject.layer = LayerMask.NameToLayer("NonReflection");
		}
		if(m_SkinObject != null)
		{
			m_SkinObject.gameObject.layer = LayerMask.NameToLayer("NonReflection");
		}
		
		// Default cast speed; ReqCastPrev overwrites it by distance before each cast.
		if(animation!=null && animation["cast"]!=null)
		{
			animation["cast"].speed = 2.0f;
		}
		
		m_CastLineRender = Main.GetLineRender();
		if(Property.debugLog)
		{
			Debug.Log("m_CastLineRender "+m_CastLineRender);
		}

		// Clear deactivates and hides the rod, resets angles and transform and enters READY, so a
		// new rod stays unseen until ReqCastTouch or ReqShop shows it.
		Clear();
	}
	
	/// <summary>
	/// 後始末
	/// </summary>
	public void Release()
	{
		ReleaseEffect ();
	}
	
	/// <summary>
	/// エフェクト削除
	/// </summary>
	public void ReleaseEffect()
	{
		Common.ReleaseEffect (ref m_LineRippleObjects);
		Common.ReleaseEffect (ref m_HardRippleObjects);
	}
	
	/// <summary>
	/// エフェクトポーズ変更
	/// </summary>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	public void SetPauseEffect(bool pause)
	{
		Common.SetPauseEffect (pause, ref m_LineRippleObjects);
		Common.SetPauseEffect (pause, ref m_HardRippleObjects);
	}
	
	/// <summary>
	/// ポーズ変更
	/// </summary>
	public void SetPause(bool pause)
	{
		m_Pause = pause;
		
		SetPauseEffect (pause);
		
		if(m_Pause)
		{
			// Pausing freezes only the clip last started through PlayAnim, and resuming gives it back
			// the speed it had, such as a cast speed of 1.5 or 2.
			if(m_AnimString!=string.Empty)
			{
				m_AnimSpeed = m_Animation[m_AnimString].speed;
				m_Animation[m_AnimString].speed = 0.0f;
			}
		}
		else
		{
			// Restores only if the clip is still frozen, so a speed set during the pause is kept.
			if(m_AnimString!=string.Empty && m_Animation[m_AnimString].speed == 0.0f)
			{
				m_Animation[m_AnimString].speed = m_AnimSpeed;
			}
		}
	}
	
	/// <summary>
	/// 釣竿種類取得
	/// </summary>
	public KIND GetKind()
	{
		return m_RodKind;
	}
	
	/// <summary>
	///	定期更新 
	/// </summary>
	void Update ()
	{
		// While paused no state handler runs, so the rod pose and line stay frozen.
		if(m_Pause)
		{
			return;
		}
		
		switch(m_State)
		{
			case STATE.READY:
				ExecReady();
				break;

			case STATE.CAST_TOUCH:
				ExecCastTouch();
				break;
				
			case STATE.CAST_PREV:
				ExecCastPrev();
				break;

			case STATE.CAST_NOW:
				ExecCastNow();
				break;

			case STATE.WINDING:
				ExecWinding();
				break;

			case STATE.FISHING_NOW:
				ExecFishingNow();
				break;
				
			case STATE.SHOP:
				break;
		}
	}
	
	/// <summary>
	/// 活動状態変更
	/// </summary>
	public void SetActive(bool act)
	{
		// Calls GameObject.SetActive only when the state actually changes.
		if(gameObject.activeSelf != act)
		{
			gameObject.SetActive(act);
		}
	}
	
	/// <summary>
	/// 可視状態変更
	/// </summary>
	public void SetVisible(bool visible)
	{
		if(m_SkinObject != null)
		{
			m_SkinObject.renderer.enabled = visible;
		}

		if(m_GripObject != null)
		{
			m_GripObject.renderer.enabled = visible;
		}
		
		// The attached reel follows the rod's visibility.
		if(m_Reel != null)
		{
			m_Reel.SetVisible(visible);
		}
	}
	
	/// <summary>
	/// 透明度変更
	/// </summary>
	public void SetAlpha(float alpha)
	{
		Color color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		Color col = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		
		if(m_SkinObject != null)
		{
			// Only alpha is replaced; the material's RGB is kept.
			color = m_SkinObject.renderer.material.color;
			col = color;
			col.a = alpha;
			m_SkinObject.renderer.material.color = col;
		}
		if(m_GripObject != null)
		{
			color = m_GripObject.renderer.material.color;
			col = color;
			col.a = alpha;
			m_GripObject.renderer.material.color = col;
		}

		if(m_Reel != null)
		{
			m_Reel.SetAlpha(alpha);
		}
	}
	
	/// <summary>
	/// 状態変更申請
	/// </summary>
	public void ReqState(STATE state)
	{
		if(Property.debugLog)
		{
		}
		// No transition check here; the Req* methods do the gating, e.g. ReqCastNow returns false
		// unless the state is CAST_PREV.
		m_State = state;
	}
	
	/// <summary>
	/// Resets pose values without changing m_State; ReqReady calls it.
	/// </summary>
	public void ClearReady()
	{
		m_RodAddYAngle = 0.0f;
		m_RodAddZAngle = 0.0f;
		m_RodZAngle = RodZAngleDef;
		SetRodYAngle (0.0f);
		SetRodZAngle(m_RodZAngle);
		SetCarryPower (0.0f);
		// With both a lure and a boat, the rod is posed toward a point 10 units behind the boat,
		// unbent because carry power is now 0.
		if(m_Lure != null && m_Boat != null)
		{
			SetRotation2(transform.position - m_Boat.transform.forward * 10.0f, Vector3.up, m_RodYAngle, m_RodZAngle, true);
			SetCarryOut (transform.position - m_Boat.transform.forward * 10.0f, Vector3.up, m_CarryPower);
		}
	}
	
	/// <summary>
	/// キャストアイコン表示
	/// </summary>
	/// <param name="pos">Position.</param>
	private void UpdateCastIcon(Vector3 pos)
	{
		CastPoint point = Main.GetCastPoint ();
		if(point!=null)
		{
			point.SetPosition(pos);
			point.SetFishArea(m_FishAreaLevel);
		}
	}
	
	/// <summary>
	/// tr初期化
	/// </summary>
	public void ClearTransform()
	{
		// Puts the rod back at Main.RodPosition within its parent at scale 2 and pitches the root
		// to the default 40 degrees.
		transform.localPosition = Main.RodPosition;
		transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		transform.rotation = Quaternion.identity;
		transform.localRotation = Quaternion.identity;
		
		SetRodZAngle (RodZAngleDef);
		SetRotationZ (m_RodZAngle);
	}
	
	/// <summary>
	/// Y軸回転
	/// </summary>
	/// <param name="normal">Normal.</param>
	/// <param name="angle">Angle.</param>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	private void SetRotationY(Vector3 normal, float angle, bool flag = true)
	{
		// Faces along normal and yaws by angle about up; with flag it also rolls by the same angle
		// about Z.
		if(flag)
		{
			transform.rotation = Quaternion.LookRotation(normal) * Quaternion.AngleAxis(angle, Vector3.up) * Quaternion.Euler(0.0f, 0.0f, angle);
		}
		else
		{
			transform.rotation = Quaternion.LookRotation(normal) * Quaternion.AngleAxis(angle, Vector3.up);
		}
	}
	
	/// <summary>
	/// Z軸回転
	/// </summary>
	/// <param name="Angle">Angle.</param>
	private void SetRotationZ(float Angle)
	{
		// The root faces Main.CastDir and is pitched by -Angle about X, because 360-Angle equals
		// -Angle; a positive X rotation tips forward downward, so a larger Angle raises the rod,
		// e.g. 40 gives X = 320.
		m_RodRoot.transform.localRotation = Quaternion.LookRotation(Main.CastDir) * Quaternion.Euler(360.0f-Angle, 0.0f, 0.0f);
	}
	
	/// <summary>
	/// 軸回転
	/// </summary>
	/// <param name="end">End.</param>
	/// <param name="upper">Upper.</param>
	/// <param name="yFlag">If set to <c>true</c> yFlag.</param>
	private void SetRotation2(Vector3 end, Vector3 upper, float yAngle, float zAngle, bool yFlag = true)
	{
		Vector3 start = Vector3.zero;
		// The target is lifted by the non-hit height, so the rod aims above the point rather than
		// at it.
		start = end + upper * sParamManager.GetRodNonHitHeight();
		
		Vector3 a = transform.position;
		// The rod position is dropped to sea level, so only the lifted target gives the height
		// difference.
		a.y = Main.GetSeaHeight();

		Vector3 v = a - start;
		v = Vector3.Normalize(v);
		
		//回転
		if(yFlag)
		{
			// yFlag adds a roll three times the yaw, e.g. yAngle 10 yaws 10 and rolls 30 degrees.
			transform.rotation = Quaternion.LookRotation(v) * Quaternion.AngleAxis(yAngle, Vector3.up) * Quaternion.Euler(0.0f, 0.0f, yAngle * 3.0f);
		}
		else
		{
			transform.rotation = Quaternion.LookRotation(v) * Quaternion.AngleAxis(yAngle, Vector3.up);
		}

		//roll回転
		SetRotationZ (zAngle);
	}
	
	/// <summary>
	/// 軸回転
	/// </summary>
	private void SetRotation3(Vector3 end, Vector3 upper, float yAngle, float zAngle)
	{
		Vector3 start = Vector3.zero;
		start = end;
		start.y = Main.GetSeaHeight();
		
		Vector3 a = transform.position;
		a.y = Main.GetSeaHeight();
		
		Vector3 v,v2;
		v = a - start;
		v = Vector3.Normalize(v);
		// v's direction is replaced by local +Z, so only the horizontal distance to end reaches
		// the result: if GetRodNonHitHeight returned 5 and the point were 20 away, the aim would
		// be about 14 degrees up, then turned by yAngle about up.
		v.z = 1.0f;
		v.x = 0.0f;
		v.y = 0.0f;
		
		float dis = Vector3.Distance(start, a);
		v2 = v * dis + upper * sParamManager.GetRodNonHitHeight();
		v2 = Vector3.Normalize(v2);
		
		//Y軸回転
		transform.localRotation = Quaternion.AngleAxis(yAngle, Vector3.up) * Quaternion.LookRotation(v2);
		
		SetRotationZ (zAngle);
	}
	
	/// <summary>
	/// 竿しなり
	/// </summary>
	/// <param name="end">End.</param>
	/// <param name="upper">Upper.</param>
	/// <param name="power">Power.</param>
	private void SetCarryOut(Vector3 end, Vector3 upper, float power)
	{
		Vector3 angle = Vector3.zero;
		float angle1 = 0.0f;
		float maxAngle = 0.0f;
		float angle5 = 0.0f;
		float angle4 = 0.0f;
		
		// Total bend is the angle between the direction from the tip to end and the root's forward
		// axis.
		angle4 = Quaternion.Angle(Quaternion.LookRotation(end-GetTipPosition()), Quaternion.LookRotation(m_RodRoot.transform.forward));
		angle5 = angle4;
		maxAngle = angle5;
		
		// Each of bones A to E gets power*0.2 of the total as an X rotation, capped by what
		// remains in maxAngle. Example: a total of 30 and power 0.5 give 3 degrees per bone, 15 in
		// all; power 1 spends the full 30; power 0 resets all five to no rotation.
		for(int i=0; i<5; i++)
		{
			angle1 = 0.0f;
			angle = Vector3.zero;
			
			if(i == 0)
			{
				angle = GetAngleVector(angle5 * (power * 0.2f), maxAngle, ref angle1);
				m_TsuriA.transform.localRotation = Quaternion.Euler(angle);
			}
			if(i == 1)
			{
				angle = GetAngleVector(angle5*(power*0.2f), maxAngle, ref angle1);
				m_TsuriB.transform.localRotation = Quaternion.Euler(angle);
			}
			if(i == 2)
			{
				angle = GetAngleVector(angle5 * (power * 0.2f), maxAngle, ref angle1);
				m_TsuriC.transform.localRotation = Quaternion.Euler(angle);
			}
			if(i == 3)
			{
				angle = GetAngleVector(angle5 * (power * 0.2f), maxAngle, ref angle1);
				m_TsuriD.transform.localRotation = Quaternion.Euler(angle);
			}
			if(i == 4)
			{
				angle = GetAngleVector(angle5 * (power * 0.2f), maxAngle, ref angle1);
				m_TsuriE.transform.localRotation = Quaternion.Euler(angle);
			}
			
			if(Property.debugLog)
			{
			}
			
			// Subtracts what this bone used, so the bones together never exceed the total angle.
			maxAngle -= angle1;
		}
	}
	/// <summary>
	/// 角度から回転ベクトル計算
	/// </summary>
	/// <returns>The angle vector.</returns>
	/// <param name="angle">Angle.</param>
	/// <param name="heightMax">Height max.</param>
	/// <param name="height">Height.</param>
	private Vector3 GetAngleVector(float angle, float heightMax, ref float height)
	{
		Vector3 ret = Vector3.zero;

		// Returns an X-only Euler angle of min(angle, heightMax) floored at 0 and writes it to
		// height for the caller to subtract: angle 4 with heightMax 10 gives 4, with heightMax 3
		// gives 3, a negative angle gives 0. At heightMax 0 or below it returns zero and leaves
		// height as it was.
		if(heightMax <= 0.0f)
		{
			return ret;
		}
		
		if(heightMax - angle <= 0.0f)
		{
			height = heightMax;
		}
		else
		{
			height = angle;
		}

		if(height < 0.0f)
		{
			height = 0.0f;
		}
		
		ret.x = height;
		ret.y = 0.0f;
		ret.z = 0.0f;
		
		return ret;
	}
	
	/// <summary>
	/// 船設定
	/// </summary>
	public void SetBoat(BoatBase boat)
	{
		m_Boat = boat;
	}
	
	/// <summary>
	/// ルアー設定
	/// </summary>
	public void SetLure(LureBase lure)
	{
		m_Lure = lure;
	}
	
	/// <summary>
	/// リール設定
	/// </summary>
	public void SetReel(ReelBase reel)
	{
		// Without a reel_attach bone the reel isn't stored at all; otherwise it is parented there
		// with zero local position and rotation.
		if(m_ReelAttach == null)
		{
			return;
		}
		else
		{
			m_Reel = reel;
			if(m_Reel == null)
			{
				return;
			}
			else
			{
				m_Reel.transform.parent = m_ReelAttach.transform;
				m_Reel.transform.localPosition = Vector3.zero;
				m_Reel.transform.localRotation = Quaternion.identity;
			}
		}
	}
	
	/// <summary>
	/// 先端位置取得
	/// </summary>
	/// <returns>The tip global position.</returns>
	public Vector3 GetTipPosition()
	{
		// Without a skinned mesh the tip reads as the world origin.
		if(m_SkinMesh == null)
		{
			return Vector3.zero;
		}
		
		// The mesh must have at least seven bones for this index.
		return m_SkinMesh.bones[6].transform.position;
	}
	
	/// <summary>
	/// 釣竿向き取得
	/// </summary>
	/// <returns>The rotation forward.</returns>
	public Vector3 GetRotationFront()
	{
		return transform.forward;
	}
	
	/// <summary>
	/// アニメーションイベント登録
	/// </summary>
	/// <returns><c>true</c>, if event was regted, <c>false</c> otherwise.</returns>
	/// <param name="anim">Animation.</param>
	/// <param name="func">Func.</param>
	/// <param name="time">Time.</param>
	private bool RegEvent(string anim, string func, float time)
	{
		AnimationEvent ae = new AnimationEvent();
		if(ae == null)
		{
			return false;
		}
		
		if(Property.debugLog)
		{
			if(m_Animation.GetClip(anim) == null)
			{
				return false;
			}
		}
		
		// The event is added to the clip itself, so it fires whenever that clip plays.
		ae.time = time;
		ae.functionName = func;
		m_Animation[anim].clip.AddEvent (ae);
		return true;
	}
	
	/// <summary>
	/// キャストタッチ時角度チェック
	/// </summary>
	/// <returns><c>true</c>, if cast angle was ised, <c>false</c> otherwise.</returns>
	/// <param name="cam">Cam.</param>
	/// <param name="pos">Position.</param>
	private bool IsCastAngle(Camera cam, ref Vector3 pos, ref int side)
	{
		Vector3 t2 = Vector3.zero;
		Vector3 a = Vector3.zero;
		Vector3 v = Vector3.zero;
		Quaternion rot = Quaternion.identity;
		Quaternion rot2 = Quaternion.identity;
		Quaternion rot3 = Quaternion.identity;
		Vector3 tmp = Vector3.zero;
		Vector3 tmp2 = Vector3.zero;
		Vector3 v2 = Vector3.forward;
		Vector3 front = Vector3.zero;
		Vector3 setPos = Vector3.zero;
		Vector3 worldPos = Vector3.zero;
		Vector3 nowPos = Vector3.zero;
		Vector3 resPos = Vector3.zero;
		float angle = 0.0f;
		float dis = 0.0f;
	
		// The reference direction is the boat's backward axis, or world +Z when there is no boat.
		if(m_Boat != null)
		{
			v2 = -m_Boat.transform.forward;
		}
		else if(Property.debugLog)
		{
			Debug.LogError("m_Boat Not Found!!");
		}

		a = pos;

		t2 = transform.forward;
		t2.y = 0.0f;
		t2 = Vector3.Normalize (t2);
		
		// Works in the horizontal plane: the direction and distance from the rod to the touch
		// point both ignore y.
		a.y = 0.0f;
		v = transform.position;
		v.y = 0.0f;
		dis = Vector3.Distance (a, v);
		tmp = a - v;
		tmp.y = 0.0f;
		tmp = Vector3.Normalize (tmp);
		rot = Quaternion.LookRotation (tmp, Vector3.up);
		rot2 = Quaternion.LookRotation (v2, Vector3.up);
		angle = Quaternion.Angle (rot2, rot);
		// Inside the allowed yaw the point is accepted and pos is left alone; beyond it, the point
		// moves onto the limit ray on the same side, at the same horizontal distance and at sea
		// height.
		if(angle >= sParamManager.GetCastAngleYMax())
		{
			front = Vector3.Cross (Vector3.up, v2);
			front = Vector3.Normalize (front);

			if(m_Boat != null)
			{
				// With no boat, side keeps the value passed in, and any value not above 0 picks
				// the negative limit.
				side = Common.PointPolySide (pos, m_Boat.transform.position, front);
			}
			else if(Property.debugLog)
			{
				Debug.LogError("m_Boat Not Found!!");
			}

			if(side>0)
			{
				rot3 = Quaternion.Euler (0.0f, sParamManager.GetCastAngleYMax(), 0.0f);
			}
			else
			{
				rot3 = Quaternion.Euler (0.0f, -sParamManager.GetCastAngleYMax(), 0.0f);
			}
			
			tmp2 = rot3 * v2;
			setPos = tmp2 * dis + transform.position;
			setPos.y = Main.GetSeaHeight();
			
			// pos becomes a screen position, with x from the clamped point, y from the original
			// touch and z 0, which the caller must turn back into a world point.
			worldPos = cam.WorldToScreenPoint(pos);
			nowPos = cam.WorldToScreenPoint(setPos);
			resPos = new Vector3(nowPos.x, worldPos.y, 0.0f);
			pos = resPos;

			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// キャスト距離制限
	/// </summary>
	/// <returns><c>true</c>, if cast distance was ised, <c>false</c> otherwise.</returns>
	/// <param name="pos">Position.</param>
	private bool IsCastDistance(ref Vector3 pos)
	{
		float min = 0.0f;
		float max = 0.0f;
		Vector3 v = Vector3.zero;
		ReelParam param = null;

		v = transform.position;
		min = sParamManager.GetCastMinDis();
		max = sParamManager.GetCastMaxDis();

		if(m_Reel != null)
		{
			param = m_Reel.GetParam();
		}

		v.y = Main.GetSeaHeight();
		
		// Distance runs from the rod at sea height. A point too close is pushed out along the same
		// line to exactly min, and one too far is pulled in to max; e.g. with min 5, a point 3
		// away moves 2 units out. Returns true only when pos was already in range.
		float dis = Vector3.Distance(pos, v);

		if(dis < min)
		{
			Vector3 tmp = v - pos;
			tmp = Vector3.Normalize(tmp);
			pos = pos - tmp * (min - dis);

			return false;
		}
		else if(dis > max)
		{
			Vector3 tmp = v - pos;
			tmp = Vector3.Normalize(tmp);
			pos = pos - tmp * (max - dis);	

			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// ラインを引く
	/// </summary>
	private void DrawLine(Vector3 start, Vector3 end, float up, bool rippleFlag = false, bool hitFlag = false)
	{
		Vector3[] keys = new Vector3[3];
		GameObject rippleObj = null;
		bool renderFlag = true;
		
		// Three control points: both ends plus one at 10% of the way from start, shifted
		// vertically by up; 0 keeps the line straight, and -1 during the cast makes it sag near
		// the tip.
		keys[0] = start;
		keys[2] = end;
		keys[1] = Vector3.Lerp(keys[0], keys[2], 0.1f) + Vector3.up * up;

		// The ripple timer advances once per call, which is once per frame from the Exec methods.
		m_LineRippleTime += Time.deltaTime;
		
		// Any draw turns the line renderer back on, after ReqReady, ReqCastTouch or ReqCastPrev
		// have hidden it.
		if(!m_CastLineRender.gameObject.activeSelf)
		{
			m_CastLineRender.gameObject.SetActive(true);
		}
		{
			RaycastHit hit;
			
			for(int i=0; i<m_CastLineLength; i++)
			{
				// At most one ripple per call, since a hit clears renderFlag and restarts the
				// timer. The test uses the straight segment from start to end, not the drawn
				// curve, and effects sit 0.1 above the hit point.
				if(m_LineRippleTime >= m_LineRippleCycle && renderFlag)
				{
					if(rippleFlag || hitFlag)
					{
						if(Physics.Linecast(start, end, out hit))
						{
							renderFlag = false;
							m_LineRippleTime = 0.0f;
							if(rippleFlag)
							{
								if(Common.CreateEffect(m_EffectLineRipple, ref rippleObj, ref m_LineRippleObjects))
								{
									rippleObj.transform.localPosition = hit.point + Vector3.up * 0.1f;
								}
							}
							
							if(hitFlag)
							{
									if(Common.CreateEffect(m_EffectHardRipple, ref rippleObj, ref m_HardRippleObjects))
									{
									rippleObj.transform.localPosition = hit.point + Vector3.up * 0.1f;
								}
							}
						}
					}
				}

				// Point i is sampled at t = i/(m_CastLineLength-1); with 10 points, t steps by 1/9
				// from 0 to 1.
				m_CastLineRender.SetPosition(i, Common.Bezier(keys, (float)i / (float)(m_CastLineLength - 1)));
			}
		}
	}
	
	/// <summary>
	/// ドスン！
	/// </summary>
	void Event_Cast()
	{
		// Called by the cast clip's animation event registered in Init.
		m_EventCastFlag = true;
	}
	
	/// <summary>
	/// ドスン！リクエスト
	/// </summary>
	public bool IsEventCast()
	{
		return m_EventCastFlag;
	}
	
	/// <summary>
	///	ドスン！クリア 
	/// </summary>
	public void ClearEventCast()
	{
		m_EventCastFlag = false;
	}
	
	/// <summary>
	/// 状態クリア
	/// </summary>
	public void Clear ()
	{
		// Unlike ReqReady it leaves the line renderer as it is and doesn't pose the rod toward the
		// boat; ClearTransform restores the default placement instead.
		SetActive (false);
		SetVisible (false);
		
		m_RodYAngle		= 0.0f;
		m_RodZAngle		= RodZAngleDef;
		m_RodAddYAngle	= 0.0f;
		m_RodAddZAngle	= 0.0f;
		m_CarryPower	= 0.0f;
		m_CastPointingFlag = false;

		ClearTransform();

		//状態遷移
		ReqState(STATE.READY);
	}
	
	/// <summary>
	/// 決まっているかを取得
	/// </summary>
	/// <returns><c>true</c>, if cast point was ised, <c>false</c> otherwise.</returns>
	public bool IsCastPoint()
	{
		return m_CastPointingFlag;
	}
	
	/// <summary>
	/// キャスト始点取得
	/// </summary>
	/// <returns>The cast position.</returns>
	public Vector3 GetCastStartPos()
	{
		return m_CastLineStartPosition;
	}
	
	/// <summary>
	/// キャスト終点取得
	/// </summary>
	/// <returns>The cast position.</returns>
	public Vector3 GetCastEndPos()
	{
		return m_CastLineEndPosition;
	}
	
	/// <summary>
	/// 待機状態
	/// </summary>
	private void ExecReady ()
	{
	}
	
	/// <summary>
	/// キャストボタンタッチ中
	/// </summary>
	private void ExecCastTouch ()
	{
		// Until a point is fixed nothing happens. After that, each frame moves the icon, unbends
		// the rod, refreshes the start from the current tip and draws a straight line.
		if(m_CastPointingFlag)
		{
			UpdateCastIcon(m_CastLineEndPosition);
			SetCarryOut (m_CastLineEndPosition, Vector3.up, 0.0f);
			m_CastLineStartPosition = GetTipPosition ();
			DrawLine (m_CastLineStartPosition, m_CastLineEndPosition, 0.0f, false, false);
		}
	}
	
	/// <summary>
	/// キャスト直前
	/// </summary>
	private void ExecCastPrev ()
	{
	}
	
	/// <summary>
	/// キャスト中
	/// </summary>
	private void ExecCastNow ()
	{
		// Aims and bends toward the flying lure each frame, with line ripples on where the line
		// meets a collider.
		if(m_Lure!=null)
		{
			SetRotation2(m_Lure.GetPosition(), Vector3.up, m_RodYAngle, m_RodZAngle, true);
			SetCarryOut(m_Lure.GetPosition(), Vector3.up, m_CarryPower);
			
			//ルアーまで曲の判定
			DrawLine(GetTipPosition(), m_Lure.GetPosition(), -1.0f, true, false);
		}
	}
	
	/// <summary>
	/// 巻き上げ
	/// </summary>
	private void ExecWinding()
	{
		sFishBase fish = null;
		Vector3 pos = Vector3.zero;
		
		if(m_Lure != null)
		{
			// The target is the lure, replaced by the hooked fish's head whenever Main reports
			// one; with neither, it is the world origin.
			pos = m_Lure.GetPosition();
		}
		
		fish = Main.GetHitFish ();
		if(fish != null)
		{
			pos = fish.GetHeadPosition ();
		}
		
		m_LastPoint = pos;
		
		SetRotation2(pos, Vector3.up, m_RodYAngle, m_RodZAngle, true);
		SetCarryOut(pos, Vector3.up, m_CarryPower);
		
		//ルアーまで曲の判定
		DrawLine(GetTipPosition(), pos, -0.05f, true, false);
	}
	
	/// <summary>
	/// 釣れて魚がヒットしている
	/// </summary>
	private void ExecFishingNow()
	{
		sFishBase fish = null;
		Vector3 pos = Vector3.zero;
		
		if(m_Lure != null)
		{
			pos = m_Lure.GetPosition();
		}
		
		fish = Main.GetHitFish ();
		if(fish != null)
		{
			pos = fish.GetHeadPosition ();
		}
		
		m_LastPoint = pos;
		
		// Pending additions are applied as per-second rates and then decayed by RodPullPower.
		// Example: AccRodYAngle(20) adds 20*dt, then 18*dt, 16.2*dt and so on, about 200*dt in
		// total, roughly 3.3 degrees at 60 fps, before clamping.
		AddRodYAngle(m_RodAddYAngle);
		m_RodAddYAngle = m_RodAddYAngle * RodPullPower;
		AddRodZAngle(m_RodAddZAngle);
		m_RodAddZAngle = m_RodAddZAngle * RodPullPower;
		
		SetRotation2(pos, Vector3.up, m_RodYAngle, m_RodZAngle, true);
		SetCarryOut(pos, Vector3.up, m_CarryPower);
		
		//ルアーまで曲の判定
		DrawLine (GetTipPosition(), pos, -0.05f, false, false);
	}
	
	/// <summary>
	/// キャストポイントチェック
	/// </summary>
	/// <returns><c>true</c>, if cast touch was checked, <c>false</c> otherwise.</returns>
	public bool CheckCastTouch()
	{
		Vector3 pos = Vector3.zero;
		TouchPhase phase = TouchPhase.Ended;
		
		// Accepted only while touching; the sea point comes from the camera, sea height and
		// sParamManager.GetTouchCompe(), and SetCastPoint then limits it.
		if(m_State!=STATE.CAST_TOUCH)
		{
			return false;
		}

		if(Common.GetSeaPoint(ref pos, sCameraManager.GetCamera(), Main.GetSeaHeight(), sParamManager.GetTouchCompe()))
		{
			SetCastPoint(pos);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// キャストポイント設定
	/// </summary>
	public void SetCastPoint(Vector3 pos, bool screenFlag = true)
	{
		RaycastHit hit;
		bool hitFlag = false;
		int side = 0;
		
		// screenFlag means pos came from a touch and must pass the angle and distance limits;
		// false takes pos as given and never clamps.
		if(screenFlag)
		{
			if(!IsCastAngle(sCameraManager.GetCamera(), ref pos, ref side))
			{
				// Only the clamped case gets a screen-to-water raycast. If that raycast fails, pos
				// is still in screen space, so the touch sets no cast point, as one off the sea.
				if(Common.ScreenToRaycast(sCameraManager.GetCamera(), ref pos, 1 << LayerMask.NameToLayer("Water")))
				{
					hitFlag = true;
				}
				else
				{
					if(Property.debugLog)
					{
						Debug.LogError("SetCastPoint Error!!");
					}
					return;
				}
			}
			
			// The return value is ignored: the clamped pos is used either way.
			IsCastDistance(ref pos);
		}
		else
		{
			hitFlag = false;
		}
		
		//scene内AreaLevelを初期化
		m_FishAreaLevel = FishArea.LEVEL.MEDIUM;
		
		//エリアへのレイキャスト
		if(Physics.Linecast(pos + Vector3.up * 50.0f, pos - Vector3.up * 50.0f, out hit, 1 << LayerMask.NameToLayer("FishArea")))
		{
			// The probe runs vertically from 50 above to 50 below pos on the FishArea layer;
			// without a hit or a FishArea component the level stays MEDIUM.
			GameObject hitObj = hit.transform.gameObject;
			FishArea hitFishArea = null;
			
			if(hitObj!=null)
			{
				hitFishArea = hitObj.GetComponent<FishArea>();
			}
			if(hitFishArea!=null)
			{
				m_FishAreaLevel = hitFishArea.GetLevel();
			}
		}
		
		// A point clamped by angle aims by distance only, turned to the matching yaw limit; an
		// accepted point aims straight at pos with no yaw.
		if(hitFlag)
		{
			if(side>0)
			{
				SetRotation3(pos, Vector3.up, sParamManager.GetCastAngleYMax(), m_RodZAngle);
			}
			else
			{
				SetRotation3(pos, Vector3.up, -sParamManager.GetCastAngleYMax(), m_RodZAngle);
			}
		}
		else
		{
			SetRotation2(pos, Vector3.up, 0.0f, m_RodZAngle, true);
		}
		
		// Start is read after reorienting, and ExecCastTouch keeps refreshing it from the tip.
		m_CastLineStartPosition = GetTipPosition ();
		m_CastLineEndPosition = pos;
		m_CastPointingFlag = true;
	}
	
	/// <summary>
	/// 余力設定
	/// </summary>
	/// <param name="power">Power.</param>
	public void SetCarryPower(float power)
	{
		// Only the upper bound is kept; a negative power bends no bone, because GetAngleVector
		// floors each share at 0.
		m_CarryPower = power;
		if(m_CarryPower>1.0f)
		{
			m_CarryPower = 1.0f;
		}
	}
	
	/// <summary>
	/// Y方向角度設定
	/// </summary>
	/// <param name="angle">Angle.</param>
	public void SetRodYAngle(float angle)
	{
		m_RodYAngle = angle;
		// Clamped to plus or minus sParamManager.GetRodYAngleMax(); e.g. with a maximum of 30, 45
		// becomes 30.
		if(m_RodYAngle<=-sParamManager.GetRodYAngleMax())
		{
			m_RodYAngle = -sParamManager.GetRodYAngleMax();
		}
		if(m_RodYAngle>=sParamManager.GetRodYAngleMax())
		{
			m_RodYAngle = sParamManager.GetRodYAngleMax();
		}
	}
	
	/// <summary>
	/// Y方向ベクトル取得
	/// </summary>
	/// <returns>The rod Y vector.</returns>
	public int GetRodYVector()
	{
		// 1 for a negative angle, 2 for a positive one, 0 for exactly zero.
		if(m_RodYAngle<0.0f)
		{
			return 1;
		}
		
		if(m_RodYAngle>0.0f)
		{
			return 2;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Y方向角度取得
	/// </summary>
	/// <returns>The rod Y angle.</returns>
	public float GetRodYAngle()
	{
		return m_RodYAngle;
	}

	public void AccRodYAngle (float angle)
	{
		// Only queues the change; ExecFishingNow applies it.
		m_RodAddYAngle += angle;
	}
	
	/// <summary>
	/// Y方向角度加算
	/// </summary>
	/// <param name="angle">Angle.</param>
	public void AddRodYAngle(float angle, bool flag = true)
	{
		// flag true treats angle as degrees per second; false adds it once.
		if(flag)
		{
			m_RodYAngle += angle * Time.deltaTime;
		}
		else
		{
			m_RodYAngle += angle;
		}
		
		if(m_RodYAngle<=-sParamManager.GetRodYAngleMax())
		{
			m_RodYAngle = -sParamManager.GetRodYAngleMax();
		}
		if(m_RodYAngle>=sParamManager.GetRodYAngleMax())
		{
			m_RodYAngle = sParamManager.GetRodYAngleMax();
		}
	}
	
	/// <summary>
	/// Y方向角度割合取得
	/// </summary>
	/// <returns>The rod Y angle.</returns>
	public float GetRodYAnglePower()
	{
		// Lies in -1..1 because of the clamp.
		return m_RodYAngle / sParamManager.GetRodYAngleMax ();
	}
	
	/// <summary>
	/// Z方向角度設定
	/// </summary>
	public void SetRodZAngle (float angle)
	{
		m_RodZAngle = angle;
		// Clamped to 0..RodZAngleMax.
		if(m_RodZAngle<=0.0f)
		{
			m_RodZAngle = 0.0f;
		}
		if(m_RodZAngle>=RodZAngleMax)
		{
			m_RodZAngle = RodZAngleMax;
		}
	}
	
	/// <summary>
	/// Z方向加算
	/// </summary>
	/// <param name="angle">Angle.</param>
	public void AddRodZAngle(float angle)
	{
		// Rate in degrees per second, with the same clamp as SetRodZAngle.
		m_RodZAngle += angle * Time.deltaTime;
		if(m_RodZAngle<=0.0f)
		{
			m_RodZAngle = 0.0f;
		}
		if(m_RodZAngle>=RodZAngleMax)
		{
			m_RodZAngle = RodZAngleMax;
		}
	}
	
	public void AccRodZAngle(float angle)
	{
		m_RodAddZAngle += angle;
		// The pending Z addition is floored at 0, so queued pulls can only raise the Z angle.
		if(m_RodAddZAngle <= 0.0f)
		{
			m_RodAddZAngle = 0.0f;
		}
	}
	
	
	/// <summary>
	/// Z方向角度割合取得
	/// </summary>
	/// <returns>The rod Z angle power.</returns>
	public float GetRodZAnglePower()
	{
		// Lies in 0..1; the default 40 gives about 0.615.
		return m_RodZAngle / RodZAngleMax;
	}

	/// <summary>
	/// Z方向角度取得
	/// </summary>
	/// <returns>The rod Z angle.</returns>
	public float GetRodZAngle()
	{
		return m_RodZAngle;
	}
	
	public float GetAttackPoint()
	{
		if(m_Param != null)
		{
			return m_Param.AttackPoint;
		}
		
		return 0.0f;
	}
	
	/// <summary>
	/// 位置取得
	/// </summary>
	public Vector3 GetPosition()
	{
		return transform.position;
	}
	
	/// <summary>
	/// 海の位置取得
	/// </summary>
	/// <returns>The sea position.</returns>
	public Vector3 GetSeaPosition()
	{
		Vector3 ret = transform.position;
		return ret;
	}
	
	/// <summary>
	/// ルアーキャスト位置取得
	/// </summary>
	/// <returns>The lure cast point.</returns>
	public Vector3 GetLureCastPoint()
	{
		return m_LureCastPoint;
	}
	
	/// <summary>
	/// 状態取得
	/// </summary>
	public STATE GetState()
	{
		return m_State;
	}
	
	/// <summary>
	/// 準備状態へのリクエスト
	/// </summary>
	public bool ReqReady()
	{
		// Hides the rod, resets the pose, drops the cast point and hides the line, then enters
		// READY from any state.
		SetActive (false);
		SetVisible (false);
		
		ClearReady();

		m_CastLineStartPosition = Vector3.zero;
		m_CastLineEndPosition = Vector3.zero;
		m_CastPointingFlag = false;
		m_CastLineRender.gameObject.SetActive (false);
	
		//状態遷移
		ReqState(STATE.READY);
		
		return true;
	}
	
	/// <summary>
	/// キャストタッチ状態へのリクエスト
	/// </summary>
	public bool ReqCastTouch(bool rodClearFlag)
	{
		CastPoint point = null;
		
		point = Main.GetCastPoint ();

		// Ripple spacing for the coming cast.
		m_LineRippleCycle = 0.3f;

		SetActive (true);
		SetVisible (true);
		// With rodClearFlag the rod is aimed, unrolled and unbent, at m_LastPoint with the default
		// pitch, though m_RodZAngle itself is left as is; otherwise only the root pitch returns to
		// the default.
		if(rodClearFlag)
		{
			SetRotation2(m_LastPoint, Vector3.up, m_RodYAngle, RodZAngleDef, false);
			SetCarryOut (m_LastPoint, Vector3.up, 0.0f);
		}
		else
		{
			SetRodZAngle (RodZAngleDef);
			SetRotationZ (m_RodZAngle);
		}
		
		m_CastLineStartPosition = Vector3.zero;
		m_CastLineEndPosition = Vector3.zero;
		m_CastPointingFlag = false;
		m_FishAreaLevel = FishArea.LEVEL.MEDIUM;
		
		m_CastLineRender.gameObject.SetActive (false);
		
		if(point!=null)
		{
			point.Clear();
		}
		
		//状態遷移
		ReqState(STATE.CAST_TOUCH);

		return true;
	}
	
	/// <summary>
	/// リキャスト状態へのリクエスト
	/// </summary>
	public void ReqReCreate(float yAngle, Vector3 start, Vector3 end)
	{
		// Restores a cast point from a saved start and end without changing state, aiming the rod
		// at end with no yaw.
		CastPoint point = null;
		
		point = Main.GetCastPoint ();
		
		if(m_CastLineRender!=null)
		{
			m_CastLineRender.gameObject.SetActive (true);
		}
		if(point!=null)
		{
			point.SetActive(true);
		}
		
		m_CastLineStartPosition = start;
		m_CastLineEndPosition = end;
		m_CastPointingFlag = true;
		
		SetRotation2(end, Vector3.up, 0.0f, m_RodZAngle, true);
	}
	
	/// <summary>
	/// キャストアナウンス状態へのリクエスト
	/// </summary>
	public bool ReqCastPrev(float distance)
	{
		// Only from CAST_TOUCH.
		if(m_State!=STATE.CAST_TOUCH)
		{
			return false;
		}

		m_CastLineRender.gameObject.SetActive (false);
		
		SetAlpha (1.0f);
		
		if(animation!=null && animation["cast"]!=null)
		{
			// Cast clip speed by distance: under 25 plays at 1, under 40 (RodZAngleDef) at 1.5,
			// else 2; e.g. 30 gives 1.5.
			if(distance < 25.0f)
			{
				animation["cast"].speed = 1.0f;
			}
			else if(distance < RodZAngleDef)
			{
				animation["cast"].speed = 1.5f;
			}
			else
			{
				animation["cast"].speed = 2.0f;
			}
		}
		
		Common.PlayAnim (m_Animation, "cast", ref m_AnimString);
		
		//状態遷移
		ReqState (STATE.CAST_PREV);
		
		return true;
	}
	
	/// <summary>
	/// キャスト状態へのリクエスト
	/// </summary>
	public bool ReqCastNow()
	{
		Vector3 tmp;
		
		if(m_State!=STATE.CAST_PREV)
		{
			return false;
		}

		if(m_Lure!=null)
		{
			// The lure's target is the cast end lowered by the lure's height vector; without a
			// lure the previous value is kept.
			m_LureCastPoint = GetCastEndPos() - m_Lure.GetHeight();
		}
		
		tmp = m_LureCastPoint - GetTipPosition();
		tmp = Vector3.Normalize(tmp);
		if(m_Lure!=null)
		{
			m_Lure.SetActive(true);
			// The lure starts at the stored start position and faces from the current tip toward
			// its target.
			m_Lure.transform.position = GetCastStartPos();
			m_Lure.transform.rotation = Quaternion.LookRotation(tmp, Vector3.up);
		}
		m_CastLineRender.gameObject.SetActive (true);
		
		//状態遷移
		ReqState (STATE.CAST_NOW);
		
		return true;
	}
	
	/// <summary>
	/// 巻き上げ状態へのリクエスト
	/// </summary>
	public bool ReqWinding()
	{
		if(m_State!=STATE.CAST_NOW)
		{
			return false;
		}

		// The Z pitch drops to 0 for winding.
		SetRodZAngle(0.0f);

		//状態遷移
		ReqState(STATE.WINDING);
		
		return true;
	}
	
	/// <summary>
	/// 釣れているか待機状態へのリクエスト
	/// </summary>
	public bool ReqFishingNow()
	{	
		GameObject hitWaterSplashObj = null;
		
		if(m_State!=STATE.WINDING)
		{
			return false;
		}

		// Faster ripple spacing while fishing; a splash spawns where the lure was, and the lure is
		// hidden.
		m_LineRippleCycle = 0.1f;
		
		hitWaterSplashObj = Main.GetEffectHitWaterSplash ();
		if(m_Lure!=null)
		{
			Common.ReqParticle(hitWaterSplashObj, ref m_HitWaterSplash, m_Lure.transform.position);
			m_Lure.SetActive(false);
		}

		//	着水SE
		SoundManager.PlaySE ("SE_024", -1.0f, 0.0f, false);
		
		//状態遷移
		ReqState(STATE.FISHING_NOW);

		return true;
	}
	
	/// <summary>
	/// ショップ状態へのリクエスト（なにもしていない）
	/// </summary>
	public bool ReqShop()
	{
		SetActive (true);
		SetVisible (true);
		
		ReqState(STATE.SHOP);
		
		return true;
	}
	
	/// <summary>
	/// 入力エリア取得
	/// </summary>
	public FishArea.LEVEL GetFishAreaLevel()
	{
		return m_FishAreaLevel;
	}
	
	public bool UseApply(FISH_INDEX fishKind)
	{
		int useHP;
		int value = 1;
		FishParam param = null;
		sParamManager prm = null;

		// The default rod never wears and always returns false.
		if(m_RodKind == KIND.DEFAULT)
		{
			return false;
		}
		
		prm = Main.GetParamManager ();
		if(prm!=null)
		{
			param = prm.GetFishParam (fishKind);
			if(param!=null)
			{
				// Damage is the fish's AttackPoint truncated to int, or 1 when no parameters are
				// found.
				value = (int)param.AttackPoint;
			}
		}
		
		Data.AddEquipRodHP (m_RodKind, -value);
		
		useHP = Data.GetEquipRodHP (m_RodKind);
		
		// When HP reaches 0 one rod of this kind is used up, and if stock remains HP refills from
		// m_Param.HitPoint. Example: 3 HP and attack 5 leave -2, the count goes from 2 to 1, HP
		// refills and it returns true. True means a rod broke, with or without stock left.
		if(useHP <= 0)
		{
			Data.AddEquipRodCount(m_RodKind, -1);

			//在庫あり
			if(Data.GetEquipRodCount(m_RodKind)>0)
			{
				Data.SetEquipRodHP(m_RodKind, m_Param.HitPoint);
			}
			
			return true;
		}
		
		return false;
	}
}
