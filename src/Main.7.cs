/*
 * Drives the per-frame steps of the main state machine for the ending demo, several tutorials and
 * the core fishing input, and holds the static request functions that these steps use to move on.
 * Each Exec method runs while its state is current and advances by calling ReqState, which keeps
 * only one pending state until m_NextState is cleared. The lock-side tutorials instead dispatch on
 * their own enum fields and finish with ReqLockState. Tutorial steps share m_TutorialDialog,
 * m_TutorialDialogPosOrign, m_FingerIcon, m_TutorialTimer and the m_ReqTutorialFlag array, and
 * many wait on GUIMain.finishDialog or on a touch callback before advancing. ReqChange turns a
 * map, point or screen change into a release, load or special-stage state and records the request
 * in m_ChangeKind, m_ReqMapNumber and m_ReqPointNumber.
 */
using UnityEngine;
using System;
using MapDefine;
using GUIDefine;
using GearVR;
using GuideDefine;

public partial class Main : MonoBehaviour
{
	#region デモ用関数

	/// <summary>
	/// Turns the bear and both companions from their stored angles toward facing +Z over
	/// m_DemoTimeLimit seconds. per is elapsed time over the limit, clamped to 1, so with a 2 s
	/// limit and 1 s elapsed each rotation is halfway along its Slerp; the clamp keeps the last
	/// frame from overshooting.
	/// </summary>
	private void	ExecEnding09()
	{
		m_DemoTime += Time.deltaTime;
		float	per = m_DemoTime / m_DemoTimeLimit;
		per = Mathf.Min( per, 1.0f );

		Quaternion	eventPlayerEndAngle = Quaternion.LookRotation( new Vector3( 0.0f, 0.0f, 1.0f ) );

		// くまの向きを変更
		{
			m_EventPlayer.transform.rotation = Quaternion.Slerp( m_DemoBrinonoStartAngle, eventPlayerEndAngle, per );
		}

		// きのこの向きを変更
		m_Momo.transform.rotation   = Quaternion.Slerp( m_DemoMomoEndAngle  , eventPlayerEndAngle, per );
		m_Kinoko.transform.rotation = Quaternion.Slerp( m_DemoKinokoEndAngle, eventPlayerEndAngle, per );

		// The state request and the "recover" clip are set together. ExecEnding10 polls
		// animation.isPlaying, and WrapMode.Once is what lets that wait end.
		if( m_DemoTime >= m_DemoTimeLimit ){
			ReqState( STATE.ENDING_10 );
			m_EventPlayer.animation.wrapMode = WrapMode.Once;
			m_EventPlayer.PlayAnim( "recover", 0.0f );
		}
	}

	/// <summary>
	/// Waits for the recover clip to stop, then plays the sound, crossfades over 1 s to the next
	/// pose and arms a 2 s timer for ExecEnding11. m_DemoTime is reset here because ExecEnding09
	/// left it at or past its own limit.
	/// </summary>
	private void	ExecEnding10()
	{
		if( !m_EventPlayer.animation.isPlaying ){
			SoundManager.PlaySE( "SE_015" );
			m_EventPlayer.animation.CrossFade( "small_fish_get_stop", 1.0f );
			ReqState( STATE.ENDING_11 );
			m_DemoTime = 0.0f;
			m_DemoTimeLimit = 2.0f;	// Wait
		}
	}

	/// <summary>
	/// Counts the 2 s wait, then fades out the ending BGM over 1 s and asks for map selection;
	/// ReqChange clears the current map and point and requests RELEASE_00.
	/// </summary>
	private void	ExecEnding11()
	{
		m_DemoTime += Time.deltaTime;
		if( m_DemoTime >= m_DemoTimeLimit ){
			m_DemoTime = 0.0f;
			SoundManager.StopBGM( "BGM_009", 1.0f );
			ReqChange( CHANGE_KIND.MAP_SELECT, MAP_KIND.NONE );
		}
	}

	/// <summary>
	/// ReqChange()で移動を要求した後の処理.
	/// フェードアウト中を想定
	/// </summary>
	private void	ExecEnding12()
	{
		// Nothing is torn down until the fade has finished, so the scene stays visible while the
		// screen darkens; the method is simply called again next frame.
		if( !GUIManager.IsFade() ){
			m_DemoTime = 0.0f;
			Common.GarbageCollection();
			// Each release is null-guarded and the field nulled afterwards, so a second pass
			// through this step skips objects already released.
			if( m_CameraManager != null ){
				m_CameraManager.Pop();
			}
			if( m_Momo != null ){
				GameObject.Destroy( m_Momo );
				m_Momo = null;
			}
			if( m_Kinoko != null ){
				GameObject.Destroy( m_Kinoko );
				m_Kinoko = null;
			}
			if( m_EventPlayer != null ){
				Common.ReleaseBrinono( ref m_EventPlayer );
				m_EventPlayer = null;
			}
			if( m_EventBoat != null ){
				Common.ReleaseBoat( ref m_EventBoat );
				m_EventBoat = null;
			}
			// A failed map release is only logged when debug logging is on; the handle is cleared
			// and the change requested either way.
			if( m_MapManager.Release( m_hEventMap ) == false ){
				if( Property.debugLog == true ){
					Debug.LogWarning( "m_StageManager.Release Error!!" );
				}
			}
			m_hEventMap = 0;
			ReqChange( CHANGE_KIND.MAP_SELECT, MAP_KIND.NONE );
		}
	}

	#endregion

	#region チュートリアル関数
	/// <summary>
    /// チュートリアル02リール使用指示
    /// </summary>
    private void	ExecTutorialCast00()
	{
        // Does nothing until any previous dialog has finished. A dialog is fetched and shown only
        // when none is held, and onClose clears the field so a later step can show its own.
        if (GUIMain.finishDialog == false)
        {
            return;
        }

		string dialogName = "TU001CastSelect";

		if (m_TutorialDialog == null)
		{
			m_TutorialDialog = GUIForeman.GetDialog(dialogName);
			Action<int> onClose = delegate(int i)
			{
				m_TutorialDialog = null;
			};
			GUIMain.ShowCommonDialog(onClose, dialogName);

			//ダイアログ位置退避
			if (m_TutorialDialog != null)
			{
				// The dialog's position is saved in m_TutorialDialogPosOrign before it is moved to
				// z -1010; ExecTutorial01 and the quest-start touch handler put it back from this
				// saved value.
				m_TutorialDialogPosOrign = m_TutorialDialog.transform.position;
				m_TutorialDialog.transform.position = new Vector3(0,0,-1010);
			}
		}

		// The next state is requested on every call that gets past the finishDialog check, whether
		// or not a dialog was shown here.
		ReqState(STATE.TUTORIAL_CAST_01);
	}

    /// <summary>
    /// タップをし始めるのを待つ.
    /// </summary>
    private void ExecTutorialCast01()
    {
        // Same show-and-move pattern as ExecTutorialCast00, but the real advance is in onClose.
        // Closing the dialog records tutorial 0 as done, arms the red-point flag, zeroes the timer
        // and requests TOUCH_CAST_POINT, while TUTORIAL_CAST_02 idles until then.
        if (GUIMain.finishDialog == false)
        {
            return;
        }

        string dialogName = "TU044LETS_CAST";
        if (m_TutorialDialog == null)
        {
            m_TutorialDialog = GUIForeman.GetDialog(dialogName);
            Action<int> onClose = delegate(int i)
            {
                m_TutorialDialog = null;

				// Closing this dialog finishes the cast tutorial step and arms CAST_RED_POINT for the
				// next cast.
				Data.SetTutorialNoFlag(0, 1);
				m_ReqTutorialFlag[(int)Data.TUTORIAL_NO.CAST_RED_POINT] = true;
                m_TutorialTimer = 0;
                ReqState(STATE.TOUCH_CAST_POINT);
            };
            GUIMain.ShowCommonDialog(onClose, dialogName);

            //ダイアログ位置退避
            if (m_TutorialDialog != null)
            {
                m_TutorialDialogPosOrign = m_TutorialDialog.transform.position;
                m_TutorialDialog.transform.position = new Vector3(0, 0, -1010);
            }
        }
        ReqState(STATE.TUTORIAL_CAST_02);
    }

    /// <summary>
    /// Has no body; this state is left when the onClose delegate set up in ExecTutorialCast01
    /// requests TOUCH_CAST_POINT.
    /// </summary>
    private void ExecTutorialCast02()
    {
    }

    private void ExecTutorialCast03()
    {
        // A 0.3 s grace period after the timer was reset keeps ExecCast from running on the first
        // frames of this step.
        m_TutorialTimer += Time.deltaTime;
        if (m_TutorialTimer < 0.3f)
            return;

		// When ExecCast reports true and a tutorial dialog is still held, the guide overlay is
		// moved to (0,-270,-10), the reel tap hint is turned off, the dialog is closed, and
		// CAST_RED_POINT is recorded as done and disarmed.
		if (ExecCast())
        {
		    if (m_TutorialDialog != null)
		    {
			    GameObject skelton = GUIManager.GetSkelton();
			    if (skelton != null)
			    {
				    skelton.transform.position = new Vector3(0,-270,-10);
			    }

			    GUIManager.SetTutorialTapReel(false);

			    CommonDialog commonDialog = m_TutorialDialog.GetComponent<CommonDialog>();
			    if (commonDialog != null) {				
				    commonDialog.permanentMode = false;
				    commonDialog.ClosePanel();
			    }
				m_ReqTutorialFlag[(int)Data.TUTORIAL_NO.CAST_RED_POINT] = false;
			    Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.CAST_RED_POINT, 1);
			    m_TutorialTimer = 0;
			    m_TutorialDialog = null;
            }
        }
        else
        {
            GameObject skelton = GUIManager.GetSkelton();
            if (skelton != null)
            {
                // While no cast has succeeded, the skeleton is pushed 1000 units back in z, but
                // only while its z is above -1000. Repeated frames therefore move it once rather
                // than further every frame.
                if (skelton.transform.position.z > -1000)
                {
                    skelton.transform.position = skelton.transform.position + new Vector3(0, 0, -1000);
                }
            }
        }
    }

    /// <summary>
    /// クエスト選択チュートリアル
    /// </summary>
    private void	ExecTutorial01()
	{
		// Polls until the QUEST request flag is cleared; QuestTutorialDialog00 raises it. Then the
		// saved dialog is restored and hidden, the barrier removed, QUEST recorded as done, the
		// quest select screen requested, and m_TutorialReturnState requested.
		if (m_ReqTutorialFlag[(int)Data.TUTORIAL_NO.QUEST] == false) 
		{
			if (m_TutorialDialog != null) 
			{
				m_TutorialDialog.transform.position = m_TutorialDialogPosOrign;
				m_TutorialDialog.SetActive(false);
				m_TutorialDialog = null;
			}

			GUIForeman.HideGUI("TutorialDialogBarrier");
			Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.QUEST,1);

			GUIMain.ReqScreen("UIQuestSelect");
			ReqState(m_TutorialReturnState);
		}
	}


    /// <summary>
    /// 調理完了チュートリアル02
    /// </summary>
    private void ExecTutorial02()
    {
        // Returns to m_SpecialState only after the current dialog has finished and the SHIP
        // tutorial flag has been cleared; both checks repeat every frame until they hold.
        if (GUIMain.finishDialog == true)
		{
			if (m_ReqTutorialFlag[(int)Data.TUTORIAL_NO.SHIP] == false) 
			{
				ReqState(m_SpecialState);
			}
		}
	}


    /// <summary>
    /// クエストのはじめかたチュートリアルの中で、クエスト選択画面を開く
    /// </summary>
    private void	ExecTutorialQuestStart00()
    {
        // If the quest button is not found, nothing is set up and the state is not advanced, so
        // the lookup is retried next frame.
        GameObject quest_ui = GameObject.Find( "/GUI/Face/FaceUI/FaceLocator/FaceUIQuest" );
        if (quest_ui != null)
		{
            // origin_pos is the local position taken before the world z is changed to
            // TUTORIAL_UI_Z_POS; the touch handler restores it through localPosition.
            Vector3 origin_pos = quest_ui.transform.localPosition;
            quest_ui.transform.position = new Vector3(quest_ui.transform.position.x, quest_ui.transform.position.y, TUTORIAL_UI_Z_POS);

			m_FingerIcon = getFingerIcon();
			GUICollider col = quest_ui.GetComponent<GUICollider>();
			if (col != null)
			{
                if (m_FingerIcon != null)
                {
                    m_FingerIcon.transform.parent = quest_ui.transform;
					m_FingerIcon.transform.localPosition = new Vector3(-100, -98, -80);
					m_FingerIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    // The finger icon is parented under the quest button and loops a relative move
                    // of FISH_CLANE_SIZE in x and 98 in y.
                    iTween.MoveBy(m_FingerIcon, iTween.Hash("x", FISH_CLANE_SIZE, "y", 98f, "looptype", iTween.LoopType.loop));
				}			

				Action<Touch, Vector2, bool> func = delegate(Touch touch, Vector2 pos, bool flag)
				{
					// The handler stays subscribed after it runs. The QUEST_START completion check
					// makes every later touch return at once, so the cleanup happens one time
					// only.
					if (flag == false)return;//話しかけたかどうか
					if (Data.GetTutorialNoFlag((int)Data.TUTORIAL_NO.QUEST_START) == true) return;//クエスト開始のチュートリアルを完了したかどうか

					Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.QUEST_START, 1);

					if (m_FingerIcon != null)
					{
						GameObject.Destroy(m_FingerIcon);
						m_FingerIcon = null;
					}

					CommonDialog commonDialog = m_TutorialDialog.GetComponent<CommonDialog>();
					if (commonDialog != null) 
					{				
						commonDialog.permanentMode = false;
						commonDialog.ClosePanel();
					}

					m_TutorialDialog.transform.position = m_TutorialDialogPosOrign;
                    quest_ui.transform.localPosition = origin_pos;
					GUIForeman.HideCommonDialog();
					GUIForeman.HideGUI ("TutorialDialogBarrier");
					m_TutorialDialog = null;
					m_ReqTutorialFlag[(int)Data.TUTORIAL_NO.QUEST_START] = false;
				};
				col.onTouchEnded += func;
			}

			// The state moves on right after the handler is attached; the handler itself ends the
			// tutorial when the button is tapped.
			ReqState( STATE.TUTORIAL_QUEST_START_01 );
		}
	}

	/// <summary>
	/// 指定された釣り場に移動する
	/// </summary>
	private void	ExecTutorialQuestStart01()
	{
        // The flag is cleared before ReqGame, so the game start is requested only once each time
        // the flag is set.
        if( m_ReturnGameFlag == true ){
			m_ReturnGameFlag = false;
            ReqGame();
        }
	}


    /// <summary>
    /// 干し肉を使いますか？チュートリアル
    /// </summary>
    private void	ExecDrinkUse00()
	{
        // Prepares and opens the yes/no dialog with no close callback; ExecDrinkUse01 reads the
        // result through GUIMain.finishDialog and GUIMain.dialogValue.
        GUIManager.SetDrinkUseDialog();
        GUIMain.ShowCommonDialog( null, "DrinkUseDialogYN" );
		ReqState( STATE.DRINK_USE_01 );
	}

	/// <summary>
	/// はい/いいえを押したのを待つ
	/// </summary>
	private void	ExecDrinkUse01()
	{
        if( GUIMain.finishDialog == true ){
            // Only the left button with at least one item in stock consumes one, fills hunger to
            // maximum, and plays the happy ship animation and sound. The other button, or a count
            // of zero, changes nothing. Either way m_SpecialState is requested.
            if (GUIMain.dialogValue == (int)GUIMain.SELECT_ACTION.LEFT_SELECT)
            {
                if (Data.GetDrinkCount() > 0)
                {
                    Data.AddDrinkCount(-1);
                    Data.SetHungryMax();
                    m_Player.ReqShipAnim(Player.STATE.SHIP_COMMON_WAIT, "happy");
                    SoundManager.PlaySE("SE_026");
                }
            }
			ReqState( m_SpecialState );
        }
	}

	/// <summary>
	/// 干し肉を使いますか？チュートリアルの終わり
	/// </summary>
	private void	ExecDrinkUse02()
	{
		
	}


    /// <summary>
    /// 釣り場移動チュートリアル
    /// </summary>
    private void ExecTutorialFishingPoint00()
    {
    }


    /// <summary>
    /// 指示を受けて、fishing_point_uiに指を表示する
    /// </summary>
    private void LockExecDialogFishingPointSelect00()
    {
        // Setup runs only when the stage button exists and no tutorial dialog is held. Because
        // m_TutorialDialog is assigned below, later frames skip it and the touch handler is
        // attached once.
        GameObject fishing_point_ui = GameObject.Find( "/GUI/UIStageSelect/BrinonoLand/StageSelect01" );
        if( fishing_point_ui != null && m_TutorialDialog == null )
		{
            Vector3 origin_pos = fishing_point_ui.transform.position;
            // origin_pos here is the world position, and the handler restores it the same way
            // after the tap.
            fishing_point_ui.transform.position = new Vector3(origin_pos.x, origin_pos.y, TUTORIAL_UI_Z_POS);
            if (m_FingerIcon != null)
            {
                // The existing finger icon is placed FISH_CLANE_SIZE up and right of the button
                // and 50 units nearer in z, then loops a move of -100 in x and y.
                m_FingerIcon.transform.position = fishing_point_ui.transform.position + new Vector3(FISH_CLANE_SIZE, FISH_CLANE_SIZE, -50);
                iTween.MoveBy(m_FingerIcon, iTween.Hash("x", -100f, "y", -100f, "looptype", iTween.LoopType.loop));
            }


            string dialogName = "TU008GoMap";

            m_TutorialDialog = GUIForeman.GetDialog(dialogName);
            GUIMain.ShowCommonDialog(null, dialogName);
			
			CommonDialog commonDialog = null;
			if (m_TutorialDialog != null)
			{
				commonDialog = m_TutorialDialog.GetComponent<CommonDialog>();
				if (commonDialog != null)
				{
					// permanentMode is set while the player is expected to tap the stage button,
					// and cleared in the handler just before ClosePanel.
					commonDialog.permanentMode = true;
				}
			}

            GUICollider col = fishing_point_ui.GetComponent<GUICollider>();
            if (col != null)
            {
                col.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag)
                    {
                        // Unflagged touches, and any touch after FISHING_POINT is recorded as
                        // done, return at once, so the cleanup runs only the first time.
                        if (flag == false) return;
                        if (Data.GetTutorialNoFlag((int)Data.TUTORIAL_NO.FISHING_POINT) == true) return;

                        m_ReqTutorialFlag[(int)Data.TUTORIAL_NO.FISHING_POINT] = false;
                        Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.FISHING_POINT, 1);

                        if (m_TutorialDialog != null)
                        {

                            commonDialog = m_TutorialDialog.GetComponent<CommonDialog>();
                            if (commonDialog != null)
                            {
                                commonDialog.permanentMode = false;
                                commonDialog.ClosePanel();
                                m_TutorialDialog = null;
                            }
                        }

                        if (m_FingerIcon != null)
                        {
                            GameObject.Destroy(m_FingerIcon);
                            m_FingerIcon = null;
                        }

                        fishing_point_ui.transform.position = origin_pos;

                        GUIForeman.HideCommonDialog();
                        GUIForeman.HideGUI("TutorialDialogBarrier");
                    };
            }
		}
    }


	/// <summary>
	/// 受け取った処理を実行
	/// </summary>
	private void	LockExecEquipLure()
	{
		// Dispatches one step of the lure-equip tutorial per call on m_EquipLureState; other
		// values do nothing. Steps advance by setting this field directly, not through ReqState.
		switch( m_EquipLureState ){
		case EQUIP_TUTORIAL.RELEASE:		ExecLockEquipTutorialRelese();		break;
		case EQUIP_TUTORIAL.DIALOG00:		ExecLockEquipTutorialDialog00();		break;
		case EQUIP_TUTORIAL.DIALOG01:		ExecLockEquipTutorialDialog01	();		break;
		case EQUIP_TUTORIAL.SELECTING:		ExecLockEquipTutorialSelecting	();		break;
		}
	}

	#region IslandMoveTutorial方で使う
	/// <summary>
	/// 受け取った処理を実行
	/// </summary>
	private void	LockExecIslandMoveTutorial()
	{
		// Dispatches one step of the island move tutorial on m_IslandMoveTutorial; values other
		// than the two listed do nothing.
		switch( m_IslandMoveTutorial ){
		case ISLAND_MOVE_TUTORIAL.OPEN_DIALOG:		ExecLockIslandMoveTutorialDialogOpen();	break;
		case ISLAND_MOVE_TUTORIAL.WAIT_FOR_TAP:		ExecLockIslandMoveTutorialWaitForTap();	break;
		}
	}

	/// <summary>
	/// 島移動ボタンのアイコンを表示しつつ、ダイアログを表示する
	/// </summary>
	private void	ExecLockIslandMoveTutorialDialogOpen()
	{
		string	dialogName = "TU047_ISLAND_MOVE";
		// The request flag is raised before the dialog opens; ExecLockIslandMoveTutorialWaitForTap
		// waits for it to be cleared.
		m_ReqTutorialFlag[(int)Data.TUTORIAL_NO.ISLAND_MOVE] = true;

		Action<int> onClose = delegate(int i) {
			//fingerIconを出す
			m_FingerIcon = getFingerIcon();
			if (m_FingerIcon != null)
			{
				// The finger icon appears only after the dialog closes. It sits under the
				// other-island button and bobs 3 units in y back and forth, and the tutorial is
				// recorded as done in the same callback.
				GameObject parentObj = GameObject.Find("GUI/UIStageSelect/StageSelectStringBar/StageSelectOtherIsland");
				m_FingerIcon.transform.parent = parentObj.transform;
				m_FingerIcon.transform.localPosition = new Vector3( 0, -5, -10 );
				m_FingerIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				iTween.MoveBy(m_FingerIcon, iTween.Hash("y", 3f, "looptype", iTween.LoopType.pingPong));
			}

			Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.ISLAND_MOVE, 1);
		};
		GUIMain.ShowCommonDialog( onClose, dialogName );

		// The wait state is set in the same call, so the dialog opens once.
		m_IslandMoveTutorial = ISLAND_MOVE_TUTORIAL.WAIT_FOR_TAP;
	}

	/// <summary>
	/// 完了するまで待つ
	/// </summary>
	private void	ExecLockIslandMoveTutorialWaitForTap()
	{
		// Once the flag drops, the finger icon is removed and PAUSE_00 is requested. ReqLockState
		// returns false without changing anything while m_Lock is set.
		if( m_ReqTutorialFlag[(int)Data.TUTORIAL_NO.ISLAND_MOVE] == false ){

			//fingerIconを消す
			if (m_FingerIcon != null)
			{
				GameObject.Destroy(m_FingerIcon);
				m_FingerIcon = null;
			}
			ReqLockState( LOCK_STATE.PAUSE_00 );
		}

	}

	#endregion

	/// <summary>
	/// ルアーを装備させるチュートリアル
	/// 釣りタイプを選んだ直後
	/// </summary>
	private void	ExecLockEquipTutorialRelese()
	{
		//出したGUIを解除していく
		if (m_TutorialDialog != null)
		{
			// Undoes the tutorial setup only when a dialog is still held. The lure slot is moved
			// 800 units back in local z, the dialog closed with ClosePanel(false), the barrier
			// hidden and the equip pulldown activated.
			GameObject skelton = GameObject.Find("/GUI/Face/FaceUI/FaceLocator/FaceUIEquip/FaceUIEquipLure");
			if (skelton != null)
			{
				skelton.transform.localPosition = skelton.transform.localPosition + new Vector3(0, 0, 800);
			}

			CommonDialog commonDialog = m_TutorialDialog.GetComponent<CommonDialog>();
			if (commonDialog != null)
			{				
				commonDialog.permanentMode = false;
				commonDialog.ClosePanel(false);
			}
			GUIForeman.HideGUI("TutorialDialogBarrier");

			//ここまで処理が来れば装備窓が開いているはず
			GameObject equipPanel = GameObject.Find("/GUI/Face/FaceUI/FaceLocator/FaceUIEquip");
			if (equipPanel != null)
			{
				EquipPullDown equipPullDown = equipPanel.GetComponent<EquipPullDown>();
				if (equipPullDown != null)
				{
					equipPullDown.activePulldown = true;
				}
			}
			m_TutorialDialog = null;
		}

		//fingerIconを消す
		if (m_FingerIcon != null)
		{
			GameObject.Destroy(m_FingerIcon);
			m_FingerIcon = null;
		}

		// The next dialog is shown and DIALOG00 set whether or not a dialog was held, so this step
		// runs once and moves on.
		string dialogName = "TU039Equip_2";

		GUIMain.ShowCommonDialog(null, dialogName);

		m_EquipLureState = EQUIP_TUTORIAL.DIALOG00;
	}

	/// <summary>
	/// ダイアログ00が終了するまで待つ
	/// </summary>
	private void	ExecLockEquipTutorialDialog00()
	{
		// Waits for the previous dialog to finish, then shows the instruction dialog and moves to
		// SELECTING, whose handler has no body.
		if (GUIMain.finishDialog == false)
		{
			return;
		}

		//メッセージを出して操作させる
		string dialogName = "TU039Equip_3";
		GUIMain.ShowCommonDialog(null, dialogName);
		m_EquipLureState = EQUIP_TUTORIAL.SELECTING;

	}

	private void	ExecLockEquipTutorialSelecting()
	{
	}

	/// <summary>
	/// ルアー選択後の説明
	/// </summary>
	private void	ExecLockEquipTutorialDialog01()
	{
	}

	/// <summary>
	/// クエストメニューのチュートリアル
	/// </summary>
	private void	LockExecQuestMenuTutorial()
	{
		// Dispatches one step of the quest menu tutorial on m_QuestTutorialState. DIALOG01 and
		// DIALOG03 have empty bodies and are left when a dialog touch handler changes this field.
		switch( m_QuestTutorialState ){
		case QUEST_TUTORIAL.DIALOG00:			QuestTutorialDialog00();	break;
		case QUEST_TUTORIAL.DIALOG01:			QuestTutorialDialog01();	break;
		case QUEST_TUTORIAL.DIALOG02:			QuestTutorialDialog02();	break;
		case QUEST_TUTORIAL.DIALOG03:			QuestTutorialDialog03();	break;
		case QUEST_TUTORIAL.FORCE_SELECT_ACCEPT:	QuestTutorialForceSelectAndAccept();break;
		case QUEST_TUTORIAL.FORCE_RETURN:		QuestTutorialForceReturn();	break;
		}
	}

	/// <summary>
	/// チュートリアル「何もしてない状態で話しかける」
	/// </summary>
	private void	QuestTutorialDialog00()
	{
        // The QUEST request flag is raised on every call, even while waiting for a previous
        // dialog; ExecTutorial01 watches for it to be cleared.
        m_ReqTutorialFlag[(int)Data.TUTORIAL_NO.QUEST] = true;

		if( GUIMain.finishDialog == false ){
			return;
		}
        if( m_TutorialDialog == null )
		{
			GUIForeman.ShowGUI( "TutorialDialogBarrier" );
			string dialogName = "TU027QuestDetail";
			m_TutorialDialog = GUIForeman.GetDialog( dialogName );
			GUIMain.ShowCommonDialog( null, dialogName );
			
			//ダイアログ位置退避
			if( m_TutorialDialog != null )
			{
                m_TutorialDialogPosOrign = m_TutorialDialog.transform.position;
                m_TutorialDialog.transform.position = new Vector3(0, 0, -1010);

                CommonDialog commonDialog = m_TutorialDialog.GetComponent<CommonDialog>();
                if (commonDialog != null)
                {
                    // A flagged touch on the dialog moves the tutorial straight to DIALOG02 and
                    // releases the dialog field so the next dialog can be fetched.
                    commonDialog.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag)
                    {
                        if (flag)
                        {
                            m_QuestTutorialState = QUEST_TUTORIAL.DIALOG02;
                            m_TutorialDialog = null;
                        }
                    };
                }
			}
		}

		// DIALOG01 is set on any call that gets past finishDialog, so the touch handler above is
		// the only way forward from here.
		m_QuestTutorialState = QUEST_TUTORIAL.DIALOG01;
	}

	/// <summary>
	/// ダイアログを表示してタップを待つ
	/// </summary>
	private void	QuestTutorialDialog01()
	{
	}

	/// <summary>
	/// 「こちらのクエストに挑戦してみましょう」でクエスト選択画面へ
	/// </summary>
	private void	QuestTutorialDialog02()
	{
		// Same wait as DIALOG00. Any touch on this dialog, flagged or not, hides the barrier and
		// starts the forced quest selection.
		if( GUIMain.finishDialog == false ){
			return;
		}

		string	dialogName = "TU027_2LetsQuest";
		m_TutorialDialog = GUIForeman.GetDialog( dialogName );
		GUIMain.ShowCommonDialog( null, dialogName );
		CommonDialog commonDialog = m_TutorialDialog.GetComponent<CommonDialog>();
		if( commonDialog != null )
		{
			commonDialog.onTouchEnded += delegate(Touch touch2, Vector2 pos2, bool flag2)
			{
				GUIForeman.HideGUI ("TutorialDialogBarrier");
				m_QuestTutorialState = QUEST_TUTORIAL.FORCE_SELECT_ACCEPT;
				m_TutorialDialog = null;
			};
		}

		m_QuestTutorialState = QUEST_TUTORIAL.DIALOG03;

		// The timer is zeroed here so FORCE_SELECT_ACCEPT starts its 0.3 s wait from this point.
		m_TutorialTimer = 0.0f;
	}

	/// <summary>
	/// ダイアログを表示してタップを待つ
	/// </summary>
	private void	QuestTutorialDialog03()
	{
	}


	/// <summary>
	/// 一つクエストを選択させ、また受けさせるように強制する
	/// </summary>
	private void	QuestTutorialForceSelectAndAccept()
	{
		if( GUIMain.finishDialog == false ){
			return;
		}
		// After the dialog has finished, a further 0.3 s must pass; the comparison is <=, so
		// exactly 0.3 still waits. The exit-button dialog is then shown only while
		// Data.GetQuestPlaying() returns 0.
		m_TutorialTimer += Time.deltaTime;
		if (m_TutorialTimer <= 0.3f)
			return;

        if( Data.GetQuestPlaying() == 0 )
		{
			//ダイアログを表示する。
			GUIMain.ShowCommonDialog( null, "TU035TapExirButton" );
			m_QuestTutorialState = QUEST_TUTORIAL.FORCE_RETURN;
		}
	}


	private void	QuestTutorialForceReturn()
	{
	}
	#endregion

	#region ゲーム本体側の関数

	/// <summary>
	/// キャスト開始.
	/// </summary>
	private bool	ReqExecCast()
	{
		float	distance = 0.0f;
		
		// A cast is refused with no state change when hunger is zero or less, and the caller sees
		// false.
		if( Data.GetHungry() <= 0 )
		{
			
			return	false;
		}

		distance = Vector3.Distance( m_Rod.GetCastStartPos(), m_Rod.GetCastEndPos() );

		// Longer casts get a smaller factor: over 45 gives 0.90, over 40 gives 0.92, over 35 gives
		// 0.95, and anything up to 35 gives 1. For a cast of 42 units the first test fails and the
		// second gives 0.92.
		if( distance > 45f)
		{
			m_RangeCompensation = 0.90f;
		}

		else if( distance > 40f)
		{
			m_RangeCompensation = 0.92f;
		}

		else if( distance > 35f)
		{
			m_RangeCompensation = 0.95f;
		}

		else if( distance > 30f)
		{
			m_RangeCompensation = 1f;
		}

		else
		{
			m_RangeCompensation = 1f;
		}

		m_Rod.ReqCastPrev( distance );
		
		// Hunger drops by one only when CheckReward returns false; CAST_FIRST is requested in both
		// cases.
		if( CheckReward() == false )
		{
			Data.AddHungry(-1, 100);
		}

		ReqState( STATE.CAST_FIRST );

		return	true;
	}

	/// <summary>
	/// 要求開始.
	/// </summary>
	private void	ReqHungry()
	{
		// Shows the hunger dialog with no callback and enters GAME_HUNGRY.
		GUIMain.ShowBrinonoHungryDialog( null );
		ReqState( STATE.GAME_HUNGRY );
	}

	/// <summary>
	/// Turns horizontal swipes into a steering value yAngle clamped to [-1, 1] and reports whether
	/// this frame's swipe matches the fish's escape action. m_SwipeAngleAdd is zeroed on each call
	/// and holds only this frame's change.
	/// </summary>
	bool RodControll(ref float yAngle ,bool flag, float per, sFishBase.ACTION action)
	{
		bool result = false;
		float withTouch = 0;
		float addAngle=0;
		float angle=0;
		Touch touch = new Touch();
		
        if (Input.touchCount > 0)
        {
			touch = Input.GetTouch(0);
		}
		m_SwipeAngleAdd = 0;

		// A swipe starts only on a Began or Moved touch when neither touch nor mouse tracking is
		// active. The start position is stored, and the angle is applied from the next frame.
		if( m_LureTouchFlag == false && m_LureMouseFlag == false ){
			if (Input.touchCount > 0)
			{
				touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
				{
					m_LureTouchFlag = true;
					m_LureTouchPosition = touch.position;
				}
			}
	
		}
		else if( m_LureTouchFlag == true ){
			if (Input.touchCount > 0)
			{
				touch = Input.GetTouch(0);
				if ((touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended))
				{
					// withTouch is the leftward travel since the last frame divided by the escape
					// swipe width. For example, last x 300, now 200 and width 100 give 1.0; with
					// ESC_RIGHT that positive value is scaled by per, so per 0.5 adds 0.5 to
					// yAngle.
					withTouch = m_LureTouchPosition.x - touch.position.x;
                    withTouch /= sParamManager.GetEscapeSwipeWidth();

					addAngle = withTouch;
					if (action == sFishBase.ACTION.ESC_LEFT && addAngle < 0.0f)
					{
						addAngle *= per;
					}
					if (action == sFishBase.ACTION.ESC_RIGHT && addAngle > 0.0f)
					{
						addAngle *= per;
					}
					// ESC_CENTER cancels any steering from the swipe.
					if (action == sFishBase.ACTION.ESC_CENTER)
					{
						addAngle = 0.0f;
					}
					m_SwipeAngleAdd = addAngle;
					yAngle += addAngle;
					if (yAngle > 1f)
					{
						yAngle = 1f;
					}
                    if (yAngle < -1f)
				    {
                        yAngle = -1f;
				    }
					
					// The stored position is updated every moved frame, so each frame adds only
					// its own movement, not the total since the touch began.
					m_LureTouchPosition = touch.position;
			    }
				else
				{
					// Any other phase, or no touch at all, ends tracking, and a new swipe has to
					// begin again.
					m_LureTouchFlag = false;
				}
			}
			else
			{
                m_LureTouchFlag = false;
			}
	
		}

		// The result uses withTouch, which stays 0 when no tracked movement happened this frame.
		// ESC_LEFT and ESC_RIGHT then give false, while ESC_CENTER always gives true.
		if (action == sFishBase.ACTION.ESC_LEFT && withTouch < 0.0f)
		{
			result = true;
		}
		if (action == sFishBase.ACTION.ESC_RIGHT && withTouch > 0.0f)
		{
			result = true;
		}
		if (action == sFishBase.ACTION.ESC_CENTER)
		{
			result = true;
		}
		return result;
	}
	#endregion

	#region 実装基本系関数

	public static void	ReqState( STATE state )
	{
		// Only the first request is kept while a state is pending; later calls return without
		// changing m_NextState until it is reset to NONE.
		if( m_NextState != STATE.NONE ){
			//	キャンセル.
			return;
		}

		if( Property.debugLog == true ){
			Debug.Log( "ReqState " + m_State + " >> " + state );
		}

		m_NextState = state;
	}

	public static bool	ReqChange( CHANGE_KIND kind, MAP_KIND mapNumber = MAP_KIND.NONE, MapBase.FISHING_POINT	pointNumber = MapBase.FISHING_POINT.NONE )
	{
		bool	flag = false;
		// SaveSpecialDemoPosition runs on every call, including ones that change nothing and
		// return false.
		SaveSpecialDemoPosition();
		
		// With no current map and no current point, the new map is loaded directly via LOAD_00. A
		// different map is stored as a request and released first, with SKY_LAND taking
		// SPECIAL_STAGE_00. The same map with a new point updates the point and releases, and the
		// same map and point returns false.
		if( kind == CHANGE_KIND.MAP ){
			if( m_MapNumber != mapNumber ){
				flag = true;
				if( m_MapNumber == MAP_KIND.NONE && m_MapFishPointNum == MapBase.FISHING_POINT.NONE ){
					m_MapNumber			= mapNumber;
					m_MapFishPointNum	= pointNumber;
					ReqState( STATE.LOAD_00 );
				}
				else{
					m_ReqMapNumber		= mapNumber;
					m_ReqPointNumber	= pointNumber;
					if( m_ReqMapNumber == MAP_KIND.SKY_LAND ){
						//空島に行く場合は特別な処理
						ReqState( STATE.SPECIAL_STAGE_00 );
					}else{
						ReqState( STATE.RELEASE_00 );
					}
				}
			}
			else if( m_MapFishPointNum != pointNumber ){
				flag = true;
				m_MapNumber			= mapNumber;
				m_MapFishPointNum 	= pointNumber;
				ReqState( STATE.RELEASE_00 );
			}

			if ( flag ) {
				Data.SetMap( mapNumber, pointNumber );
			}
		}

        // SPECIAL_STAGE ignores the arguments and always targets SKY_LAND at LEVEL1.
        if ( kind == CHANGE_KIND.SPECIAL_STAGE )
        {
            flag = true;
            mapNumber = MAP_KIND.SKY_LAND;
            pointNumber = MapBase.FISHING_POINT.LEVEL1;
            Data.SetMap(mapNumber, pointNumber);
            ReqState(STATE.RELEASE_00);
        }

		// HUNGRY, ENDING and OPENING only mark the change as accepted; they request no state here.
		if( kind == CHANGE_KIND.HUNGRY ){
			flag = true;
		}

		if( kind == CHANGE_KIND.ENDING ){
			flag = true;
		}

		if( kind == CHANGE_KIND.OPENING ){
			flag = true;
		}

		// SPECIAL_SELECT and MAP_SELECT both clear the current map and point, store that in Data
		// and release the stage.
		if( kind == CHANGE_KIND.SPECIAL_SELECT ){
			flag = true;
			m_MapNumber			= MAP_KIND.NONE;
			m_MapFishPointNum	= MapBase.FISHING_POINT.NONE;
			Data.SetMap( m_MapNumber, m_MapFishPointNum );
			ReqState( STATE.RELEASE_00 );
		}

		if( kind == CHANGE_KIND.MAP_SELECT ){
			flag = true;
			m_MapNumber			= MAP_KIND.NONE;
			m_MapFishPointNum	= MapBase.FISHING_POINT.NONE;
			Data.SetMap( m_MapNumber, m_MapFishPointNum );
			ReqState( STATE.RELEASE_00 );
		}
		
		// The requested map and point are the arguments; SPECIAL_STAGE has set them to SKY_LAND
		// and LEVEL1 above.
		if( flag ){
			m_ChangeKind = kind;
			m_ReqMapNumber		= mapNumber;
			m_ReqPointNumber	= pointNumber;
			return	true;
		}
		return	false;
	}

	public static bool	ReqLockState( LOCK_STATE state )
	{
		// A lock request is rejected while one is held. On success the pause manager is turned on
		// and the requested state is stored in m_LockNextState.
		if( m_Lock == true ){
			// キャンセル
			return	false;
		}

		if( Property.debugLog == true ){
			Debug.Log( "ReqLockState " + m_LockState + " >> " + state );
		}

		SetPauseManager( true );
		m_Lock = true;
		m_LockNextState = state;
		
		return	true;
	}

	public static void	ReqUnLockState()
	{
		// Clears the lock, both lock states and the pause, so ReqLockState can succeed again.
		SetPauseManager( false );
		m_Lock = false;
		m_LockState = LOCK_STATE.NONE;
		m_LockNextState = LOCK_STATE.NONE;
	}

	public static bool	IsStageBlank()
	{
		// True only in the top UI wait state with no map and no point selected.
		if( m_State == STATE.UI_WAIT && m_MapNumber == MAP_KIND.NONE && m_MapFishPointNum == MapBase.FISHING_POINT.NONE ){
			return	true;
		}
		return	false;
	}

	public static bool	IsGame()
	{
		// The two touch states count as in-game; STATE.GAME itself does not.
		if( m_State == STATE.TOUCH_CAST_POINT ||
			m_State == STATE.TOUCH_CAST_PANEL ){
			return	true;
		}
		return	false;
	}

	public static bool	IsTop()
	{
		if( m_State == STATE.UI_WAIT ){
			return	true;
		}
		return	false;
	}
	/// <summary>
	/// ポーズ状態を制御する.
	/// </summary>
	private void	LockExecPause()
	{
	}

	public float GetFishDistance( bool flag )
	{
		float result = 0.0f;

		Vector3 headPos = Vector3.zero;
		// Measures from the rod position with y replaced by the sea height, to the lure when flag
		// is true or to the hooked fish's head otherwise. The get range is subtracted and the
		// result clamped between 0 and the escape distance, so 12 with range 2 and escape distance
		// 8 gives 10, clamped to 8.
		headPos = m_Rod.GetPosition();

		if (flag == true)
		{
			if (m_Rod != null && m_Lure != null)
			{
				headPos.y = GetSeaHeight();
				result = Vector3.Distance(headPos, m_Lure.GetPosition());
			}
		}
		else if (m_Rod != null && m_HitFish != null)
		{
			headPos.y = GetSeaHeight();
			result = Vector3.Distance(headPos, m_HitFish.GetHeadPosition());
		}
		// When the needed object is null the distance stays 0, and subtracting the range is then
		// clamped back to 0 if negative.
		result -= sParamManager.GetFishingGetRange();

		if (result < 0.0f)
		{
			result = 0.0f;
		}
		if (result >= sParamManager.GetFishEscapeDistance())
		{
			result = sParamManager.GetFishEscapeDistance();
		}
		return result;
	}

    /// <summary>
    /// 釣り場.
    /// </summary>
    private void	UpdateFishArea( MapBase.FISHING_POINT point )
    {
        MapBase _map = null;

        // Does nothing when the map handle does not resolve to a map object.
        _map = m_MapManager.GetMapObject(m_hMapInstance);
        if (_map != null)
		{
            _map.UpdateFishArea(point);
		}
    }

    /// <summary>
	/// 要求開始.
	/// </summary>
	private void	ReqGame()
	{
        // Pushes the casting camera, resets the cast touch, refreshes the fish area for the
        // current point and starts the map BGM before entering GAME.
        m_CameraManager.Push( sCameraManager.MODE.CASTING, false );
        m_Rod.ReqCastTouch( false );
        UpdateFishArea(m_MapFishPointNum);
		SoundMapBGM( m_hMapInstance, true );
		ReqState( STATE.GAME );
	}


	/// <summary>
	/// 釣り失敗を要求.
	/// </summary>
	private void	ReqFishFailed( bool dialog, FishingFailureDialog.KIND kind )
	{
		// The failure kind is stored before the state request. With dialog true FISH_FAILED_00 is
		// requested, otherwise FISH_FAILED_01.
		m_FishFailedKind = kind;
		if( dialog )
		{
			ReqState( STATE.FISH_FAILED_00 );
		}
		else
		{
			ReqState( STATE.FISH_FAILED_01 );
		}
	}

	/// <summary>
	/// Dialog用の選択を取得する
	/// </summary>
	public static Int32	GetDialogSelect()
	{
		// Returns the stored dialog selection; this method does not change it.
		return	m_DialogSelect;
	}
	#endregion
}
