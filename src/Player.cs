/*
 * Drives a Unity character's animation and movement through a per-frame state machine. Public Req
 * methods queue a state through ReqState, and Update runs the current state's Exec method before
 * applying the queued state, so at most one transition lands per frame. Init must run first: it
 * caches the Animation component, loads clips from Resources, hides the eye and mouth renderers
 * and finds the hand bone that fish are parented to. On the boat, the character crosses between a
 * left and a right point whenever the rod comes nearly in line with it, then turns back to face
 * forward. In the title scene, initializeOpenngRoot fills waypoint routes that ExecTitle walks,
 * alternating two looping routes after a starting one.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public enum KIND
	{
		NONE = -1,

		DEFAULT = 0,	//白くま
		PLAYER_1,		//黒くま
		PLAYER_2,		//あおくま
		PLAYER_3,		//Mr.
		PLAYER_4,		//サンタクロース
		PLAYER_5,		//こあくま
		PLAYER_6,		//サムライ
		PLAYER_7,		//ねこちゃん

		NUM
	};

	public enum STATE
	{
		READY = 0,
		FISH_GET,
		SHIP_READY,
		SHIP_START,
		SHIP_MOVE,
		SHIP_TURN,
		SHIP_END,
		SHIP_COMMON_WAIT,
		TITLE,

		NUM
	}

	private const int OPENING_ROOT_NUM = 3;				// 移動ルートの数
	private const int OPENING_ROOT_NODE_MAX = 9;			// 各移動ルートのノードの最大数

	/// <summary>
	/// Units per second; ExecTitle multiplies it by Time.deltaTime to get each frame's step length.
	/// </summary>
	public const float m_RunSpeed = 1.4f;				// 走る速さ
	private const float TURN_TIME = 0.5f; //船の上での回転する時間(秒)

	/// <summary>
	/// Changed only when Update applies m_NextState, except that initializeOpenngRoot sets TITLE
	/// directly.
	/// </summary>
	private Player.STATE m_State;

	/// <summary>
	/// STATE.NUM means no transition is queued; while another value is held, ReqState ignores new
	/// requests.
	/// </summary>
	private STATE m_NextState = STATE.NUM;
	private bool m_Pause;

	private Animation m_Animation;
	/// <summary>
	/// Passed by reference to Common.PlayAnim, and read by SetPause, IsAnimFinish, RandIdle and
	/// ReqShipAnim to tell which clip is current.
	/// </summary>
	private string m_AnimString = string.Empty;

	private BrinonoClothesParam m_Param;

	private KIND m_Kind = KIND.NONE;

	/// <summary>
	/// Stays null if the hand bone is not found in Init, and then SetFishHand returns false.
	/// </summary>
	private GameObject m_FishHand;

	//SHIP系
	private Vector3 m_NowPos = Vector3.zero;
	/// <summary>
	/// Local-space start and end of one boat crossing, set by CheckRod and interpolated by
	/// ExecShipMove.
	/// </summary>
	private Vector3 m_TargetPos = Vector3.zero;
	/// <summary>
	/// Seconds elapsed in ExecShipMove, but a 0 to 1 blend factor in ExecShipTurn.
	/// </summary>
	private float m_MoveTime;

	/// <summary>
	/// -1 after ClearGame, 0 for heading left, 1 for heading right; CheckRod flips it on each
	/// crossing.
	/// </summary>
	private int m_MoveIndex = -1;

	private Quaternion m_MoveRot = Quaternion.identity;

	//オープニング用
	private int m_OPCurrentRoot = 0;	// 現在走っている移動ルート
	private int m_OPCurrentNode = 0;	// 移動ルート上の現在のノード

	/// <summary>
	/// ExecTitle wraps the next node to 0 at this count, so route 0 goes from node 5 back to node
	/// 0.
	/// </summary>
	private int[] m_RootNodeMaxNum =	// 各移動ルートのノードの数を格納
	{
		6, 9, 4
	};
	/// <summary>
	/// The 3 by 9 size matches OPENING_ROOT_NUM and OPENING_ROOT_NODE_MAX.
	/// </summary>
	private Vector3[ , ] m_OPRoot = new Vector3[ 3 , 9 ];	// 各移動ルートが持つ座標

	/// <summary>
	/// In the title scene, counts seconds idled at a node or seconds into a turn.
	/// </summary>
	private float m_Timer = 0.0f;

	private bool m_NowRootWalking = false;	// 現在移動ルートを走っているかどうか

	private bool m_NowRootIdle = false;		// 現在各移動ルート上特定のアイドル状態になっているかどうか

	/// <summary>
	/// Rotation held on reaching a node; the turn toward the next node slerps from it.
	/// </summary>
	private Quaternion m_OpStartQuat = Quaternion.identity;
	/// <summary>
	/// One slot per clip loaded in LoadAnimation, kept so ReleaseAnimation removes exactly those
	/// clips.
	/// </summary>
	AnimationClip[] m_AnimationClip = new AnimationClip[34];

	/// <summary>
	/// kind is passed as its integer value to pick the clothes parameters; the param manager may be
	/// null, leaving m_Param unset.
	/// </summary>
	public void Init( KIND kind )
	{
		// The legacy animation shortcut is cached because LoadAnimation and every PlayAnim call
		// use it.
		m_Animation = animation;
		m_Kind = kind;

		sParamManager paramManager = Main.GetParamManager();
		if ( paramManager != null )
		{
			m_Param = paramManager.GetBrinonoClothesParam( ( int )( kind ) );
		}
		if ( !LoadAnimation() )
		{
			//エラー
			if( Property.debugLog )
			{
				Debug.LogWarning( "LoadAnimation Error!!" );
			}
		}
		//render無効
		Transform trans;

		// Eye and mouth rigs are hidden by disabling their renderers; a missing transform or
		// renderer is tolerated and only logged when Property.debugLog is set.
		trans = transform.FindChild( "chr_null/RigEye" );

		if( Property.debugLog )
		{
			if( trans == null )
			{
				Debug.LogWarning ("trans RigEye");
			}
			else if( trans.renderer == null )
			{
				Debug.LogWarning ("trans renderer");
			}
		}

		if( trans != null )
		{
			if( trans.renderer != null )
			{
				trans.renderer.enabled = false;
			}
		}

		trans = transform.FindChild( "chr_null/RigMouth" );

		if( Property.debugLog )
		{
			if( trans == null )
			{
				Debug.LogWarning ("trans RigMouth");
			}
			else if( trans.renderer == null )
			{
				Debug.LogWarning ("trans renderer");
			}
		}

		if( trans != null )
		{
			if( trans.renderer != null )
			{
				trans.renderer.enabled = false;
			}
		}

		//fishhand
		trans = transform.FindChild( "chr_null/Master_control/Reference/Spine/Spine1/Spine2/RightArm/RightForeArm/RightHand/RHandEnd" );

		if( Property.debugLog )
		{
			if ( trans == null )
			{
				Debug.LogWarning ("Player m_FishHand");
			}
		}

		if ( trans != null )
		{
			m_FishHand = trans.gameObject;
		}

		if( Property.debugLog )
		{
			if ( m_Animation.GetClipCount() <= 0 )
			{
				Debug.LogError( this + " animation.clip Error" );
			}
		}

		// Zero blend time, so the idle clip starts at once.
		PlayAnim( "idle", 0 );
	}

	public void Release()
	{
		ReleaseAnimation();
	}

	/// <summary>
	/// Only the clip named by m_AnimString is frozen, by setting its speed to 0; resuming sets it
	/// to 1. Update also returns early while paused, so no state advances.
	/// </summary>
	public void SetPause( bool pause )
	{
		m_Pause = pause;

		if ( m_Pause )
		{
			if ( m_AnimString != string.Empty )
			{
				m_Animation[ m_AnimString ].speed = 0.0f;
			}
		}
		else
		{
			if ( m_AnimString != string.Empty )
			{
				m_Animation[ m_AnimString ].speed = 1.0f;
			}
		}
	}

	public KIND GetKind()
	{
		return m_Kind;
	}

	// Update is called once per frame
	private void Update()
	{
		if ( m_Pause )
		{
			return;
		}

		switch ( m_State )
		{
		case STATE.READY:
			{
				ExecReady();
				break;
			}
		case STATE.FISH_GET:
			{
				ExecFishGet();
				break;
			}
		case STATE.SHIP_READY:
			{
				ExecShipReady();
				break;
			}
		case STATE.SHIP_START:
			{
				ExecShipStart();
				break;
			}
		case STATE.SHIP_MOVE:
			{
				ExecShipMove();
				break;
			}
		case STATE.SHIP_TURN:
			{
				ExecShipTurn();
				break;
			}
		case STATE.SHIP_END:
			{
				ExecShipEnd();
				break;
			}
		case STATE.SHIP_COMMON_WAIT:
			{
				ExecShipCommonWait();
				break;
			}
		case STATE.TITLE:
			{
				ExecTitle();
				break;
			}
		}

		// Applying the queued state after the Exec call means a state requested this frame runs
		// its Exec on the next frame.
		if ( m_NextState != STATE.NUM )
		{
			m_State = m_NextState;
			m_NextState = STATE.NUM;
		}
	}

	public bool PlayAnim( string anim, float time = 0f )
	{
		if ( !Common.PlayAnim( m_Animation, anim, ref m_AnimString, time ) )
		{
			return false;
		}

		return true;
	}

	public bool IsAnimFinish()
	{
		return Common.IsAnimFinish( m_Animation, m_AnimString );
	}

	/// <summary>
	/// Reparents the fish under the hand bone; a null fish or a missing bone returns false without
	/// changes.
	/// </summary>
	public bool SetFishHand( Transform fish )
	{
		if ( m_FishHand == null )
		{
			return false;
		}

		if ( fish == null )
		{
			return false;
		}

		fish.parent = m_FishHand.transform;

		return true;
	}

	/// <summary>
	/// Each clip is registered under its asset name, the name PlayAnim and CrossFade use; a failed
	/// load leaves a null slot that is skipped. m_Animation must already be set, which Init does
	/// first.
	/// </summary>
	private bool LoadAnimation()
	{


		m_AnimationClip[0] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/attention");
		m_AnimationClip[1] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/drink");
		m_AnimationClip[2] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/food_scatter");
		m_AnimationClip[3] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/gogo");
		m_AnimationClip[4] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/good");
		m_AnimationClip[5] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/happy");
		m_AnimationClip[6] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/hungry");
		m_AnimationClip[7] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/idle");
		m_AnimationClip[8] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/idle_dance");
		m_AnimationClip[9] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/insect_get");
		m_AnimationClip[10] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/insect_pause");
		m_AnimationClip[11] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/large_fish_get");
		m_AnimationClip[12] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/large_fish_get_stop");
		m_AnimationClip[13] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/leave pose");
		m_AnimationClip[14] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/left");
		m_AnimationClip[15] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/mid_fish_get");
		m_AnimationClip[16] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/mid_fish_get_stop");
		m_AnimationClip[17] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/nervous");
		m_AnimationClip[18] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/new_drink");
		m_AnimationClip[19] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/recover");
		m_AnimationClip[20] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/right");
		m_AnimationClip[21] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/sad");
		m_AnimationClip[22] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/small_fish_get");
		m_AnimationClip[23] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/small_fish_get_stop");
		m_AnimationClip[24] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/small_run");
		m_AnimationClip[25] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/syagami_stop");
		m_AnimationClip[26] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/syagami_walk");
		m_AnimationClip[27] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/walk");
		m_AnimationClip[28] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/idle2");
		m_AnimationClip[29] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/idle3");
		m_AnimationClip[30] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/idle4");
		m_AnimationClip[31] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/idle5");
		m_AnimationClip[32] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/idle6");
		m_AnimationClip[33] = (AnimationClip)Resources.Load ("Model/Animation/Brinono/run_speed");

		if ( m_Animation != null) {
			for ( int i = 0; i < m_AnimationClip.Length; i++ ){
				if( m_AnimationClip[i] != null ){
					m_Animation.AddClip( m_AnimationClip[i], m_AnimationClip[i].name);
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Removes each clip LoadAnimation added by name and nulls its slot, so a second call removes
	/// nothing more.
	/// </summary>
	private void ReleaseAnimation()
	{
		animation.enabled = false;
		
		if ( m_Animation != null )
		{
			m_Animation.clip = null;
			for ( int i = 0; i < m_AnimationClip.Length; i++ )
			{
				if ( m_AnimationClip[ i ] != null )
				{
					m_Animation.RemoveClip( m_AnimationClip[ i ].name );
					m_AnimationClip[ i ] = null;
				}
			}
		}
	}

	/// <summary>
	/// Puts the character at the local origin facing local forward; m_MoveIndex -1 makes the next
	/// CheckRod crossing head right.
	/// </summary>
	private void ClearGame()
	{
		m_NowPos = Vector3.zero;
		m_TargetPos = Vector3.zero;
		m_MoveTime = 0;
		m_MoveIndex = -1;

		m_MoveRot = Quaternion.identity;

		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.LookRotation( Vector3.forward );
	}

	/// <summary>
	/// The first request wins until Update consumes it; for example, two ReqFishGet calls in one
	/// frame queue FISH_GET once.
	/// </summary>
	private void ReqState( STATE state )
	{
		if ( m_NextState != STATE.NUM )
		{
			return;
		}

		m_NextState = state;
	}

	public void ReqReady()
	{
		ClearGame();

		ReqState( STATE.READY );
	}

	/// <summary>
	/// NOMAL counts as middle only when fishSize reaches sParamManager.GetFishMiddleSize(); MIDDLE
	/// always does; any other kind returns false, so ReqFishGet plays the small clip.
	/// </summary>
	public bool isMidFish( float fishSize, FISH_HAND_KIND kind )
	{
		switch (kind) {
		case (FISH_HAND_KIND.NOMAL):
		{
			if ( fishSize >= sParamManager.GetFishMiddleSize () )
			{
				return true;
			}
			break;
		}
		case (FISH_HAND_KIND.MIDDLE):
		{
			return true;
		}
		}
		return false;
	}

	public void ReqFishGet( Transform trans, float fishsize, FISH_HAND_KIND kind )
	{
		ClearGame();

		SetFishHand( trans );

		if ( isMidFish( fishsize , kind) )
		{
			 PlayAnim( "mid_fish_get_stop", 0f );
		}
		else
		{
			PlayAnim( "small_fish_get", 0f );
		}

		ReqState( STATE.FISH_GET );
	}

	public void ReqBigFishGet()
	{
		ClearGame();

		PlayAnim( "large_fish_get_stop", 0f );

		ReqState( STATE.FISH_GET );
	}

	/// <summary>
	/// With flag true the character is placed at the left boat point via InitPos(0); with false it
	/// keeps its position.
	/// </summary>
	public void ReqShip( bool flag )
	{
		if(flag)
		InitPos( 0 );
		
		RandIdle( 0.5f );

		SetFishHand( null );


		ReqState( STATE.SHIP_READY );
	}

	/// <summary>
	/// Picks uniformly among idle, idle2, idle5 and idle6, skipping the one playing. If idle2 is
	/// playing, data holds idle, idle5 and idle6, num is 3, and Random.Range(0, 3) returns 0, 1 or
	/// 2.
	/// </summary>
	private void RandIdle( float time = 0.5f )
	{
		string[] data = new string[ 4 ];
		string ret = string.Empty;
		int num = 0;
		int no = 0;

		for ( int i = 0; i < data.Length; i++ )
		{
			if ( i == 0 )
			{
				ret = "idle";
			}
			if ( i == 1 )
			{
				ret = "idle2";
			}

			if ( i == 2 )
			{
				ret = "idle5";
			}

			if ( i == 3 )
			{
				ret = "idle6";
			}
			if ( ret == m_AnimString )
			{
				continue;
			}

			data[ num ] = ret;

			num++;
		}

		no = Random.Range( 0, num );

		PlayAnim( data[ no ], time );
	}
	//OPENING
	public void initializeOpenngRoot()
	{
		sParamManager paramManager = Main.GetParamManager();
		GameObject root = paramManager.GetMapObject(0).transform.FindChild("chr_null").transform.FindChild("brinono_root").gameObject;

		Transform trans;
		trans = root.transform.FindChild("root_a").transform;
		m_OPRoot[0,0] = trans.FindChild("root_a_01").transform.position;
		m_OPRoot[0,1] = trans.FindChild("root_a_02").transform.position;
		m_OPRoot[0,2] = trans.FindChild("root_a_03").transform.position;
		m_OPRoot[0,3] = trans.FindChild("root_a_04").transform.position;
		m_OPRoot[0,4] = trans.FindChild("root_a_05").transform.position;
		m_OPRoot[0,5] = trans.FindChild("root_a_06").transform.position;

		Transform trans2;
		trans2 = root.transform.FindChild("root_b").transform;
		m_OPRoot[1,0] = trans2.FindChild("root_b_01").transform.position;
		m_OPRoot[1,1] = trans2.FindChild("root_b_02").transform.position;
		m_OPRoot[1,2] = trans2.FindChild("root_b_03").transform.position;
		m_OPRoot[1,3] = trans2.FindChild("root_b_04").transform.position;
		m_OPRoot[1,4] = trans2.FindChild("root_b_05").transform.position;
		m_OPRoot[1,5] = trans2.FindChild("root_b_06").transform.position;
		m_OPRoot[1,6] = trans2.FindChild("root_b_07").transform.position;
		m_OPRoot[1,7] = trans2.FindChild("root_b_08").transform.position;
		m_OPRoot[1,8] = trans2.FindChild("root_b_09").transform.position;

		// Starting at node 1, route 2 is walked to nodes 2 and 3, then wraps to node 0, which ends
		// it.
		m_OPRoot[2,0] = new Vector3(0, 2, 0);
		m_OPRoot[2,1] = new Vector3(0, 2, 0);

		m_OPRoot[2,2] = new Vector3(-20, 1.35f, -3);
		m_OPRoot[2,3] = new Vector3(-20, 1.35f, 0);
		// Only the height of nodes 2 and 3 (and, for BOAT_3, the last z) depends on the boat;
		// other kinds keep 1.35.
		switch (Data.GetEquipShip()) {
		case BoatBase.KIND.DEFAULT:
		{
			m_OPRoot[2,2] = new Vector3(-20, 2, -3);
			m_OPRoot[2,3] = new Vector3(-20, 2, 0);
			break;
		}
		case BoatBase.KIND.BOAT_1:
		{
			m_OPRoot[2,2] = new Vector3(-20, 1.75f, -3);
			m_OPRoot[2,3] = new Vector3(-20, 1.75f, 0);
			break;
		}
		case BoatBase.KIND.BOAT_2:
		{
			m_OPRoot[2,2] = new Vector3(-20, 1.75f, -3);
			m_OPRoot[2,3] = new Vector3(-20, 1.75f, 0);
			break;
		}
		case BoatBase.KIND.BOAT_3:
		{
			m_OPRoot[2,2] = new Vector3(-20, 2, -3);
			m_OPRoot[2,3] = new Vector3(-20, 2, 1);
			break;
		}
		}

		// Starting at node 1 means the first target is node 2, so the idle pause that arriving at
		// node 1 triggers is skipped.
		m_OPCurrentNode = 1;
		m_OPCurrentRoot = 2;	// 始めに走る移動ルート
		m_NowRootWalking = true;

		m_State = STATE.TITLE;

		m_Timer = 0;

		PlayAnim("walk", 0);
	}


	#region state
	private void ExecReady()
	{

	}

	#region OPENING
	/// <summary>
	/// Alternates waiting and walking. Arriving at node 1 of any route idles for 5 seconds;
	/// arriving at node 6 of route 1 plays idle6 once and waits for it to stop, then restores
	/// looping.
	/// </summary>
	private void ExecTitle()
	{
		if ( m_Pause )
		{
			return;
		}

		if ( m_NowRootIdle )
		{
			m_Timer += Time.deltaTime;

			if ( m_OPCurrentNode == 1 )
			{
				if ( m_Timer >= 5.0f )
				{
					m_Timer = 0.0f;
					m_NowRootIdle = false;
					animation.CrossFade( "walk" );
				}
			}
			else if ( m_OPCurrentNode == 6 && m_OPCurrentRoot == 1 )
			{
				if ( !animation.isPlaying )
				{
					m_Timer = 0.0f;
					m_NowRootIdle = false;
					animation.CrossFade( "walk" );
					animation.wrapMode = WrapMode.Loop;
				}
			}
		}
		else
		{
			if ( m_NowRootWalking )
			{
				int nextNode = m_OPCurrentNode + 1;

				if ( nextNode >= m_RootNodeMaxNum[ m_OPCurrentRoot ] )
				{
					nextNode = 0;
				}

				Vector3 targetPosition = m_OPRoot[ m_OPCurrentRoot , nextNode ];
				// The distance includes height, while the facing uses only the horizontal part so
				// the character does not tilt.
				Vector3 targetDirection = targetPosition - transform.position;
				Vector3 direction = new Vector3( targetDirection.x , 0f , targetDirection.z );

				float distance = Vector3.Magnitude( targetDirection );
				float length = m_RunSpeed *  Time.deltaTime;

				// 今いる位置から次のノードまでの距離が一フレーム分より短かった場合
				if ( distance <= length )
				{
					// 次のノードからアイドル状態にする	
					if ( nextNode == 1 )
					{
						animation.CrossFade( "idle" );
						m_NowRootIdle = true;
					}
					else if ( nextNode == 6 && m_OPCurrentRoot == 1 )
					{
						animation.CrossFade( "idle6" );
						animation.wrapMode = WrapMode.Once;
						m_NowRootIdle = true;
					}

					transform.position = targetPosition;
					m_OPCurrentNode = nextNode;

					m_Timer = 0;

					// Reaching node 0 completes a route's loop; the branch below then picks the
					// next route.
					if ( nextNode == 0 )
					{
						m_NowRootWalking = false;
					}

					m_OpStartQuat = transform.rotation;
				}
				else
				{
					// 速度ベクトルを求める
					Vector3 moveDirection = Vector3.Normalize( targetDirection );

					transform.position += length * moveDirection;

					//回転を遅くする
					m_Timer += Time.deltaTime;
					
					// The clamp keeps m_Timer / TURN_TIME at most 1, so each turn finishes 0.5
					// seconds after leaving a node.
					m_Timer = Mathf.Min(m_Timer, TURN_TIME);

					// 進行方向を向く
					Quaternion lookRotation = Quaternion.LookRotation( direction );

					transform.rotation = Quaternion.Slerp( m_OpStartQuat , lookRotation , m_Timer/ TURN_TIME );
				}
			}
			else
			{
				// Route 0 leads to route 1, and routes 1 and 2 lead to route 0. With node 0 as
				// current, the first target is node 1, where the character idles.
				m_NowRootWalking = true;

				m_OPCurrentNode = 0;

				if ( m_OPCurrentRoot == 0 )
				{
					m_OPCurrentRoot = 1;
				}
				else
					m_OPCurrentRoot = 0;

				m_OpStartQuat = transform.rotation;
			}
		}
	}
	#endregion 

	private void ExecFishGet()
	{
	}

	#region 船の上
	/// <summary>
	/// Plays another random idle whenever one ends; a rod crossing starts a move through
	/// SHIP_START.
	/// </summary>
	private void ExecShipReady()
	{
		if ( IsAnimFinish() )
		{
			RandIdle( 0.5f );
		}

		if ( CheckRod() )
		{
			ReqState( STATE.SHIP_START );
		}
	}

	/// <summary>
	/// The left point is stored as an offset from the boat's center point. With no boat, nothing
	/// changes.
	/// </summary>
	private void InitPos( int side )
	{
		BoatBase boat;
		Vector3 left;
		Vector3 pos;

		boat = Main.GetBoat();

		if ( boat == null )
		{
			return;
		}

		ClearGame();

		m_MoveIndex = side;

		left = boat.GetBrinonoPositionLeft();
		pos = boat.GetBrinonoPositionCenter();

		transform.localPosition = left - pos;
	}

	/// <summary>
	/// Positions are flattened to y = 0, and the side value measures the character against the line
	/// through the rod along its forward. When its magnitude is 0.4 or less, a crossing to the
	/// other side begins. Returns false without a boat or rod, or when the rod is inactive.
	/// </summary>
	private bool CheckRod()
	{
		BoatBase boat;
		RodBase rod;
		float side = 1.0f;
		Vector3 left;
		Vector3 right;
		Vector3 p0;
		Vector3 p1;
		Vector3 p2;

		boat = Main.GetBoat();
		rod = Main.GetRod();

		if ( boat == null )
		{
			return false;
		}
		if ( rod == null )
		{
			return false;
		}

		if ( !rod.gameObject.activeSelf )
		{
			return false;
		}

		if ( rod != null )
		{
			p0 = transform.position;
			p1 = rod.transform.position;
			p2 = rod.transform.position + rod.transform.forward;

			p0.y = 0;
			p1.y = 0;
			p2.y = 0;

			side = Common.PointLineSideFloat( p0, p1, p2 );
		}

		left = boat.GetBrinonoPositionLeft();
		right = boat.GetBrinonoPositionRight();

		if ( Mathf.Abs( side ) <= 0.4f )
		{
			m_NowPos = transform.localPosition;
			m_MoveTime = 0;


			if ( m_MoveIndex == 0 || m_MoveIndex == -1)
			{
				m_MoveIndex = 1;
				PlayAnim( "syagami_walk", 0.5f );
				// The target is the right point as an offset from the left-right midpoint. For
				// example, left (-1,0,0) and right (1,0,0) give (1,0,0).
				m_TargetPos = right - Vector3.Lerp( left, right, 0.5f );
			}
			else if ( m_MoveIndex == 1 )
			{
				m_MoveIndex = 0;
				PlayAnim( "syagami_walk", 0.5f );
				m_TargetPos = left - Vector3.Lerp( left, right, 0.5f );
			}

			return true;
		}

		return false;
	}

	private void ExecShipStart()
	{
		ReqState( STATE.SHIP_MOVE );
	}

	/// <summary>
	/// Half the distance is the duration in seconds, so the crossing runs at 2 units per second: a
	/// distance of 3 takes 1.5 seconds. A zero distance ends the move at once.
	/// </summary>
	private void ExecShipMove()
	{
		float len = 0f;

		len = Vector3.Distance( m_NowPos, m_TargetPos );
		len = ( len / 2f );

		if ( len <= 0f )
		{
			ReqState( STATE.SHIP_END );

			return;
		}
		m_MoveTime += Time.deltaTime;

		if ( m_MoveTime > len )
		{
			m_MoveTime = len;
		}

		Vector3 prevPos = transform.localPosition;

		transform.localPosition = Vector3.Lerp ( m_NowPos, m_TargetPos, m_MoveTime / len );

		Quaternion prevQ = transform.localRotation;

		Quaternion q = Quaternion.LookRotation ( transform.localPosition - prevPos );

		// Eases a tenth of the way toward the travel direction each frame, so the facing lags
		// behind sharp changes.
		transform.localRotation = Quaternion.Lerp (prevQ, q, 0.1f);

		// If the rod still lines up on arrival, CheckRod retargets to the other side and resets
		// m_MoveTime, so the character keeps crossing instead of turning.
		if ( m_MoveTime >= len  && !CheckRod() )
		{
			m_MoveTime = 0f;

			m_MoveRot = transform.localRotation;

			RandIdle( 0.5f );

			ReqState( STATE.SHIP_TURN );
		}
	}

	/// <summary>
	/// Time is doubled, so turning back to forward takes 0.5 seconds; a rod crossing mid-turn goes
	/// back to SHIP_MOVE with a new target set by CheckRod.
	/// </summary>
	private void ExecShipTurn()
	{
		Quaternion rot;

		// 強制帰還を防止
		if ( CheckRod() )
		{
			ReqState( STATE.SHIP_MOVE );
			return;
		}

		m_MoveTime += Time.deltaTime * 2f;

		if ( m_MoveTime > 1f )
		{
			m_MoveTime = 1f;
		}

		rot = Quaternion.LookRotation ( Vector3.forward );
		transform.localRotation = Quaternion.Lerp ( m_MoveRot, rot, m_MoveTime );

		if ( m_MoveTime >= 1f )
		{
			m_MoveTime = 0f;

			ReqState( STATE.SHIP_END );
		}
	}

	private void ExecShipEnd()
	{
		ReqState( STATE.SHIP_READY );
	}
	#endregion

	#endregion

	/// <summary>
	/// Accepted only from SHIP_READY or SHIP_COMMON_WAIT and only when anim is not already current;
	/// the caller's state is then queued.
	/// </summary>
	public bool ReqShipAnim( STATE state, string anim )
	{
		if ( m_State != STATE.SHIP_READY &&
			m_State != STATE.SHIP_COMMON_WAIT )
		{
			return false;
		}

		//被った
		if ( anim == m_AnimString )
		{
			return false;
		}

		PlayAnim( anim, 0.5f );

		ReqState( state );

		return true;
	}

	public BrinonoClothesParam GetParam()
	{
		return m_Param;
	}

	/// <summary>
	/// Waits for the requested clip to finish, then returns to a random idle and SHIP_READY; a rod
	/// crossing interrupts the wait.
	/// </summary>
	private void ExecShipCommonWait()
	{
		if ( CheckRod() )
		{
			ReqState( STATE.SHIP_MOVE );
			return;
		}

		if ( IsAnimFinish() )
		{
			RandIdle( 0.5f );

			
			ReqState( STATE.SHIP_READY );
		}
	}
}
