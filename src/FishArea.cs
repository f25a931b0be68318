/*
 * Runs one fish-jump spot as a per-frame state machine. READY waits until the area level is BIG,
 * and IDLE counts down a random delay. The fish then appears at one of three locator points on the
 * sea surface, with a ripple and one of three jump clips. A JUMP state hides it again and returns
 * to READY once the clip stops. Init must run first, because IDLE and JUMP use the ripple prefab,
 * the points and the hidden fish instance without null checks.
 */
using UnityEngine;

/// <summary>
///  魚出現域(対象単体).
/// </summary>
public class FishArea : MonoBehaviour {

	// ジャンプ出現位置.
	public enum JUMP {
		POINT1 = 0,
		POINT2,
		POINT3,
		NUM,
	}

	// エリア大きさ.
	public enum LEVEL {
		NONE	= -1,
		SMALL	= 0,
		MEDIUM,
		BIG,
		NUM,
	}

	public enum STATE	{
		READY	= 0,
		IDLE,
		JUMP_01,
		JUMP_02,
		JUMP_03,
		NUM,
	};

	private STATE m_State;

	private bool m_Pause;

	// ジャンプまでの待ち時間.
	private float m_WaitTime;

	// エリア大きさ.
	private LEVEL m_Level;

	// リプル表現用.
	private GameObject m_EffectLineRipple;

	// ジャンプする魚.
	private GameObject m_FishJumpObj;
	// ジャンプ位置.
	private GameObject[] m_FishJumpPoint = new GameObject[ (int)JUMP.NUM ];

	// リプル.
	private GameObject[] m_LineRippleObjects = new GameObject[ 8 * 2 ];

	///
	///  初期化.
	///
	private void Start () {
	}

	///
	///  更新.
	///
	private void Update() {
		if( m_Pause ) { return; }
		switch( m_State ) {
			case STATE.READY:
				ExecReady();
				break;
			case STATE.IDLE:
				ExecIdle();
				break;
			case STATE.JUMP_01:
				ExecJump01();
				break;
			case STATE.JUMP_02:
				ExecJump02();
				break;
			case STATE.JUMP_03:
				ExecJump03();
				break;
		}
	}

	///
	///  ポーズ操作.
	///
	public void SetPause( bool pause ) {
		m_Pause = pause;

		if( m_FishJumpObj != null && m_FishJumpObj.animation != null ) {
			if( m_Pause ) {
				m_FishJumpObj.animation.enabled = false;
			} else {
				m_FishJumpObj.animation.enabled = true;
			}
		}
		SetPauseEffect( m_Pause );
	}

	///
	///  実行(準備).
	///
	private void ExecReady() {
		// BIG is the only real level that passes this test, so a SMALL or MEDIUM area stays in
		// READY and never jumps.
		if( m_Level >= LEVEL.BIG ) {
			m_WaitTime = UnityEngine.Random.Range( 0.5f, 1.0f );
			m_State = STATE.IDLE;
		}
	}

	///
	///  実行(アイドル).
	///
	private void ExecIdle() {
		int type = 0;
		Vector3 target = Vector3.zero;

		GameObject effect = null;

		// The delay is counted down only on unpaused frames; for example, a 0.7 s draw ends after
		// about 42 frames at 60 fps.
		m_WaitTime -= Time.deltaTime;
		if( m_WaitTime <= 0f ) {

			m_WaitTime = 0f;

			// 表示.
			m_FishJumpObj.SetActive( true );

			// 出現位置抽選.
			type = Random.Range( 0, 100 );
			// The int overload of Random.Range excludes 100, so rolls 0–32 pick POINT1, 33–65
			// POINT2 and 66–99 POINT3, about a third each.
			if( type < 33 ) {
				target = m_FishJumpPoint[ (int)JUMP.POINT1 ].transform.position;
			} else if( type < 66 ) {
				target = m_FishJumpPoint[ (int)JUMP.POINT2 ].transform.position;
			} else {
				target = m_FishJumpPoint[ (int)JUMP.POINT3 ].transform.position;
			}
			target.y = Main.GetSeaHeight();
			m_FishJumpObj.transform.localPosition = Vector3.zero;
			m_FishJumpObj.transform.position = target;

			// リプル.
			if( Common.CreateEffect( m_EffectLineRipple, ref effect, ref m_LineRippleObjects ) ) {
				// The ripple sits 0.1 above the jump point; when CreateEffect returns false no
				// ripple is placed, but the jump still goes ahead.
				effect.transform.localPosition = target + Vector3.up * 0.1f;
			}

			// モーション変更.
			type = Random.Range( 0, 100 );
			// A second, independent roll with the same thirds picks the clip, so any clip can pair
			// with any point.
			if( type < 33 ) {
				m_FishJumpObj.animation.Play( "jump_01" );
				m_State = STATE.JUMP_01;
			} else if( type < 66 ) {
				m_FishJumpObj.animation.Play( "jump_02" );
				m_State = STATE.JUMP_02;
			} else {
				m_FishJumpObj.animation.Play( "jump_03" );
				m_State = STATE.JUMP_03;
			}
		}
	}

	///
	///  実行(ジャンプ).
	///
	private void ExecJump01() {
		// The fish is hidden only once its clip stops playing, and READY then draws a fresh delay
		// for the next jump.
		if( m_FishJumpObj.animation.isPlaying == false ) {
			m_FishJumpObj.SetActive( false );
			m_State = STATE.READY;
		}
	}

	///
	///  実行(ジャンプ).
	///
	private void ExecJump02() {
		if( m_FishJumpObj.animation.isPlaying == false ) {
			m_FishJumpObj.SetActive( false );
			m_State = STATE.READY;
		}
	}

	///
	///  実行(ジャンプ).
	///
	private void ExecJump03() {
		if( m_FishJumpObj.animation.isPlaying == false ) {
			m_FishJumpObj.SetActive( false );
			m_State = STATE.READY;
		}
	}

	/// <summary>
	///  出現場サイズ.
	/// </summary>
	public LEVEL GetLevel() {
		return m_Level;
	}

	/// <summary>
	///  出現場サイズ.
	/// </summary>
	public void SetLevel( LEVEL level ) {
		m_Level = level;
	}

	/// <summary>
	///  ジャンプ出現位置初期化.
	/// </summary>
	private void InitPos( Transform obj ) {
		Transform loc = null;
		if( obj == null ) {
			return;
		}
		for( int i = 0; i < (int)JUMP.NUM; i++ ) {
			// Children are looked up as loc_00, loc_01 and loc_02; a missing one leaves its slot
			// null.
			loc = obj.FindChild( "loc_0" + i );
			if( loc != null ) {
				m_FishJumpPoint[ i ] = loc.gameObject;
			} else {
				if( Property.debugLog ) {
					Debug.LogError( "m_FishJumpPoint[ " + i + " ] Error !!!" );
				}
			}
		}
	}

	/// <summary>
	///  初期化.
	/// </summary>
	public void Init( Transform trans ) {

		GameObject obj = null;

		// リプルアタッチ.
		m_EffectLineRipple = Main.GetEffectLineRipple();

		// ジャンプ出現位置アタッチ.
		InitPos( trans );

		// ジャンプする魚アタッチ.
		obj = Main.GetFishJump();
		if( obj == null ) {
			return;
		}

		// 生成済みなら何もしない.
		if( m_FishJumpObj != null ) {
			// A repeat Init keeps the existing fish, but the ripple prefab and jump points above
			// are fetched again.
			return;
		}

		// 生成.
		m_FishJumpObj = (GameObject)Instantiate( obj );
		if( m_FishJumpObj == null ) {
			return;
		}

		m_FishJumpObj.SetActive( false ); // ジャンプするまで非表示.

	}

	/// <summary>
	///  破棄.
	/// </summary>
	public void Release() {
		ReleaseEffect();
		if( m_FishJumpObj != null ) {
			Destroy( m_FishJumpObj );
			m_FishJumpObj = null;
		}
	}

	/// <summary>
	///  リプルの破棄.
	/// </summary>
	public void ReleaseEffect() {
		// 一覧を解放.
		Common.ReleaseEffect( ref m_LineRippleObjects );
	}

	/// <summary>
	///  リプルのポーズ.
	/// </summary>
	public void SetPauseEffect( bool pause ) {
		// 一覧をポーズ.
		Common.SetPauseEffect( pause, ref m_LineRippleObjects );
	}
}
