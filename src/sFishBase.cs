/*
 * Drives one fish as a per-frame state machine run from Update. Init loads the fish's parameter
 * row and resets the fight values, then ReqAppearance swims it toward the lure, where it bites and
 * waits for ReqHook within a rarity-based window. During the fight, outside code feeds rod
 * pressure, penalty and rod distance through the Set methods, and ExecFight turns them into
 * movement. ReqEscape, from any state but PICKUP and GET, swims it away and frees its slot in the
 * fish manager after EscapeTime. ReqPickUpLock, ReqPickUp and the ReqGet methods stop it, lift it
 * from the water and attach it.
 */
using UnityEngine;


/// <summary>
///  魚クラス.
///  魚影はルアーの近くに現れて泳ぎ寄り、食いつき、フッキングされると竿を相手に左右・まっすぐへ走る.
///  引き寄せきると本物の魚に替えられ、釣り上げられる.
/// </summary>
public class sFishBase : MonoBehaviour {

	/// <summary>
	/// Update acts only on APPEARANCE, BITE, FIGHT, ESCAPE and PICKUP, so a fish in READY,
	/// PICKUP_LOCK or GET stays where it is.
	/// </summary>
	private enum STATE	{
		READY = 0,			// 待機(図鑑表示など、何もしない).
		APPEARANCE,			// ルアーへ泳ぎ寄る.
		BITE,				// 食いつき中(フッキング待ち).
		FIGHT,				// ファイト中.
		ESCAPE,				// 逃げる.
		PICKUP_LOCK,		// 引き寄せ完了.
		PICKUP,				// 釣り上げ.
		GET,				// 獲得.
		NUM,
	};

	// 暴れ方.
	public enum ACTION	{
		/// <summary>
		/// NextAction relies on ESC_LEFT, ESC_RIGHT and ESC_CENTER being consecutive values after
		/// READY. Reordering them breaks its choice of a run that differs from the current one.
		/// </summary>
		READY = 0,			// 暴れていない.
		ESC_LEFT,			// 左へ逃げる.
		ESC_RIGHT,			// 右へ逃げる.
		ESC_CENTER,			// まっすぐ逃げる.
		NUM,
	};

	private const float	SwimSpeed		= 4.0f;		// 泳ぐ速さ(出現・逃げる・横へ走る) 単位/秒.
	/// <summary>
	/// For example, pressure 1, rod attack 3 and fish defence 1 give 1 * 8 * 3 / 4 = 6 units per
	/// second toward the rod.
	/// </summary>
	private const float	PullSpeed		= 8.0f;		// 引き1で寄る速さ 単位/秒(竿の攻撃/(攻撃+魚の防御)を掛ける).
	private const float	EscapeTime		= 2.0f;		// 逃げてから消えるまでの秒数.
	/// <summary>
	/// SetHookTime adds one step per rarity value, so rarity value 2 gets 0.6 + 2 * 0.2 = 1.0
	/// seconds.
	/// </summary>
	private const float	HookTimeMin		= 0.6f;		// フッキング猶予 レア度A(最もレア).
	private const float	HookTimeStep	= 0.2f;		// レア度が一つ下がる毎に延びる猶予.
	private const float	RiseTime		= 0.5f;		// 水面から全長分上がるまでの秒数.
	private const float	PickUpLimitTime	= 3.0f;		// 釣り上げ入力の制限時間.
	/// <summary>
	/// This is the number of equal size bands GetFishSizeCalc cuts the SizeMin..SizeMax range into.
	/// </summary>
	private const int	SizeRarityNum	= (int)FISH_SIZE_RARITY.E + 1;

	private STATE		m_State;		// 現在の状態.
	private bool		m_Pause;		// ポーズ.
	private int			m_Index;		// 魚管理の配列番号.

	// 種類によって変動するデータ.
	private FishParam			m_Param;
	private FISH_INDEX			m_FishKind		= FISH_INDEX.NONE;
	private float				m_Size;
	private float				m_SizeScale		= 1.0f;
	private FISH_SIZE_RARITY	m_SizeRarity	= FISH_SIZE_RARITY.E;

	// ファイト用(魚影には本物の魚の値が設定される).
	private float		m_AddPower;
	private float		m_DeffencePoint;
	private float		m_EscapeSpeed;
	private float		m_RiotsPointMin;
	private float		m_RiotsPointMax;
	private float		m_HookTime;
	private FISH_KIND	m_Kind;

	private ACTION		m_Action		= ACTION.READY;
	private float		m_Riots;			// 今の走りの暴れ値.
	private float		m_ActionTime;		// 今の走りの残り秒数.
	private int			m_ActionCount;		// 走った回数.
	private float		m_Pressure;			// 竿の引き 0..
	private float		m_RodAttack;
	/// <summary>
	/// ExecFight adds this once, without scaling by frame time, and then zeroes it. Each value set
	/// is therefore spent in a single fight frame.
	/// </summary>
	private float		m_Penalty;			// 無入力ペナルティ(このフレーム分).
	private float		m_RodDistance;
	/// <summary>
	/// A negative value means the hook distance is not measured yet. The next SetRodDistance stores
	/// it, and ReqHook clears it again.
	/// </summary>
	private float		m_RodDistanceStart	= -1.0f;
	private float		m_Distance;			// このフレームに竿へ寄った距離.

	/// <summary>
	/// Shared by two states: in BITE it holds the remaining hook window, and in ESCAPE the time
	/// left before the fish removes itself.
	/// </summary>
	private float		m_Timer;
	private float		m_FullLength;		// 釣り上げの残り長さ.
	private float		m_RiseSpeed;

	private Transform	m_Head;
	private Animation	m_Animation;
	private string		m_AnimString	= string.Empty;

	///
	///  初期化.
	///
	public bool Init( int index, FISH_INDEX kind, float size, float sizeScale, FISH_SIZE_RARITY sizeRarity, Vector3 pos ) {
		sParamManager	paramMgr;

		// パラメータ取得.
		m_Param = null;
		// On a missing manager or parameter row, Init returns false before any field changes, so
		// the fish keeps its previous state.
		paramMgr = Main.GetParamManager();
		if( paramMgr != null ) {
			m_Param = paramMgr.GetFishParam( kind );
		}
		if( m_Param == null ) {
			return false;
		}

		m_State			= STATE.READY;
		m_Pause			= false;
		m_Index			= index;
		m_FishKind		= kind;
		m_Size			= size;
		m_SizeScale		= sizeScale;
		// NONE is stored as E, the same fallback GetFishSizeCalc uses.
		m_SizeRarity	= ( sizeRarity == FISH_SIZE_RARITY.NONE ) ? FISH_SIZE_RARITY.E : sizeRarity;

		// 自分の行の値(魚影はこの後Set系で本物の魚の値に替わる).
		m_AddPower		= m_Param.AddPower;
		m_DeffencePoint	= m_Param.DefencePoint;
		m_EscapeSpeed	= m_Param.EscapeSpeed;
		m_RiotsPointMin	= m_Param.RiotsPointMin;
		m_RiotsPointMax	= m_Param.RiotsPointMax;
		m_Kind			= m_Param.Kind;
		SetHookTime( m_Param.Rarity );

		m_Action			= ACTION.READY;
		m_Pressure			= 0.0f;
		m_Penalty			= 0.0f;
		m_RodDistanceStart	= -1.0f;
		m_Distance			= 0.0f;
		m_FullLength		= 0.0f;

		transform.position		= pos;
		transform.localScale	= m_Param.Scale * m_SizeScale;

		// モデルの部品(無いモデルもある).
		m_Head		= transform.Find( "head_loc" );
		m_Animation	= animation;
		m_AnimString	= string.Empty;
		// The idle clip is played only when the settings call succeeds. Otherwise m_AnimString
		// stays empty, and SetPause then leaves the animation alone.
		if( Common.SetAnimationSettings( ref m_Animation, "idle", WrapMode.Loop ) ) {
			m_Animation.Play( "idle" );
			m_AnimString = "idle";
		}
		return true;
	}

	///
	///  破棄.
	///
	public void Release() {
		// 以後何もしない(自分で枠を解放することもない).
		m_State		= STATE.READY;
		// READY makes Update do nothing. Unlike an expired escape, this does not free the slot in
		// the fish manager.
		m_Action	= ACTION.READY;
		if( m_Animation != null ) {
			m_Animation.Stop();
		}
	}

	///
	///  更新.
	///
	private void Update() {
		// ポーズ中処理しない.
		if( m_Pause ) { return; }

		switch( m_State ) {
			case STATE.APPEARANCE:
				ExecAppearance();
				break;
			case STATE.BITE:
				ExecBite();
				break;
			case STATE.FIGHT:
				ExecFight();
				break;
			case STATE.ESCAPE:
				ExecEscape();
				break;
			case STATE.PICKUP:
				ExecPickUp();
				break;
		}
	}

	///
	///  ポーズ操作.
	///
	public void SetPause( bool pause ) {
		// Only the speed of the clip that was last started changes. Update itself stops through
		// the m_Pause check.
		AnimationState state = null;
		m_Pause = pause;
		// アニメーションのポーズ操作.
		if( m_Animation != null && m_AnimString != string.Empty ) {
			state = m_Animation[ m_AnimString ];
			if( state != null ) {
				state.speed = m_Pause ? 0.0f : 1.0f;
			}
		}
	}

	//////////////
	// 情報取得 //
	//////////////
	public FishParam GetFishParam() {
		return m_Param;
	}
	public FISH_INDEX GetFishKind() {
		return m_FishKind;
	}
	public float GetSize() {
		return m_Size;
	}
	public FISH_SIZE_RARITY GetSizeRarity() {
		return m_SizeRarity;
	}
	public FISH_RARITY GetRarity() {
		return m_Param.Rarity;
	}
	public int GetExp() {
		// The result is truncated: Exp 100 with size scale 1.5 gives 150, and Exp 5 with scale 1.3
		// gives 6.
		return (int)( (float)m_Param.Exp * m_SizeScale );
	}
	public int GetPoint() {
		return (int)( (float)m_Param.Point * m_SizeScale );
	}

	/// <summary>
	///  持ち方. AUTOは大きさで決める.
	/// </summary>
	public FISH_HAND_KIND GetHandKind() {
		if( m_Param.FishHandKind != FISH_HAND_KIND.AUTO ) {
			return m_Param.FishHandKind;
		}
		// The big threshold is checked first, so a size at or above both thresholds counts as BIG.
		if( m_Size >= sParamManager.GetFishBigSize() ) {
			return FISH_HAND_KIND.BIG;
		}
		if( m_Size >= sParamManager.GetFishMiddleSize() ) {
			return FISH_HAND_KIND.MIDDLE;
		}
		return FISH_HAND_KIND.NOMAL;
	}

	public Vector3 GetHeadPosition() {
		if( m_Head != null ) {
			return m_Head.position;
		}
		return transform.position;
	}

	public float GetFishFullLength() {
		return m_FullLength;
	}
	public float GetPickUpLimitTime() {
		return PickUpLimitTime;
	}

	// ファイト.
	public ACTION GetEscapeIndex() {
		return m_Action;
	}

	/// <summary>
	///  逃げる力. 左がマイナス、右がプラス、まっすぐと待機は0.
	/// </summary>
	public float GetEscapePower() {
		// For example, riots 30 with a normalize value of 100 gives -0.3 for ESC_LEFT and 0.3 for
		// ESC_RIGHT.
		float power = m_Riots / sParamManager.GetFishPowerNormalize();
		if( m_Action == ACTION.ESC_LEFT ) {
			return -power;
		}
		if( m_Action == ACTION.ESC_RIGHT ) {
			return power;
		}
		return 0.0f;
	}
	public float GetEscapeAngle( float rodYAngleMax ) {
		return GetEscapePower() * rodYAngleMax;
	}

	/// <summary>
	///  逆へ振った竿の効き. 強く走るほど効かない.
	/// </summary>
	public float GetPullPersec() {
		// An escape power of 0.3 gives 1 / 1.3, about 0.77, and a straight run or no run gives 1.
		return 1.0f / ( 1.0f + Mathf.Abs( GetEscapePower() ) );
	}

	/// <summary>
	///  まっすぐ走る時の連打の上限(毎秒この分減る).
	/// </summary>
	public float GetContinuousHitsMax() {
		return m_Riots;
	}

	/// <summary>
	///  掛けた時の距離に対する今の距離の割合(まだ測っていなければ1). clampで0..1に収める.
	/// </summary>
	public float GetRodDisPer( bool clamp ) {
		float per = 1.0f;
		// A start of 20 and a current distance of 5 give 0.25. A fish farther out than at the
		// start gives more than 1 unless clamped.
		if( m_RodDistanceStart > 0.0f ) {
			per = m_RodDistance / m_RodDistanceStart;
		}
		if( clamp ) {
			per = Mathf.Clamp01( per );
		}
		return per;
	}

	/// <summary>
	///  このフレームに竿へ寄った距離(離れればマイナス).
	/// </summary>
	public float GetDistance() {
		return m_Distance;
	}

	//////////////
	// 設定関連 //
	//////////////
	public void SetAddPower( float power ) {
		m_AddPower = power;
	}
	public void SetDeffencePoint( float point ) {
		m_DeffencePoint = point;
	}
	public void SetEscapeSpeed( float speed ) {
		m_EscapeSpeed = speed;
	}
	public void SetRiotsPoint( float min, float max ) {
		m_RiotsPointMin = min;
		m_RiotsPointMax = max;
	}
	public void SetKind( FISH_KIND kind ) {
		m_Kind = kind;
	}

	/// <summary>
	///  フッキングの猶予. レアな魚ほど短い(A 0.6秒 .. E 1.4秒).
	/// </summary>
	public void SetHookTime( FISH_RARITY rarity ) {
		m_HookTime = HookTimeMin + HookTimeStep * (int)rarity;
	}

	public void SetPressureCount( float pressure, float rodAttack ) {
		m_Pressure	= pressure;
		m_RodAttack	= rodAttack;
	}
	public void SetPenalty( float penalty ) {
		m_Penalty = penalty;
	}
	public void SetRodDistance( float distance ) {
		m_RodDistance = distance;
		// Only the first call after Init or ReqHook fixes the start distance; later calls update
		// the current one only.
		if( m_RodDistanceStart < 0.0f ) {
			m_RodDistanceStart = distance;
		}
	}

	///
	///  リクエスト関連.
	///

	/// <summary>
	///  出現リクエスト(魚影としてルアーへ泳ぎ寄る).
	/// </summary>
	public bool ReqAppearance() {
		Color color;
		// Without a lure the request fails and the state stays unchanged.
		if( Main.GetLure() == null ) {
			return false;
		}
		// 魚影は島の海の色.
		if( m_Param.Kind == FISH_KIND.SHADOW ) {
			color = sParamManager.GetFishShadowColor( Main.GetMapKind() );
			foreach( Renderer render in GetComponentsInChildren< Renderer >() ) {
				render.material.color = color;
			}
		}
		transform.position = GetSwimPosition( transform.position );
		m_State = STATE.APPEARANCE;
		return true;
	}

	/// <summary>
	///  食いついている(掛かってから引き寄せきるまでも含む).
	/// </summary>
	public bool IsBite() {
		return ( m_State == STATE.BITE || m_State == STATE.FIGHT || m_State == STATE.PICKUP_LOCK );
	}

	/// <summary>
	///  フッキング. 食いつく前なら早すぎで、魚は逃げる.
	/// </summary>
	public bool ReqHook() {
		// A hook before the bite sends the fish away. This call returns false even when ReqEscape
		// refuses during pickup.
		if( m_State != STATE.BITE ) {
			ReqEscape();
			return false;
		}
		m_State				= STATE.FIGHT;
		m_ActionCount		= 0;
		m_Pressure			= 0.0f;
		m_Penalty			= 0.0f;
		m_RodDistanceStart	= -1.0f;
		m_Distance			= 0.0f;
		// m_ActionCount is 0 here, so the first run gets no AddPower bonus to its riots.
		NextAction();
		return true;
	}

	/// <summary>
	///  逃げるリクエスト. 逃げ終わると自分で魚管理の枠を空ける. 釣り上げた後は逃げない.
	/// </summary>
	public bool ReqEscape() {
		if( m_State == STATE.PICKUP || m_State == STATE.GET ) {
			return false;
		}
		// 逃げている最中なら何もしない.
		if( m_State != STATE.ESCAPE ) {
			m_State		= STATE.ESCAPE;
			m_Action	= ACTION.READY;
			m_Timer		= EscapeTime;
		}
		return true;
	}

	/// <summary>
	///  引き寄せ完了(その場で止まる).
	/// </summary>
	public bool ReqPickUpLock() {
		// The state is set unconditionally. IsBite stays true in PICKUP_LOCK, while Update no
		// longer moves the fish.
		m_State		= STATE.PICKUP_LOCK;
		m_Action	= ACTION.READY;
		m_Distance	= 0.0f;
		return true;
	}

	/// <summary>
	///  釣り上げ. 頭を水面に出し、riseLengthだけ持ち上がる.
	/// </summary>
	public bool ReqPickUp( Vector3 pos, float riseLength ) {
		m_State		= STATE.PICKUP;
		m_Action	= ACTION.READY;
		pos.y = Main.GetSeaHeight();
		// 頭を上に.
		transform.rotation = Quaternion.Euler( -90.0f, 0.0f, 0.0f );
		transform.position += pos - GetHeadPosition();
		m_FullLength	= riseLength;
		// A rise length of 2 gives 4 units per second, so ExecPickUp lifts the fish fully in 0.5
		// seconds.
		m_RiseSpeed		= riseLength / RiseTime;
		return true;
	}

	/// <summary>
	///  クマの手に持たれる(Playerが親を替えた後). 小さい魚は口を持ってぶら下げ、中くらいは抱える.
	/// </summary>
	public bool ReqGetFish( bool midFish ) {
		m_State = STATE.GET;
		// Without a parent only the state changes, and the transform is left as it is.
		if( transform.parent != null ) {
			transform.localPosition = Vector3.zero;
			transform.localRotation = midFish ? Quaternion.identity : Quaternion.Euler( -90.0f, 0.0f, 0.0f );
		}
		return true;
	}

	/// <summary>
	///  大物は船のロケーターに吊るす.
	/// </summary>
	public bool ReqGetBigFish( Transform locator ) {
		m_State = STATE.GET;
		if( locator != null ) {
			transform.parent		= locator;
			transform.localPosition	= Vector3.zero;
			transform.localRotation	= Quaternion.identity;
		}
		return true;
	}

	/// <summary>
	///  スペシャルはMainが置いた位置でまっすぐ立つ.
	/// </summary>
	public bool ReqGetSpecialFish() {
		m_State = STATE.GET;
		transform.rotation = Quaternion.identity;
		return true;
	}

	//////////////////////
	// サイズ関連(共通) //
	//////////////////////

	/// <summary>
	///  大きさの抽選. SizeMin..SizeMaxを5つに分け、サイズのレア度の帯(Aが一番大きい)の中で決める.
	/// </summary>
	static public float GetFishSizeCalc( FISH_INDEX index, FISH_SIZE_RARITY rarity ) {
		sParamManager	paramMgr;
		FishParam		param = null;
		float			band;
		float			min;

		paramMgr = Main.GetParamManager();
		if( paramMgr != null ) {
			param = paramMgr.GetFishParam( index );
		}
		if( param == null ) {
			return 0.0f;
		}
		if( rarity == FISH_SIZE_RARITY.NONE ) {
			rarity = FISH_SIZE_RARITY.E;
		}
		// With SizeMin 10, SizeMax 60 and five bands, each band is 10 wide. A rarity two steps
		// above E gives min 30 and a draw in 30..40, raised to the small-size floor if it falls
		// below it.
		band = ( param.SizeMax - param.SizeMin ) / SizeRarityNum;
		min	 = param.SizeMin + band * ( (int)FISH_SIZE_RARITY.E - (int)rarity );
		return Mathf.Max( Random.Range( min, min + band ), sParamManager.GetFishSmallSize() );
	}

	/// <summary>
	///  大きさの倍率. SizeMinで1、SizeMaxで1+FishScaleMax. 幅が無ければ1.
	/// </summary>
	static public float GetFishSizeScale( float min, float max, float size ) {
		if( max <= min ) {
			return 1.0f;
		}
		// With min 10, max 60, size 35 and FishScaleMax 0.5, the result is 1 + 0.5 * 0.5 = 1.25.
		// Sizes outside the range are clamped to 1 or 1.5.
		return 1.0f + Mathf.Clamp01( ( size - min ) / ( max - min ) ) * sParamManager.GetFishScaleMax();
	}

	/// <summary>
	///  走る時に竿を引っ張る強さ(竿と魚の角度に掛ける).
	/// </summary>
	static public float GetRodYEscapePullPowerCalc( float escapeSpeed ) {
		return escapeSpeed * sParamManager.RodYEscapePullPower;
	}

	//////////////
	// 実行関連 //
	//////////////

	///
	///  出現(ルアーへ泳ぎ寄る).
	///
	private void ExecAppearance() {
		LureBase	lure = Main.GetLure();
		Vector3		target;
		Vector3		rodPos = Vector3.zero;

		if( lure == null ) {
			ReqEscape();
			return;
		}
		// The target is recomputed every frame, so the fish follows a moving lure at its depth.
		target = GetSwimPosition( lure.GetPosition() );
		if( MoveTo( target, SwimSpeed * Time.deltaTime ) == false ) {
			return;
		}
		// 竿に近すぎるルアーには食いつかない.
		if( GetRodSeaPosition( ref rodPos ) && Vector3.Distance( rodPos, target ) < sParamManager.GetFishArrivalMinDistance() ) {
			ReqEscape();
			return;
		}
		m_State = STATE.BITE;
		m_Timer = m_HookTime;
		if( GUIFace.fishHookTime != null ) {
			GUIFace.fishHookTime.SetActive( true );
		}
	}

	///
	///  食いつき中(ルアーをくわえている).
	///
	private void ExecBite() {
		LureBase lure = Main.GetLure();
		if( lure != null ) {
			// The whole body shifts by the head's offset, so the head stays on the lure.
			transform.position += GetSwimPosition( lure.GetPosition() ) - GetHeadPosition();
		}
		// ダイアログ(チュートリアル)を読んでいる間は待つ.
		if( GUIMain.finishDialog == false ) {
			return;
		}
		m_Timer -= Time.deltaTime;
		if( m_Timer <= 0.0f ) {
			// 遅すぎ.
			ReqEscape();
		}
	}

	///
	///  ファイト中. 竿の引きで寄り、逃げる速さとペナルティで離れ、左右の走りでは横へも動く.
	///
	private void ExecFight() {
		Vector3	rodPos	= Vector3.zero;
		Vector3	pos		= Vector3.zero;
		Vector3	dir		= Vector3.zero;
		Vector3	move	= Vector3.zero;
		float	prevlen	= 0.0f;
		float	power	= 0.0f;
		float	pull	= 0.0f;
		float	away	= 0.0f;

		// Without a rod the whole frame is skipped, including the run timer.
		if( GetRodSeaPosition( ref rodPos ) == false ) {
			return;
		}

		// 走りの切り替え.
		m_ActionTime -= Time.deltaTime;
		if( m_ActionTime <= 0.0f ) {
			NextAction();
		}

		pos = transform.position;
		// The distance is measured from the head, while the direction comes from the body position
		// flattened to the horizontal.
		prevlen = Vector3.Distance( rodPos, GetHeadPosition() );
		dir = pos - rodPos;
		dir.y = 0.0f;
		dir = Vector3.Normalize( dir );

		// 竿へ寄る(竿の攻撃と魚の防御の比).
		power = m_RodAttack + m_DeffencePoint;
		if( power > 0.0f ) {
			pull = m_Pressure * PullSpeed * m_RodAttack / power;
		}
		// 離れる.
		away = ( m_EscapeSpeed * sParamManager.GetFishEscapeSpeed() - pull ) * Time.deltaTime;
		away += m_Penalty / sParamManager.GetFishPowerNormalize();
		m_Penalty = 0.0f;
		// 竿を越えて寄らない.
		if( away < -prevlen ) {
			away = -prevlen;
		}
		// 竿から見て右がプラス.
		move = dir * away + Vector3.Cross( Vector3.up, dir ) * ( GetEscapePower() * SwimSpeed * Time.deltaTime );

		transform.position = GetSwimPosition( pos + move );
		if( move.sqrMagnitude > 0.0f ) {
			transform.rotation = Quaternion.LookRotation( move );
		}
		// This is positive when the head got closer to the rod this frame.
		m_Distance = prevlen - Vector3.Distance( rodPos, GetHeadPosition() );
	}

	///
	///  逃げる(竿から離れ、時間が来たら魚管理から自分を外す).
	///
	private void ExecEscape() {
		Vector3			rodPos	= Vector3.zero;
		// Without a rod the fish keeps swimming along its current facing.
		Vector3			dir		= transform.forward;
		sFishManager	fishMgr;

		if( GetRodSeaPosition( ref rodPos ) ) {
			dir = transform.position - rodPos;
		}
		dir.y = 0.0f;
		dir = Vector3.Normalize( dir );
		// The check guards against a zero direction, which LookRotation cannot use.
		if( dir.sqrMagnitude > 0.0f ) {
			transform.rotation = Quaternion.LookRotation( dir );
		}
		transform.position += dir * SwimSpeed * Time.deltaTime;

		m_Timer -= Time.deltaTime;
		if( m_Timer <= 0.0f ) {
			// The state is set to READY before the release, so Update stops even when no fish
			// manager is found.
			m_State = STATE.READY;
			fishMgr = Main.GetFishManager();
			if( fishMgr != null ) {
				fishMgr.Release( m_Index );
			}
		}
	}

	///
	///  釣り上げ(全長分持ち上がる).
	///
	private void ExecPickUp() {
		float step = 0.0f;
		if( m_FullLength <= 0.0f ) {
			return;
		}
		step = m_RiseSpeed * Time.deltaTime;
		// The last step is clamped. A length of 2 at speed 4 with 0.2-second frames rises 0.8,
		// 0.8, then 0.4.
		if( step > m_FullLength ) {
			step = m_FullLength;
		}
		transform.position += Vector3.up * step;
		m_FullLength -= step;
	}

	/// <summary>
	///  次の走り. 魚は左右・まっすぐを替えながら走り、魚以外(ANOTHER)はまっすぐだけ.
	///  走る時間はFightTimeMaxのFishActionMin..Max倍、暴れ値は走る毎にAddPowerずつ強くなる.
	/// </summary>
	private void NextAction() {
		ACTION next = ACTION.ESC_CENTER;
		if( m_Kind == FISH_KIND.FISH ) {
			// 今と違う走りにする.
			next = (ACTION)Random.Range( (int)ACTION.ESC_LEFT, (int)ACTION.ESC_CENTER );
			if( next >= m_Action && m_Action != ACTION.READY ) {
				next++;
			}
		}
		m_Action		= next;
		// With riots 10..20 and AddPower 5, the third run (count 2) gets 20..30.
		m_Riots			= Random.Range( m_RiotsPointMin, m_RiotsPointMax ) + m_AddPower * m_ActionCount;
		m_ActionTime	= sParamManager.GetFightTimeMax() * Random.Range( sParamManager.GetFishActionMin(), sParamManager.GetFishActionMax() );
		m_ActionCount++;
	}

	/// <summary>
	///  targetへstepだけ進む. 着いたらtrue.
	/// </summary>
	private bool MoveTo( Vector3 target, float step ) {
		Vector3 dir = target - transform.position;
		float	len = dir.magnitude;
		// When the target is within the step the fish snaps to it without turning.
		if( len <= step ) {
			transform.position = target;
			return true;
		}
		dir /= len;
		transform.rotation = Quaternion.LookRotation( dir );
		transform.position += dir * step;
		return false;
	}

	/// <summary>
	///  泳ぐ高さ(ルアーと同じ深さ).
	/// </summary>
	private Vector3 GetSwimPosition( Vector3 pos ) {
		// Every swimming position is forced to the lure's depth below the sea surface.
		pos.y = Main.GetSeaHeight() - LureBase.Height;
		return pos;
	}

	/// <summary>
	///  竿の位置を海面の高さで(Mainが距離を測るのと同じ).
	/// </summary>
	private bool GetRodSeaPosition( ref Vector3 pos ) {
		RodBase rod = Main.GetRod();
		if( rod == null ) {
			return false;
		}
		pos = rod.GetPosition();
		pos.y = Main.GetSeaHeight();
		return true;
	}
}
