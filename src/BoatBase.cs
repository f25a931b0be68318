/*
 * Places a boat model at a fishing spot, finds the animated nodes that the captain, monsters, rod
 * and splash effects attach to, and spawns wake ripples while unpaused. Callers run Init first: it
 * positions the boat, caches the nodes, calls the virtual PartsInit so a subclass can look up its
 * own mesh parts, and then starts the looping idle clip. Update spawns ripples once a second into
 * two fixed pools of 16 slots. SetPause freezes those ripples, the sea sound and the current clip
 * together. Release destroys the event splashes and hands both pools to Common; subclasses
 * override the visibility modes and render layer.
 */
using UnityEngine;
using ex2D;

/// <summary>
/// 船ベース
/// </summary>
public class BoatBase : MonoBehaviour
{
	/// <summary>
	/// NONE (-1) means no kind has been set; NUM equals 4, the count of kinds from DEFAULT to
	/// BOAT_3.
	/// </summary>
	public enum KIND
	{
		NONE = -1,
		DEFAULT,
		BOAT_1,
		BOAT_2,
		BOAT_3,
		NUM
	};
	public enum PIECE
	{
		NONE = -1,
		P_1,
		P_2,
		P_3,
		P_4,
		P_5,
		P_6,
		NUM
	};
	/// <summary>
	/// Equals 6, the number of values from P_1 to P_6.
	/// </summary>
	public const int PIECE_MAX = (int)PIECE.NUM;

	private bool	m_Pause = false;
	private KIND	m_Kind = KIND.NONE;
	private GameObject m_BowCaptain = null;				// キャプテンだって！
	private GameObject m_BrinonoLeft = null;				// モンスター左
	private GameObject m_BrinonoRight = null;				// モンスター右
	private GameObject m_BrinonoCenter = null;				// モンスター真ん中
	private GameObject m_NodeRod = null;				// 竿ノード
	private GameObject m_FishHook = null;				// 針
	private GameObject m_EffectLeftLoc = null;			// エフェクト左
	private GameObject m_EffectRightLoc = null;			// エフェクト右
	/// <summary>
	/// Nonzero means a sea sound handle is held; SetPause only touches the sound when this is
	/// nonzero.
	/// </summary>
	private int m_hSound = 0;							// 海の音
	private Animation m_Animation = null;				// 船のアニメーション
	/// <summary>
	/// Name of the clip last started through Common.PlayAnim; SetPause uses it to index
	/// m_Animation, and string.Empty means no clip is recorded.
	/// </summary>
	private string m_AnimString = string.Empty;			// 設定したアニメ
	private bool m_EffectFlag = false;					// 波しぶきた通すか？
	/// <summary>
	/// Fixed pools of 16 ripple instances each; a null slot, or a destroyed object, which Unity's
	/// == treats as null, counts as free, so at most 16 of each kind exist at once.
	/// </summary>
	private GameObject[] m_ShipRippleObjects = new GameObject[16];	// 船の波しぶき
	private GameObject[] m_ShipSideRippleObjects = new GameObject[16];	// 船の横波しぶき
	/// <summary>
	/// Seconds accumulated since the last timed ripple spawn in Update.
	/// </summary>
	private float m_EffectTime = 0.0f;									// 波しぶきインターバル
	private GameObject m_EffectShipRipple = null;						// 元のぶち当たり波しぶき
	private GameObject m_EffectShipSideRipple = null;					// 元の横波しぶき
	private GameObject m_EffectShipEventLeft = null;					// 船の左エフェクト
	private GameObject m_EffectShipEventRight = null;					// 船の右エフェクト

	/// <summary>
	/// 船のパーツを初期化
	/// </summary>
	public virtual bool PartsInit(){ return true; }

	/// <summary>
	/// 表示非表示
	/// </summary>
	public virtual void SetVisible( bool visible ){}

	/// <summary>
	/// ノーマル設定
	/// </summary>
	public virtual void SetNormalMode(){}

	/// <summary>
	/// 大漁モード
	/// </summary>
	public virtual void SetBigGetMode(){}

	/// <summary>
	/// つり中
	/// </summary>
	public virtual void SetFishingMode(){}

	/// <summary>
	/// IDゲット
	/// </summary>
	public KIND GetKind()
	{
		return m_Kind;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init( KIND kind, Transform fishLoc, bool effectFlag = true, bool eventEffectFlag = false )
	{
		// Copies the locator's world position and rotation once, so moving fishLoc later does not
		// move the boat.
		Init( kind, fishLoc.position, fishLoc.rotation, effectFlag, eventEffectFlag );
	}
	public void Init( KIND kind, Vector3 pos, Quaternion rot, bool effectFlag = true, bool eventEffectFlag = false )
	{
		Transform node = null;

		// Cached here because SetPause and PlayAnim work through m_Animation later.
		m_Animation = animation;
		m_Kind = kind;
		m_EffectFlag = effectFlag;
		m_EffectShipRipple = Main.GetEffectShipRipple();
		m_EffectShipSideRipple = Main.GetEffectShipSideRipple();
		if( Property.debugLog )
		{
			if( m_EffectShipRipple == null ){ Debug.LogError( "BoatBase m_EffectShipRipple Error!!!" ); }
			if( m_EffectShipSideRipple == null ){ Debug.LogError( "BoatBase m_EffectShipRippleSide Error!!!" ); }
		}
		// Positions the boat before any child lookup; see SetFishLocator for the 2 unit drop.
		if( SetFishLocator( pos, rot ) == false ) { if( Property.debugLog ){ Debug.LogError( "BoatBase SetFishLocator Error!!!" ); } }

		//モンスター位置
		node = transform.FindChild( "chr_null/root_joint/root_mot/brinono_pos_L" );
		// A missing node leaves its field null and is only reported when Property.debugLog is on;
		// SetBrinono, SetRod and the position getters need their node to exist in the model.
		if( node != null ){ m_BrinonoLeft = node.gameObject; }
		if( Property.debugLog && m_BrinonoLeft == null ){ Debug.LogError( this + " BoatBase m_BrinonoLeft Error!!!" ); }

		node = transform.FindChild( "chr_null/root_joint/root_mot/brinono_pos_R" );
		if( node != null ){ m_BrinonoRight = node.gameObject; }
		if( Property.debugLog && m_BrinonoRight == null ){ Debug.LogError( this + " BoatBase m_BrinonoRight Error!!!" ); }

		node = transform.FindChild( "chr_null/root_joint/root_mot/brinono_pos_C" );
		if( node != null ){ m_BrinonoCenter = node.gameObject; }
		if( Property.debugLog && m_BrinonoCenter == null ){ Debug.LogError( this + " BoatBase m_BrinonoCenter Error!!!" ); }
		
		//竿の位置
		node = transform.FindChild( "chr_null/root_joint/root_mot/rot_loc" );
		if( node != null ){ m_NodeRod = node.gameObject; }
		if( Property.debugLog && m_NodeRod == null ){ Debug.LogError( this + " BoatBase m_NodeRod Error!!!" ); }

		//船首 with キャプテン
		node = transform.FindChild( "chr_null/root_joint/root_mot/brinono_OP" );
		if( node != null ){ m_BowCaptain = node.gameObject; }

		//エフェクト位置
		node = transform.FindChild( "chr_null/root_joint/root_mot/front_L_loc" );
		if( node != null ){ m_EffectLeftLoc = node.gameObject; }
		node = transform.FindChild( "chr_null/root_joint/root_mot/front_R_loc" );
		if( node != null ){ m_EffectRightLoc = node.gameObject; }
		// PartsInit runs after all node lookups, so a subclass can use them; a false result is
		// only logged and Init carries on to the animation setup.
		if( Property.debugLog && m_BowCaptain == null ){ Debug.LogError( this + " BoatBase m_BowCaptain Error!!!" ); }

		// パーツ共通部分を初期化
		if( PartsInit() == false ){ if( Property.debugLog ){ Debug.LogError( this + " PartsInit Error!!" ); } }

		// アニメ初期化
		if( m_Animation != null )
		{
			// Makes idle loop before PlayAnim starts it at the end of Init.
			if( Common.SetAnimationMode( ref m_Animation, "idle", WrapMode.Loop ) == false )
			{
			}
		}
		if( Property.debugLog && animation.clip == null ){ Debug.LogWarning( this + " animation.clip Error" ); }
	
		// One instance of the shared event splash prefab is parented at each front locator with
		// zero offset, so both ride the boat's animation; both front locators must exist when this
		// flag is true.
		if( eventEffectFlag )
		{
			GameObject effect = Main.GetEffectShipEventSplash();
			if( effect != null )
			{
				m_EffectShipEventLeft = (GameObject)Object.Instantiate( effect );
				if( m_EffectShipEventLeft != null )
				{
					m_EffectShipEventLeft.transform.parent = m_EffectLeftLoc.transform;
					m_EffectShipEventLeft.transform.localPosition = Vector3.zero;
				}
			}
			if( effect != null )
			{
				m_EffectShipEventRight = (GameObject)Object.Instantiate( effect );
				if( m_EffectShipEventRight != null )
				{
					m_EffectShipEventRight.transform.parent = m_EffectRightLoc.transform;
					m_EffectShipEventRight.transform.localPosition = Vector3.zero;
				}
			}
		}
		// Passes m_AnimString by ref so PlayAnim can record the clip name that SetPause reads.
		Common.PlayAnim( m_Animation, "idle", ref m_AnimString, 1.0f );
	}

	/// <summary>
	/// 解放
	/// </summary>
	public void Release()
	{
		// Nulling each field after Destroy lets a second Release call skip it; the ripple pools go
		// to Common.ReleaseEffect.
		if( m_EffectShipEventLeft != null )
		{
			Object.Destroy( m_EffectShipEventLeft );
			m_EffectShipEventLeft = null;
		}
		if( m_EffectShipEventRight != null )
		{
			Object.Destroy( m_EffectShipEventRight );
			m_EffectShipEventRight = null;
		}
		Common.ReleaseEffect( ref m_ShipRippleObjects );
		Common.ReleaseEffect( ref m_ShipSideRippleObjects );
	}

	/// <summary>
	/// ポーズ
	/// </summary>
	public void SetPause( bool pause )
	{
		// Resume sets the clip speed back to exactly 1, not to whatever speed it had before
		// pausing.
		m_Pause = pause;
		SetPauseEffect( pause );
		if( m_hSound != 0 ) { SoundManager.PauseSE( m_hSound, m_Pause ); }
		if( m_Pause )
		{
			if( m_AnimString != string.Empty ){ m_Animation[ m_AnimString ].speed = 0.0f; }
		}
		else
		{
			if( m_AnimString != string.Empty ){ m_Animation[ m_AnimString ].speed = 1.0f; }
		}
	}

	/// <summary>
	/// アップデート
	/// </summary>
	private void Update()
	{
		GameObject obj = null;
		Vector3 pos = Vector3.zero;
		
		// While paused the timer does not advance, so no ripples pile up to spawn on resume.
		if( m_Pause ){ return; }

		if( m_EffectFlag )
		{
			m_EffectTime += Time.deltaTime;
			// The timer resets to 0 instead of subtracting 1, so overshoot is dropped: at 60 fps,
			// about 0.0167 s a frame, the sum reaches 1 around the 60th frame and any excess above
			// 1.0 is lost.
			if( m_EffectTime >= 1.0f )
			{
				m_EffectTime = 0.0f;

				// Each spawn sits at the boat's x and z with y set to the sea height and takes the
				// boat's rotation; localPosition matches world space only if CreateEffect leaves
				// the object unparented.
				if( Common.CreateEffect( m_EffectShipRipple, ref obj, ref m_ShipRippleObjects ) )
				{
					pos = transform.position;
					pos.y = Main.GetSeaHeight();
					obj.transform.localPosition = pos;
					obj.transform.localRotation = transform.rotation;
				}
				if( Common.CreateEffect( m_EffectShipSideRipple, ref obj, ref m_ShipSideRippleObjects ) )
				{
					pos = transform.position;
					pos.y = Main.GetSeaHeight();
					obj.transform.localPosition = pos;
					obj.transform.localRotation = transform.rotation;
				}
			}
		}		
	}

	/// <summary>
	/// プレイヤー設定
	/// </summary>
	public void SetPlayer( GameObject player )
	{
	}

	public void SetCaptainBow( GameObject cap )
	{
		// Parent first, then zero the local pose, so the captain sits exactly on brinono_OP and
		// follows its animation.
		cap.transform.parent = m_BowCaptain.transform;
		cap.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		cap.transform.localRotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );
	}
	
	/// <summary>
	/// Same attach-and-zero pattern as SetCaptainBow, but onto the centre node brinono_pos_C.
	/// </summary>
	public void SetBrinono( GameObject cap )
	{
		cap.transform.parent = m_BrinonoCenter.transform;
		cap.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		cap.transform.localRotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );
	}

	/// <summary>
	/// 竿セット
	/// </summary>
	public void SetRod( RodBase rod, bool touchFlag = false )
	{
		// Reparenting keeps the rod's world pose, so position and the 2x scale are set afterwards;
		// with touchFlag true the rotation is left as the reparenting produced it.
		rod.transform.parent = m_NodeRod.transform;
		rod.transform.localPosition = Main.RodPosition;
		rod.transform.localScale = new Vector3( 2.0f, 2.0f, 2.0f );
		if( touchFlag == false )
		{
			rod.transform.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// モンスター位置左
	/// </summary>
	public Vector3 GetBrinonoPositionLeft()
	{
		// Returns the node's position relative to its parent, not in world space; the right and
		// centre getters do the same.
		return ( m_BrinonoLeft.transform.localPosition );
	}

	/// <summary>
	/// モンスター位置右
	/// </summary>
	public Vector3 GetBrinonoPositionRight()
	{
		return ( m_BrinonoRight.transform.localPosition );
	}

	/// <summary>
	/// モンスター位置真ん中
	/// </summary>
	public Vector3 GetBrinonoPositionCenter()
	{
		return ( m_BrinonoCenter.transform.localPosition );
	}

	/// <summary>
	/// エフェクト一時停止
	/// </summary>
	public void SetPauseEffect( bool pause )
	{
		Common.SetPauseEffect( pause, ref m_ShipRippleObjects );
		Common.SetPauseEffect( pause, ref m_ShipSideRippleObjects );
	}

	/// <summary>
	/// 船のあたり波しぶき
	/// </summary>
	public bool CreateEffectShipEffect()
	{
		// Fills the first free slot of the 16; returns false if the prefab is missing or every
		// slot is taken, and true once a free slot is found, even if Instantiate gave null.
		bool bFlag = false;
		Vector3 pos = Vector3.zero;

		if( m_EffectShipRipple == null ){ return false; }
		for( int i = 0; i < m_ShipRippleObjects.Length; i++ )
		{
			if( m_ShipRippleObjects[ i ] == null )
			{
				m_ShipRippleObjects[ i ] = (GameObject)Object.Instantiate( m_EffectShipRipple );
				if( m_ShipRippleObjects[ i ] != null )
				{
					pos = transform.position;
					pos.y = Main.GetSeaHeight();
					m_ShipRippleObjects[ i ].transform.localPosition = pos;
					m_ShipRippleObjects[ i ].transform.localRotation = transform.rotation;
				}
				bFlag = true;
				break;
			}
		}
		return bFlag;
	}

	/// <summary>
	/// 船の横からの波しぶき
	/// </summary>
	public bool CreateEffectShipSideEffect()
	{
		// Same slot search as CreateEffectShipEffect, over the side ripple pool and prefab.
		bool bFlag = false;
		Vector3 pos = Vector3.zero;

		if( m_EffectShipSideRipple == null ){ return false; }
		for( int i = 0; i < m_ShipSideRippleObjects.Length; i++ )
		{
			if( m_ShipSideRippleObjects[ i ] == null )
			{
				m_ShipSideRippleObjects[ i ] = (GameObject)Object.Instantiate( m_EffectShipSideRipple );
				if( m_ShipSideRippleObjects[ i ] != null )
				{
					pos = transform.position;
					pos.y = Main.GetSeaHeight();
					m_ShipSideRippleObjects[ i ].transform.localPosition = pos;
					m_ShipSideRippleObjects[ i ].transform.localRotation = transform.rotation;
				}
				bFlag = true;
				break;
			}
		}
		return bFlag;
	}

	/// <summary>
	/// 釣り場セット
	/// </summary>
	public bool SetFishLocator( Vector3 pos, Quaternion rot )
	{
		// Example: pos (10, 0, 5) puts the boat at (10, -2, 5); the offset is added in world
		// space, so it lowers the boat straight down whatever rot is.
		Vector3 offsetPos = new Vector3( 0.0f, -2.0f, 0.0f );	// 船オフセット

		transform.position = pos;
		transform.rotation = rot;
		transform.position += offsetPos;
		return true;
	}

	/// <summary>
	/// Does nothing in the base class; subclasses put every cached part on the named layer.
	/// </summary>
	public virtual void SetRenderLayer( string layer ){}
}
