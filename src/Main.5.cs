/*
 * Drives the post-catch, failure, quest, tutorial, special-stage and ship-completion steps of a
 * per-state game loop. Most Exec methods belong to one STATE: a "00" step shows a dialog or starts
 * a fade, and the next step polls GUIMain.finishDialog or GUIManager.IsFade each call until it can
 * move on with ReqState. Some fields hold the state to resume afterwards: m_BrokenState after the
 * equipment-broken steps, and m_SpecialState after new-point, quest, special-end and ship steps.
 * The special stage tears down the fishing map, rod, reel, lure, player and boat, plays a
 * boat-rising scene on an event map, then releases that too and reloads through LOAD_00.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography;

using UnityEngine;

public partial class Main : MonoBehaviour {

	//--	FishingSuccessDialog

	private bool ShowFishingSuccessDialogAgain() {
		if ((m_FishLotteryIndex != FISH_INDEX.NONE) && (null != m_HitFish)) {

			sParamManager pm = GetParamManager();
			if (null != pm) {

				FishParam fp = pm.GetFishParam(m_FishLotteryIndex);
				if (null != fp) {
					// The count already includes this catch, so a count of 0 or 1 marks the
					// species as new.
					int data_fish_count = Data.GetFishCount(m_FishLotteryIndex);
					bool isNewFish = false;
					bool isNewSize = false;
					if(data_fish_count<=1){
						isNewFish = true;
					}
					// The first showing (CommonFishSuccessDialog) has already stored a record size,
					// so a stored best equal to this size marks the record as well.
					if(Data.AddFishSize(m_FishLotteryIndex,m_HitFish.GetSize()) || Data.GetFishSize(m_FishLotteryIndex,0) == m_HitFish.GetSize()){
						isNewSize = true;
					}
					
					// The empty close action means closing this copy of the dialog triggers
					// nothing; the caller only sees GUIMain.finishDialog.
					GUIMain.ShowFishingSuccessDialog(
						null,null,
						()=>{return;},
						fp.GetName(),
						m_HitFish.GetSize(),
						(int)m_HitFish.GetSizeRarity(),
					    (int)m_HitFish.GetRarity(),
					    m_HitFish.GetExp(),
						m_HitFish.GetPoint(),
						isNewFish,
					    isNewSize
					);
				}
			}

			return true;
		}
		
		return false;
	}
	
	
	//-----------------------------------//
	//	ExecFishGetServerResult			//
	//-----------------------------------//
	private void ExecFishGetServerResult(){

		// Runs as three phases over successive calls, each gated on the previous dialog being
		// finished. Phase one shows the callback dialog named by showCallbackDialogName. Phase two
		// waits for a FishingSuccessDialog to exist. Phase three re-shows the success dialog. Each
		// early return keeps the state so the next phase runs later.
		if (GUIMain.finishDialog) {

			if(null==callbackDialog){
				// Clearing successDialog here resets phase two for the next catch, because phase
				// three never clears it.
				successDialog = null;
				
				GameObject goDialog = GUIForeman.GetDialog(showCallbackDialogName);
				if (null != goDialog) {
					callbackDialog = goDialog.GetComponent<CommonDialog>();
					
					if(null!=callbackDialog){
						// Returning keeps this state. The next call finds callbackDialog set and
						// moves to phase two once this dialog finishes.
						GUIMain.ShowCommonDialog(null, showCallbackDialogName);
						return;
					}
					
				}				
			}else if(null==successDialog){
				GameObject goDialog = GUIForeman.GetDialog("FishingSuccessDialog");
				if (null != goDialog) {
					successDialog = goDialog.GetComponent<FishingSuccessDialog>();
					
					if(null!=successDialog){
						// Found: return and wait. If the dialog or its component is missing,
						// control falls through to FISH_END_CHECK without the re-show.
						return;
					}	
				}	
			}else if(ShowFishingSuccessDialogAgain()){
				// Clearing callbackDialog makes the next catch start again at phase one.
				callbackDialog = null;
			}
			ReqState(STATE.FISH_END_CHECK);
		}
	}

	//-----------------------------------//
	//	ExecFishEndCheck				//
	//-----------------------------------//
	private void ExecFishEndCheck(){
		// Any broken rod, reel or lure sends the flow through the equipment-broken steps first.
		// m_BrokenState records FISH_GET_END so ExecEquipBroken01 can resume there.
		if (	(m_ReelBrokenKind != ReelBase.KIND.NONE) || 
		    	(m_RodBrokenKind != RodBase.KIND.NONE) || 
		    	(m_LureBrokenKind != LureBase.KIND.NONE)) {

			m_BrokenState = STATE.FISH_GET_END;
			ReqState(STATE.EQUIP_BROKEN_00);
		}
		else {
			ReqState(STATE.FISH_GET_END);
		}
	}
	//-----------------------------------//
	//	ExecEquipBroken00				//
	//-----------------------------------//
	private void ExecEquipBroken00(){

		//--	装備破損表示
		GUIMain.ShowItemBrokenDialog(
				null,
				m_RodBrokenKind,
				m_ReelBrokenKind,
				m_LureBrokenKind);
		//--	効果音
		SoundManager.PlaySE("SE_022");
		
		// The broken dialog is shown only once. EQUIP_BROKEN_01 then polls for the player's
		// answer.
		ReqState(STATE.EQUIP_BROKEN_01);
	}
	
	//-----------------------------------//
	//	ExecEquipBroken01				//
	//-----------------------------------//
	private void ExecEquipBroken01(){
		// For each broken part, dialog choice 0 searches kinds from the highest (ROD_9, REEL_9,
		// LURE_9) down to DEFAULT. It equips the first kind with a positive count. Example: owning
		// rods 2 and 5 only equips rod 5. If none is owned, the equipment stays unchanged.
		int count = 0;
		if (GUIMain.finishDialog) {
			//--	選択された装備分の耐久値 0 to 10
			if (GUIMain.dialogValue == 0) {
				//--	Rod
				if(m_RodBrokenKind != RodBase.KIND.NONE) {
					//--	Lv10 to Lv01
					for(int index=(int)RodBase.KIND.ROD_9;index>=(int)RodBase.KIND.DEFAULT;index--){
						count = Data.GetEquipRodCount((RodBase.KIND)index);
						if(count>0){
							Data.SetEquipRod((RodBase.KIND)index);
							break;
						}
					}
				}
				//--	Reel
				if(m_ReelBrokenKind != ReelBase.KIND.NONE) {
					//--	Lv10 to Lv01
					for(int index=(int)ReelBase.KIND.REEL_9;index>=(int)ReelBase.KIND.DEFAULT;index--){
						count = Data.GetEquipReelCount((ReelBase.KIND)index);
						if(count>0){
							Data.SetEquipReel((ReelBase.KIND)index);
							break;
						}
					}
				}
				//--	Lure
				if(m_LureBrokenKind != LureBase.KIND.NONE) {
					//--	Lv10 to Lv01
					for(int index=(int)LureBase.KIND.LURE_9;index>=(int)LureBase.KIND.DEFAULT;index--){
						count = Data.GetEquipLureCount((LureBase.KIND)index);
						if(count>0){
							Data.SetEquipLure((LureBase.KIND)index);
							break;
						}
					}
				}
			}
			else {
				//--	破損
			}
			//--	装備セット
			UpdateEquip();
			
			//--	装備破損解除 
			m_ReelBrokenKind = ReelBase.KIND.NONE;
			// The broken kinds are cleared whatever the choice, so ExecFishEndCheck and
			// ExecFishFailed02 do not send the flow back here on the next pass.
			m_RodBrokenKind = RodBase.KIND.NONE;
			m_LureBrokenKind = LureBase.KIND.NONE;
			
			// Resumes whichever flow requested the break: FISH_GET_END after a catch or
			// FISH_FAILED_03 after a failure.
			ReqState(m_BrokenState);
		}
	}
	
	//-----------------------------------//
	//	ExecFishGetHungry00				//
	//-----------------------------------//
	private void ExecFishGetHungry00(){
		//--	空腹ダイアログ表示
		GUIMain.ShowBrinonoHungryDialog(null);
		//--	表情：空腹
		m_Player.ReqShipAnim(Player.STATE.SHIP_COMMON_WAIT, "hungry");

		// The hungry dialog is shown only once. FISH_GET_HUNGRY_01 then waits for it to close
		// before ending the catch.
		ReqState(STATE.FISH_GET_HUNGRY_01);
	}
	
	//-----------------------------------//
	//	ExecFishGetHungry01				//
	//-----------------------------------//
	private void ExecFishGetHungry01(){

		if (GUIMain.finishDialog) {
			// The catch-end step itself also waits on finishDialog, so it proceeds as soon as this
			// same flag is still set.
			ReqState(STATE.FISH_GET_END);
		}
	}
	//-----------------------------------//
	//	ExecFishGetEnd					//
	//-----------------------------------//
	private void ExecFishGetEnd(){
		
		//--	釣果終了時
		if (GUIMain.finishDialog) {
		//釣り成功した回数 >= 3 かつ チュートリアルスキップしていない　かつ　まだチュートリアルをプレイしていない
			if (Data.GetFishingCount() >= 3 &&
			    Data.GetTutorialNoFlag( (int)Data.TUTORIAL_NO.QUEST) == false &&
			    Data.GetTutorialNoFlag( (int)Data.TUTORIAL_NO.QUEST_START ) == false)
			{
							//-- クリアチュートリアル
							m_ReqTutorialFlag[3]=true;
			}
			// The quest tutorial flag is only requested here. EndResult then resets the catch
			// state, and ReqGame returns to normal play.
			Common.GarbageCollection();
			EndResult();
			ReqGame();
		}
	}
	
	/// <summary>
	/// Opens the quest-occurrence tutorial only when no tutorial dialog is already held. Otherwise
	/// it logs an error and changes nothing.
	/// </summary>
	private void OpenStartQestTutorial(){
		if (null == m_TutorialDialog) {

			// The dialog object is fetched before it is shown. The barrier is shown even if the
			// lookup returns null, but the state only advances when the object exists.
			m_TutorialDialog = GUIForeman.GetDialog("TU026QuestOccurrence");
			GUIMain.ShowCommonDialog(null, "TU026QuestOccurrence");
			
			GUIForeman.ShowGUI("TutorialDialogBarrier");

			if (null != m_TutorialDialog) {
				
				CommonDialog cd = m_TutorialDialog.GetComponent<CommonDialog>();
				if (null != cd) {
					cd.permanentMode=true;
				}
				
				GUIMain.uIFaceState = GUIMain.UIFaceState.UI;
				
				// The original position is saved before the dialog is moved to z -1010 so it can
				// be restored later. The dialog's collider is disabled so touches do not reach it
				// while the tutorial runs.
				m_TutorialDialogPosOrign = m_TutorialDialog.transform.position;
				m_TutorialDialog.transform.position = new Vector3( 0.0f, 0.0f, - 1010.0f );
				
				GUIMain.uIFaceState = GUIMain.UIFaceState.UI;
				ReqState(STATE.TUTORIAL_QUEST_START_00);

				m_TutorialDialog.collider.enabled = false;
			}
		}
		else {
			UnityEngine.Debug.LogError("Already Open Tutorial!!");
		}
	}
	
	//------------------------//
	//	EndResult			  //
	//------------------------//
	private void EndResult(){

		//--	リザルトダイアログ表示中にクランプ数値を変更させないため UI状態に設定しておく
		GUIMain.uIFaceState = GUIMain.UIFaceState.UI;

		//--	釣果クリア
		FishGetClear(false);
		
		//--	プレイヤーリクエスト
		if (null != m_Player) {
			// Resets the catch-related fields and the camera after a successful catch. The camera
			// stack is popped once, to match the camera pushed for the catch view.
			m_Player.ReqShip(false);
		}
	
		//--	カメラをポップ
		m_CameraManager.Pop();
		
		//--	各変数の値を初期フレームに戻しておく
		m_FishLotteryIndex=FISH_INDEX.NONE;
		// The lottery index is reset to NONE so ShowFishingSuccessDialogAgain returns false until
		// a new fish is drawn.
		m_FishSize = 0.0f;
		
		//--	コールバックダイアログ名を初期化
		showCallbackDialogName = string.Empty;

		//--	サーバー送信を許可にしておく
		AllowSendServer=true;
		
		m_SwipeAngle = 0.0f;
		// With the swipe angle zeroed the product is 0, so the rod returns to its neutral Y angle
		// whatever GetRodYAngleMax returns.
		m_Rod.SetRodYAngle( -m_SwipeAngle * sParamManager.GetRodYAngleMax() );
	}
	
	//-----------------------//
	//	ExecFishFailed00	 //
	//-----------------------//
	private void ExecFishFailed00(){

		// If the param manager or fish param is missing, no failure dialog is shown, but the cast
		// reset, sound and state change still happen.
		sParamManager pm = null;
		FishParam fp = null;
		pm = GetParamManager();
		if (null != pm) {
			fp = pm.GetFishParam( m_FishLotteryIndex ); 
		}
		
		//--	どの結果表示をするか設定する。
		if (null != fp) {
			GUIMain.ShowFishingFailureDialog( 
				null, fp.Rarity, m_FishFailedKind );
		}	

		if (null != m_Player) {
			// Random.Range with int arguments returns 0 to 99, so values 0 through 50 (51 of 100)
			// pick "nervous" and 51 through 99 pick "sad". The choice is stored so
			// ExecFishFailed01 can replay it every call.
			if(UnityEngine.Random.Range(0,100)<=50){
				m_BrinonoAnimString = "nervous";
			}else{
				m_BrinonoAnimString = "sad";
			}
		}

		//--	キャスト開始
		m_Rod.ReqCastTouch( true );
		//--	Se
		SoundManager.PlaySE("SE_016");
		
		// The failure step moves on at once. ExecFishFailed01 waits for the dialog.
		GUIClear();

		ReqState( STATE.FISH_FAILED_01 );
	}
	
	//-----------------------//
	//	ExecFishFailed01	 //
	//-----------------------//
	private void ExecFishFailed01(){
		//--	表情：がっかり
		if (null != m_Player) {
			// The expression is re-requested on every call while the dialog is open, not only
			// once.
			m_Player.ReqShipAnim(Player.STATE.SHIP_COMMON_WAIT, m_BrinonoAnimString);
		}
		
		if (GUIMain.finishDialog) {
			GUIMain.uIFaceState = GUIMain.UIFaceState.UI;
			GUIFace.fishHookTime.SetActive( false );
			// The hit counters are zeroed and the fish action is set to READY so the next hook-set
			// starts from a clean state.
			m_ContinuousHitsCount = 0.0f;
			m_ContinuousHitsMax = 0.0f;
			
			//--	状態を更新
			m_FishPrevAction = sFishBase.ACTION.READY;

			m_Lure.ReqReady();
			GUIClear();
			
			ReqState( STATE.FISH_FAILED_02 );
		}
	}
	
	//-----------------------------------//
	//	SoundMapBGM						 //
	//-----------------------------------//
	private void SoundMapBGM(int handle,bool play){
		// Starts or stops the BGM of the map behind a handle. The map number written by
		// GetMapObject is not used. An unknown handle or a missing manager does nothing.
		MapBase mb = null;
		int mapNumber = 0;
		
		if(null!=m_MapManager){
			mb = m_MapManager.GetMapObject(handle,ref mapNumber);
		}
		if(null!=mb){
			if(play){
				mb.SoundBGMPlay();
			}else{
				mb.SoundBGMStop();
			}
		}
	}
	/// <summary>
	/// Runs once after the failure dialog closes. It clears the hooked-fish handle and hit timer,
	/// levels the rod (0 × max = 0), refreshes the fish area, restarts the map BGM and pops the
	/// camera.
	/// </summary>
	private void ExecFishFailed02(){
		
		//-- フックセット処理の初期化
		m_hFish = 0;
		m_SwipeAngle = 0.0f;
		m_FishHitTime = 0.0f;
		m_Rod.SetRodYAngle( -m_SwipeAngle * sParamManager.GetRodYAngleMax() );
		
		UpdateFishArea( m_MapFishPointNum );
		
		SoundMapBGM(m_hMapInstance,true);

		//--	元のカメラへ戻す。
		m_CameraManager.Pop();
		
		//--	装備破損チェック
		if (	(m_ReelBrokenKind != ReelBase.KIND.NONE) || 
		    	(m_RodBrokenKind != RodBase.KIND.NONE) || 
		    	(m_LureBrokenKind != LureBase.KIND.NONE)){
			// The same broken-equipment detour as after a catch, but it resumes at FISH_FAILED_03,
			// which returns to play.
			m_BrokenState = STATE.FISH_FAILED_03;
			ReqState(STATE.EQUIP_BROKEN_00);
		}
		else {
			ReqState(STATE.FISH_FAILED_03);
		}
	}
	//-----------------------------------//
	//	ExecFishFailed03				 //
	//-----------------------------------//
	private void ExecFishFailed03(){
		// A single-call step that returns straight to normal play.
		ReqGame();
	}

	//-----------------------------------//
	//	ExecFishFailedHungry00			 //
	//-----------------------------------//
	private void ExecFishFailedHungry00(){
		//--	空腹ダイアログ表示
		GUIMain.ShowBrinonoHungryDialog(null);
		//--	表情：空腹
		m_Player.ReqShipAnim(Player.STATE.SHIP_COMMON_WAIT, "hungry");
		
		// As in the catch flow, the dialog opens once here and the next state waits for it to
		// finish.
		ReqState(STATE.FISH_FAILED_HUNGRY_01);
	}

	//-----------------------------------//
	//	ExecFishFailedHungry01			 //
	//-----------------------------------//
	private void ExecFishFailedHungry01(){
		
		// Unlike the catch path, this goes straight to ReqGame and skips any catch-end cleanup.
		if (GUIMain.finishDialog) {
			//--	状態を更新
			ReqGame();
		}
	}


	//-----------------------------------//
	//	ExecFishingNewPoint00			 //
	//-----------------------------------//
	private void ExecFishingNewPoint00(){
		// The dialog-shown flag and the map unlock are written as soon as the dialog opens, before
		// the player closes it.
		GUIMain.ShowFishingPointOpenDialog(
				null,(int)m_NewMapKind,(int)m_NewFishingPoint);

		// ダイアログ表示済みフラグON
		Data.SetDialogFishingPoint(m_NewMapKind,m_NewFishingPoint);

		Data.SetUnlockMap(m_NewMapKind);

		ReqState(STATE.FISHING_NEW_POINT_01);
	}

	//-----------------------------------//
	//	ExecFishingNewPoint01			 //
	//-----------------------------------//
	private void ExecFishingNewPoint01(){
		
		// Both fields go back to NONE once the dialog is closed, so this point does not trigger
		// again, and the state returns to m_SpecialState.
		if (GUIMain.finishDialog) {
			//--	状態を更新
			m_NewMapKind = MAP_KIND.NONE;
			m_NewFishingPoint = MapBase.FISHING_POINT.NONE;
			ReqState(m_SpecialState);
		}
	}
	
	//-----------------------------------//
	//	ExecPointChange00				 //
	//-----------------------------------//
	private void ExecPointChange00(){
		//--	フェード
		GUIManager.FadeOut();
		
		// Fading out here lets ExecPointChange01 move the boat while the screen is covered.
		ReqState(STATE.POINT_CHANGE_01);
	}

	//-----------------------------------//
	//	ExecPointChange01				 //
	//-----------------------------------//
	private void ExecPointChange01(){

		// GetFishPoint runs on every call, including calls that return early during the fade. Only
		// the position from the call where the fade has ended is applied to the boat.
		Vector3 boatPosition = Vector3.zero;
		Quaternion boatRotation = Quaternion.identity;

		//--	ランダムで魚ポイント情報を作成
		GetFishPoint(ref boatPosition, ref boatRotation);
		
		//--	フェード中は待機
		if (GUIManager.IsFade()) {
			return;
		}
		
		//--	フレンド釣りだけ名前などを消したいので、釣り開始時に行う。
		FishingClear();

		//--	ボート初期化
		if (null != m_Boat) {
			m_Boat.SetFishLocator( boatPosition, boatRotation );
		}
		
		//--	ロッド,リール,ルアー初期化
		if (null != m_Rod) {
			m_Rod.ReqReady();
		}

		//--	Data更新
		Data.SetUnlockFishingPoint(m_MapNumber,m_MapFishPointNum);
		// The new point is unlocked and marked as already announced, so reaching it by a point
		// change never shows the new-point dialog.
		Data.SetDialogFishingPoint(m_MapNumber,m_MapFishPointNum);
		Data.SetMapInEnable(m_MapNumber);
		
		//--	状態更新
		ReqState(STATE.GAME_READY);
	}

	//-----------------------------------//
	//	ExecSpecialStageDialog			 //
	//-----------------------------------//
	private void ExecSpecialStageDialog(){
		//--	スペシャルステージダイアログ終了
		if (GUIMain.finishDialog) {
			//--	スペシャルステージ情報保存
			Data.SetSpecialLastTime(DateTime.Now);
			// The special-stage data, including the return map and point, is saved whether the
			// player starts or skips.
			Data.SetSpecialFlag(1);
			Data.SetSpecialGauge(0);
			Data.SetFirstSpecialStqge(1);
			Data.SetSpecialMap(m_MapNumber, m_MapFishPointNum);

			//--	開始
			if (GUIMain.dialogValue == 0) {
				// Choice 0 starts the stage. The boat pose is saved first, because
				// ExecSpecialStage00 releases m_Boat and rebuilds the scene from that saved pose.
				ReqState(STATE.SPECIAL_STAGE_00);

				//--	スペシャル演出ステージに戻った際に復活させるためのPosition保存
				if (null != m_Boat) {
					SaveSpecialDemoPosition();
				}
				// This flag tells ExecSpecialStage02 to go to the special-select change instead of
				// fading to a reload.
				m_EnterSpecialFromDialog = true;
			}
			//--	スキップ
			else {
				// Skip returns to the state recorded in m_SpecialState.
				ReqState(m_SpecialState);
				m_EnterSpecialFromDialog = false;
			}
		}
	}

	//-----------------------//
	//	SaveSpecialDemoPosition//
	//-----------------------//
	public static void SaveSpecialDemoPosition(){
		// Static, so it can be called without an instance. It keeps the old pose when there is no
		// boat.
		if (null != m_Boat) {
			m_SpecialBoatPosition = m_Boat.transform.position;
			m_SpecialBoatRotation = m_Boat.transform.rotation;
		}
	}

	//-----------------------------------//
	//	ExecSpecialStage00				 //
	//-----------------------------------//
	private void ExecSpecialStage00(){
		//--	前の場所を削除
		if (m_hMapInstance != 0) {
			// Releases the current fishing map handle and zeroes it, so later code does not
			// release it again.
			if (!m_MapManager.Release(m_hMapInstance)) {
				if (Property.debugLog) {
					UnityEngine.Debug.LogWarning("m_StageManager.Create Error!!");
				}
			}
			m_hMapInstance = 0;
		}
		//ポイント用GAMEOBJECT削除
		ReleaseCastPoint();
		
		// All fishing actors are released before the event actors are created, so only the event
		// boat and player are in the scene.
		Common.ReleaseReel(ref m_Reel);
		Common.ReleaseRod(ref m_Rod);
		Common.ReleaseLure(ref m_Lure);
		Common.ReleaseBrinono(ref m_Player);
		Common.ReleaseBoat(ref m_Boat);
		
		ReleaseCastLine();
		
		MAP_KIND mapKind = MAP_KIND.NONE;
		Player.KIND playerKind=Player.KIND.NONE;
		BoatBase.KIND boatKind=BoatBase.KIND.DEFAULT;
		

		//--	プレイデータから現在のマップ、ポイント情報を
		//		推測して残っているのでマップ作成を行う必要なし。
		
		playerKind = Data.GetEquipCloth();
		// The event scene uses the player's currently equipped clothing and ship.
		boatKind = Data.GetEquipShip();
		
		mapKind = m_MapNumber;
		
		// With no current map, BRINONO_LAND is used so Create always receives a real map.
		if( mapKind == MAP_KIND.NONE )
		{
			//--	場所情報の指定がおかしい
			mapKind = MAP_KIND.BRINONO_LAND;
		}
		//--	マップ指定
		m_hEventMap = m_MapManager.Create( mapKind, true, true, true, true,false );

		//--	くまさん生成
		m_EventPlayer = Common.CreateBrinono( playerKind );
		// The boat is created at the origin and then moved to the saved special pose below. This
		// only happens if the boat, player and warp object were all created.
		m_EventBoat = Common.CreateBoat( boatKind,
		                                 Vector3.zero,
		                                 Quaternion.identity);
		
		m_SpecialWarp = (GameObject)Instantiate( p_Warp );

		if((null!=m_EventBoat)&&(null!=m_EventPlayer)&&(null!=m_SpecialWarp)){
			m_EventBoat.SetNormalMode();
			m_EventBoat.SetCaptainBow( m_EventPlayer.gameObject );
			m_EventBoat.transform.position = m_SpecialBoatPosition;
			m_EventBoat.transform.rotation = m_SpecialBoatRotation;

			m_SpecialWarp.transform.position = m_SpecialBoatPosition;
			// The warp effect is placed under the boat and scaled to 2.8 × 2.0 × 2.8.
			m_SpecialWarp.transform.localScale = new Vector3(2.8f,2.0f,2.8f);
		}

		//--	環境音再生
		SoundManager.PlaySE("SE_018");

		//--	Face切り替え
		GUIMain.ReqScreen( "DemoFace" );
		// Pushing the SP_SHIP camera gives ExecSpecialStage01 a CameraSPShip on top of the stack
		// to offset.
		m_CameraManager.Push( sCameraManager.MODE.SP_SHIP, false );
		m_CameraManager.ReqApply();

		//--	フェードイン
		GUIManager.FadeIn();
		
		// The timer starts at zero here. ExecSpecialStage01 and 02 both add to it, so its phases
		// follow total elapsed time.
		m_SpecialStageTime=0.0f;
		
		ReqState( STATE.SPECIAL_STAGE_01 );
	}

	//-----------------------------------//
	//	ExecSpecialStage01				 //
	//-----------------------------------//
	private void ExecSpecialStage01(){
		// The base rise is 6 units per second. From 1.8 s to 2.4 s it drops to 4.2 units per
		// second (6 × 0.7) while "happy" plays. From 2.4 s it adds elapsed time × Acceleration per
		// second while "gogo" plays.
		float speed = 6.0f * Time.deltaTime;

		m_SpecialStageTime += Time.deltaTime;
		
		if( 1.8f < m_SpecialStageTime && m_SpecialStageTime < 2.4f)
		{
			speed *= 0.7f;
			
			AnimationState anim = m_EventPlayer.animation[ "happy" ];
			if( false == anim.enabled )
			{
				// Each animation is started only when it is not already enabled, so it is not
				// restarted every frame.
				m_EventPlayer.PlayAnim( "happy", 0.0f );
			}
		}
		else if ( 2.4f <= m_SpecialStageTime)
		{
			speed += m_SpecialStageTime * Acceleration * Time.deltaTime;

			CameraBase camera = m_CameraManager.m_Stack.Peek();
			CameraSPShip cameraShip = camera as CameraSPShip;
			if( null != cameraShip ) {
				// Lowers the camera offset by 14.4 units per second while the boat speeds up.
				cameraShip.m_PosOffset -= new Vector3( 0.0f, 14.400001f * Time.deltaTime, 0.0f );
			}
			AnimationState anim = m_EventPlayer.animation[ "gogo" ];
			if( false == anim.enabled )
			{
				m_EventPlayer.PlayAnim( "gogo", 0.0f );
			}
		}
		
		// The boat moves every call, even while the fade-in blocks the exit checks below.
		m_EventBoat.transform.position += new Vector3( 0.0f, speed, 0.0f );

		//--	フェード終了待ち				
		if (GUIManager.IsFade()) {
			return;
		}

		//--	前進中
		//--	前進速度　時間
		if (m_SpecialStageTime < 4.0f) {
			// The stage leaves only when the fade is over and at least 4.0 s have passed since
			// ExecSpecialStage00.
			return;
		}
		
		//--	フェードアウト
		GUIManager.FadeOut();

		//--	環境音停止
		SoundManager.StopENV( "", 1.0f );
		
		ReqState( STATE.SPECIAL_STAGE_02 );
	}

	//-----------------------------------//
	//	ExecSpecialStage02				 //
	//-----------------------------------//
	private void ExecSpecialStage02(){
		float speed = 6.0f * Time.deltaTime;

		m_SpecialStageTime += Time.deltaTime;

		// Acceleration here is applied from the first call, using the total time built up in stage
		// 01.
		speed += m_SpecialStageTime * Acceleration * Time.deltaTime;
		
		m_EventBoat.transform.position += new Vector3( 0.0f, speed, 0.0f );
		
		if(m_EnterSpecialFromDialog){
			// A stage entered from the dialog goes to the special-select change. Otherwise it
			// fades out and reloads in ExecSpecialStage03.
			ReqChange( CHANGE_KIND.SPECIAL_SELECT, MAP_KIND.NONE, MapBase.FISHING_POINT.NONE );
		}else{
			//--	フェードアウト
			GUIManager.FadeOut();
			
			ReqState( STATE.SPECIAL_STAGE_03 );
		}
		// Cleared after use so a later special stage does not take the dialog path by mistake.
		m_EnterSpecialFromDialog = false;
	}
	
	//-----------------------------------//
	//	ExecSpecialStage03				 //
	//-----------------------------------//
	private void ExecSpecialStage03(){
		//--	フェード終了
		if (!GUIManager.IsFade()) {
			// Waits for the fade-out from stage 02 and then tears everything down at once:
			// cameras, fishing actors, the fishing map, event actors, the Momo and Kinoko objects,
			// the warp and the event map.
			SoundManager.StopENV("", 1.0f);
		
			//--	カメラ回収
			m_CameraManager.AllRelease();
			
			//--	ポイント用GAMEOBJECT削除
			ReleaseCastPoint();

			//--	前の場所を削除
			Common.ReleaseReel(ref m_Reel);
			Common.ReleaseRod(ref m_Rod);
			Common.ReleaseLure(ref m_Lure);
			Common.ReleaseBrinono(ref m_Player);
			Common.ReleaseBoat(ref m_Boat);
			
			ReleaseCastLine();
			
			//--	前の場所を削除
			if (m_hMapInstance != 0) {
				if (!m_MapManager.Release(m_hMapInstance)) {
					if (Property.debugLog) {
						UnityEngine.Debug.LogWarning("m_StageManager.Create Error!!");
					}
				}
				// Zeroing each map handle after release keeps a later release from running on a
				// stale handle.
				m_hMapInstance = 0;
			}
			
			if (null != m_EventPlayer) {
				Common.ReleaseBrinono(ref m_EventPlayer);
				m_EventPlayer = null;
			}
			if (null != m_EventBoat) {
				Common.ReleaseBoat(ref m_EventBoat);
				m_EventBoat = null;
			}
			
			//--	釣り用ボートの聖なるオブジェモモ削除
			if (null != m_Momo) {
				GameObject.Destroy(m_Momo);
				m_Momo = null;
			}
			
			//--	釣り用ボートの聖なるオブジェキノコ削除
			if (null != m_Kinoko) {
				GameObject.Destroy(m_Kinoko);
				m_Kinoko = null;
			}
			
			if (null != m_SpecialWarp){
				GameObject.Destroy( m_SpecialWarp );
				m_SpecialWarp = null;
			}

			//--	前の場所を削除
			if (m_hEventMap != 0) {
				if (!m_MapManager.Release(m_hEventMap)) {
					if (Property.debugLog) {
						UnityEngine.Debug.LogWarning("m_StageManager.Release Error!!");
					}
				}
				m_hEventMap = 0;
			}

			Common.GarbageCollection();

			// The requested map and point replace the current ones before LOAD_00, so the load
			// builds the destination and not the map just released.
			m_MapNumber = m_ReqMapNumber;
			m_MapFishPointNum = m_ReqPointNumber;

			GUIMain.ReqScreen( "GameFace" );
			ReqState( STATE.LOAD_00 );
		}
	}
	
	//--------------------------------//
	//	ExecSpecialStageEnd00		  //
	//--------------------------------//
	private void ExecSpecialStageEnd00(){
		
		// The dialog opens once here, and SPECIAL_STAGE_END_01 waits for it.
		GUIMain.ShowCommonDialog( null, "FeverTimeEndDialog" );
		
		ReqState( STATE.SPECIAL_STAGE_END_01 );
	}
	
	//--------------------------------//
	//	ExecSpecialStageEnd01		  //
	//--------------------------------//
	private void ExecSpecialStageEnd01(){
		MAP_KIND map = MAP_KIND.NONE;
		MapBase.FISHING_POINT point = MapBase.FISHING_POINT.NONE;
		
		//-- Dialog終了
		if( GUIMain.finishDialog == true ){
			
			// Reads the map and point saved when the special stage was entered. Only SKY_LAND
			// leaves for another map. Other maps resume m_SpecialState.
			Data.GetSpecialMap( ref map, ref point );
			
			if( m_MapNumber == MAP_KIND.SKY_LAND ){
				
				//-- 情報０は移動先マップ選択画面へ
				if ((map == MAP_KIND.NONE) || (point == MapBase.FISHING_POINT.NONE)) {
					// If either value is NONE, nothing usable was saved, so the player picks a map
					// instead.
					ReqChange( CHANGE_KIND.MAP_SELECT, MAP_KIND.NONE, MapBase.FISHING_POINT.NONE );
				}
				else {	//-- 場所情報がある場合は、その場所へ
					ReqChange( CHANGE_KIND.MAP, map, point );
				}
			
			}else{
				ReqState( m_SpecialState );
			}
		}
	}
	
	//--------------------------------//
	//	ExecQuestNonClear00		  //
	//--------------------------------//
	private void ExecQuestNonClear00(){
		//--	ダイアログ表示
		GUIMain.ShowQuestNonClearDialog( null );

		// The dialog opens once here, and QUEST_NON_CLEAR_01 returns to m_SpecialState when it
		// closes.
		ReqState( STATE.QUEST_NON_CLEAR_01 );
	}

	//--------------------------------//
	//	ExecQuestNonClear01		  //
	//--------------------------------//
	private void ExecQuestNonClear01(){
		if (GUIMain.finishDialog) {
			ReqState( m_SpecialState );
		}
	}
	
	//--------------------------------//
	//	ExecQuestSuccess00		  //
	//--------------------------------//
	private void ExecQuestSuccess00(){
		
		//--未プレイ判定
		if (!Data.GetTutorialNoFlag(2)){
			// Tutorial flag 2 is requested only when that tutorial is unplayed and the quest pays
			// ship parts. ExecQuestSuccess02 reads and clears that request.
			QuestParam qp=m_ParamManager.GetQuestParam(m_QuestKind);
			
			//--パーツ報酬で船パーツ報酬の場合
			if( qp.Remuneration.Kind == QUEST_REMUNERATION.SHIP_PARTS ){
				//--スタート
				m_ReqTutorialFlag[2]=true;
			}
		}
		//--未プレイ判定
		m_ReqTutorialFlag[5] = (m_QuestKind == QUEST_KIND.QE_001);
		
		//--	報酬処理
		QuestUtil.ApplyRemuneration( m_QuestKind );
		//--	挑戦中のクエストキー情報削除
		QuestUtil.ClearChallenge();

		//--	ダイアログ表示
		GUIMain.ShowQuestOrderDialogYN( null, (int)m_QuestKind, GUIMain.QuestMode.Success );
		
		//--	Se 再生
		SoundManager.PlaySE("SE_015");
		
		ReqState( STATE.QUEST_SUCCESS_01 );
	}

	//--------------------------------//
	//	ExecQuestSuccess01		  //
	//--------------------------------//
	private void ExecQuestSuccess01(){
		// The result dialog and then the reward dialog each need their own close before
		// ExecQuestSuccess02 runs.
		if (GUIMain.finishDialog) {
			//　報酬ダイアログ
			GUIMain.ShowRemunerationDialog( null, (int)m_QuestKind );
			
			ReqState( STATE.QUEST_SUCCESS_02 );
		}
	}
	//--------------------------------//
	//--	StartEquipTutorial		  //
	//--------------------------------//
	private void StartEquipTutorial(){
		
		// EQUIP_START is set first, so ExecQuestSuccess02 takes this path only once.
		Data.SetTutorialNoFlag( (int)Data.TUTORIAL_NO.EQUIP_START, 1);	//--任意でスタート済みにする
		
		// A player who has already changed equipment at least once skips the equip tutorial and
		// returns to m_SpecialState.
		if(Data.GetEvenOnceChangeEquip()){
			ReqState( m_SpecialState );
		}else{
					Data.SetTutorialNoFlag( (int)Data.TUTORIAL_NO.EQUIP_TUTORIAL, 1);
			
			//--	チュートリアル開始
			m_ReqTutorialFlag[6]=true;
			
			//--	ダイアログ生成
			if ( null == m_TutorialDialog ) {
				string dn = "TU039Equip_0";
				m_TutorialDialog = GUIForeman.GetDialog( dn );
				GUIMain.ShowCommonDialog( null,dn);
				
				//--	永続モードに切り替えておく。
				if( null != m_TutorialDialog )
				{
					CommonDialog cd = m_TutorialDialog.GetComponent<CommonDialog>();
					if( null != cd )
					{
						cd.permanentMode=true;
					}
				}
				
				//--	装備UI_Pulldownボタン
				GameObject goWeapon = GameObject.Find( "/GUI/Face/FaceUI/FaceLocator/FaceUIEquip" );
				if ( null != goWeapon ) {
					// The equip pulldown button is moved 600 along local z while the tutorial
					// points at it. ExecTutorialEquipStart00 adds the 600 back when the pulldown
					// opens.
					goWeapon.transform.localPosition -= new Vector3( 0, 0, 600.0f );
					m_FingerIcon = getFingerIcon();
					m_FingerIcon.transform.parent = goWeapon.transform;
					m_FingerIcon.transform.localPosition = new Vector3( -100.0f, -98f, -100.0f );
					m_FingerIcon.transform.localScale = new Vector3( 0.8f, 0.8f, 0.8f );
					// The finger icon loops a move of FISH_CLANE_SIZE in x and 98 in y.
					iTween.MoveBy(m_FingerIcon, iTween.Hash("x",FISH_CLANE_SIZE, "y", 98f, "looptype", iTween.LoopType.loop ));
				}
			}

			
			ReqState( STATE.TUTORIAL_EQUIP_START_00 );
		}

	}
	//--------------------------------//
	//	ExecQuestSuccess02	 		  //
	//--------------------------------//
	private void ExecQuestSuccess02(){
		
		if (GUIMain.finishDialog) {
			m_QuestKind=QUEST_KIND.NONE;
			
			//クリア時の分岐
			if(!Data.GetTutorialNoFlag((int)Data.TUTORIAL_NO.EQUIP_START)){
				 StartEquipTutorial();
			}
			else if(m_ReqTutorialFlag[2]){
				// The request is consumed here and the SHIP tutorial is marked finished before its
				// completion dialog is shown.
				m_ReqTutorialFlag[2]=false;
				
				//--	チュートリアル終了済み
				Data.SetTutorialNoFlag( (int)Data.TUTORIAL_NO.SHIP, 1 );
				
					//--	ダイアログ生成		
					if ( null == m_TutorialDialog ) {
						string dn = "TU034ShipComplete";
						m_TutorialDialog = GUIForeman.GetDialog( dn );
						GUIMain.ShowCommonDialog( null,dn);
						//--	押した時にチュートリアルを終了したり、永続モードを切るためにコールバックを設定しておく
						if( null != m_TutorialDialog )
						{
							m_TutorialDialogPosOrign = m_TutorialDialog.transform.position;
							m_TutorialDialog.transform.position = new Vector3( 0.0f, 0.0f, - 1010.0f );
							GUICollider colTemp = m_TutorialDialog.GetComponent<GUICollider>();
							if( null != colTemp )
							{
								// Touching the completion dialog plays a sound, ends the SHIP
								// tutorial and hides the barrier. The handler is added to the
								// dialog's collider each time this branch creates the dialog.
								colTemp.onTouchEnded += (Touch touch, Vector2 pos , bool flag ) => {
									SoundManager.PlaySE("SE_019");

									ReqTutorial(Data.TUTORIAL_NO.SHIP,false);
									GUIForeman.HideGUI("TutorialDialogBarrier");
								};
							}
						}
					}
				ReqState( STATE.TUTORIAL_02 );
			}
			else {
				ReqState( m_SpecialState );
			}
		}

	}

	//---------------------------------//
	//	ExecQuestSuccess03				//
	//---------------------------------//
	private void ExecQuestSuccess03(){
		
		//-- コールバック待ち
	}

	//--------------------------------//
	//--	ExecEquipTutorialStart00  //
	//--------------------------------//
	private void ExecTutorialEquipStart00(){
		
		//--	引き出し開いた
		GameObject goWeapon = GameObject.Find( "/GUI/Face/FaceUI/FaceLocator/FaceUIEquip" );
		// Polled each call until the pulldown reports open. Until then the state does not change.
		if ( null != goWeapon ) {
			EquipPullDown epd = goWeapon.GetComponent<EquipPullDown>();
			if ( null != epd ) {
				if( epd.pullDownFlag ){
					goWeapon.transform.localPosition += new Vector3( 0, 0, 600.0f );
					//--	指アイコン削除
					CommonDialog cd = m_TutorialDialog.GetComponent<CommonDialog>();
					if( null != cd ){
						cd.permanentMode=false;
						// Clearing permanent mode first lets ClosePanel close the first equip
						// dialog.
						cd.ClosePanel( true );
					}
					UnityEngine.Object.Destroy( m_FingerIcon );
					GUIForeman.ShowGUI("TutorialDialogBarrier");
					// The pulldown is made inactive while the tutorial takes over the next steps.
					epd.activePulldown = false;
					
					ReqState( STATE.TUTORIAL_EQUIP_START_01 );
				}
			}
		}
	}

	//--------------------------------//
	//--	ExecEquipTutorialStart01  //
	//--------------------------------//
	private void ExecTutorialEquipStart01()
	{
		//-- Dailogが開くまで待つ
		
		GameObject goWeapon = GameObject.Find( "/GUI/Face/FaceUI/FaceLocator/FaceUIEquip" );
		if ( null != goWeapon ) {
			EquipPullDown epd = goWeapon.GetComponent<EquipPullDown>();
			if ( null != epd ) {
				if( epd.pullDownFlag ){
					// Adds 600 only while z is below -1000, so it stops once the button is back in
					// range. Example: z -1100 becomes -500 on one call and is left alone
					// afterwards.
					if( goWeapon.transform.localPosition.z < -1000.0f ){
						goWeapon.transform.localPosition += new Vector3( 0, 0, 600.0f );
					}
				}
			}
		}
		
		//--	Dialog終了 装備への引き出しOFFした時
		if ( GUIMain.finishDialog ){
			GameObject goWeaponRod = GameObject.Find( "/GUI/Face/FaceUI/FaceLocator/FaceUIEquip/FaceUIEquipLure" );
			if ( null != goWeaponRod ) {
				// The lure button comes 800 toward the camera until it is chosen;
				// ExecLockEquipTutorialRelese puts it back.
				goWeaponRod.transform.localPosition -= new Vector3( 0, 0, 800.0f );
				
				//--	指アイコン生成
				m_FingerIcon = getFingerIcon();
				m_FingerIcon.transform.parent = goWeaponRod.transform;
				m_FingerIcon.transform.localPosition = new Vector3( -100.0f, -98f, -100.0f );
				m_FingerIcon.transform.localScale = new Vector3( 0.8f, 0.8f, 0.8f );
				iTween.MoveBy(m_FingerIcon, iTween.Hash("x",FISH_CLANE_SIZE, "y", 98f, "looptype", iTween.LoopType.loop ));
				
				//--	ダイアログ生成
				string dn = "TU039Equip_1";
				// The second equip dialog replaces the first in m_TutorialDialog and is moved 100
				// down in y.
				m_TutorialDialog = GUIForeman.GetDialog( dn );
				GUIMain.ShowCommonDialog( null,dn);
				m_TutorialDialog.transform.position += new Vector3( 0, -100.0f, 0);
				if( null != m_TutorialDialog )
				{
					CommonDialog cd = m_TutorialDialog.GetComponent<CommonDialog>();
					if( null != cd )
					{
						cd.permanentMode=true;
					}
				}
			}
			// The state advances when the dialog is finished even if the lure button was not
			// found.
			ReqState( STATE.TUTORIAL_EQUIP_START_02 );
		}
	}
	
	//--------------------------------//
	//--	ExecEquipTutorialStart02  //
	//--------------------------------//
	private void ExecTutorialEquipStart02(){
		
		// Polls m_ReturnGameFlag on each call and clears it before ReqGame, so one set of the flag
		// returns to play only once.
		if ( m_ReturnGameFlag ){
			m_ReturnGameFlag = false;
			ReqGame();
		}
		
	}
	
	//---------------------------------//
	//	ExecNewQuestDialogWait			//
	//---------------------------------//
	private void ExecNewQuestDialogWait(){
		// Just waits for the open dialog to close, then resumes m_SpecialState.
		if (GUIMain.finishDialog) {
			ReqState( m_SpecialState );
		}
	}
	
	//--------------------------------//
	//	ExecQuestFailed00		  //
	//--------------------------------//
	private void ExecQuestFailed00(){
		
		//--	ダイアログ表示
		GUIMain.ShowQuestOrderDialogYN( null, (int)m_QuestKind, GUIMain.QuestMode.Failure );
		//--	挑戦中のクエストキー情報削除
		QuestUtil.ClearChallenge();
		//--	Se 再生
		SoundManager.PlaySE("SE_016");
		
		// The failure dialog offers retry or quit. ExecQuestFailed01 reads the answer from
		// dialogValue.
		ReqState( STATE.QUEST_FAILED_01 );
	}

	//--------------------------------//
	//	ExecQuestFailed01		  //
	//--------------------------------//
	private void ExecQuestFailed01(){
		if (GUIMain.finishDialog) {
			//--	挑戦中のクエストキー情報削除
			QuestUtil.ClearChallenge();
			
			//--	OKで挑戦中に戻す	
			if ( 0 == GUIMain.dialogValue ) {
					// Choice 0 puts the same quest back into the playing state at the player's
					// current level. Any other choice leaves the challenge cleared.
					QuestUtil.SetPlaying( m_QuestKind,Data.GetLevel() );
			//--	NGでExec状態に戻す
			}else{
			}
			
			// Both answers resume m_SpecialState once the dialog is closed.
			ReqState( m_SpecialState );
		}
	}

	//----------------------------------//
	//	ExecQuestFailed02				//
	//----------------------------------//
	private void ExecQuestFailed02(){

	}

	//----------------------------------//
	//	ExecShipPiece00					//
	//----------------------------------//
	private void ExecShipPiece00(){

		//--	ダイアログ表示
		if ( m_BoatCompleteKind == BoatBase.KIND.BOAT_1 ) {

			GUIMain.ShowCommonDialog( null, "CreateShip2Dialog" );

		} else
		if ( m_BoatCompleteKind == BoatBase.KIND.BOAT_2 ) {
			
			GUIMain.ShowCommonDialog( null, "CreateShip3Dialog" );
			
		} else
		if ( m_BoatCompleteKind == BoatBase.KIND.BOAT_3 ) {
			
			GUIMain.ShowCommonDialog( null, "CreateShip4Dialog" );
			
		} else {
			// BOAT_1, BOAT_2 and BOAT_3 map to the ship 2, 3 and 4 dialogs. Any other kind also
			// shows the ship 2 dialog.
			GUIMain.ShowCommonDialog( null, "CreateShip2Dialog" );
		}

		//--	データ設定
		Data.SetEquipShipEnable( m_BoatCompleteKind, 1 );
		// SetEquipShip is called for each enabled kind in ascending order, so the last call uses
		// the highest enabled kind. Example: with kinds 0, 1 and 3 enabled, it ends on kind 3.
		for( int i = 0; i < (int)BoatBase.KIND.NUM; i++ ){
			if( Data.GetEquipShipEnable( (BoatBase.KIND)i ) == true ){
				Data.SetEquipShip( (BoatBase.KIND)i );
			}
		}
		
		ReqState( STATE.SHIP_PIECE_01 );
		
	} 
	
	//----------------------------------//
	//	ExecShipPiece01					//
	//----------------------------------//
	private void ExecShipPiece01(){
		
		if ( GUIMain.finishDialog ) {
			
			// The completed kind is cleared after the dialog, so this sequence does not repeat.
			m_BoatCompleteKind = BoatBase.KIND.NONE;
			
			//	フェードアウト
			GUIManager.FadeOut();
			
			ReqState( STATE.SHIP_PIECE_02 );
		}
		
	}
	
	//----------------------------------//
	//	ExecShipPiece02					//
	//----------------------------------//
	private void ExecShipPiece02(){
		
		//	フェードアウト待ち
		if (GUIManager.IsFade()) {
			return;
		}
		
		// The equipment is rebuilt only after the fade-out ends, while the screen is fully
		// covered, and then the fade-in begins.
		UpdateEquip();
		
		//	フェードイン
		GUIManager.FadeIn();
		
		ReqState( STATE.SHIP_PIECE_03 );
	}
	
	//----------------------------------//
	//	ExecShipPiece03					//
	//----------------------------------//
	private void ExecShipPiece03(){
		
		//	フェードイン待ち
		if (GUIManager.IsFade()) {
			return;
		}
		
		// Waits for the fade-in to end before resuming m_SpecialState.
		ReqState( m_SpecialState );
		
	}

	//------------------------//
	//	ExecLoginBonus00	  //
	//------------------------//
	private void ExecLoginBonus00(){
		
		// The dialog gets the count plus one, so a stored count of 0 reaches it as 1.
		GUIMain.ShowLogInContinuityDialog( null, m_LoginBonusCount+1 );
		
		ReqState( STATE.LOGIN_BONUS_01 );
	}
	
}
