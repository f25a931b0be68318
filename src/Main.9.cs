/*
 * Declares the enums for the game-flow state machine and the dialog, tutorial and lock sub-states,
 * plus helpers that the per-state handlers call. The helpers test progress: a newly unlocked
 * fishing point, a full fish book, a boat with every piece, an expired special stage and a full
 * special gauge. They also run the quest-progress dialog, show the catch result dialog and set
 * static UI and drink flags. m_SpecialState holds the state to resume after a dialog.
 * ReqSpecialStage is one place that sets it, and the quest update, fish book and wrong-area
 * handlers return to it once their dialog ends. m_OpenQuestUpdate and m_OpenQuestDetail are set
 * through static calls and polled each frame by ExecQuerstUpdate01.
 */
using UnityEngine;
using System;

public partial class Main : MonoBehaviour
{
	/// <summary>
	/// Steps of the main flow are passed to ReqState. A numeric suffix marks consecutive steps of
	/// one sequence; for example, QUEST_UPDATE_00 fills and shows the quest dialog, and
	/// QUEST_UPDATE_01 waits for it to close.
	/// </summary>
	public enum STATE
	{
		NONE,
		INIT,
		START,
		
		INVITE_CHECK,

		OPENING_00,
		OPENING_01,
		OPENING_02,
		OPENING_03,
		OPENING_04,
		OPENING_05,
		OPENING_06,
		OPENING_07,
		OPENING_END,	// オープニング終了処理

		OPENING_08,

		TITLE_00,
		TITLE_01,
		TITLE_02,

		MAP_SELECT_00,
		SPECIAL_SELECT_00,

		UI_WAIT,

		LOAD_00,
		LOAD_01,

		GAME_READY,
		GAME,
		GAME_HUNGRY,

		TOUCH_CAST_POINT,	// フィールド遷移リクエスト
		TOUCH_CAST_PANEL,	// 釣り発動リクエスト

		LEVEL_UP_00,
		LEVEL_UP_01,
		LEVEL_UP_02,
		LEVEL_UP_03,

		POINT_CHANGE_00,
		POINT_CHANGE_01,

		RELEASE_00,
		RELEASE_01,
		RELEASE_02,

		STAGE_CHANGE_00,
		STAGE_CHANGE_01,
		STAGE_CHANGE_02,

		RELEASE_03,

		CAST_FIRST,
		CAST_NOW,
		CAST_CHECK,
		CAST_WAIT,
		CAST_WINDING_UP,

		HOOK_00,
		HOOK_01,

		HIT_00,

		FISH_PICKUP_00,
		FISH_PICKUP_01,

		FISH_RISE_00,
		FISH_RISE_01,

		FISH_MEDIUM_GET_00,
		FISH_MEDIUM_GET_01,
		FISH_MEDIUM_GET_02,
		FISH_MEDIUM_GET_03,

		FISH_BIG_GET_00,
		FISH_BIG_GET_01,
		FISH_BIG_GET_02,
		FISH_BIG_GET_03,
		FISH_BIG_GET_04,

		FISH_SPECIAL_GET_00,
		FISH_SPECIAL_GET_01,
		
		FISH_END_CHECK,

		EQUIP_BROKEN_00,
		EQUIP_BROKEN_01,
		
		FISH_GET_HUNGRY_00,
		FISH_GET_HUNGRY_01,
		
		FISH_GET_END,

		FISH_FAILED_00,
		FISH_FAILED_01,
		FISH_FAILED_02,
		FISH_FAILED_03,
		
		FISH_FAILED_HUNGRY_00,
		FISH_FAILED_HUNGRY_01,

		FISHING_NEW_POINT_00,
		FISHING_NEW_POINT_01,
		
		
		SPECIAL_STAGE_DIALOG,
		SPECIAL_STAGE_00,
		SPECIAL_STAGE_01,
		SPECIAL_STAGE_02,
		SPECIAL_STAGE_03,

		SPECIAL_STAGE_END_00,
		SPECIAL_STAGE_END_01,

		

		QUEST_NON_CLEAR_00,
		QUEST_NON_CLEAR_01,
		
		QUEST_SUCCESS_00,
		QUEST_SUCCESS_01,
		QUEST_SUCCESS_02,
		QUEST_SUCCESS_03,

		QUEST_UPDATE_00,
		QUEST_UPDATE_01,
		
		QUEST_FAILED_00,
		QUEST_FAILED_01,
		QUEST_FAILED_02,
		
		SHIP_PIECE_00,
		SHIP_PIECE_01,
		SHIP_PIECE_02,
		SHIP_PIECE_03,

		LOGIN_BONUS_00,
		LOGIN_BONUS_01,
		LOGIN_BONUS_02,
		
		FRIEND_INVITE_00,
		FRIEND_INVITE_01,

		FISH_ESCAPE_COUNT_00,
		FISH_ESCAPE_COUNT_01,

		FISH_SAME_COUNT_00,
		FISH_SAME_COUNT_01,
		
		GET_INVITE_BONUS_00,
		GET_INVITE_BONUS_01,
		
		GET_REWARD_BONUS_00,
		GET_REWARD_BONUS_01,

		FACEBOOK_POST_DIALOG,
		FACEBOOK_POST_WAIT,

		FISH_GET_SERVER_RESULT,

		FISH_COMPLETE_00,
		FISH_COMPLETE_01,
		FISH_COMPLETE_02,
		FISH_COMPLETE_03,

		ENDING_00,
		ENDING_01,
		ENDING_02,
		ENDING_03,
		ENDING_04,
		ENDING_05,
		ENDING_06,
		ENDING_07,
		ENDING_08,
		ENDING_09,
		ENDING_10,
		ENDING_11,
		ENDING_12,

		TUTORIAL_CAST_00,
		TUTORIAL_CAST_01,
		TUTORIAL_CAST_02,
		TUTORIAL_CAST_03,

		TUTORIAL_01,
		TUTORIAL_02,
		
		TUTORIAL_QUEST_START_00,
		TUTORIAL_QUEST_START_01,
		TUTORIAL_FISHING_POINT_00,
		
		TUTORIAL_EQUIP_START_00,
		TUTORIAL_EQUIP_START_01,
		TUTORIAL_EQUIP_START_02,

		NEWQUEST_DIALOG_WAIT,
		
		DRINK_USE_00,
		DRINK_USE_01,
		DRINK_USE_02,
		
		COMPLETE_FISH_BOOK,

		QUEST_WRONG_AREA,

		/// <summary>
		/// Values are implicit from zero, so NUM equals the number of states declared above it.
		/// </summary>
		NUM,
	}

	public enum EQUIP_TUTORIAL
	{
		RELEASE = 0,
		DIALOG00,
		DIALOG01,
		DIALOG02,
		SELECTING,
	
		NUM,
	}
	

	public enum ISLAND_MOVE_TUTORIAL
	{
		OPEN_DIALOG,
		WAIT_FOR_TAP,
		
		NUM,
	}

	public enum QUEST_TUTORIAL
	{
		DIALOG00 = 0,
		DIALOG01,
		DIALOG02,
		DIALOG03,
		FORCE_SELECT_ACCEPT,
		FORCE_RETURN,
	
		NUM,
	}
	

	public enum DIALOG_STATE
	{
		READY,
		DIALOG00,
		DIALOG01,

		NUM,
	}

	public enum LOCK_STATE
	{
		NONE,
		DIALOG_00,
		PAUSE_00,
		GAME_PAUSE,
		
		FISHING_POINT_SELECT_TUTORIAL_00,
		
		QUEST_MENU_TUTORIAL,

		EQUIP_LURE_TUTORIAL,
		ISLAND_MOVE_TUTORIAL,

		NUM,
	}

	public enum CHANGE_KIND
	{
		NONE,

		MAP,
		MAP_SELECT,

		SPECIAL_STAGE,
		SPECIAL_SELECT,

		HUNGRY,
		
		ENDING,
		OPENING,
		
		NUM,
	}

	/// <summary>
	/// Walks map kinds 0 to 4 and fishing points 0 to 2 in order and reports the first point whose
	/// unlock level is at most the player level and whose dialog flag is still unset. The ref
	/// arguments are written only on a match and stay untouched on false. Example: at level 5, if
	/// map 0 has levels {1,3,8} and only point 0 has its flag set, it returns map 0, point 1.
	/// </summary>
	private bool CheckNewFishingPoint(ref MAP_KIND kind, ref MapBase.FISHING_POINT point)
	{
		bool ret = false;
		
		int playerLevel = 0;
		
		playerLevel = Data.GetLevel();
		
		MapParam param = null;
		
		for(int k = 0; k < 5; k++)
		{
			param = m_ParamManager.GetMapParam((MAP_KIND)k);
			
			// A map kind with no parameters is skipped rather than treated as locked.
			if(param == null) continue;
			
			for(int i = 0; i < 3; i++)
			{
				if(param.Level[i] <= playerLevel)
				{
					if(!Data.GetDialogFishingPoint((MAP_KIND)k, (MapBase.FISHING_POINT)i))
					{
						kind = (MAP_KIND)k;
						point = (MapBase.FISHING_POINT)i;
						
						ret = true;
						
						break;
					}
				}
			}
			
			// This stops the outer loop too, so the lowest map kind and point win.
			if(ret) break;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Returns true only while the completion flag is still unset and every non-shadow fish has a
	/// count above zero. If the flag is already set, the result is false. If the parameter manager
	/// reports zero fish, the result is true.
	/// </summary>
	private bool CheckFishComplete()
	{
		bool ret = true;

		FishParam param = null;

		if(!Data.GetFishComplete())
		{
			for(int i = 0; i < m_ParamManager.GetFishNum(); i++)
			{
				if(m_ParamManager != null) param = m_ParamManager.GetFishParam((FISH_INDEX)i);
				
				// Shadow fish are not needed for completion.
				if(param != null && param.Kind == FISH_KIND.SHADOW) continue;

				if(Data.GetFishCount((FISH_INDEX)i) <= 0)
				{
					ret = false;
					break;
				}
			}
			
			return ret;
		}
		
		return false;
	}
	
	/// <summary>
	/// kind is reset to NONE first, so callers see NONE whenever the result is false.
	/// </summary>
	private bool CheckShipPiece(ref BoatBase.KIND kind)
	{
		bool ret = false;
		
		kind = BoatBase.KIND.NONE;
		
		// Only boats 0 to 3 that are not yet enabled are examined, each against pieces 0 to 5.
		for(int i = 0; i < 4; i++)
		{
			if(!Data.GetEquipShipEnable((BoatBase.KIND)i))
			{
				for(int k = 0; k < 6; k++)
				{
					// The first missing piece ends this boat's check; k reaches 5 only if pieces 0
					// to 5 are all owned.
					if(!Data.GetEquipShipPiece((BoatBase.KIND)i, (BoatBase.PIECE)k)) break;
					
					if(k == 5)
					{
						ret = true;
						kind = (BoatBase.KIND)i;
						break;
					}
				}
				
				if(ret) break;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Ends an active special stage by clearing its flag and resetting the map to NONE/NONE, which
	/// is what IsTopMenu treats as the top menu. It returns true when it did so. Example: with a
	/// 30-minute limit and a start 31 minutes ago, the stage ends.
	/// </summary>
	private bool CheckSpecialStage()
	{
		if(Data.GetSpecialFlag())
		{
			DateTime lastTime = Data.GetSpecialLastTime();
						
			// A start time later than now cannot be measured, so it ends the stage the same way as
			// an expiry.
			if(lastTime > DateTime.Now)
			{
				// 壊れた時間の場合は終了
				Data.SetSpecialFlag(0);
				
				Data.SetMap(MAP_KIND.NONE, MapBase.FISHING_POINT.NONE);
				
				return true;
			}
			else
			{
				if((DateTime.Now - lastTime).TotalMinutes >= sParamManager.GetSpecialMinutes())
				{
					Data.SetSpecialFlag(0);
					
					Data.SetMap(MAP_KIND.NONE, MapBase.FISHING_POINT.NONE);

					return true;
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Called from outside the state loop; ExecQuerstUpdate01 sees the cleared flag on its next run
	/// and leaves the dialog state.
	/// </summary>
	public static void CloseQuestUpdateDialog()
	{
        m_OpenQuestUpdate = false;
	}
    public static void ReqOpenQuestDetail(bool flag)
    {
        m_OpenQuestDetail = flag;
    }
	
    /// <summary>
    /// Looks up the progress dialog by scene path and fills its count and title. The move to
    /// QUEST_UPDATE_01 happens even when the dialog is not found.
    /// </summary>
    private void ExecQuerstUpdate00()
    {
		m_QuestProgressDialog = GameObject.Find("/GUI/QuestProgressDialog");
		
		if( m_QuestProgressDialog != null )
		{
			m_OpenQuestUpdate = true;
			m_OpenQuestDetail = false;
			
			GameObject fishCountObj = m_QuestProgressDialog.transform.FindChild("QUEST_GETCOUNT").gameObject;
			GameObject titleObj = m_QuestProgressDialog.transform.FindChild("UIQUEST_NAME").gameObject;
			
			sParamManager paramMgr = GetParamManager();
			
			QuestParam param = paramMgr.GetQuestParam(Data.GetQuestPlaying());
			
			if(fishCountObj != null)
			{
				exSpriteFont text = fishCountObj.GetComponent<exSpriteFont>();
				
				if(text != null && param != null)
				{
					// Example: 3 caught of a 10-fish quest gives "3", the unit string, "/10", then
					// the unit string again.
					text.text = Data.GetQuestFishCount().ToString() + GameString.GetString("QUEST_FISH_COUNT") + "/" + param.FishCount.ToString() + GameString.GetString("QUEST_FISH_COUNT");
				}
			}
			
			if(titleObj != null)
			{
				exSpriteFont text = titleObj.GetComponent<exSpriteFont>();
				
				if(text != null && param != null)
				{
					// Quest names are stored per language and picked with Property.LanguageIndex.
					text.text = param.Name[Property.LanguageIndex];
				}
			}
			
			QuestProgressDialog progressDialog = m_QuestProgressDialog.GetComponent<QuestProgressDialog>();
			
			if(progressDialog != null)
			{
				progressDialog.Show();
			}
		}
		
        ReqState(STATE.QUEST_UPDATE_01);
    }

    /// <summary>
    /// Runs every frame in three modes. If the dialog was closed, it hides it and resumes
    /// m_SpecialState. If details were requested, it swaps the progress dialog for the order dialog
    /// once GUIMain.finishDialog allows it. If the order dialog's callback asked for a reopen, it
    /// shows the progress dialog again.
    /// </summary>
    private void ExecQuerstUpdate01()
    {
		// ユーザが閉じるまで待つ

        if (!m_OpenQuestUpdate)
        {
            m_OpenQuestDetail = false;
            m_ReOpenQuestProgress = false;

			QuestProgressDialog progressDialog = m_QuestProgressDialog.GetComponent<QuestProgressDialog>();
				
			if(progressDialog != null)
			{
				progressDialog.Hide();
			}

			// Dropping the reference makes the next update look the dialog up again.
			m_QuestProgressDialog = null;
			
            ReqState(m_SpecialState);
        }
        else
        {
            if (m_OpenQuestDetail)
            {
                if (GUIMain.finishDialog)
                {
					// Clearing the request first keeps the order dialog from opening again on the
					// following frame.
					m_OpenQuestDetail = false;
            		m_ReOpenQuestProgress = false;

					QuestProgressDialog progressDialog = m_QuestProgressDialog.GetComponent<QuestProgressDialog>();
				
					if(progressDialog != null)
					{
						progressDialog.Hide();
					}
						
                    // メニュー開くよ
                    GUIMain.ShowQuestOrderDialogYN
                    (
                        (int i) =>
                        {
                            // Runs when the order dialog finishes. It arms the branch below, which
                            // shows the progress dialog again once finishDialog is true.
                            m_ReOpenQuestProgress = true;
                            return;
                        }
                    , (int)Data.GetQuestPlaying(), GUIMain.QuestMode.Normal);
                }
            }
            else
            {
                if (m_ReOpenQuestProgress)
                {
                    if (GUIMain.finishDialog)
                    {
                        m_OpenQuestDetail = false;
                        m_ReOpenQuestProgress = false;

						QuestProgressDialog progressDialog = m_QuestProgressDialog.GetComponent<QuestProgressDialog>();
				
						if(progressDialog != null)
						{
							progressDialog.Show();
						}
                    }
                }
            }
        }
    }

	/// <summary>
	/// Waits for the open dialog to finish, then resumes the remembered state.
	/// </summary>
	private void ExeCompleteFishBook()
	{
		if(GUIMain.finishDialog)
		{
			ReqState(m_SpecialState);
		}
	}
	
	public static GameObject GetFishJump(){	return self.p_FishJumpObj;}

	/// <summary>
	/// When the gauge reaches its maximum, this saves the current state, asks whether to start the
	/// special stage, plays a sound and switches to SPECIAL_STAGE_DIALOG. Example: a gauge of 100
	/// with a maximum of 100 returns true; 99 returns false and changes nothing.
	/// </summary>
	private bool			ReqSpecialStage()
	{
		if(Data.GetSpecialGauge() >= Data.GetSpecialGaugeMax())
		{
			m_SpecialState = m_State;
			
			// ダイアログレクエスト
			GUIMain.ShowCommonDialog(null, "ParadiceTimeStartDialogYN");
			// SE
			SoundManager.PlaySE("SE_017");
			ReqState(STATE.SPECIAL_STAGE_DIALOG);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// True only when both the map kind and the fishing point are NONE.
	/// </summary>
	public static bool IsTopMenu()
	{
		MAP_KIND kind = MAP_KIND.NONE;
		MapBase.FISHING_POINT point = MapBase.FISHING_POINT.NONE;
		
		Data.GetMap(ref kind, ref point);
		
		if(kind == MAP_KIND.NONE && point == MapBase.FISHING_POINT.NONE) return true;
		
		return false;
	}
	
	/// <summary>
	/// Same wait-then-resume pattern as ExeCompleteFishBook.
	/// </summary>
	private void ExecQuestWrongArea()
	{
		if(GUIMain.finishDialog)
		{
			ReqState(m_SpecialState);
		}
	}
	
	//飲み物を使っているかどうか
	public static void SetDrink(bool flag) { m_DrinkUseFlag = flag;}
	/// <summary>
	/// Reads the same field that SetDrinkUseFlag writes.
	/// </summary>
	public static bool IsDrink() {return m_DrinkUseFlag;}
	
	//	魚釣り成功した時に呼んで下さい
	private bool CommonFishSuccessDialog(sFishBase hitFish)
	{
		// ここでやるデータレクエストってサーバ通信じゃなくてプレイヤーデータだったからここでやるぜー
		int fishCount = 0;
		// Returns false without showing anything when the fish, the parameter manager, the fish
		// index or its parameters are missing.
		bool isFirst = false;
		bool isNewRecord = false;
		FISH_INDEX index = FISH_INDEX.FISH_001;
		sParamManager paramMgr = null;
		FishParam fishParam = null;
		
		if(hitFish == null) return false;
		
		paramMgr = GetParamManager();
		
		if(paramMgr == null) return false;
		
		index = hitFish.GetFishKind();
		
		if(index == FISH_INDEX.NONE) return false;
		
		fishParam = paramMgr.GetFishParam(index);
		
		if(fishParam == null) return false;
		
		fishCount = Data.GetFishCount(index);
		
		// A stored count of 0 or 1 counts as a first catch.
		if(fishCount <= 1) isFirst = true;
		
		// AddFishSize returns true when the size is a new record.
		if(Data.AddFishSize(index, hitFish.GetSize()))
		{
			isNewRecord = true;
		}
		
		// A first catch plays no record sound, even when its size counts as a record.
		if(isNewRecord && !isFirst)
		{
			SoundManager.PlaySE("SE_012");
		}
		
		{
			GameObject releaseDlgObj = GUIForeman.GetDialog("FishingSuccessDialog");
			
			// The dialog component is stored before the dialog is shown, and AllowSendServer is
			// raised.
			successDialog = releaseDlgObj.GetComponent<FishingSuccessDialog>(); // 返ってきたGameObjectの持っているFishingSuccessDialogコンポーネントを得る	
			
			callbackDialog = null;
			
			AllowSendServer = true;
			
			GUIMain.ShowFishingSuccessDialog
				(
					null
					, null
					,
					()=>
					{
					}
					, fishParam.GetName()
					, hitFish.GetSize()
					, (int)hitFish.GetSizeRarity()
					, (int)hitFish.GetRarity()
					, hitFish.GetExp()
					, hitFish.GetPoint()
					, isFirst
					, isNewRecord
				);
		} 
		
		return true;
	}
	
	/// <summary>
	/// True while the total catch count is 10 or less; for example, 10 gives true and 11 gives
	/// false.
	/// </summary>
	public static bool CheckReward()
	{
		if(Data.GetTotalFishCount() > 10)
		{
			return false;
		}
		
		return true;
	}
	
	public static void RetunGame(){m_ReturnGameFlag = true;}
	
	public static bool CheckSkyLandFish()
	{
		if(m_MapNumber == MAP_KIND.SKY_LAND) return true;
		return false;
	}
	
	/// <summary>
	/// Each of these setters keeps a static flag and the matching GUIManager setting in step.
	/// </summary>
	public static void SetSkelTonActive(bool act)
	{
		SkelTonActiveFlag = act;
		GUIManager.SetSkelTonActive(act);
	}
	
	public static void SetGameRewindActive(bool act)
	{
		GameRewindFlag = act;
		GUIManager.SetGameRewindActive(act);
	}
	
	public static void SetDrinkPanelActive(bool act)
	{
		DrinkPanelActiveFlag = act;
		GUIManager.SetUseDrinkActive(act);
	}
	
	
	public static void SetDrinkGetFlag(bool flag){m_DrinkGetFlag = flag;}
	public static void SetDrinkUseFlag(bool flag){m_DrinkUseFlag = flag;}
	
	public static bool GetDrinkGetFlag(bool flag){return m_DrinkGetFlag;}
	public static bool GetDrinkUseFlag(bool flag){return m_DrinkUseFlag;}
}
