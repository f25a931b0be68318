/*
 * Runs the game's per-frame state machines and the opening title demo. MainUpdate runs six
 * dispatchers on m_State, and LockUpdate runs one on m_LockState; each applies its pending next
 * state only after its handlers have run. Startup goes ExecInit, then ExecStart, which creates and
 * releases every asset kind outside release builds, then ExecInviteCheck, then OPENING_00 to 07.
 * In those opening steps the boat follows locator points, timed by the shared m_DemoTime and
 * m_DemoTimeLimit, and the camera is adjusted at the end of each segment. ExecOpeningEnd waits for
 * the fade, tears the demo down through DestroyOpening and switches to the last saved fishing map.
 */
using UnityEngine;
using ex2D.Anim;
using System;

public partial class Main : MonoBehaviour
{
	/// <summary>
	/// メインプロセス
	/// </summary>
	private void MainUpdate()
	{
		// The six dispatchers run in fixed order on every call; MainUpdate4, 5 and 6 each switch
		// on m_State and do nothing for states they do not list.
		MainUpdate1();
		MainUpdate2();
		MainUpdate3();
		MainUpdate4();
		MainUpdate5();
		MainUpdate6();
		// m_NextState is moved into m_State only after all six dispatchers have run, so a new
		// state's handler first runs on the next call; resetting it to NONE stops the same change
		// from being applied again.
		if ( m_NextState != STATE.NONE )
		{
			m_State = m_NextState;
			m_NextState = STATE.NONE;
		}
	}

	/// <summary>
	/// ロックプロセス
	/// </summary>
	private void LockUpdate()
	{
		// 各ステート処理
		switch ( m_LockState )
		{
			case LOCK_STATE.DIALOG_00: LockExecDialog(); break;
			case LOCK_STATE.PAUSE_00: LockExecPause(); break;
			// GAME_PAUSE, like any unlisted lock state, runs no handler, so m_LockState stays as
			// it is until m_LockNextState is set.
			case LOCK_STATE.GAME_PAUSE: break;
			case LOCK_STATE.FISHING_POINT_SELECT_TUTORIAL_00: LockExecDialogFishingPointSelect00(); break;
			case LOCK_STATE.QUEST_MENU_TUTORIAL: LockExecQuestMenuTutorial(); break;
			case LOCK_STATE.EQUIP_LURE_TUTORIAL: LockExecEquipLure(); break;
			case LOCK_STATE.ISLAND_MOVE_TUTORIAL: LockExecIslandMoveTutorial(); break;
			default: break;
		}

		// 状態遷移
		if ( m_LockNextState != LOCK_STATE.NONE )
		{
			// As in MainUpdate, the new lock state takes effect after the current handler has run,
			// and its own handler starts on the next call.
			m_LockState = m_LockNextState;
			m_LockNextState = LOCK_STATE.NONE;
		}
	}

	//-------------------
	// メインプロセス
	//-------------------
	/// <summary>
	/// 初期化
	/// </summary>
	private void ExecInit()
	{
		Data.Initialize();

		// ランダムで届くプレゼントの取得状況をアップデート
		Data.UpdateDailyPresentStatus();

		ReqState( STATE.START );
	}

	/// <summary>
	/// スタート
	/// </summary>
	private void ExecStart()
	{
		// プリロード
		if ( !Property.release )
		{
			// Outside release builds, each loop creates and at once releases one instance of every
			// kind from 0 to count−1, as reported by m_ParamManager. With a count of 3, kinds 0, 1
			// and 2 are each built once, and nothing is kept.
			for ( int i = 0; i < m_ParamManager.GetFishNum(); i++ )
			{
				int hFish = m_FishManager.Create( ( FISH_INDEX )( i ), 1f, 1f, FISH_SIZE_RARITY.E, Vector3.zero );
				m_FishManager.ReleaseHandle( hFish );
			}

			for ( int i = 0; i < m_ParamManager.GetMapNum(); i++ )
			{
				int hMap = m_MapManager.Create( ( MAP_KIND )( i ) );
				m_MapManager.Release( hMap );
			}

			for ( int i = 0; i < m_ParamManager.GetReelNum(); i++ )
			{
				ReelBase reel = Common.CreateReel( ( ReelBase.KIND )( i ) );
				Common.ReleaseReel( ref reel );
			}

			for ( int i = 0; i < m_ParamManager.GetRodNum(); i++ )
			{
				RodBase rod = Common.CreateRod( ( RodBase.KIND )( i ) );
				Common.ReleaseRod( ref rod );
			}

			for ( int i = 0; i < m_ParamManager.GetLureNum(); i++ )
			{
				LureBase lure = Common.CreateLure( ( LureBase.KIND )( i ) );
				Common.ReleaseLure( ref lure );
			}

			for ( int i = 0; i < m_ParamManager.GetBrinonoClothNum(); i++ )
			{
				Player brinono = Common.CreateBrinono( ( Player.KIND )( i ) );
				Common.ReleaseBrinono( ref brinono );
			}

			for ( int i = 0; i < m_ParamManager.GetBoatNum(); i++ )
			{
				BoatBase boat = Common.CreateBoat( ( BoatBase.KIND )( i ), transform, true, true );
				Common.ReleaseBoat( ref boat );
			}
		}

		//招待
		ReqState( STATE.INVITE_CHECK );
	}

	/// <summary>
	/// 招待
	/// </summary>
	private void ExecInviteCheck()
	{
		Data.SetInviteCount( 0 );                               // iOSのバグ対策としてリセット

		Native.RequestInviteCheck();                            // 招待文字列のチェック

		ReqState( STATE.OPENING_00 );
	}


	// ゲーム中に招待を受けた
	private bool GetInviteBonus()
	{
		// Turns pending invites into drinks and clears them, so the same invites are not paid
		// twice. For example, 3 pending with a last total of 5 gives 3 drinks, a total of 8 and a
		// count of 0; a count of zero or less changes nothing and returns false.
		if ( Data.GetInviteCount() > 0 )
		{
			int iCount = Data.GetInviteCount();
			Data.AddDrinkCount( iCount );
			Data.SetLastInviteCount( Data.GetLastInviteCount() + iCount );
			Data.SetInviteCount( 0 );
			return true;
		}
		else
		{
			return false;
		}
	}


	/// <summary>
	/// オープニングモモとキノコを生成（シーンモード用）
	/// </summary>
	private void CreateMoMo()
	{
		// プレハブの読み込み
		if ( m_MomoPrefab == null )
		{
			// Prefabs are loaded once and kept in the fields, so CreateMoMo and CreateEndingMomo
			// share them; only the instances are new on each call.
			m_MomoPrefab = ( GameObject )Resources.Load( "Model/Momo/Momo" );
		}

		if ( m_KinokoPrefab == null )
		{
			m_KinokoPrefab = ( GameObject )Resources.Load( "Model/Kinoko/Kinoko" );
		}

		// プレハブから生成
		Transform t = m_OPLocator.transform.FindChild( "OP02_momo" ).transform;
		// m_OPLocator must already be set, as ExecOpening00 does before calling here; any earlier
		// m_Momo or m_Kinoko reference is overwritten by the new instance.
		m_Momo = ( GameObject )Instantiate( m_MomoPrefab, t.position, t.rotation );
		if ( m_Momo != null )
		{
			m_Momo.animation.wrapMode = WrapMode.Loop;
		}

		// プレハブから生成
		Transform k = m_OPLocator.transform.FindChild( "OP02_kinoko" ).transform;
		m_Kinoko = ( GameObject )Instantiate( m_KinokoPrefab, k.position, k.rotation );
		if ( m_Kinoko != null )
		{
			m_Kinoko.animation.wrapMode = WrapMode.Loop;
		}

	}

	/// <summary>
	/// エンディングで出てくるモモとキノコを生成
	/// </summary>
	private void CreateEndingMomo()
	{
		// プレハブの読み込み
		if ( m_MomoPrefab == null )
		{
			m_MomoPrefab = ( GameObject )Resources.Load( "Model/Momo/Momo" );
		}

		if ( m_KinokoPrefab == null )
		{
			m_KinokoPrefab = ( GameObject )Resources.Load( "Model/Kinoko/Kinoko" );
		}

		// プレハブから生成
		Transform t = m_EDLocator.transform.FindChild( "ED02_momo" ).transform;
		// Works like CreateMoMo but places the instances at the ED02 children of m_EDLocator,
		// which ExecOpening00 also sets.
		m_Momo = ( GameObject )Instantiate( m_MomoPrefab, t.position, t.rotation );

		if ( m_Momo != null )
		{
			m_Momo.animation.wrapMode = WrapMode.Loop;
		}

		// プレハブから生成
		Transform k = m_EDLocator.transform.FindChild( "ED02_kinoko" ).transform;
		m_Kinoko = ( GameObject )Instantiate( m_KinokoPrefab, k.position, k.rotation );

		if ( m_Kinoko != null )
		{
			m_Kinoko.animation.wrapMode = WrapMode.Loop;
		}
	}

	/// <summary>
	/// TItle
	/// 位置をセットする
	/// </summary>
	private void SetPosMoMo()
	{
		// If the chr_null child is missing, nothing is placed; Momo or Kinoko is skipped on its
		// own when its instance or its MomoAndKinoko component is missing.
		Transform t1 = m_ParamManager.GetMapObject( (int)MAP_KIND.BRINONO_LAND ).transform.FindChild( "chr_null" );
		if ( t1 != null )
		{
			Transform t2 = t1.FindChild( "shop_momo_loc" ).transform;
			if ( m_Momo != null )
			{
				MomoAndKinoko mk = m_Momo.GetComponent<MomoAndKinoko>();
				if ( mk != null )
				{
					mk.initalizeOpening( t2.position, t2.rotation );
				}
			}
			Transform t4 = t1.FindChild( "kinoko_loc" ).transform;
			if ( m_Kinoko != null )
			{
				MomoAndKinoko mk = m_Kinoko.GetComponent<MomoAndKinoko>();
				if ( mk != null )
				{
					mk.initalizeOpening( t4.position, t4.rotation );
				}
			}
		}
	}

	/// <summary>
	/// オープニング０
	/// </summary>
	private void ExecOpening00()
	{
		// 生成
		m_hEventMap = m_MapManager.Create( MAP_KIND.BRINONO_LAND, true, true, true, true, false );
		m_EventPlayer = Common.CreateBrinono( Data.GetEquipCloth() );
		m_EventBoat = Common.CreateBoat( Data.GetEquipShip(), Vector3.zero, Quaternion.identity, true, true );
		// Posing, the locator lookup, the first boat path and CreateMoMo run only when both the
		// boat and the player were created.
		if ( ( m_EventBoat != null ) && ( m_EventPlayer != null ) )
		{
			m_EventPlayer.PlayAnim( "leave pose" );
			m_EventBoat.SetNormalMode();
			m_EventBoat.SetCaptainBow( m_EventPlayer.gameObject );

			// 座標、向き
			m_OPLocator = m_ParamManager.GetMapObject( (int)MAP_KIND.BRINONO_LAND ).transform.FindChild( "chr_null" ).FindChild( "OP" ).gameObject;
			m_EDLocator = m_ParamManager.GetMapObject( (int)MAP_KIND.BRINONO_LAND ).transform.FindChild( "chr_null" ).FindChild( "ED" ).gameObject;

			// First segment: from OP01_shipmove_01 to OP01_shipmove_02, both shifted by
			// m_DemoBoatPosOffset; the boat is turned to face along this line.
			m_DemoBoatStartPos = m_OPLocator.transform.FindChild( "OP01_shipmove_01" ).transform.position + m_DemoBoatPosOffset;
			m_DemoBoatEndPos = m_OPLocator.transform.FindChild( "OP01_shipmove_02" ).transform.position + m_DemoBoatPosOffset;
			m_EventBoat.transform.rotation = Quaternion.LookRotation( m_DemoBoatEndPos - m_DemoBoatStartPos );
			m_EventBoat.SetRenderLayer( "Default" );
			CreateMoMo();
		}


		GUIMain.ReqScreen( "DemoFace" );

		// カメラセット
		m_CameraManager.Push( sCameraManager.MODE.OP_SHIP, false );
		// Reads back the OP_SHIP camera just pushed, which the Pop in DestroyOpening undoes; if
		// the top camera is not a CameraOPShip, the cast gives null and the settings are skipped.
		CameraBase camera = m_CameraManager.m_Stack.Peek();
		CameraOPShip camera_ship = camera as CameraOPShip;
		if ( camera_ship != null )
		{
			camera_ship.target_pos_offset = new Vector3( -0.34f, 1.3f, -1.69f );
			camera_ship.angle = new Vector3( -47.05f, 71.2f, 0.0f );
			camera_ship.distance = 15.3f;
			camera_ship.target = m_EventBoat.transform;
		}

		// モーター水音
		SoundManager.PlaySE( "SE_002", -1f, 1f, true );

		// Each later opening step advances on its own only while m_SkipRequest stays false.
		m_SkipRequest = false;

		ReqState( STATE.OPENING_01 );
	}

	/// <summary>
	/// オープニング１
	/// </summary>
	private void ExecOpening01()
	{
		m_DemoTime += Time.deltaTime;
		if ( CheckOpeningSkip() ) return; // スキップ判定

		// At the end of segment 1, the camera turns to the map object with ZYX rotation, and the
		// boat path becomes OP04_shipmove_01 to 02, with rotations and a 2.5-second limit.
		if ( m_DemoTime >= m_DemoTimeLimit )
		{
			m_DemoTime = m_DemoTimeLimit;

			// カメラセット
			CameraBase camera = m_CameraManager.m_Stack.Peek();
			CameraOPShip camera_ship = camera as CameraOPShip;
			if ( camera_ship != null )
			{
				camera_ship.target_pos_offset = new Vector3( -16.54f, 2.4f, -1.35f );
				camera_ship.angle = new Vector3( -19.7f, -95.4f, 0f );
				camera_ship.distance = 11.1f;
				camera_ship.target = m_ParamManager.GetMapObject( (int)MAP_KIND.BRINONO_LAND ).transform;
				camera_ship.rotation_type = CameraOPShip.ROTATION_TYPE.ZYX;
			}

			m_DemoBoatStartPos = m_OPLocator.transform.FindChild( "OP04_shipmove_01" ).transform.position + m_DemoBoatPosOffset;
			m_DemoBoatEndPos = m_OPLocator.transform.FindChild( "OP04_shipmove_02" ).transform.position + m_DemoBoatPosOffset;
			m_DemoBoatStartAngle = m_OPLocator.transform.FindChild( "OP04_shipmove_01" ).transform.rotation;
			m_DemoBoatEndAngle = m_OPLocator.transform.FindChild( "OP04_shipmove_02" ).transform.rotation;
			// Setting the time to 0 before the Lerp below puts the boat at the start of the new
			// segment on this same frame.
			m_DemoTime = 0.0f;
			m_DemoTimeLimit = 2.5f;

			if ( !m_SkipRequest )
			{
				ReqState( STATE.OPENING_02 );
			}
		}

		// The fraction runs from 0 to 1; for example, 1.25 of 2.5 seconds puts the boat halfway.
		m_EventBoat.transform.position = Vector3.Lerp( m_DemoBoatStartPos, m_DemoBoatEndPos, m_DemoTime / m_DemoTimeLimit );
	}

	/// <summary>
	/// オープニング２
	/// </summary>
	private void ExecOpening02()
	{
		if ( CheckOpeningSkip() ) return; // スキップ判定

		// The boat is not moved in this step; it waits at OP04_shipmove_01 for the 2.5-second
		// limit.
		m_DemoTime += Time.deltaTime;
		if ( m_DemoTime >= m_DemoTimeLimit )
		{
			// Starting OPENING_03 at 0.7 of a limit of 1 makes the boat resume 70% of the way
			// along OP04_shipmove_01 to 02.
			m_DemoTime = 0.7f;
			m_DemoTimeLimit = 1f;



			if ( !m_SkipRequest )
			{
				ReqState( STATE.OPENING_03 );
			}
		}
	}

	/// <summary>
	/// オープニング３
	/// </summary>
	private void ExecOpening03()
	{
		if ( CheckOpeningSkip() ) return; // スキップ判定

		// Time runs at 0.3 speed, so the remaining 0.3 of the segment takes about one second;
		// Mathf.Min keeps the fraction at most 1.
		m_DemoTime += Time.deltaTime * 0.3f;
		m_DemoTime = Mathf.Min( m_DemoTime, m_DemoTimeLimit );
		if ( m_DemoTime >= m_DemoTimeLimit )
		{
			m_DemoTime = m_DemoTimeLimit;
			// カメラセット
			CameraBase camera = m_CameraManager.m_Stack.Peek();
			CameraOPShip camera_ship = camera as CameraOPShip;
			if ( camera_ship != null )
			{
				camera_ship.setLerp( new Vector3( 0f, 9.77f, 0f ), new Vector3( -26.4f, 5f, 0f ), 46.9f, 2f );
			}
			// The last path, OP04_shipmove_02 to 03, leaves out m_DemoBoatPosOffset, so on this
			// frame the boat moves from the shifted end point to the plain locator position.
			m_DemoBoatStartPos = m_OPLocator.transform.FindChild( "OP04_shipmove_02" ).transform.position;
			m_DemoBoatEndPos = m_OPLocator.transform.FindChild( "OP04_shipmove_03" ).transform.position;
			m_DemoBoatStartAngle = m_OPLocator.transform.FindChild( "OP04_shipmove_02" ).transform.rotation;
			m_DemoBoatEndAngle = m_OPLocator.transform.FindChild( "OP04_shipmove_03" ).transform.rotation;
			m_DemoTime = 0.0f;


			if ( !m_SkipRequest )
			{
				ReqState( STATE.OPENING_04 );
			}

			// モーター音停止
			SoundManager.StopSE( "SE_002", 1f );
		}

		m_EventBoat.transform.position = Vector3.Lerp( m_DemoBoatStartPos, m_DemoBoatEndPos, m_DemoTime / m_DemoTimeLimit );
		m_EventBoat.transform.rotation = Quaternion.Slerp( m_DemoBoatStartAngle, m_DemoBoatEndAngle, m_DemoTime / m_DemoTimeLimit );
	}

	/// <summary>
	/// オープニング４
	/// </summary>
	private void ExecOpening04()
	{
		if ( CheckOpeningSkip() ) return; // スキップ判定

		// Waits out the one-second limit left by OPENING_03 without moving the boat, then gives
		// the final segment a 4-second limit.
		m_DemoTime += Time.deltaTime;
		if ( m_DemoTime >= m_DemoTimeLimit )
		{
			m_DemoTime = m_DemoTimeLimit;

			m_DemoTime = 0.0f;
			m_DemoTimeLimit = 4f;


			if ( !m_SkipRequest )
			{
				ReqState( STATE.OPENING_05 );

				SoundManager.Stop( SoundManager.SOUND_KIND.BGM, 1f );
			}
			return;
		}
	}

	/// <summary>
	/// オープニング５（タイトルロゴ表示）
	/// </summary>
	private void ExecOpening05()
	{
		m_DemoTime += Time.deltaTime;
		if ( ( m_DemoTime > 0.5f ) && !m_SkipRequest )
		{
			GUIManager.SetTitleActive( true );
			GUIManager.SetOpeningSkip( false );
			GUIManager.SetTitleStart( true );

			SoundManager.PlaySE( "SE_021", -1f, 0f, false );

			m_DemoTime = 0.0f;
			ReqState( STATE.OPENING_06 );
		}
		else if ( CheckOpeningSkip() ) return; // スキップ判定

		if ( m_DemoTime >= m_DemoTimeLimit )
		{
			m_DemoTime = m_DemoTimeLimit;
		}
		// The time was reset on the frame the title appeared, so the boat goes back to the segment
		// start; OPENING_06 holds it there, and OPENING_07 plays the full 4-second move.
		m_EventBoat.transform.position = Vector3.Lerp( m_DemoBoatStartPos, m_DemoBoatEndPos, m_DemoTime / m_DemoTimeLimit );
		m_EventBoat.transform.rotation = Quaternion.Slerp( m_DemoBoatStartAngle, m_DemoBoatEndAngle, m_DemoTime / m_DemoTimeLimit );
	}

	/// <summary>
	/// オープニング６
	/// </summary>
	private void ExecOpening06()
	{
		// A button release before 0.8 seconds goes straight to OPENING_END, without the player and
		// Momo/Kinoko setup below.
		m_DemoTime += Time.deltaTime;
		if ( m_DemoTime >= 0.8f )
		{
			SoundManager.FadeBGM( "BGM_001", 0.5f );

			m_DemoTime = 0.0f;

			// 主人公アニメを設定
			if ( m_EventPlayer != null )
			{
				m_EventPlayer.initializeOpenngRoot();
			}

			//各ポイントものの初期化
			SetPosMoMo();

			ReqState( STATE.OPENING_07 );
		}
		else if ( Common.IsButtonUp() )
		{
			GUIManager.FadeOut();
			SoundManager.PlaySE( "SE_019", -1f, 0f, false );
			SoundManager.StopBGM( "BGM_001", 0.5f );

			ReqState( STATE.OPENING_END ); // GameSceneへの遷移
		}
	}

	/// <summary>
	/// オープニング7（タイトル
	/// </summary>
	private void ExecOpening07()
	{
		m_DemoTime += Time.deltaTime;
		if ( m_DemoTime >= m_DemoTimeLimit )
		{
			m_DemoTime = m_DemoTimeLimit;
		}

		m_EventBoat.transform.position = Vector3.Lerp( m_DemoBoatStartPos, m_DemoBoatEndPos, m_DemoTime / m_DemoTimeLimit );
		m_EventBoat.transform.rotation = Quaternion.Slerp( m_DemoBoatStartAngle, m_DemoBoatEndAngle, m_DemoTime / m_DemoTimeLimit );

		// The boat keeps moving during a fade, but camera turning and button input wait until the
		// fade ends.
		if ( GUIManager.IsFade() )
		{
			return;
		}
		CameraBase camera = m_CameraManager.m_Stack.Peek(); //カメラを動かす
		CameraOPShip camera_ship = camera as CameraOPShip;
		if ( camera_ship != null )
		{
			// The camera's y angle grows by 2 per second while the title is shown, reaching 10
			// after five seconds.
			camera_ship.angle.y += 2f * Time.deltaTime;
		}

		if ( Common.IsButtonUp() ) // 何かボタンを押したら飛ぶ
		{
			GUIManager.FadeOut();
			// 決定した音楽
			SoundManager.PlaySE( "SE_019", -1f, 0f, false );
			SoundManager.StopBGM( "BGM_001", 0.5f );

			ReqState( STATE.OPENING_END ); // GameSceneへの遷移
		}
	}

	/// <summary>
	/// オープニングエンド
	/// </summary>
	private void ExecOpeningEnd()
	{
		// Runs on every frame while the fade is active and tears everything down once it has
		// ended; this method makes no state request of its own.
		if ( !GUIManager.IsFade() )
		{
			GUIManager.SetOpeningSkip( false );
			GUIManager.SetTitleActive( false );
			GUIManager.SetTitleStart( false );
			Data.SetOPWatchedFLag( true );

			GUIManager.DestroyTitle();

			Common.GarbageCollection();
			GUIMain.ReqScreen( "GameFace" );


			// 生成したモモ＆キノコを破棄
			if ( m_Momo != null )
			{
				UnityEngine.Object.Destroy( m_Momo );
				m_Momo = null;
			}
			if ( m_Kinoko != null )
			{
				UnityEngine.Object.Destroy( m_Kinoko );
				m_Kinoko = null;
			}

			// アウトゲーム用リソース破棄
			if ( !m_MapManager.Release( m_hEventMap ) )
			{
				//エラー
				if ( Property.debugLog ) Debug.LogWarning( "m_StageManager.Release Error!!" );
			}
			// The handle is set to 0 even when Release failed.
			m_hEventMap = 0;
			DestroyOpening();

			// 前回の釣り場
			MAP_KIND map = MAP_KIND.NONE;
			MapBase.FISHING_POINT point = MapBase.FISHING_POINT.NONE;
			// Both values start as NONE before GetMap fills them by reference.
			Data.GetMap( ref map, ref point );

			// 前回の場所が無効だったらデフォルトをセット
			if ( ( map == MAP_KIND.NONE ) || ( point == MapBase.FISHING_POINT.NONE ) )
			{
				map = MAP_KIND.BRINONO_LAND;
				point = MapBase.FISHING_POINT.LEVEL1;
			}

			// マップ切替
			sParamManager paramManager = GetParamManager();
			if ( paramManager != null )
			{
				paramManager.ReplaceQuestTitle();
			}

			ReqChange( CHANGE_KIND.MAP, map, point );

			//TUTOIRAL　13  フラグを引数ので立てるとき
			if ( !Data.GetTutorialNoFlag( 14 ) ) //ロケットの船取得
			{
				Data.SetTutorialNoFlag( 13, 0 );
				Data.SetTutorialNoFlag( 12, 0 );
				Data.SetTutorialNoFlag( 0, 0 );

			}
			if ( Data.GetTutorialNoFlag( 1 ) || Data.GetTutorialNoFlag( 3 ) ) // 初回チュートリアルやってない
			{
				// Needs both conditions: QE_001 has never been cleared, and some quest is playing.
				if ( Data.GetQuestClearCount( QUEST_KIND.QE_001 ) <= 0 && Data.GetQuestPlaying() != QUEST_KIND.NONE ) //やってなくてクエストでてきたとき
				{
					Data.SetTutorialNoFlag( 1, 0 );
					Data.SetTutorialNoFlag( 3, 0 );
					m_ReqTutorialFlag[3] = true;
				}
			}

			if ( !Data.GetTutorialNoFlag( 10 ) )
			{
				//チュートリアル用のルアーがセットされたら(ティンソルドにクエストをセット)
				if ( Data.GetEquipLure() != m_ParamManager.getTutorialLure() && Data.GetEquipLureCount( m_ParamManager.getTutorialLure() ) > 0 )
				{
					Data.SetTutorialNoFlag( 6, 0 );
				}
			}


			// Tutorial 4 is cleared when LEVEL2 of BRINONO_LAND is still a new point.
			if ( Data.GetTutorialNoFlag( 4 ) && Common.CheckNewFishingPoint( MAP_KIND.BRINONO_LAND, MapBase.FISHING_POINT.LEVEL2 ) )
			{
				Data.SetTutorialNoFlag( 4, 0 );
			}
		}
	}

	/// <summary>
	/// タイトル画面でスキップがされた
	/// </summary>
	private void ExecOpening08()
	{
		// Once any fade has ended, shows the title and rejoins the normal flow at OPENING_06,
		// where its 0.8-second wait and button handling apply.
		if ( GUIManager.IsFade() )
		{
			return;
		}

		GUIManager.SetTitleActive( true );
		GUIManager.SetTitleStart( true );

		SoundManager.PlaySE( "SE_021", -1f, 0f, false );

		ReqState( STATE.OPENING_06 );
	}


	/// <summary>
	/// オープニング破棄
	/// </summary>
	private void DestroyOpening()
	{
		if ( m_EventPlayer != null )
		{
			Common.ReleaseBrinono( ref m_EventPlayer );
			m_EventPlayer = null;
		}
		if ( m_EventBoat != null )
		{
			Common.ReleaseBoat( ref m_EventBoat );
			m_EventBoat = null;
		}

		// The target is cleared before Pop so the removed camera no longer points at the released
		// boat; Pop undoes the Push in ExecOpening00.
		CameraBase camera = m_CameraManager.m_Stack.Peek();
		CameraOPShip camera_ship = camera as CameraOPShip;
		if ( camera_ship != null )
		{
			camera_ship.target = null;
		}

		m_CameraManager.Pop();
	}
}
