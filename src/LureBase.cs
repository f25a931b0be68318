/*
 * Controls a lure that is either stowed (READY) or being reeled in (WINDS_UP). Only WINDS_UP does
 * per-frame work, holding the lure just under the sea surface and turning it toward the boat. Init
 * must run first: it stores the kind, fetches that kind's parameters, sets up looping idle and
 * stop clips and starts idle. UseApply charges damage against the equipped lure's stored HP and
 * count.
 */
using UnityEngine;


/// <summary>
///  ルアークラス.
/// </summary>
public class LureBase : MonoBehaviour {

	public enum STATE	{
		READY = 0,			// 収納中.
		WINDS_UP,			// 巻き戻し中.
		NUM,
	};

	public enum KIND	{
		NONE = -1,
		DEFAULT = 0,
		LURE_1,
		LURE_2,
		LURE_3,
		LURE_4,
		LURE_5,
		LURE_6,
		LURE_7,
		LURE_8,
		LURE_9,
		NUM,
	};

	public	const float	Height = 0.2f;

	private STATE		m_State;	// 現在のルアーの状態.
	private bool		m_Pause;	// ポーズ.

	// 種類によって変動するデータ.
	private LureParam	m_Param;	// 種類毎のパラメータ.
	private KIND		m_Kind			= KIND.NONE;
	private Vector3		m_PrevPosition	= Vector3.zero;

	// アニメーション.
	private Animation	m_Animation;
	/// <summary>
	/// Holds the name of the clip last started through Common.PlayAnim; SetPause changes that
	/// clip's speed only and does nothing while the name is empty.
	/// </summary>
	private string		m_AnimString   	= string.Empty;

	///
	///  初期化.
	///
	public void Init( KIND kind ) {

		sParamManager	paramMgr;

		m_State			= STATE.READY;
		m_Pause			= false;
		m_Kind			= kind;
		m_PrevPosition	= Vector3.zero;
		m_Animation		= animation;
		m_AnimString	= string.Empty;

		// パラメータ取得.
		paramMgr = Main.GetParamManager();
		if( paramMgr != null ) {
			m_Param = paramMgr.GetLureParam( (int)m_Kind );
		}

		// フレームアニメーション設定.
		if( Common.SetAnimationSettings( ref m_Animation, "idle", WrapMode.Loop ) == false ) {
			if( Property.debugLog ) Debug.LogWarning( string.Empty + this + "SetAnimationSettings Error !!!" );
		}
		// フレームアニメーション設定.
		if( Common.SetAnimationSettings( ref m_Animation, "stop", WrapMode.Loop ) == false ) {
			if( Property.debugLog ) Debug.LogWarning( string.Empty + this + "SetAnimationSettings Error !!!" );
		}

		if( Property.debugLog && animation.clip == null ) {
			Debug.LogWarning( this + " animation.clip Error" );
		}
		// アニメーション初期設定.
		Common.PlayAnim( m_Animation, "idle", ref m_AnimString );
	}

	///
	///  更新.
	///
	private void Update () {
		// ポーズ中処理しない.
		if( m_Pause ) { return; }

		// 状態毎の処理を分ける.
		switch( m_State ) {
			case STATE.WINDS_UP:
				ExecWindsUp();
				break;
		}
	}

	///
	///  ポーズ操作.
	///
	public void SetPause( bool pause ) {
		m_Pause = pause;
		// アニメーションのポーズ操作.
		if( m_Pause ) {
			if( m_AnimString != string.Empty ) {
				m_Animation[ m_AnimString ].speed = 0;
			}
		} else {
			if( m_AnimString != string.Empty ) {
				m_Animation[ m_AnimString ].speed = 1;
			}
		}
	}

	///
	///  アクティブ操作.
	///
	public void SetActive( bool act ) {
		// アクティブ状態が変更された時のみ呼ぶ.
		if( gameObject.activeSelf != act ) {
			gameObject.SetActive( act );
		}
	}

	// 情報取得.
	public KIND GetKind() {
		return m_Kind;
	}

	///
	///  リクエスト関連.
	///

	/// <summary>
	///  収納リクエスト(状態をREADYにして非アクティブにする).
	/// </summary>
	public bool ReqReady() {
		m_State = STATE.READY;
		SetActive( false );
		return true;
	}

	/// <summary>
	///  巻き戻しリクエスト.
	/// </summary>
	public bool ReqWindsUp() {
		// Reeling can begin only from READY; a second request while already winding returns false.
		if( m_State != STATE.READY ) {
			return false;
		}
		m_State = STATE.WINDS_UP;
		return true;
	}

	// 値取得.
	public float GetDistance() {
		BoatBase boat = Main.GetBoat();
		float length = 0f;
		float prevlen = 0f;
		if( boat != null ) {
			length = Vector3.Distance( transform.position, boat.transform.position );
			prevlen = Vector3.Distance( m_PrevPosition, boat.transform.position );
		}
		// The result is positive when the lure is nearer the boat than at the last recorded
		// position; for example, 10.0 before and 9.5 now gives 0.5. With no boat, the result is 0.
		return prevlen - length;
	}

	//////////////
	// 実行関連 //
	//////////////
	///
	///  実行(巻き戻し).
	///
	private void ExecWindsUp() {

		BoatBase boat = Main.GetBoat();
		Vector3 pos		= Vector3.zero;
		Vector3 dir		= Vector3.zero;
		Quaternion rot	= Quaternion.identity;

		pos = transform.position;
		m_PrevPosition = transform.position;

		// 海面の高さからルアーの原点分下げた位置に配置.
		pos.y = Main.GetSeaHeight();
		// Subtracting GetHeight puts the lure's origin 0.2 below the sea surface; x and z keep
		// their current values.
		pos	-= GetHeight();
		dir = boat.transform.position - pos;
		dir.Normalize();
		rot = Quaternion.LookRotation( dir );

		// A Lerp factor of 1 yields rot itself, so the lure turns to face the boat fully in one
		// frame.
		transform.rotation = Quaternion.Lerp( transform.rotation, rot, 1f );

		transform.position = pos;
	}

	// 情報取得(ルアーの先端に魚をくっつけたい時とか).
	public Vector3 GetPosition() {
		Vector3 pos = transform.position;
		return pos;
	}

	// 使用.
	public bool UseApply( int damege = -1 ) {
		int hp = 0;

		// DEFAULT lures never lose HP or count and always report false.
		if( m_Kind == KIND.DEFAULT ) {
			// デフォルトは壊れない.
			return false;
		}
		// ダメージを控除.
		Data.AddEquipLureHP( m_Kind, damege );
		// The damage value is added to the HP, so the default of -1 removes one point.
		hp = Data.GetEquipLureHP( m_Kind );

		// hp0以下でTrue.
		if( hp <= 0 ) {
			// 規定数減らす.
			Data.AddEquipLureCount( m_Kind, -1 );
			// At 0 HP or less, one lure is used up, and if any remain, HP is refilled to HitPoint.
			// For example, HP 1 and count 3 become HP 0 and count 2, HP is reset, and the call
			// returns true.
			if( Data.GetEquipLureCount ( m_Kind ) > 0 ) {
				// hp上限を持たせれば次の魚が狙える.
				Data.SetEquipLureHP( m_Kind, m_Param.HitPoint );
			}
			return true;
		}

		// まだ使える.
		return false;
	}

	///
	///  原点ずらし.
	///
	public Vector3 GetHeight() {
		return ( Vector3.up * Height );
	}
	
	/// <summary>
	///  レア度の抽選.
	/// </summary>
	static public FISH_RARITY GetLotteryRarity( LureBase.KIND kind ) {
		sParamManager  paramMgr;
		LureParam lureParam		 = null;
		int		  resultRarity;

		// パラメータ取得.
		paramMgr = Main.GetParamManager();
		if( paramMgr == null ) {
			// When the parameter manager or the kind's parameters are missing, rarity E is
			// returned without rolling.
			return FISH_RARITY.E;
		}
		lureParam = paramMgr.GetLureParam( (int)kind );
		if( lureParam == null ) {
			return FISH_RARITY.E;
		}

		// ルアーのレア度抽選.
		resultRarity = Common.Dice( lureParam.RarityPer, 5 );

		if( Property.debugLog ) {
			for( int i = 0; i < lureParam.RarityPer.Length; i++ ) {
				Debug.Log( "lure.SizeRarityPer " + lureParam.GetName() + " " + (FISH_RARITY)i + " " + lureParam.RarityPer[ i ] );
			}
			Debug.Log( "lure Choice " + (FISH_RARITY)resultRarity );
		}

		// The index Common.Dice picks from RarityPer is cast straight to FISH_RARITY, so table
		// position i maps to rarity value i.
		return (FISH_RARITY)resultRarity;
	}
}
