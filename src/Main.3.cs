/*
 * Runs the opening-skip check, the title screen, map loading and one fishing cast, from choosing
 * where to cast up to the fish hooking the lure. Each Exec method handles one STATE for one frame,
 * and many of them return early while GUIManager.IsFade() is true. When a step finishes, the
 * method calls ReqState to name the next state. Timers such as m_FishCastPointTime, m_CastTime and
 * m_ProductionTime add up Time.deltaTime and are reset when their state ends. ExecCastCheck stores
 * the results of the fish draw in members. ExecWindingUp later reads them when it spawns the fish
 * shadow. Failure paths end in WindingClear, which clears the pause and cancel buttons before
 * reporting the failure.
 */
using UnityEngine;
using System;

/// <summary>
/// メインブリッジ
/// </summary>
public partial class Main:MonoBehaviour 
{
	/// <summary>
	/// オープニングスキップチェック
	/// </summary>
	/// <returns></returns>
	bool CheckOpeningSkip()
	{
		// Before a skip is asked for, the skip prompt is shown only once Data records the opening
		// as watched. A button release then starts a fade-out and sets m_SkipRequest, and the
		// method returns false so the opening keeps playing during the fade.
		if( m_SkipRequest == false ){
			if( Data.GetOPWatchedFLag() ){
				GUIManager.SetOpeningSkip( true );
				if( Common.IsButtonUp() ){
					//スキップするかの問い合わせ
					GUIManager.FadeOut();
					m_SkipRequest = true;
					SoundManager.StopSE( "SE_002",1f );
					SoundManager.PlaySE( "SE_019",-1,0.0f,false );
					GUIManager.SetOpeningSkip( false );
					return false;
				}
			}
		}
		else{
			// On later calls with m_SkipRequest set, nothing happens until the fade-out ends. Then
			// the demo boat's start and end pose are read from the two locator children, and the
			// camera is set up. The state jumps to OPENING_08, and this is the only path that
			// returns true.
			if( GUIManager.IsFade() == false ){
				GUIManager.SetOpeningSkip( false );
				m_DemoBoatStartPos = 
				m_OPLocator.transform.FindChild( "OP04_shipmove_02" ).transform.position;
				m_DemoBoatEndPos = 
				m_OPLocator.transform.FindChild( "OP04_shipmove_03" ).transform.position;
				m_DemoBoatStartAngle = 
				m_OPLocator.transform.FindChild( "OP04_shipmove_02" ).transform.rotation;
				m_DemoBoatEndAngle = 
				m_OPLocator.transform.FindChild( "OP04_shipmove_03" ).transform.rotation;
				// Peek reads the top camera without removing it. When that camera is not a
				// CameraOPShip, the cast gives null and the camera settings are skipped, but the
				// state still changes.
				CameraBase camerabase = m_CameraManager.m_Stack.Peek();
				CameraOPShip cameraopship = camerabase as CameraOPShip;
				if( cameraopship != null ){
					cameraopship.target_pos_offset = new Vector3(0,9.77f,0);
					cameraopship.angle = new Vector3(-26.4f,5,0);
					cameraopship.distance = 46.9f;
					cameraopship.target = m_ParamManager.GetMapObject( 0 ).transform;
					cameraopship.rotation_type = CameraOPShip.ROTATION_TYPE.ZYX;
				}
				SoundManager.Stop( SoundManager.SOUND_KIND.BGM ,1.0f);
				GUIManager.FadeIn();
				// The OPENING_08 demo timer starts again from zero at the moment of the skip.
				m_DemoTime = 0.0f;
				ReqState( STATE.OPENING_08 );
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// タイトル00
	/// </summary>
	void ExecTitle00()
	{
		// Waits for any running fade to finish before the opening is torn down and the title scene
		// is built.
		if( GUIManager.IsFade() == true ){
			return;
		}

		SetPosMoMo();						//追跡するモモ設置
		DestroyOpening();					//オープニング破棄

		BoatBase.KIND boatKind = BoatBase.KIND.NONE;
		Player.KIND playerKind = Player.KIND.DEFAULT;
		SoundManager.Stop( SoundManager.SOUND_KIND.BGM ,1.0f);

		// The current BGM is stopped with a 1.0 fade, then the title BGM fades in.
		SoundManager.FadeBGM("BGM_001",0.5f);
		boatKind = Data.GetEquipShip();
		playerKind = Data.GetEquipCloth();
		// The display character and boat are built from the clothing and ship that Data records as
		// equipped. Either one can be null, so the setup below is guarded.
		m_EventPlayer = Common.CreateBrinono( playerKind );
		m_EventBoat = Common.CreateBoat( boatKind , TitleShipPosition,Quaternion.identity ,true,false);
		if( m_EventBoat != null ){
			m_EventBoat.SetRenderLayer( "Default" );
		}
		if( m_EventPlayer != null ){
			m_EventPlayer.transform.position = TitleBrinonoPosition;
			m_EventPlayer.initializeOpenngRoot();
		}
		GUIManager.SetTitleActive( true );
		GUIManager.FadeIn();
		// This LAND camera push is matched by the Pop in ExecTitle02.
		if( m_CameraManager != null ){
			m_CameraManager.Push( sCameraManager.MODE.LAND ,false );
			m_CameraManager.ReqApply();
		}
		ReqState( STATE.TITLE_01 );
	}

	/// <summary>
	/// タイトル
	/// </summary>
	void ExecTitle01()
	{
		// The opening skip prompt is hidden on every frame of this state, even during a fade.
		GUIManager.SetOpeningSkip( false );
		if( GUIManager.IsFade() == true ){
			return;
		}
		// Input is accepted only after the fade-in ends. A release plays the sound, stops the
		// title BGM with a 0.3 fade, and starts the fade-out that ExecTitle02 waits on.
		if( Common.IsButtonUp() ){
			SoundManager.PlaySE( "SE_019",-1,0.0f,false );
			SoundManager.StopBGM( "BGM_001" ,0.3f);
			GUIManager.FadeOut();
			ReqState( STATE.TITLE_02 );
		}
	}

	/// <summary>
	/// タイトル02
	/// </summary>
	void ExecTitle02()
	{
		MAP_KIND map_kind = MAP_KIND.NONE;
		MapBase.FISHING_POINT fishpoint = MapBase.FISHING_POINT.NONE;

		// Runs once the fade-out started in TITLE_01 has finished.
		if( GUIManager.IsFade() == true ){
			return;
		}
		//タイトル画面暗転フラグ解除
		GUIManager.SetTitleActive( false );
		GUIManager.DestroyTitle();

		Common.GarbageCollection();

		// The map and fishing point stored in Data are the ones passed to ReqChange at the end of
		// this method.
		Data.GetMap( ref map_kind , ref fishpoint );
		//イベントカメラ削除
		if( m_CameraManager != null ){
			m_CameraManager.Pop();
		}
		//追跡モモの破棄
		if( m_Momo != null ){
			UnityEngine.GameObject.Destroy( m_Momo );
			m_Momo = null;
		}
		//キノコイベント用キノコ削除
		if( m_Kinoko != null ){
			UnityEngine.GameObject.Destroy( m_Kinoko );
			m_Kinoko = null;
		}
		//異動用プレイヤー削除
		if( m_EventPlayer != null ){
			// Each reference is set to null after release, so a second cleanup pass skips it.
			Common.ReleaseBrinono( ref m_EventPlayer );
			m_EventPlayer = null;
		}
		//異動用ディスプレイボート削除
		if( m_EventBoat != null ){
			Common.ReleaseBoat( ref m_EventBoat );
			m_EventBoat = null;
		}
		//アワーマップ削除
		if( !m_MapManager.Release( m_hEventMap ) ){
			if( Property.debugLog ){
				Debug.LogWarning( "m_StageManager.Release Error!!" );
			}
		}
		m_hEventMap = 0;

		GUIMain.ReqScreen("GameFace");
		ReqChange( CHANGE_KIND.MAP , map_kind , fishpoint );
	}

	/// <summary>
	/// マップセレクト
	/// </summary>
	void ExecMapSelect00()
	{
		// After the fade ends, the map select UI opens. ExecUIWait has an empty body, so UI_WAIT
		// never changes state by itself.
		if( GUIManager.IsFade() ){
			return;
		}
		GUIMain.GoMapSelect();
		GUIManager.FadeIn();
		ReqState( STATE.UI_WAIT );
	}

	/// <summary>
	/// 隠しステージセレクト00
	/// </summary>
	void ExecSpecialSelect00()
	{
		// Same pattern as ExecMapSelect00, but it opens the stage select for "SkyLand".
		if( GUIManager.IsFade() ){
			return;
		}
		GUIMain.GoStageSelect("SkyLand");
		GUIManager.FadeIn();
		ReqState( STATE.UI_WAIT );
	}

	/// <summary>
	/// UI待機
	/// </summary>
	void ExecUIWait()
	{
	}


	/// <summary>
	/// ロード00
	/// </summary>
	void ExecLoad00()
	{
		int	hMap = 0;
		MapBase				mapbase;

		//マップ生成
		m_hMapInstance = m_MapManager.Create( m_MapNumber , true , true , true,true ,false );
		if( m_hMapInstance == 0 ){
			if( Property.debugLog ){
				Debug.LogWarning( "m_StageManager.Create Error!!" );
			}
		}
		mapbase = m_MapManager.GetMapObject( m_hMapInstance , ref hMap );
		
		//アワーステージベースの取得
		if( mapbase != null ){
			SetSeaHeight( mapbase.GetSeaHeight() );
		}
		else{
			SetSeaHeight( -0.6392746f );
		}

		//キャストライン生成
		if( CreateCastLine() == false ){
			if( Property.debugLog ){
				Debug.LogWarning( "CreateCastLine Error!!" );
			}
		}
		//キャストポイント生成
		if( CreateCastPoint() == false ){
			if( Property.debugLog ){
				Debug.LogWarning( "CreateCastPoint Error!!" );
			}
		}
		//キャストMAX範囲コライダー生成
		if( m_CastMaxColObj == null ){
			m_CastMaxColObj = ( GameObject )UnityEngine.Object.Instantiate( p_CastMaxColObj );
		}
		//装備反映
		UpdateEquip();
		ReqState( STATE.LOAD_01 );
	}

	/// <summary>
	/// ロード01
	/// </summary>
	void ExecLoad01()
	{
		// Records the current map and fishing point in Data before the game becomes ready.
		Data.SetUnlockFishingPoint( m_MapNumber , m_MapFishPointNum );
		Data.SetDialogFishingPoint( m_MapNumber , m_MapFishPointNum );
		Data.SetMapInEnable( m_MapNumber );

		//メモリ解放
		Common.GarbageCollection();

		//ゲームレディに遷移
		ReqState( STATE.GAME_READY );
	}
	
	/// <summary>
	/// ゲームレディ
	/// </summary>
	void ExecGameReady()
	{
		// Data is unlocked and saved before play starts.
		Data.SetLock( false );
		Data.Save();

		SetGameRewindActive( false );
		GUIManager.SetGamePauseActive( false );

		GUIManager.FadeIn();

		//停泊予定処理セット値をTRUEにする
		if( m_Player != null ){
			m_Player.ReqShip( true );
		}

		//キャストMAX範囲コライダー表示
		if( m_CastMaxColObj != null && m_Boat != null ){
			m_CastMaxColObj.transform.localPosition = Vector3.zero;
			m_CastMaxColObj.transform.position = m_Boat.transform.position;
			m_CastMaxColObj.renderer.enabled = false;
		}

		ReqGame();

		m_CameraManager.ReqApply();

		// Set after ReqGame so the quest area check runs once play begins.
		m_CheckQuestArea = true;	//クエストエリア用フラグ
	}

	/// <summary>
	/// ゲーム
	/// </summary>
	void ExecGame()
	{
		//フェード中は無視
		if( GUIManager.IsFade() ){
			return;
		}

		//キャストチュートリアル発動中
		if( CheckCastTutorial() ){
			return;
		}

		//キャストボタン用フラグクリア
		m_FishCastPointPushFlag = false;
		ReqState( STATE.TOUCH_CAST_POINT );
	}

	/// <summary>
	/// ゲーム腹減り
	/// </summary>
	void ExecGameHungry()
	{
		// The hungry animation is requested every frame until the open dialog reports that it has
		// finished.
		if( m_Player != null ){
			m_Player.ReqShipAnim( Player.STATE.SHIP_COMMON_WAIT , "hungry" );
		}
		if( GUIMain.finishDialog == true ){
			ReqState( STATE.TOUCH_CAST_PANEL );
		}
	}

	/// <summary>
	/// キャスト操作
	/// </summary>
	void ExecTouchCastPoint()
	{
		Vector3 cast_point = Vector3.zero;
		TouchPhase tphase = TouchPhase.Ended;
		CastPoint castpoint = null;
		float time = 1;
        //スケルトン表示中
		if( CheckInterruption() ){
			m_FishCastPointPushFlag = false;
			return;
		}
		//タッチ中
		if( Common.IsButtonPress() ){
			m_FishCastPointPushFlag = true;
			return;
		}
		
		//キャストボタン用時間計測
		if( Data.GetQuestClearCount( QUEST_KIND.QE_001 ) <= 0 ){
			time = 1.0f;
		}
		else{
			time = 2.0f;
		}
		m_FishCastPointTime += Time.deltaTime;
		if( m_FishCastPointTime >= time ){
			m_FishCastPointTime = time;
			GUIManager.SetCastSelectPanelActive( true );
		}
		
		//キャストポイント確定
		if( m_FishCastPointPushFlag && Common.GetSeaPoint( ref cast_point , sCameraManager.GetCamera() , GetSeaHeight() , sParamManager.GetTouchCompe() ) ){
			m_FishCastPointTime = 0.0f;
			//ユーザーインターフェース表示状態解除
			GUIMain.uIFaceState = GUIMain.UIFaceState.UI;
			m_Rod.SetCastPoint( cast_point , true );
			GUIManager.SetCastSelectPanelActive( false );
			SetSkelTonActive( true );
			castpoint = GetCastPoint();
			if( castpoint != null ){
				castpoint.SetActive( true );
			}
			ReqState( STATE.TOUCH_CAST_PANEL );
			return;
		}
    }

	/// <summary>
	/// キャストパネル
	/// </summary>
	void ExecTouchCastPanel()
	{

		float time = 1;
		// Tutorial flag 12 switches this state into its tutorial path, where the normal cast input
		// is not checked.
		bool skip = m_ReqTutorialFlag[12];
		// In non-release builds the state stalls unless m_DebugHide or m_NextDebugHide is set.
		if( Property.release == false && m_DebugHide == false && m_NextDebugHide == false  ){
			return;
		}

		if( skip == false ){
			//スケルトン表示中
			if( CheckInterruption() ){
				return;
			}
		}
		else{
			// In the tutorial path, nothing happens until the cast point lies in a BIG fish area.
			// After m_TutorialTimer passes 1 second, a permanent dialog is shown, the skeleton is
			// moved 1000 units toward the camera on z, and the state becomes TUTORIAL_CAST_03.
			if( m_CastPoint != null && m_CastPoint.getFishAreaLevel() == FishArea.LEVEL.BIG ){
				m_TutorialTimer += Time.deltaTime;
				if( m_TutorialTimer < 1.0f ){
					return;
				}
				string dialogName = "TU045_PUSH_CASTBUTTON";
				m_TutorialDialog = GUIForeman.GetDialog( dialogName );
				GUIMain.ShowCommonDialog( null , dialogName );
				if( m_TutorialDialog != null ){
					CommonDialog commondialog = m_TutorialDialog.GetComponent<CommonDialog>();
					if( commondialog != null ){
						commondialog.permanentMode = true;
					}
				}
				SetSkelTonActive( true );
				GameObject st = GUIManager.GetSkelton();
				if( st != null ){
					st.transform.position += new Vector3( 0, 0, -1000f);
				}
				GUIManager.SetTutorialTapReel( true );

				ReqState( STATE.TUTORIAL_CAST_03 );
				return;
			}
		}

		// Uses the same 1-second or 2-second panel delay as ExecTouchCastPoint. In the tutorial
		// path the panel is never shown.
		if( Data.GetQuestClearCount( QUEST_KIND.QE_001 ) <= 0 ){
			time = 1.0f;
		}
		else{
			time = 2.0f;
		}
		m_FishCastTouchTime += Time.deltaTime;
		if( m_FishCastTouchTime >= time ){
			m_FishCastTouchTime = time;
			if( skip == false ){
				GUIManager.SetCastPanelActive( true );
			}
		}

		// A true result means a cast attempt was handled this frame, whether it succeeded or fell
		// back to ReqHungry.
		if( skip == false ){
			if( ExecCast() == true ){
				return;
			}
		}

		// A touch on the rod is handled only when the skeleton plate is not being held. It resets
		// the panel timer, hides the panel and makes the rod half transparent.
		if( m_FishCastTouchFlag == false && m_Rod.CheckCastTouch() ){
			m_FishCastTouchTime = 0.0f;
			GUIManager.SetCastPanelActive( false );
			m_Rod.SetAlpha( 0.5f );
		}
	}


	/// <summary>
	/// 竿を振る
	/// </summary>
	/// <returns></returns>
	bool ExecCast()
	{
		float sqr_mag = 0.0f;
        //スケルトンがタッチされた
        if( GUIManager.IsButtonPress( "SkeletonPlate" ) ){
			m_FishCastTouchFlag = true;
		}
		else if( GUIManager.IsButtonMove( "SkeletonPlate" ) ){
			m_FishCastTouchFlag = true;
		}
		else{
			m_FishCastTouchFlag = false;
		}
		// A cast is possible only after the rod has a cast point. Either releasing the skeleton
		// plate or shaking the device triggers it, and a failed ReqExecCast falls back to
		// ReqHungry.
		if( m_Rod.IsCastPoint() ){
			if( GUIManager.IsButtonUp( "SkeletonPlate" ) ){

				m_FishCastTouchFlag = false;

				if( ReqExecCast() == false ){
					ReqHungry();
				}
				else{
					// Only the release path hides the panel and skeleton on success. The shake
					// path leaves them unchanged.
					GUIManager.SetCastPanelActive( false );
					SetSkelTonActive( false );
				}
				return true;
			}
			
			// Holds the plain magnitude of the accelerometer vector, not its square. In Unity this
			// is measured in g, so a device at rest reads about 1.
			sqr_mag = Input.acceleration.magnitude;
			if( sqr_mag >= sParamManager.GetCastShakePower() ){
				
				if( ReqExecCast() == false ){
					ReqHungry();
				}
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// レベルアップ
	/// </summary>
	void ExecLevelUp00()
	{
		// Shows the level-up panel and its sound once, then hands over to LEVEL_UP_01 for the
		// timed display.
		GUIManager.SetLevelUpActive( true );

		SoundManager.PlaySE( "SE_028",-1,0.0f,false );
		
		ReqState( STATE.LEVEL_UP_01 );
	}

	/// <summary>
	/// レベルアップ01
	/// </summary>
	void ExecLevelUp01()
	{
		// Keeps the panel up for 2 seconds. m_ProductionTime goes back to 0 so the next level-up
		// starts its count from zero.
		m_ProductionTime += Time.deltaTime;
		if( m_ProductionTime >= 2.0f ){
			m_ProductionTime = 0.0f;

			GUIManager.SetLevelUpActive( false );

			ReqState( STATE.LEVEL_UP_02 );
		}
	}

	/// <summary>
	/// レベルアップ02
	/// </summary>
	void ExecLevelUp02()
	{
		int  before = 0;
		int after = 0;
		// ExpApply fills the before and after values. Only when it returns true is
		// Data.SetHungryMax called, but the status dialog is shown in both cases.
		if ( Common.ExpApply( ref before , ref after ) ) {
			Data.SetHungryMax();
		}

		GUIMain.ShowLevelUpStatusDialog( null , before , after );
		ReqState( STATE.LEVEL_UP_03 );
	}

	/// <summary>
	/// 釣りポイントチュートリアルスタート
	/// </summary>
	void StartFishingPointTutorial()
	{
		// Runs only when no tutorial dialog is open and the previous dialog has finished. Tutorial
		// request flag 4 is raised at once.
		if( m_TutorialDialog == null && GUIMain.finishDialog == true ){
			m_ReqTutorialFlag[4] = true;

			string dialogName = "TU007GoFishingPoint";

			m_TutorialDialog = GUIForeman.GetDialog( dialogName );
			GUIMain.ShowCommonDialog( null , dialogName ); 

			// If the map button is not found, the dialog is still shown, but no finger icon or
			// touch handler is added.
			GameObject move_ui = GameObject.Find( "/GUI/Face/FaceUI/FaceLocator/FaceUIMap" );
			if( move_ui != null ){
				//移動するボタンが下に埋もれるのでZ座標を変える
				Vector3 origin_pos = move_ui.transform.localPosition;
				move_ui.transform.position = new Vector3( move_ui.transform.position.x ,  move_ui.transform.position.y , TUTORIAL_UI_Z_POS );

				//指アイコン用に追加
				m_FingerIcon = getFingerIcon();
				if( m_FingerIcon != null ){
					m_FingerIcon.transform.parent = move_ui.transform;
					m_FingerIcon.transform.localPosition = new Vector3(  FISH_CLANE_SIZE, -98f , -50f );
					m_FingerIcon.transform.localScale = new Vector3(  0.8f, 0.8f , 0.8f );
					iTween.MoveBy( m_FingerIcon,iTween.Hash(
							"x",-100f,
							"y",98f,
							"looptype",iTween.LoopType.loop
					));
				}

				CommonDialog commondialog = m_TutorialDialog.GetComponent<CommonDialog>();
				if( commondialog != null ){
					commondialog.permanentMode = true;
				}

				GUICollider col = move_ui.GetComponent<GUICollider>();
				if( col != null ){
					// The handler ignores touches that end with flag false, and touches after Data
					// already records tutorial 4. Otherwise it closes the permanent dialog and
					// puts the dialog and button back where they were. The captured commondialog,
					// move_ui and origin_pos are the values from when the handler was added.
					col.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag ) {
						if( flag == false ){
							return ;
						}

						if( Data.GetTutorialNoFlag( 4 ) ){
							return ;
						}

						if( commondialog != null ){
							commondialog.permanentMode = false;
							commondialog.ClosePanel(false);
						}

						// m_TutorialDialogPosOrign is the position saved by CheckCastTutorial
						// before that method moved its dialog.
						m_TutorialDialog.transform.position = m_TutorialDialogPosOrign;
						m_TutorialDialog = null;
						// origin_pos is a localPosition value, so it is written back as one.
						move_ui.transform.localPosition = origin_pos;

						ReqLockState( LOCK_STATE.FISHING_POINT_SELECT_TUTORIAL_00 );
					};

				}

			}
		}
	}

	/// <summary>
	/// レベルアップ03
	/// </summary>
	void ExecLevelUp03()
	{
		if( GUIMain.finishDialog == true ){
			ReqState( m_SpecialState );
		}
	}

	/// <summary>
	/// Looks up the object named "GUI" and returns a new copy of entry 2 of its finger icon array.
	/// The caller owns the copy. Returns null when the object has no GUIMain.
	/// </summary>
	GameObject getFingerIcon(){
		GameObject gui_obj = GameObject.Find( "GUI" );
		GUIMain  gui_main = gui_obj.GetComponent<GUIMain>();
		if( gui_main != null ){
			return ( GameObject )GameObject.Instantiate( gui_main.tUFingerIcon[ 2 ] );
		}
		return null;
	}

	/// <summary>
	/// キャスト用ワンダーランドチュートリアルチェック
	/// </summary>
	/// <returns></returns>
	bool CheckCastTutorial()
	{
		// While tutorial 0 is not done, this returns true on every call, which keeps ExecGame from
		// moving on.
		if( Data.GetTutorialNoFlag( 0 ) == false ){
			
			ReqState( STATE.TUTORIAL_CAST_00 );
			m_TutorialReturnState = m_State;
			
			string dialog_name = "TU013WelcomeKumaland";
			
			// The dialog is created only once. The auto_destroy callback sets m_TutorialDialog to
			// null when it is called, and that lets the next tutorial check pass its null test.
			if( m_TutorialDialog == null ){
				m_TutorialDialog = GUIForeman.GetDialog( dialog_name );

				Action<int> auto_destroy = delegate(int i) {
					m_TutorialDialog = null;
				};

				GUIMain.ShowCommonDialog( auto_destroy , dialog_name ); 

				if( m_TutorialDialog != null ){
					// The original position is saved so that the handler in
					// StartFishingPointTutorial can move the dialog back after placing it at z
					// -1010.
					m_TutorialDialogPosOrign = m_TutorialDialog.transform.position;
					m_TutorialDialog.transform.position = new Vector3( 0f,0f,-1010f);
				}				
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// 初回キャスト
	/// </summary>
	void ExecCastFirst()
	{
		CastPoint castpoint = null;
		
		castpoint = GetCastPoint();
		m_CastMotionTime += Time.deltaTime;
		// Waits for the rod to report its event cast. If that never comes, it goes ahead anyway
		// once m_CastMotionTime passes 5.0 seconds.
		if( m_Rod.IsEventCast() == false && m_CastMotionTime <= 5.0f){	//5秒エラー回避
			return ;
		}

		m_CastMotionTime = 0.0f;
		if( castpoint != null ){
			castpoint.SetActive( false );
			GUIManager.SetCastPanelActive( false );
		}

		if( m_Player != null ){
			m_Player.ReqShipAnim( Player.STATE.SHIP_COMMON_WAIT , "gogo" );
		}
        // Starts the real cast, pushes the LURE camera and hides the face UI. ExecCastNow then
        // flies the lure.
        m_Rod.ClearEventCast();
        m_Rod.ReqCastNow();
        m_CameraManager.Push( sCameraManager.MODE.LURE ,true );
        SoundManager.PlaySE( "SE_003",-1,0.0f,false );
        GUIMain.uIFaceState = GUIMain.UIFaceState.HIDE;
        // Once QE_001 has been cleared and no quest is running, the loop checks quest kinds 0 to
        // 49. It adds 1 to the quest cast count for the first quest that is ready but never
        // cleared, and the break keeps it to at most 1 per cast. While a quest is running, the
        // count is set to 0.
        if( Data.GetQuestClearCount( QUEST_KIND.QE_001 ) > 0 ){
            //クエストが進行していない状態
            if( Data.GetQuestPlaying() == QUEST_KIND.NONE ){
                for( int i = 0 ; i < 50 ; i++ ){
                    if( QuestUtil.CheckChallengeReady( (QUEST_KIND)i, Data.GetLevel() ) ){
                        if( Data.GetQuestClearCount( (QUEST_KIND)i ) <= 0 ){
                            Data.AddQuestCastCount( 1 );		//カウント増やす
                            break;
                        }
                    }
                }
            }else{
                //クエスト進行中なら０にリセット
                Data.SetQuestCastCount( 0 ); 
            }
        }
        // Each cast adds 1 to the review count once tutorial 4 is done, for as long as the review
        // flag is unset.
        if( Data.GetGoReviewFlag() == false ){
            if( Data.GetTutorialNoFlag( 4 ) == true ){
                Data.AddGoReviewCount( 1 );
            }
        }
        ReqState( STATE.CAST_NOW );
    }


    /// <summary>
    /// キャスト中
    /// </summary>
    /// 
    void ExecCastNow( ){

        // The three points form a quadratic Bezier from the rod tip to the cast point. The control
        // point is their midpoint raised 5 units, which gives the lure an arc.
        Vector3[] p1 = new Vector3[ 3 ];
        float distance = 0.0f;

        //lure.position = point from [ start ] to [ end ].
        p1[ 0 ] = m_Rod.GetTipPosition();
        p1[ 2 ] = m_Rod.GetLureCastPoint();
        p1[ 1 ] = Vector3.Lerp( p1[ 0 ], p1[ 2 ], 0.5f ) + Vector3.up * 5;

        // The clamp keeps t = m_CastTime / m_RangeCompensation between 0 and 1. For example, with
        // m_RangeCompensation at 1.5 and 0.75 seconds gone, t is 0.5 and the lure sits on the top
        // of the arc.
        m_CastTime += Time.deltaTime;
        if( m_CastTime > m_RangeCompensation ) {
            m_CastTime = m_RangeCompensation;
        }
        m_Lure.transform.position = Common.Bezier( p1, m_CastTime / m_RangeCompensation );

        //リールアニメTIME
        distance = m_Lure.GetDistance();
        // The reel handle follows one tenth of the lure distance, so 30 units gives 3.
        m_Reel.SetAnimHandle( distance * 0.1f );
        // When the lure lands, both timers are reset, winding is requested, and the landing
        // particle and sound play before CAST_CHECK.
        if( m_CastTime >= m_RangeCompensation ) {
            m_CastTime = 0.0f;
            m_CastCheckTime = 0.0f;
            m_Lure.ReqWindsUp();
            Common.ReqParticle( p_TsuriLanding , ref m_TsuriLanding , m_Rod.GetCastEndPos() );
            SoundManager.PlaySE( "SE_004",-1,0.0f,false );
            ReqState( STATE.CAST_CHECK );
        }
    }

    ///<summary>
    /// キャストチェック
    /// </summary>
    void ExecCastCheck()
    {
        FishParam fishparam = null;
        m_CastCheckTime += Time.deltaTime;
        // Waits 1 second after landing, then runs the fish draw in a fixed order. The order
        // matters because the hit time, size and pull power must all use the final index, after
        // GetForceFishIndex.
        if( m_CastCheckTime >= 1.0f ){
            m_CastCheckTime = 0.0f;
            m_CameraManager.Push( sCameraManager.MODE.FISHING ,true );
            m_Rod.ReqWinding();

            //ルアーの取得
            m_FishRarity = LureBase.GetLotteryRarity( Data.GetEquipLure() );
            if( Property.debugLog ){
                Debug.Log( "m_FishRarity " + m_FishRarity );
            }
            m_FishLotteryIndex = FishKindLottery( m_FishRarity );
            m_FishLotteryIndex = GetForceFishIndex( m_FishLotteryIndex );

            //魚情報のレア度を再取得
            if( Property.debugLog ){
                Debug.Log( "m_FishLotteryIndex " + m_FishLotteryIndex + " " + GetParamManager().GetFishParam( m_FishLotteryIndex ).GetName() );
            }
            if( m_ParamManager != null ){
                fishparam = m_ParamManager.GetFishParam( m_FishLotteryIndex );
            }
            if( fishparam != null ){
                // The lure-based rarity is replaced with the chosen fish's own rarity.
                m_FishRarity = fishparam.Rarity;
                if( Property.debugLog ){
                    Debug.Log( "m_FishRarity " + m_FishRarity );
                }
            }
            //ヒットタイム抽選
            m_FishHitTime = FishHitLottery( m_FishLotteryIndex );
            if( Property.debugLog ){
                Debug.Log( "m_FishHitTime " + m_FishHitTime );
            }
            // リールから魚のサイズのレア度を抽選
            m_FishSizeRarity = ReelBase.GetLotterySizeRarity( Data.GetEquipReel() );
            if( Property.debugLog ){
                Debug.Log( "m_FishSizeRarity " + m_FishSizeRarity );
            }

            //サイズ算出
            m_FishSize = sFishBase.GetFishSizeCalc( m_FishLotteryIndex , m_FishSizeRarity );
            if( Property.debugLog ){
                Debug.Log( "m_FishSize " + m_FishSize );
            }
            //適用スケール
            m_FishSizeScale = sFishBase.GetFishSizeScale( fishparam.SizeMin , fishparam.SizeMax , m_FishSize );
            if( Property.debugLog ){
                Debug.Log( "m_FishSizeScale " + m_FishSizeScale );
            }
            //逃げるときのロッドの曲がり
            m_FishRodYEscapePullPower = sFishBase.GetRodYEscapePullPowerCalc( fishparam.EscapeSpeed );
            if( Property.debugLog ){
                Debug.Log( "m_FishRodYEscapePullPower " + m_FishRodYEscapePullPower );
            }
            ReqState( STATE.CAST_WAIT );
        }
    }

    /// <summary>
    /// FishLootery
    /// </summary>
    /// <param name="rarity"></param>
    /// <returns></returns>
    FISH_INDEX FishKindLottery( FISH_RARITY rarity ){
        bool reward = false;
        FISH_KIND kind = FISH_KIND.FISH;

        // In reward or SkyLand states the kind always stays FISH.
        if( CheckReward() == true ){
            reward = true;
        }
        if( CheckSkyLandFish() == true ){
            reward = true;
        }
        if( reward == false ){
            // The integer Random.Range returns 0 to 99, so values below 10 give ANOTHER 10 times
            // in 100.
            if( UnityEngine.Random.Range( 0 , 100 ) < 10 ){
                kind = FISH_KIND.ANOTHER;
            }			
        }

        // In non-release builds, a debug fish index set in Property replaces the draw.
        if( Property.release == false ){
            if( Property.debugFishIndex != FISH_INDEX.NONE ){
                return Property.debugFishIndex;
            }
        }

        return GetFishLotteryIndex( m_MapNumber , m_MapFishPointNum , kind , rarity );
    }
    
    /// <summary>
    /// 発見抽選
    /// </summary>
    float FishHitLottery( FISH_INDEX index )
    {
        FishArea.LEVEL		level = FishArea.LEVEL.SMALL;
        int					rand_max = 50;
        int					rand = 0;
        bool				reward = false;
        FishParam			fishparam = null;

        if( CheckReward() == true ){
            reward = true;
        }
        if( CheckSkyLandFish() == true ){
            reward = true;
        }

        if( m_ParamManager != null ){
            fishparam = m_ParamManager.GetFishParam( index );
        }

        if( m_Rod != null ){
            level = m_Rod.GetFishAreaLevel();
        }
        // The chance of a quick hit depends on the area level: BIG 100, MEDIUM 70, SMALL 20. SMALL
        // also applies when there is no rod.
        if( level == FishArea.LEVEL.BIG ){
            rand_max = 100;
        }
        if( level == FishArea.LEVEL.MEDIUM ){
            rand_max = 70;
        }
        if( level == FishArea.LEVEL.SMALL ){
            rand_max = 20;
        }
        rand = UnityEngine.Random.Range( 0 , 100 );
        if( Property.debugLog ){
            Debug.Log( "level " + level + " randMax " + rand_max );
        }
        // A hit or a reward returns 0.2 to 2.0 seconds for FISH and 2.0 to 4.0 for other kinds.
        // Otherwise it returns a flat 1.0. For example, MEDIUM with a roll of 75 gives 1.0. With
        // BIG the roll is at most 99, so the random branch is always taken.
        if( rand < rand_max || reward == true ){
            if( fishparam.Kind == FISH_KIND.FISH ){
                return UnityEngine.Random.Range( 0.2f , 2.0f );
            }
            else{
                return UnityEngine.Random.Range( 2.0f , 4.0f );
            }			
        }
        
        return 1.0f;
    }

    /// <summary>
    /// 魚を強制した場合
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    FISH_INDEX GetForceFishIndex( FISH_INDEX index )
    {
        //採掘場初回
        if( m_MapNumber == MAP_KIND.NONE &&
            m_MapFishPointNum == MapBase.FISHING_POINT.LEVEL2 ){
            // The forced catch happens only once: SetForceFishFlag is called before FISH_015 is
            // returned.
            if( Data.GetForceFishFlag() ){
                Data.SetForceFishFlag();
                return FISH_INDEX.FISH_015;		//カレイ
            }
        }

        //ワンダーランド報酬達成状態
        if( m_MapNumber == MAP_KIND.NONE &&
            CheckReward() == true ){
            FISH_INDEX[] safety_fish =
            {
                FISH_INDEX.FISH_001,
                FISH_INDEX.FISH_002,
                FISH_INDEX.FISH_003,
                FISH_INDEX.FISH_005,
                FISH_INDEX.FISH_006,
                FISH_INDEX.FISH_007,
                FISH_INDEX.FISH_012,
            };
            // The integer Range gives 0 to 6 for the 7 entries, so the modulo leaves the value as
            // it is and each entry is equally likely.
            int fish_num = UnityEngine.Random.Range( 0 , safety_fish.Length );
            if( Property.debugLog ){
                Debug.Log( "fish[ indesx % fish.Length ] " + safety_fish[ fish_num % safety_fish.Length ] );
            }
            return safety_fish[ fish_num % safety_fish.Length ];
        }
        return index;
    }

    /// <summary>
    /// 釣り中断
    /// </summary>
    /// <returns></returns>
    bool PauseFishing()
    {
        // The rewind button or Escape ends the cast without a failure dialog. Unity maps the
        // Android back key to Escape.
        if( GUIManager.IsButtonUp( "GameRewind" ) || Input.GetKeyDown( KeyCode.Escape ) ){
            WindingClear( false , FishingFailureDialog.KIND.NONE );
            m_PausePushFlag = 0;
            m_CancelPushFlag = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// キャスト待機
    /// </summary>
    void ExecCastWait()
    {
        // Waits for the FISHING camera pushed in ExecCastCheck to finish moving before it turns on
        // rewind and starts winding.
        if( m_CameraManager.CheckMoveComplete() ){
            SetGameRewindActive( true );
            ReqState( STATE.CAST_WINDING_UP );
        }
    }

    /// <summary>
    /// 巻き上げ
    /// </summary>
    void ExecWindingUp()
    {
        float			accel = 0.0f;
        float			distance = 0.0f;
        float			fish_distance = 0.0f;
        Vector3			move = Vector3.zero;
        Vector3			work_pos = Vector3.zero;
        Vector3			work_dir = Vector3.zero;
        Vector3			spawn_pos = Vector3.zero;
        FISH_INDEX		shadow = FISH_INDEX.SHADOW_SMALL;
        sFishBase		fish = null;
        sFishBase		hook_fish = null;
        FishParam		fishparam = null;

        // The pause check comes first, so a rewind press on the same frame wins over a hit.
        if( PauseFishing() ){
            return;
        }

        accel = Input.acceleration.magnitude;
        fish_distance = GetFishDistance( true );
        m_FishHitTime -= Time.deltaTime;
        // The hit timer counts down, and the shadow is spawned once when it reaches 0. An m_hFish
        // of 0 means no fish exists yet.
        if( m_FishHitTime <= 0.0f && m_hFish == 0 ){
            m_FishHitTime = 0.0f;
            if( m_ParamManager != null ){
                fishparam = m_ParamManager.GetFishParam( m_FishLotteryIndex );
            }
            //魚影のサイズ決定
            if( fishparam != null ){
                // The big-size test comes first, since the big threshold is above the middle one.
                if( m_FishSize >= sParamManager.GetFishBigSize() ){
                    shadow = FISH_INDEX.SHADOW_LARGE;
                }
                else if( m_FishSize >= sParamManager.GetFishMiddleSize() ){
                    shadow = FISH_INDEX.SHADOW_MEDIUM;
                }
                else{
                    shadow = FISH_INDEX.SHADOW_SMALL;
                }
            }
            //ルアーの周囲に出現
            spawn_pos = m_Lure.transform.position + Quaternion.AngleAxis( UnityEngine.Random.Range( 0.0f , 360.0f ) , Vector3.up ) * Vector3.forward * 5.0f;
            // The shadow always uses size rarity E. Its stats are copied from the chosen fish's
            // parameters below.
            m_hFish = m_FishManager.Create( shadow , fishparam.SizeMin , m_FishSizeScale , FISH_SIZE_RARITY.E , spawn_pos );
            fish = m_FishManager.GetObj( m_hFish );
            if( fish != null ){
                fish.SetAddPower( fishparam.AddPower );
                fish.SetDeffencePoint( fishparam.DefencePoint );
                fish.SetEscapeSpeed( fishparam.EscapeSpeed );
                fish.SetRiotsPoint( fishparam.RiotsPointMin , fishparam.RiotsPointMax );
                fish.SetHookTime( fishparam.Rarity );
                fish.SetKind( fishparam.Kind );
                fish.ReqAppearance();
            }
        }

        //ルアーを巻き上げる
        move = GetWindingUpVector( ref work_pos , ref work_dir );
        // The lure moves along the winding vector at twice its length per second.
        m_Lure.transform.position += move * 2.0f * Time.deltaTime;
        distance = m_Lure.GetDistance();
        m_Reel.SetAnimHandle( distance * 0.1f );
        m_Rod.SetRodYAngle( -m_SwipeAngle * sParamManager.GetRodYAngleMax() );
        m_Rod.SetRodZAngle( m_RodZAngle );
        // A small random carry power from 0 to 0.01 makes the rod jitter.
        m_Rod.SetCarryPower( UnityEngine.Random.Range( 0.0f , 0.01f ) );

        m_HitFish = m_FishManager.GetHit();
        //食いつく前の操作は失敗
        if( m_hFish != 0 ){
            hook_fish = m_FishManager.GetObj( m_hFish );
            if( hook_fish != null ){
                if( Common.IsButtonUp() || accel >= sParamManager.GetCastShakePower() ){
                    WindingClear( true , FishingFailureDialog.KIND.HOOK_QUICK );
                    return;
                }
            }
        }

        //ヒット
        if( m_HitFish != null ){
            m_LureTouchFlag = false;
            m_LureMouseFlag = false;
            m_HookPressFlag = false;
            if( m_Player != null ){
                m_Player.ReqShipAnim( Player.STATE.SHIP_COMMON_WAIT , "gogo" );
            }
            GUIManager.SetHookActive( true );
            Common.Vibrate();
            ReqState( STATE.HOOK_00 );
            return;
        }

        //巻き終わり
        if( fish_distance <= 0.0f ){
            WindingClear( false , FishingFailureDialog.KIND.NONE );
            return;
        }
    }

    /// <summary>
    /// ポーズボタンクリア
    /// </summary>
    void GameButtonClear()
    {
        GUIManager.SetGamePauseActive( false );
        m_PausePushFlag = 0;
    }

    /// <summary>
    /// キャンセルボタンクリア
    /// </summary>
    void CancelButtonClear()
    {
        SetGameRewindActive( false );
        m_CancelPushFlag = 0;
    }

    /// <summary>
    /// ポーズ・キャンセルボタンクリア
    /// </summary>
    void GameCancelClear()
    {
        GameButtonClear();
        CancelButtonClear();
    }

    /// <summary>
    /// 釣り失敗
    /// </summary>
    /// <param name="dialog"></param>
    /// <param name="kind"></param>
    void WindingClear( bool dialog , FishingFailureDialog.KIND kind = FishingFailureDialog.KIND.NONE )
    {
        // Clears the pause and cancel buttons, then clears the caught fish state with
        // FishGetClear(true), and then calls ReqFishFailed. The dialog flag and kind are passed
        // through to ReqFishFailed unchanged.
        GameCancelClear();

        FishGetClear( true );

        ReqFishFailed( dialog , kind );
    }
}
