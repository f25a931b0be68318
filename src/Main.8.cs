/*
 * Runs a set of game-flow helpers on the shared Main state: a small dialog state machine driven by
 * button input, hunger recovery timing, static accessors for the scene's equipment and effect
 * prefabs, and the rebuild of boat, player, rod, lure and reel at the current fishing point.
 * CheckInterruption walks a fixed priority list of pending events and starts at most one per call,
 * usually storing the current state in m_SpecialState before switching state with ReqState. The
 * fish lottery gathers weighted candidates for a map point, lets CheckRewardQuest raise the active
 * quest's target fish, and rolls with Common.Dice. The fish book check counts caught fish per map
 * and grants one tier bonus per call through createCompleteBonusDialog.
 */
using System;
using System.Text;
using UnityEngine;

public partial class Main : MonoBehaviour{
	/// <summary>
	/// The dialog counts as finished only in READY; DIALOG00 and DIALOG01 both report a dialog
	/// still running.
	/// </summary>
	public static bool IsDialogEnd() {
		 if( m_DialogState != DIALOG_STATE.READY ) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Returns false and leaves the state untouched while another dialog is running; otherwise
	/// moves to DIALOG00, where LockExecDialog waits for input.
	/// </summary>
	private bool ReqDialog( GUIManager.DIALOG_KIND kind, string str ){
		if( IsDialogEnd() == false ){
			return false;
		}
		m_DialogState = DIALOG_STATE.DIALOG00;
		return true;
	}
	/// <summary>
	/// Called repeatedly to advance the dialog: DIALOG00 waits for input and moves to DIALOG01, and
	/// DIALOG01 returns to READY on the next call, so a request needs at least two calls to end.
	/// </summary>
	private void LockExecDialog(){
		switch( m_DialogState ){
		case DIALOG_STATE.READY:
			break;
		case DIALOG_STATE.DIALOG00:
			LockExecDialog00();
			break;
		case DIALOG_STATE.DIALOG01:
			LockExecDialog01();
			break;
		}
	}
	private void LockExecDialog00(){
		// Fire1 is checked first, so it wins over the switch buttons in the same frame, and it
		// closes the dialog without writing m_DialogSelect, which keeps its earlier value.
		if( Input.GetButtonUp("Fire1") ){
			m_DialogState = DIALOG_STATE.DIALOG01;
			return;
		}
		
		if(GUIManager.IsButtonPress("LeftSwitch"))
		{
			m_DialogSelect = 0;
			m_DialogState = DIALOG_STATE.DIALOG01;
			return;
		}
		if(GUIManager.IsButtonPress("RightSwitch"))
		{
			SoundManager.PlaySE("SE_016",-1,0,false);
			m_DialogSelect = 1;
			m_DialogState = DIALOG_STATE.DIALOG01;
			return;
		}
	}
	/// <summary>
	/// A one-call step that only marks the dialog as finished, so IsDialogEnd turns true one call
	/// after the input was taken.
	/// </summary>
	private void LockExecDialog01() {
		m_DialogState = DIALOG_STATE.READY;
	}
	/// <summary>
	/// Works in the horizontal plane: it compares the direction from trans2 to trans1 with the
	/// direction behind trans2 and returns the angle between them in degrees, from 0 to 180. For
	/// example, with trans2 at the origin facing +z, trans1 at (0,0,-5) gives 0, and trans1 at
	/// (5,0,0) gives 90. Because the angle has no sign, side is filled separately from
	/// Common.PointPolySide, with trans2's horizontal right vector as the normal.
	/// </summary>
	private float TransFormToAngle( Transform trans1, Transform trans2, ref int side ) {
		Vector3 v = trans1.position;
		Vector3 t = trans2.position;
		Vector3 f = trans2.forward;
		Vector3 n = Vector3.zero;
		Quaternion v1 = Quaternion.identity;
		Quaternion t1 = Quaternion.identity;
		
		// Heights are dropped so that a height difference between the two objects does not change
		// the angle.
		v.y = 0.0f;
		t.y = 0.0f;
		f.Normalize();
		f.y = 0.0f;
		
		v = Vector3.Normalize(v - t );
		t = Vector3.Normalize(-f);
		
		v1 = Quaternion.LookRotation(v);
		t1 = Quaternion.LookRotation(t);
		
		// Up crossed with forward gives trans2's horizontal right-hand direction, which is used as
		// the dividing plane's normal for the side test.
		f = Vector3.Cross(Vector3.up,f);
		f = Vector3.Normalize(f);
		
		side = Common.PointPolySide( trans1.position, trans2.position, f );
		
		return Quaternion.Angle(v1,t1);
	}
	/// <summary>
	/// With escape set and a live fish behind m_hFish, the fish is asked to escape and the handle
	/// is kept. Without escape, a non-zero handle is released and zeroed. When escape is set, the
	/// handle is not released on either path. Both paths drop the hooked-fish reference and reset
	/// the remembered fish action to READY.
	/// </summary>
	private void FishGetClear( bool escape = false ) {
		bool escapeSuccess = false;
		sFishBase fish = null;
		if( escape ) {
	 		fish = m_FishManager.GetObj(m_hFish);
			if( fish != null ) {
				fish.ReqEscape();
				escapeSuccess = true;
			}
		}
		if( escape == false && escapeSuccess == false && m_hFish != 0 ) {
			m_FishManager.ReleaseHandle(m_hFish);
			m_hFish = 0;
		}
		m_HitFish = null;
		m_FishPrevAction = sFishBase.ACTION.READY;
	}
	/// <summary>
	/// Passes the pause flag to each subsystem that exists and skips null ones, so it can run
	/// before the equipment is created; the map manager also needs the map instance handle.
	/// </summary>
	private static void SetPauseManager( bool pause ) {
		if( m_Player != null ) {
			m_Player.SetPause(pause);
		}
		if( m_Boat != null ) {
			m_Boat.SetPause(pause);
		}
		if( m_Rod != null ) {
			m_Rod.SetPause(pause);
		}
		if( m_Lure != null ) {
			m_Lure.SetPause(pause);
		}
		if( m_Reel != null ) {
			m_Reel.SetPause(pause);
		}
		if( m_MapManager != null ) {
			m_MapManager.SetPause(pause,m_hMapInstance);
		}
		if( m_CameraManager != null ) {
			m_CameraManager.SetPause(pause);
		}
		if( m_FishManager != null ) {
			m_FishManager.SetPause(pause);
		}
	}
	/// <summary>
	/// maxParam is the HitPoint for the player's level, or 100 when no parameter is found. Below
	/// the maximum, m_HungryTimeSpan becomes the milliseconds left until full, and one point is
	/// restored per elapsed interval. Example with a 5-minute interval, maximum 100, hunger 97 and
	/// 12 minutes elapsed: hokanTime is 2*5*60000 = 600000, the span is 600000+300000-720000 =
	/// 180000 ms, and hokanTotalMin is 2.4, which adds 2 points.
	/// </summary>
	private void UpdateHungryTime(){
		double hokanTotalMin = 0;
		int max = 0;
		int maxParam = 100;
		int hokanFarmState = 0;
		int hokanTime = 0;
		LevelParam lv = null;
		sParamManager pm = GetParamManager();
		max = Data.GetLevel();
		if( pm != null ) {
			lv = pm.GetLevelParam( max );
			if( lv != null ) {
				maxParam = lv.HitPoint;
			}
		}
		if( maxParam > Data.GetHungry() ) {
			hokanFarmState = maxParam - Data.GetHungry();
			if( hokanFarmState > 1 ) {
				hokanTime = (hokanFarmState - 1) * (int)sParamManager.GetHungryMinutes() * 60 * 1000;
			}
			DateTime lastTime = Data.GetLastTime();
			DateTime nowTime = System.DateTime.Now;
			TimeSpan elapsedTime = nowTime - lastTime;
			m_HungryTimeSpan = hokanTime + sParamManager.GetHungryMinutes()*60d*1000d - elapsedTime.TotalMilliseconds;
			hokanTotalMin = elapsedTime.TotalMinutes / sParamManager.GetHungryMinutes();
			// Under one full interval nothing is added and the last time is kept, so partial
			// progress carries over to later calls. Once the last time is reset, the unused
			// fraction of an interval (0.4 in the example) is lost.
			if( hokanTotalMin < 1d ) {
				hokanTotalMin = 0;
			}
			if( hokanTotalMin >= 1 ) {
				Data.SetLastTime(nowTime);
			}
			Data.AddHungry((int)hokanTotalMin,maxParam);
		} else {
			// At full hunger there is nothing to wait for, and the last time keeps moving forward
			// so recovery counts from the latest call made at full.
			m_HungryTimeSpan = 0;
			Data.SetLastTime(DateTime.Now);
		}
	}
	//エフェクトのオブジェクトが入っています
	public static GameObject GetEffectShipRipple() { return self.p_ShipRipple; }
	public static GameObject GetEffectShipSideRipple() { return self.p_ShipSideRipple; }
	public static GameObject GetEffectCastRipple() { return self.p_CastRipple; }
	public static GameObject GetEffectHitRipple() { return self.p_HitSplash; }
	public static GameObject GetEffectLineRipple() { return self.p_LineRipple; }
	public static GameObject GetEffectHitWaterSplash() { return self.p_HitWaterSplash; }
	public static GameObject GetEffectPickUpWaterSplash() { return self.p_PickUpWaterSplash; }
	public static GameObject GetEffectLineHardRipple() { return self.p_LineHardRipple; }
	public static GameObject GetEffectShipEventSplash() { return self.p_ShipEventSplash; }
	//ステート
	public static STATE GetState() { return m_State; }
	//ゲーム時にクマの情報が入っています
	public static Player GetPlayer() { return m_Player; }
	//ゲーム時に舟の情報が入っています
	public static BoatBase GetBoat() { return m_Boat; }
	public static BoatBase GetEventBoat() { return m_EventBoat; }
	//ゲーム時に竿の情報が入っています
	public static RodBase GetRod() { return m_Rod; }
	//ゲーム時にルアーの情報が入っています
	public static LineRenderer GetLineRender() { return m_CastLineRender; }
	public static LureBase GetLure() { return m_Lure; }
	//ゲーム時に魚の管理クラスが入っています
	public static sFishManager GetFishManager() { return m_FishManager; }
	//ゲーム時に掛かっている魚の情報が入っています
	public static sFishBase GetHitFish() { return m_HitFish; }
	//パラメータマネージャが入っています
	public static sParamManager GetParamManager() { return m_ParamManager; }
	//ゲーム時にキャストする地点の情報が入っています
	public static CastPoint GetCastPoint() { return m_CastPoint; }
	//マップの情報が入っています
	public static MapManager GetMapManager() { return m_MapManager; }
	public static void SetMapKind( MAP_KIND kind ) { m_MapNumber = kind; }
	public static MAP_KIND GetMapKind() {return m_MapNumber;}
	//釣りポイントの情報が入ってます
	public static void SetMapFishPointNum( MapBase.FISHING_POINT num ) { m_MapFishPointNum = num; }
	public static MapBase.FISHING_POINT GetMapFishPointNum() {return m_MapFishPointNum;}
	//ゲーム時に空腹までの時間が入っています
	public static int GetHungryTimeSpan() { return (int)m_HungryTimeSpan; }
	/// <summary>
	/// Uses the same level lookup as UpdateHungryTime, with the same fallback of 100 when there is
	/// no manager or no level parameter.
	/// </summary>
	public static int GetMaxHungry() { 
		int lv = 0;
		LevelParam para = null;
		if( m_ParamManager == null ){
			return 100;
		}
		lv = Data.GetLevel();
		para = m_ParamManager.GetLevelParam(lv);
		if( para == null ){
			return 100;
		}
		return para.HitPoint;
	}
	public static float GetSeaHeight() {
		return m_SeaHeight;
	}
	public static void SetSeaHeight( float height ) {
		m_SeaHeight = height;
	}
	/// <summary>
	/// Moves every existing piece of equipment to the scene root, so each rebuild in UpdateEquip
	/// starts with no parent links left over from the previous setup.
	/// </summary>
	private void ClearEquip() {
		if( m_Lure != null ) {
			m_Lure.transform.parent = null;
		}
		if( m_Reel != null ) {
			m_Reel.transform.parent = null;
		}
		if( m_Rod != null ) {
			m_Rod.transform.parent = null;
		}
		if( m_Player != null ) {
			m_Player.transform.parent = null;
		}
		if( m_Boat != null ) {
			m_Boat.transform.parent = null;
		}
	}
	private void ResetEquip() {
		if( IsTopMenu() == false ) {
			return;
		}
	}
	/// <summary>
	/// The order matters: the fishing point is read first so the boat is placed there, and the rod
	/// is updated last because it takes the boat, lure and reel. The method returns true if any
	/// piece changed. The lure is hidden after every rebuild.
	/// </summary>
	public bool UpdateEquip() {
		Vector3 fishPos = Vector3.zero;
		Quaternion fishQuat = Quaternion.identity;
		bool update = false;
		bool updateBrinono = false;
		bool updateLure = false;
		bool updateReel = false;
		bool updateRod = false;
		bool updateFlag = false;
		GetFishPoint( ref fishPos, ref fishQuat );
		ClearEquip();
		update = Common.UpdateBoat( ref m_Boat, fishPos, fishQuat );
		updateBrinono = Common.UpdateBrinono( ref m_Player );
		updateLure = Common.UpdateLure( ref m_Lure );
		updateReel = Common.UpdateReel( ref m_Reel );
		// updateFlag is an output of UpdateRod and is passed on to SetRod.
		updateRod = Common.UpdateRod( ref m_Rod, m_Boat, m_Lure, m_Reel, ref updateFlag );
		if( m_Boat != null && m_Rod != null ) {
			m_Boat.SetRod(m_Rod,updateFlag);
		}
		if( m_Boat != null && m_Player != null ) {
			m_Boat.SetBrinono(m_Player.gameObject);
		}
		// The player is asked to board only when the player object itself was updated.
		if( updateBrinono && m_Player != null ) {
			m_Player.ReqShip(true);
		}
		if( m_Lure != null ) {
			m_Lure.SetActive(false);
		}
		if( update == true ) { return true; }
		if( updateReel == true ) { return true; }
		if( updateBrinono == true ) { return true; }
		if( updateLure == true ) { return true; }
		if( updateReel == true ) { return true; }
		if( updateRod == true ) { return true; }
		return false;
	}
	/// <summary>
	/// Instantiates the line prefab, takes its LineRenderer, sets the vertex count and colours, and
	/// starts it hidden. It returns false at the first missing piece; if the renderer is missing,
	/// the instance stays in m_CastLineInst, so ReleaseCastLine still destroys it.
	/// </summary>
	private bool CreateCastLine() {
		if( p_CastLineObj == null ) { return false; }
		m_CastLineInst = (GameObject)Instantiate(p_CastLineObj);
		if( m_CastLineInst == null ) { return false; }
		m_CastLineRender = m_CastLineInst.GetComponent<LineRenderer>();
		if( m_CastLineRender == null ) { return false; }
		m_CastLineRender.SetVertexCount(CastLineLength);
		m_CastLineRender.SetColors(CastLineColorStart,CastLineColorEnd);
		m_CastLineRender.gameObject.SetActive(false);
		return true;
	}
	/// <summary>
	/// Both fields end up null, so a second call does nothing.
	/// </summary>
	private void ReleaseCastLine() {
		m_CastLineRender = null;
		if( m_CastLineInst != null ) {
			Destroy(m_CastLineInst);
			m_CastLineInst = null;
		}
	}
	/// <summary>
	/// Uses the transform of the current map's selected fishing point. When the map object or the
	/// point is missing, it falls back to TitleShipPosition with no rotation.
	/// </summary>
	private void GetFishPoint( ref Vector3 pos, ref Quaternion rot ) {
		int num = 0;
		MapBase mapObj = null;
		Transform trans = null;
		mapObj = m_MapManager.GetMapObject( m_hMapInstance, ref num );
		if( mapObj != null ) {
			trans = mapObj.GetFishingPoint(m_MapFishPointNum);
		}
		if( trans != null ) {
			pos = trans.position;
			rot = trans.rotation;
		} else {
			pos = TitleShipPosition;
			rot = Quaternion.identity;
		}
	}
	/// <summary>
	/// Follows the same pattern as CreateCastLine: an instance without a CastPoint component still
	/// sits in m_CastPointInst, so ReleaseCastPoint destroys it.
	/// </summary>
	private bool CreateCastPoint() {
		if( p_CastPointObj == null ) { return false; }
		m_CastPointInst = (GameObject)Instantiate(p_CastPointObj);
		if( m_CastPointInst == null ) { return false; }
		m_CastPoint = m_CastPointInst.GetComponent<CastPoint>();
		if( m_CastPoint == null ) { return false; }
		return true;
	}
	private void ReleaseCastPoint() {
		m_CastPoint = null;
		if( m_CastPointInst != null ) {
			Destroy(m_CastPointInst);
			m_CastPointInst = null;
		}
	}
	/// <summary>
	/// Returns 1.1 once distance reaches 70% of maxDis and 1.0 otherwise. For example, with maxDis
	/// 50 the threshold is 35, so a distance of 40 gives 1.1.
	/// </summary>
	private float GetBattlePitch(float distance,float maxDis) {
		float dis3 = maxDis * 0.7f;
		float dis1 = maxDis * 0.3f;
		float pitchRange = 0.1f;
		float pitchRange2 = 0.1f;
		
		if( distance >= dis3 ) {
			return 1.0f + pitchRange;
		}
		return 1.0f;
	}
	/// <summary>
	/// Hides the hook, cast and tap-related GUI elements, then clears the game-cancel state.
	/// </summary>
	private void GUIClear() {
		GUIManager.SetHookActive(false);
		GUIManager.SetCastPanelActive(false);
		GUIManager.SetCastSelectPanelActive(false);
		GUIManager.SetFisnishTap(false);
		GUIManager.SetArrowLeftActive(false);
		GUIManager.SetArrowRightActive(false);
		GUIManager.SetTapChanceActive(false);
		GUIManager.SetTapHitActive(false);
		GameCancelClear();
	}
	/// <summary>
	/// Each check is tried in priority order; the first one that matches starts its event and
	/// returns true, so later events wait for later calls. Most branches save m_State in
	/// m_SpecialState first so the event can return to it. The method returns false only when
	/// nothing is pending.
	/// </summary>
	private bool CheckInterruption(){
		//ログインた時のイベント
		int bonusNum = -1;
		BoatBase.KIND ship_kind = BoatBase.KIND.NONE;
		
		//チュートリアルキャスト
		if( CheckCastTutorial() ){
			return true;
		}
		
		//ルアー着脱
		if( Data.GetTutorialNoFlag(6) == false &&
			Data.GetEquipLure() != m_ParamManager.getTutorialLure() &&
			Data.GetEquipLureCount( m_ParamManager.getTutorialLure() ) > 0 ) {
			StartEquipTutorial();
			return true;
		}
		
		//釣りポイントチュートリアル
		if( Data.GetTutorialNoFlag(4) == false )
		{
			if( Common.CheckNewFishingPoint(MAP_KIND.BRINONO_LAND,MapBase.FISHING_POINT.LEVEL2) )
			{
				StartFishingPointTutorial();
				return true;
			}
		}
		
		//レビュー
		else if( Data.GetGoReviewFlag() == false && Data.GetGoReviewCount() >= 3 ) {
			Native.goReview();
			Data.SetGoReviewFlag();
		}

		if(Native.GetInterstitialRewardEnable() == true)
		{
			// The flag is cleared before the state request so this bonus fires only once.
			Native.SetInterstitialRewardEnable (false);
			
			m_SpecialState = m_State;
			ReqState( STATE.GET_REWARD_BONUS_00 );
			return true;
		}

		//招待に成功した
		if( Data.GetCheckInviteCount() > 0 ) {
			m_SpecialState = m_State;
			ReqState(STATE.FRIEND_INVITE_00);
			return true;
		}
		//インビテーションチェック
		if( GetInviteBonus() ){
			m_SpecialState = m_State;
			ReqState( STATE.GET_INVITE_BONUS_00 );
			return true;
		}
		
		//ログインボーナス
		bonusNum = m_Login.GetLoginCount();
		if( bonusNum != -1 ) {
			m_LoginBonusCount = bonusNum;
			m_SpecialState = m_State;
			if( Property.debugLog ) { Debug.Log(" LoginCount = " + bonusNum); }
			ReqState( STATE.LOGIN_BONUS_00 );
			return true;
		}
		
		//図鑑コンプ
		if( CheckFishComplete() ){
			ReqState( STATE.FISH_COMPLETE_00 );
			return true;
		}
		
		//クエスト成功
		if( QuestUtil.CheckChallengeSuccess() ) {
			// The update flag is reset first so a finished quest does not also trigger the
			// quest-update event on a later call.
			QuestUtil.resetQuestUpdateFlag();
			m_QuestKind = Data.GetQuestPlaying();
			m_SpecialState = m_State;
			QuestUtil.SuccessChallenge(m_QuestKind);	//クエスト完了状態に更新する
			ReqState( STATE.QUEST_SUCCESS_00 );
			return true;
		}
		
		//クエスト更新
		if(QuestUtil.getQuestUpdateFlag() == true){
			QuestUtil.resetQuestUpdateFlag();
			m_SpecialState = m_State;
			ReqState( STATE.QUEST_UPDATE_00 );
			return true;
		}
		
		//プレイヤーレベルアップ
		if( Common.CheckLevelUp() ){
			m_SpecialState = m_State;
			ReqState( STATE.LEVEL_UP_00 );
			return true;
		}
		
		//ドリンク入手
		if( m_DrinkGetFlag == true ){
			m_DrinkGetFlag = false;
			
			m_SpecialState = m_State;
			GUIFace.ChangeState("FaceUIShopDrink");
			return true;
		}
		
		//ドリンク使用
		if( m_DrinkUseFlag == true ){
			m_DrinkUseFlag = false;
			m_SpecialState = m_State;
			ReqState( STATE.DRINK_USE_00 );
			return true;
		}
		
		//逃げられた魚3連続
		if( Data.GetFishEscapeCount() >= 3 ) {
			m_SpecialState = m_State;
			// The counter is reset to 0 before the event, so the event appears once for every
			// three escapes.
			Data.SetFishEscapeCount(0);
			ReqState( STATE.FISH_ESCAPE_COUNT_00 );
			return true;
		}
		
		//同じ魚3回釣りした
		if( Data.GetFishSameCount() >= 3 ) {
			m_SpecialState = m_State;
			Data.SetFishSameIndex( FISH_INDEX.NONE );
			Data.SetFishSameCount(0);
			ReqState( STATE.FISH_SAME_COUNT_00 );
			return true;
		}
		
		//クエスト失敗
		if( QuestUtil.CheckChallengeFailed() ) {
			m_QuestKind = Data.GetQuestPlaying();
			m_SpecialState = m_State;
			ReqState( STATE.QUEST_FAILED_00 );
			return true;
		}
		
		if( CheckQuestTargetWrongMap() ) {
			m_SpecialState = m_State;
			GUIMain.ShowCommonDialog(null, "QuestAreaCheckDialog");
			ReqState(STATE.QUEST_WRONG_AREA);
			// CheckQuestTargetWrongMap has already cleared this flag itself, so the area check
			// stays off until something sets it again.
			m_CheckQuestArea = false;
			return true;
		}
		
		//舟のパーツ
		if( CheckShipPiece(ref ship_kind) ){
			m_BoatCompleteKind = ship_kind;
			m_SpecialState = m_State;
			ReqState( STATE.SHIP_PIECE_00 );
			return true;
		}
		
		//新しい釣り場
		if( CheckNewFishingPoint(ref m_NewMapKind,ref m_NewFishingPoint) &&
			Common.CheckMapLock( m_NewMapKind ) == false ) {
			m_SpecialState = m_State;
			ReqState( STATE.FISHING_NEW_POINT_00 );
			return true;
		}
		
		//スペシャルステージ成功
		if( CheckSpecialStage() ){
			m_SpecialState = m_State;
			ReqState( STATE.SPECIAL_STAGE_END_00 );
			return true;
		}
		//スペシャルステージ要求
		if( ReqSpecialStage() ){
			return true;
		}
		
		// 図鑑コンプチェック報酬
		if( checkCompleteFishBook() )
		{
			m_SpecialState = m_State;
			ReqState( STATE.COMPLETE_FISH_BOOK );
			return true;
		}
		
		if( CheckNewQuestDialog() ){
			// Resetting the cast count here restarts the five-cast reminder checked below.
			Data.SetQuestCastCount(0);
			GUIMain.ShowCommonDialog(null, "QuestNewDialog");
			m_SpecialState = m_State;
			ReqState( STATE.NEWQUEST_DIALOG_WAIT );
			return true;
		}
		
		//クエスト未達成でキャスト5回
		if( Data.GetQuestCastCount() >= 5 ) {
			m_SpecialState = m_State;
			Data.SetQuestCastCount(0);
			ReqState( STATE.QUEST_NON_CLEAR_00 );
			return true;
		}
		
		//チュートリアル
		if( m_ReqTutorialFlag[3] ){
			OpenStartQestTutorial();
			return true;
		}
		
		// Reached only when no event is pending; it returns to the game but still reports false.
		if( m_ReturnGameFlag ) {
			m_ReturnGameFlag = false;
			ReqGame();
		}

		return false;
	}
	/// <summary>
	/// A one-shot check, armed by m_CheckQuestArea: it returns true when the saved map point is not
	/// enabled in the active quest's MapSelect for that map. Any point other than LEVEL1 to LEVEL3,
	/// or no active quest, gives false. The saved map kind is used as an array index, so it must be
	/// a valid map.
	/// </summary>
	private bool CheckQuestTargetWrongMap(){
		QUEST_KIND checkQuest;
		QuestParam checkQuestParam;
		
		MAP_KIND mapCheck = MAP_KIND.NONE;
		MapBase.FISHING_POINT mapPoint = MapBase.FISHING_POINT.NONE;
		
		if(m_CheckQuestArea == false){
			return false;
		}
		m_CheckQuestArea = false;
		
		checkQuest = Data.GetQuestPlaying();
		if(checkQuest == QUEST_KIND.NONE){
			return false;
		}
		
		checkQuestParam = m_ParamManager.GetQuestParam(checkQuest);
		Data.GetMap( ref mapCheck, ref mapPoint );
		
		if(mapPoint ==MapBase.FISHING_POINT.LEVEL1 && checkQuestParam.MapSelect[(int)mapCheck].Point1 == false){
			return true;
		}else if(mapPoint ==MapBase.FISHING_POINT.LEVEL2 && checkQuestParam.MapSelect[(int)mapCheck].Point2 == false){
			return true;
		}else if(mapPoint ==MapBase.FISHING_POINT.LEVEL3 && checkQuestParam.MapSelect[(int)mapCheck].Point3 == false){
			return true;
		}
		return false;
	}
	
	private bool CheckNewQuestDialog(){
		bool ret = false;
		QUEST_KIND i;
		
		//1回もゲームを始めていない場合は始めに確実に開始できるクエストがリワードダイアログに表示されるのでiOSで通知待ちになるため
		if(Data.GetQuestClearCount(QUEST_KIND.QE_001) <= 0){
			return ret;
		}

		int lv = Data.GetLevel();
		
		// Every quest that has not yet been announced and is now ready gets marked in the same
		// pass, so one dialog covers several new quests at once.
		for(i=0;i<QUEST_KIND.NUM;i++){
			if(Data.GetNewQuestDialogFlag(i) == false){
				if(QuestUtil.CheckChallengeReady(i,lv) == true){
					ret = true;
					Data.SetNewQuestDialogFlag(i);
				}
			}
		}
		
		return ret;
	}
	///*********************************************************************
	///
	///*********************************************************************
	private bool checkCompleteFishBook() {
		if( m_ReqCheckFishBookComplete == false ) {
			return false;
		}
		
		int[] tFishCount = new int[(int)MAP_KIND.NUM];
		for(int i = 0; i < tFishCount.Length ; i ++)
		{
			tFishCount[i] = 0;
		}
		// 図鑑を開く度に含まれてる魚をカウントしている
		if( m_ParamManager != null ) {
			FishParam[] tParamTable = m_ParamManager.p_FishParam;
			if( tParamTable != null ) {
				for( int i = 0; i < tParamTable.Length; i ++ ) {
					// 見つけている
					if( 0 < Data.GetFishCount( (FISH_INDEX)i ) ) 
					{
						if( tParamTable[i].Kind == FISH_KIND.ANOTHER )
						{
							continue;
						}
						for(int j = 0; j < (int)MAP_KIND.NUM; j ++)
						{
							MapSelectParam p = tParamTable[i].MapSelect[j];
							// この釣り場にいれたならカウントする
							if(p.Point1 == true || p.Point2 == true || p.Point3 == true)
							{
								tFishCount[j] ++;
								// The break credits each fish to a single map, even if it lives in
								// several.
								break;
							}
						}
					}
				}
			}
		}
		for(int i = 0; i < (int)MAP_KIND.NUM; i ++)
		{
			// 5匹
			if( Data.GetFishbookComplete( (MAP_KIND)i, Data.FISH_BOOK_COMPLETE.FIVE ) == false )
			{
				if( tFishCount[i] >= 5 )
				{
					createCompleteBonusDialog( (MAP_KIND)i, Data.FISH_BOOK_COMPLETE.FIVE );
					return true;
				}
			}
			// 15匹
			else if( Data.GetFishbookComplete( (MAP_KIND)i, Data.FISH_BOOK_COMPLETE.FIFTEEN ) == false )
			{
				if( tFishCount[i] >= 15 )
				{
					createCompleteBonusDialog( (MAP_KIND)i, Data.FISH_BOOK_COMPLETE.FIFTEEN );
					return true;
				}
			} 
			// 30匹
			else if( Data.GetFishbookComplete( (MAP_KIND)i, Data.FISH_BOOK_COMPLETE.ALL ) == false )
			{
				if( tFishCount[i] >= 30 )
				{
					createCompleteBonusDialog( (MAP_KIND)i, Data.FISH_BOOK_COMPLETE.ALL );
					return true;
				}
			}
		}
		m_ReqCheckFishBookComplete = false;
		return false;
	}
	
	// 図鑑報酬のダイアログを表示する
	void createCompleteBonusDialog( MAP_KIND kind, Data.FISH_BOOK_COMPLETE comp )
	{
		// The tier is marked as claimed before anything else, so it cannot be granted twice; the
		// points are added even when the dialog object is not found.
		Data.SetFishbookComplete( kind, comp );
		string tDialogName = "CompleteRemunerationDialog";
		GameObject obj = GUIForeman.GetDialog( tDialogName );
		GUIMain.ShowCommonDialog( null, tDialogName );
		
		// Rows follow the map kind as an integer and columns follow the completion tier, so the
		// enum values must match this layout. For example, row 2 with column 1 gives 20000.
		int[,] tBonusPoint = new int[,]
		{
			// brinono_rake
			{ 7500, 15000, 30000, },
			// brinono_winter
			{ 8750, 17500, 35000, }, 
			// brinono_sea
			{ 10000, 20000, 40000, }, 
			// brinono_desert
			{ 11250, 22500, 45000, },
			// brinono_boat
			{ 12500, 25000, 50000, },
		};
		
		// 生成できたら
		if( obj != null ) {
			foreach (Transform child in obj.transform) {
				if( child.name == "COMPLETE_ISLAND_TEXT" )
				{
					exSpriteFont tFont = child.gameObject.GetComponent<exSpriteFont>();
					if( tFont != null ) {
						MapParam mapPara = m_ParamManager.GetMapParam( kind );
						string str = mapPara.GetName( );
						tFont.text = str;
					}
				}
				if( child.name == "COMPLETEREMUNERATION_TEXT" )
				{
					exSpriteFont tFont = child.gameObject.GetComponent<exSpriteFont>();
					if( tFont != null ) {
						if( comp == Data.FISH_BOOK_COMPLETE.FIVE )
						{
							tFont.text = GameString.GetString("COMPLETEREMUNERATION5_TEXT");
						}
						else if( comp == Data.FISH_BOOK_COMPLETE.FIFTEEN )
						{
							tFont.text = GameString.GetString("COMPLETEREMUNERATION15_TEXT");
						}
						else if( comp == Data.FISH_BOOK_COMPLETE.ALL )
						{
							tFont.text = GameString.GetString("COMPLETEREMUNERATION30_TEXT");
						}
					}
				}
				// ダイアログのイベントの登録
				if( child.name == "FishingSuccessPt" )
				{
					foreach (Transform child2 in child) {
						if( child2.name == "FISHINGSUCCESS_PT" )
						{
							exSpriteFont tFont = child2.gameObject.GetComponent<exSpriteFont>();
							if( tFont != null ) {
								tFont.text = tBonusPoint[(int)kind, (int)comp].ToString( );
							}
						}
					}		
				}
			}
		}
		SoundManager.PlaySE( "SE_015",-1,0,false );
		Data.AddPoint(tBonusPoint[(int)kind, (int)comp]);
	}
	//-------------------------
	private FISH_INDEX GetFishLotteryIndex( MAP_KIND mapNumber, MapBase.FISHING_POINT pointNumber, FISH_KIND fishKind, FISH_RARITY rarity ) {
		int num = 0;
		FishParam para = null;
		int i = 0;
		int s = 0;
		int total = 0;
		bool find = false;
		// A fixed buffer of 256 entries caps the number of candidates.
		int[] buffIndex = new int[256];
		int[] buffPer = new int[256];
		
		if( m_ParamManager == null ) { return FISH_INDEX.NONE; }
		if( mapNumber < 0 || mapNumber >= MAP_KIND.NUM ) { return FISH_INDEX.NONE; }
		if( pointNumber < MapBase.FISHING_POINT.LEVEL1 || pointNumber >= MapBase.FISHING_POINT.NUM ) { return FISH_INDEX.NONE; }
		
		num = m_ParamManager.GetFishNum();
		
		for( i = 0; i < num; i ++ ) {
			para = m_ParamManager.GetFishParam((FISH_INDEX)i);
			if( para == null ) { continue; }
			if( para.Kind != fishKind ) { continue; }
			if( para.Rarity != rarity ) { continue; }
			//マップ選択に引っかかってるか？
			if( pointNumber == MapBase.FISHING_POINT.LEVEL1 && para.MapSelect[(int)mapNumber].Point1 == false ) { continue; }
			if( pointNumber == MapBase.FISHING_POINT.LEVEL2 && para.MapSelect[(int)mapNumber].Point2 == false ) { continue; }
			if( pointNumber == MapBase.FISHING_POINT.LEVEL3 && para.MapSelect[(int)mapNumber].Point3 == false ) { continue; }
			
			buffIndex[s] = i;
			buffPer[s] = para.AppearancePer;
			find = true;
			s ++;
		}
		
		// s is passed by reference, so it includes the quest fish if CheckRewardQuest appended
		// one.
		CheckRewardQuest( ref s,ref buffIndex,ref buffPer, mapNumber, pointNumber );

		total = s;
		s = Common.Dice(buffPer,s);
		if( Property.debugLog && total > 0 ) {
			for( int ii=0; ii<total; ii ++ ) {
				FishParam tfp = m_ParamManager.GetFishParam((FISH_INDEX)buffIndex[ii]);
				if( tfp != null ) {
					Debug.Log("fish buffPer "+ tfp.GetName()  + " "+buffIndex[ii]);
				}
			}
			Debug.Log("fish Choice "+ (FISH_INDEX)buffIndex[s]);
		}
		if( s < 0 || s >= num || find == false ) { return FISH_INDEX.OBJ_003; }
		return (FISH_INDEX)buffIndex[s];
	}
	/// <summary>
	/// Applies only to quests QE_006 to QE_023 that have a target fish and whose MapSelect enables
	/// the current point. The target's weight becomes the sum of all other weights, which gives
	/// about a 50% chance; for example, weights 30, 50 and 20 with the 50 entry as target stay at
	/// 50 out of 100. With no other weight, the target gets 100.
	/// </summary>
	private bool CheckRewardQuest( ref int length,ref int[] buffIndex,ref int[] buffPer, MAP_KIND mapNumber, MapBase.FISHING_POINT pointNumber ) {
		QUEST_KIND questKind = QUEST_KIND.NONE;
		QuestParam questPara = null;
		int total = 0,num = -1;
		bool quest_flg = false, find = false, mapSelect = false;
		FishParam f1=null;
		
		questKind = Data.GetQuestPlaying();
		if( questKind == QUEST_KIND.NONE ) { return false; }
		if(questKind >= QUEST_KIND.QE_006 && questKind <= QUEST_KIND.QE_023){
			quest_flg = true;
		}
		
		//クエストチェック
		if( quest_flg == false ) { return false; }
		if( buffIndex == null || buffPer == null ) { return false; }
		if( buffIndex.Length < length || buffPer.Length < length ) { return false; }
		
		if( m_ParamManager != null ) {
			questPara = m_ParamManager.GetQuestParam(questKind);
		}
		if( questPara == null ) { return false; }
		if( questPara.FishIndex == FISH_INDEX.NONE ) { return false; }
		
		if( m_ParamManager != null ) {
			f1 = m_ParamManager.GetFishParam(questPara.FishIndex);
		}
		if( mapNumber != MAP_KIND.NONE ) {
			if( pointNumber == MapBase.FISHING_POINT.LEVEL1 && questPara.MapSelect[(int)mapNumber].Point1 == true ) { mapSelect = true; }
			if( pointNumber == MapBase.FISHING_POINT.LEVEL2 && questPara.MapSelect[(int)mapNumber].Point2 == true ) { mapSelect = true; }
			if( pointNumber == MapBase.FISHING_POINT.LEVEL3 && questPara.MapSelect[(int)mapNumber].Point3 == true ) { mapSelect = true; }
			if( mapSelect == false ) { return false; }
		}
		
		for( int i = 0; i < length; i ++ ) {
			if( buffIndex[i] == (int)questPara.FishIndex ) {
				num = i;
				find = true;
			} else {
				total += buffPer[i];
			}
			if( Property.debugLog ) {
				FishParam f2 = m_ParamManager.GetFishParam((FISH_INDEX)buffIndex[i]);
				if( f2 != null ) {
					Debug.Log("CheckRewardQuest "+f2.GetName() + " " +buffPer[i] +" total "+total);
				}
			}
		}
		// The target is appended only when there is room for one more entry, and length grows so
		// the caller's count includes it.
		if( find == false && buffIndex.Length >= length+1 ) {
			buffIndex[length] = (int)questPara.FishIndex;
			buffPer[length] = f1.AppearancePer;
			num = length;
			length ++;
		}
		
		if( num != -1 ) {
			if( total > 0 ) {
				buffPer[num] = total;
			} else {
				buffPer[num] = 100;
			}
			if( buffPer[num] <= 0 ) {
				buffPer[num] = 100;
			}
			if( Property.debugLog ) {
				FishParam f3 = m_ParamManager.GetFishParam((FISH_INDEX)buffIndex[num]);
				if( f3 != null ) {
					Debug.Log("!!!!!!!CheckRewardQuest "+f3.GetName() + " " +buffPer[num]);
				}
			}
		}
		if( Property.debugLog ) {
			for( int i = 0; i < length; i ++ ) {
				FishParam f4 = m_ParamManager.GetFishParam((FISH_INDEX)buffIndex[i]);
				if( f4 != null ) {
					Debug.Log("!!!!!!!CheckRewardQuest 2 "+f4.GetName() + " " +buffPer[i]);
				}
			}
		}
		return true;
	}
}
