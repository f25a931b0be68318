/*
 * Each method here runs one state of a state machine in Main; it is polled every frame, as its use
 * of Time.deltaTime shows, and it moves on by calling ReqState once its condition holds. The bonus
 * and notice states show a dialog, sometimes grant items, then wait for GUIMain.finishDialog
 * before returning to m_SpecialState. The release chain fades out, saves and locks Data, tears
 * down scene objects and map handles, then branches on m_ChangeKind. The stage-change and ending
 * chains build an event map with player and boat, move them between locator points, and retarget
 * the OP_SHIP camera at the top of the camera stack. Those chains share m_DemoTime and
 * m_DemoTimeLimit across states.
 */
using UnityEngine;


public partial class Main : MonoBehaviour
{
	/// <summary>
	/// ログインボーナス(演出の都合でここに配置)
	/// </summary>
	private void ExecLoginBonus01()
	{
		// m_StampeTime adds up frame time, and m_StampeTimeFlag makes the sound fire on exactly
		// one frame, the first one at or past 0.9 s, instead of on every frame after it.
		m_StampeTime += Time.deltaTime;
		if (!m_StampeTimeFlag && m_StampeTime >= 0.9f)
		{
			m_StampeTimeFlag = true;
			SoundManager.PlaySE("SE_027", -1, 0f, false);
		}
		// When the dialog closes, the timer and flag are reset so the next run starts from zero.
		// Only counts 2, 4 and 6 grant an extra reward and a second dialog, which LOGIN_BONUS_02
		// waits on; any other count returns straight to m_SpecialState. Example: a count of 4 adds
		// 3 drinks and shows LoginBonus5Dialog.
		if (GUIMain.finishDialog)
		{
			m_StampeTime = 0f;
			m_StampeTimeFlag = false;
			if (m_LoginBonusCount == 2)
			{
                SoundManager.PlaySE("SE_012", -1, 0f, false);
				Data.AddDrinkCount(1);
				GUIMain.ShowCommonDialog(null, "LoginBonus3Dialog");
				ReqState(STATE.LOGIN_BONUS_02);
			}
			else if (m_LoginBonusCount == 4)
			{
                SoundManager.PlaySE("SE_012", -1, 0f, false);
				Data.AddDrinkCount(3);
				GUIMain.ShowCommonDialog(null, "LoginBonus5Dialog");
				ReqState(STATE.LOGIN_BONUS_02);
			}
			else if (m_LoginBonusCount == 6)
			{
                SoundManager.PlaySE("SE_012", -1, 0f, false);
				// The count-6 reward is one ROD_9 rod rather than drinks.
				Data.AddEquipRodCount(RodBase.KIND.ROD_9, 1);
				GUIMain.ShowCommonDialog(null, "LoginBonus7Dialog");
				ReqState(STATE.LOGIN_BONUS_02);
			}
			else
			{
				ReqState(m_SpecialState);
			}
		}
	}

	/// <summary>
	/// ログインボーナス(演出の都合でここに配置)
	/// </summary>
	private void ExecLoginBonus02()
	{
		// Waits only for the extra reward dialog opened in ExecLoginBonus01.
		if (GUIMain.finishDialog)
		{
			ReqState(m_SpecialState);
		}
	}

	/// <summary>
	/// リワードボーナス(演出の都合でここに配置)
	/// </summary>
	private void ExecGetRewardBonus00()
	{
		// Runs for a single frame: it grants one drink and then hands off to a waiting state, so
		// the grant is not repeated each frame while the dialog is open.
		Data.AddDrinkCount(1);
		GUIMain.ShowCommonDialog(null, "RewardOKDialog");
		SoundManager.PlaySE("SE_015", -1, 0f, false);
		ReqState(STATE.GET_REWARD_BONUS_01);
	}

	/// <summary>
	/// リワードボーナス(演出の都合でここに配置)
	/// </summary>
	private void ExecGetRewardBonus01()
	{
		if (GUIMain.finishDialog)
		{
			ReqState(m_SpecialState);
		}
	}

	/// <summary>
	/// 友達招待
	/// </summary>
	private void ExecFriendInvite00()
	{
		// The pending invite count is read and then zeroed before it is granted, so each invite is
		// paid out once. For example, 3 pending adds 3 drinks and leaves 0. With 0 pending, 0
		// drinks are added and the dialog is still shown.
		int checkInviteCount = Data.GetCheckInviteCount();
		Data.SetCheckInviteCount(0);
		Data.AddDrinkCount(checkInviteCount);
		GUIMain.ShowCommonDialog(null, "FriendInviteDialog");
		ReqState(STATE.FRIEND_INVITE_01);
	}

	/// <summary>
	/// 友達招待
	/// </summary>
	private void ExecFriendInvite01()
	{
		// Waiting states like this one do nothing until the dialog closes, then return to
		// m_SpecialState.
		if (GUIMain.finishDialog)
		{
			ReqState(m_SpecialState);
		}
	}

	/// <summary>
	/// グー放した回数(演出の都合でここに配置)
	/// </summary>
	private void ExecFishEscapeCount00()
	{
		// Shown once, then FISH_ESCAPE_COUNT_01 waits for the dialog to close.
		GUIMain.ShowFishEscapeDialog(null);
		ReqState(STATE.FISH_ESCAPE_COUNT_01);
	}

	/// <summary>
	/// グー放した回数(演出の都合でここに配置)
	/// </summary>
	private void ExecFishEscapeCount01()
	{
		if (GUIMain.finishDialog)
		{
			ReqState(m_SpecialState);
		}
	}

	/// <summary>
	/// 同じ魚が釣れた回数(演出の都合でここに配置)
	/// </summary>
	private void ExecFishSameCount00()
	{
		// Same show-then-wait split as the escape count, using FISH_SAME_COUNT_01.
		GUIMain.ShowFishSameDialog(null);
		ReqState(STATE.FISH_SAME_COUNT_01);
	}

	/// <summary>
	/// 同じ魚が釣れた回数(演出の都合でここに配置)
	/// </summary>
	private void ExecFishSameCount01()
	{
		if (GUIMain.finishDialog)
		{
			ReqState(m_SpecialState);
		}
	}

	/// <summary>
	/// 友達呼び込み
	/// </summary>
	private void ExecGetInviteBonus00()
	{
		// Unlike the reward bonus, this state grants nothing itself; it only shows the dialog and
		// plays the sound.
		GUIMain.ShowCommonDialog(null, "FriendCallOKDialog");
		SoundManager.PlaySE("SE_015", -1, 0f, false);
		ReqState(STATE.GET_INVITE_BONUS_01);
	}

	/// <summary>
	/// 友達呼び込み
	/// </summary>
	private void ExecGetInviteBonus01()
	{
		if (GUIMain.finishDialog)
		{
			ReqState(m_SpecialState);
		}
	}

	/// <summary>
	/// 演出開始の設定
	/// </summary>
	private void ExecRelease00()
	{
		// Stops the environment sound, with a 1f argument, and starts the fade-out; RELEASE_01
		// waits for that fade to end.
		SoundManager.StopENV(string.Empty, 1f);
		GUIManager.FadeOut();
		ReqState(STATE.RELEASE_01);
	}

	/// <summary>
	/// フェード終了待ち
	/// </summary>
	private void ExecRelease01()
	{
		// Returns on every frame until the fade has finished, so saving and teardown only happen
		// once the screen is covered. Data.Save runs before Data.SetLock(true).
		if (GUIManager.IsFade())
		{
			return;
		}
		Data.Save();
		Data.SetLock(true);
		ReqState(STATE.RELEASE_02);
	}

	/// <summary>
	/// リリース
	/// </summary>
	private void ExecRelease02()
	{
		// Tears down the gameplay camera, cast point, reel, rod, lure, player, boat and cast line.
		// The Common release helpers receive the fields by ref.
		m_CameraManager.AllRelease();
		ReleaseCastPoint();
		Common.ReleaseReel(ref m_Reel);
		Common.ReleaseRod(ref m_Rod);
		Common.ReleaseLure(ref m_Lure);
		Common.ReleaseBrinono(ref m_Player);
		Common.ReleaseBoat(ref m_Boat);
		ReleaseCastLine();
		// Optional objects are destroyed only when present and are then set to null, so a later
		// pass skips them.
		if (m_CastMaxColObj != null)
		{
			Destroy(m_CastMaxColObj);
			m_CastMaxColObj = null;
		}
		// A map handle of 0 means no map. A failed release is only logged when Property.debugLog
		// is set, and the handle is cleared in either case.
		if (m_hMapInstance != 0)
		{
			if (!m_MapManager.Release(m_hMapInstance) && Property.debugLog)
			{
				Debug.LogWarning("m_StageManager.Create Error!!");
			}
			m_hMapInstance = 0;
		}
		if (m_EventPlayer != null)
		{
			Common.ReleaseBrinono(ref m_EventPlayer);
			m_EventPlayer = null;
		}
		if (m_EventBoat != null)
		{
			Common.ReleaseBoat(ref m_EventBoat);
			m_EventBoat = null;
		}
		if (m_Momo != null)
		{
			Destroy(m_Momo);
			m_Momo = null;
		}
		if (m_Kinoko != null)
		{
			Destroy(m_Kinoko);
			m_Kinoko = null;
		}
		if (m_SpecialWarp != null)
		{
			Destroy(m_SpecialWarp);
			m_SpecialWarp = null;
		}
		if (m_hEventMap != 0)
		{
			if (!m_MapManager.Release(m_hEventMap) && Property.debugLog)
			{
				Debug.LogWarning("m_StageManager.Release Error!!");
			}
			m_hEventMap = 0;
		}
		// Garbage collection runs after every reference above has been dropped.
		Common.GarbageCollection();
		ReqState(STATE.RELEASE_03);
	}

	private void ExecRelease03()
	{
		// Each change kind is tested separately. For MAP, entering SKY_LAND from another map goes
		// to SPECIAL_STAGE_00, staying on SKY_LAND loads directly, and any other target plays the
		// stage-change demo. m_MapNumber is updated only after these tests because the first test
		// needs the old value.
		if (m_ChangeKind == CHANGE_KIND.MAP)
		{
			if (m_ReqMapNumber == MAP_KIND.SKY_LAND && m_MapNumber != MAP_KIND.SKY_LAND)
			{
				ReqState(STATE.SPECIAL_STAGE_00);
			}
			else if (m_ReqMapNumber == MAP_KIND.SKY_LAND)
			{
				ReqState(STATE.LOAD_00);
			}
			else
			{
				ReqState(STATE.STAGE_CHANGE_00);
			}
			m_MapNumber = m_ReqMapNumber;
			m_MapFishPointNum = m_ReqPointNumber;
		}
		if (m_ChangeKind == CHANGE_KIND.SPECIAL_STAGE)
		{
			ReqState(STATE.SPECIAL_STAGE_00);
		}
		if (m_ChangeKind == CHANGE_KIND.SPECIAL_SELECT)
		{
			ReqState(STATE.SPECIAL_SELECT_00);
		}
		if (m_ChangeKind == CHANGE_KIND.MAP_SELECT)
		{
			// MAP_SELECT clears both the current map and the fishing point to NONE before the
			// selection screen opens.
			m_MapNumber = MAP_KIND.NONE;
			m_MapFishPointNum = MapBase.FISHING_POINT.NONE;
			ReqState(STATE.MAP_SELECT_00);
		}
	}

	/// <summary>
	/// クマ島生成
	/// </summary>
	private void ExecStageChange00()
	{
		// Builds the event map, player and boat for the stage-change demo. The boat's route runs
		// from OP01_shipmove_01 to OP01_shipmove_02, each shifted by m_DemoBoatPosOffset, and the
		// boat is turned to face along that route.
		m_hEventMap = m_MapManager.Create(MAP_KIND.BRINONO_LAND, true, true, true, true, false);
		m_EventPlayer = Common.CreateBrinono(Data.GetEquipCloth());
		m_EventBoat = Common.CreateBoat(Data.GetEquipShip(), Vector3.zero, Quaternion.identity, true, true);
		if (m_EventBoat != null)
		{
			m_EventBoat.SetRenderLayer("Default");
		}
		if (m_EventBoat != null && m_EventPlayer != null)
		{
			m_EventPlayer.PlayAnim("leave pose", 0f);
			m_EventBoat.SetNormalMode();
			m_EventBoat.SetCaptainBow(m_EventPlayer.gameObject);
			// The locator lookups run only when both boat and player exist, and they expect
			// chr_null/OP under map object 0.
			m_OPLocator = m_ParamManager.GetMapObject(0).transform.FindChild("chr_null").transform.FindChild("OP").gameObject;
			m_DemoBoatStartPos = m_OPLocator.transform.FindChild("OP01_shipmove_01").transform.position + m_DemoBoatPosOffset;
			m_DemoBoatEndPos = m_OPLocator.transform.FindChild("OP01_shipmove_02").transform.position + m_DemoBoatPosOffset;
			m_EventBoat.transform.rotation = Quaternion.LookRotation(m_DemoBoatEndPos - m_DemoBoatStartPos);
		}
		// Pushes the OP_SHIP camera and configures whatever is on top of the stack; if that camera
		// is not a CameraOPShip, the cast yields null and the settings are skipped.
		m_CameraManager.Push(sCameraManager.MODE.OP_SHIP, false);
		CameraBase cameraBase = m_CameraManager.m_Stack.Peek();
		CameraOPShip cameraOPShip = cameraBase as CameraOPShip;
		if (cameraOPShip != null)
		{
			cameraOPShip.target_pos_offset = new Vector3(-0.34f, 1.3f, -1.69f);
			cameraOPShip.angle = new Vector3(-47.05f, 71.2f, 0f);
			cameraOPShip.distance = 15.3f;
			cameraOPShip.target = m_EventBoat.transform;
		}
		GUIManager.FadeIn();
		GUIMain.ReqScreen("DemoFace");
		SoundManager.PlaySE("SE_002", -1, 0f, false);
		// With a 5 s limit, ExecStageChange01 starts the fade at 5 − 3 = 2 s.
		m_DemoTime = 0f;
		m_DemoTimeLimit = 5f;
		ReqState(STATE.STAGE_CHANGE_01);
	}

	private void ExecStageChange01()
	{
		m_DemoTime += Time.deltaTime;
		// The fade starts at 2 s, but the boat still moves on this frame. At 2 s the lerp factor
		// is 2 / 5 = 0.4, so the boat is 40% of the way along.
		if (m_DemoTime >= m_DemoTimeLimit - 3f)
		{
			GUIManager.FadeOut();
			SoundManager.StopSE("SE_002", 1f);
			ReqState(STATE.STAGE_CHANGE_02);
		}
		// The clamp keeps the lerp factor at or below 1, so the boat never passes the end locator.
		m_DemoTime = Mathf.Min(m_DemoTime, m_DemoTimeLimit);
		m_EventBoat.transform.position = Vector3.Lerp(m_DemoBoatStartPos, m_DemoBoatEndPos, m_DemoTime / m_DemoTimeLimit);
	}

	private void ExecStageChange02()
	{
		// The boat keeps advancing while the screen fades, and the demo objects are released only
		// after the fade completes.
		m_DemoTime += Time.deltaTime;
		m_DemoTime = Mathf.Min(m_DemoTime, m_DemoTimeLimit);
		m_EventBoat.transform.position = Vector3.Lerp(m_DemoBoatStartPos, m_DemoBoatEndPos, m_DemoTime / m_DemoTimeLimit);
		if (GUIManager.IsFade())
		{
			return;
		}
		if (m_EventPlayer != null)
		{
			Common.ReleaseBrinono(ref m_EventPlayer);
			m_EventPlayer = null;
		}
		if (m_EventBoat != null)
		{
			Common.ReleaseBoat(ref m_EventBoat);
			m_EventBoat = null;
		}
		if (!m_MapManager.Release(m_hEventMap) && Property.debugLog)
		{
			Debug.LogWarning("m_StageManager.Release Error!!");
		}
		m_hEventMap = 0;
		// Pop balances the Push in ExecStageChange00 before gameplay reloads through LOAD_00.
		m_CameraManager.Pop();
		GUIMain.ReqScreen("GameFace");
		ReqState(STATE.LOAD_00);
	}

	/// <summary>
	/// 釣り上げ完了
	/// </summary>
	private void ExecFishComplete00()
	{
		// Runs once; ExecFishComplete01 then holds this display for 2 s.
		GUIManager.SetFishCompleteActive(true);
		SoundManager.PlaySE("SE_012", -1, 0f, false);
		ReqState(STATE.FISH_COMPLETE_01);
	}

	/// <summary>
	/// 釣り上げ完了
	/// </summary>
	private void ExecFishComplete01()
	{
		// m_ProductionTime is reset to 0 when the 2 s hold ends, so a later completion starts
		// counting from zero.
		m_ProductionTime += Time.deltaTime;
		if (m_ProductionTime >= 2f)
		{
			m_ProductionTime = 0f;
			GUIManager.SetFishCompleteActive(false);
			ReqState(STATE.FISH_COMPLETE_02);
		}
	}

	/// <summary>
	/// 釣り上げ完了
	/// </summary>
	private void ExecFishComplete02()
	{
		// Records the completion in Data before the fade-out begins.
		Data.SetFishComplete(1);
		GUIManager.FadeOut();
		ReqState(STATE.FISH_COMPLETE_03);
	}

	/// <summary>
	/// 釣り上げ完了
	/// </summary>
	private void ExecFishComplete03()
	{
		// After the fade, this performs the gameplay part of the ExecRelease02 teardown, leaving
		// out the event objects, and then enters the ending.
		if (GUIManager.IsFade())
		{
			return;
		}
		m_CameraManager.AllRelease();
		ReleaseCastPoint();
		Common.ReleaseReel(ref m_Reel);
		Common.ReleaseRod(ref m_Rod);
		Common.ReleaseLure(ref m_Lure);
		Common.ReleaseBrinono(ref m_Player);
		Common.ReleaseBoat(ref m_Boat);
		ReleaseCastLine();
		if (!m_MapManager.Release(m_hMapInstance) && Property.debugLog)
		{
			Debug.LogWarning("m_StageManager.Create Error!!");
		}
		m_hMapInstance = 0;
		Common.GarbageCollection();
		ReqState(STATE.ENDING_00);
	}

	/// <summary>
	/// クマ島生成
	/// </summary>
	private void ExecEnding00()
	{
		// Builds the ending scene the same way as the stage change, and also finds the ED locator.
		// It hides chr_null/flag02 in the event map, shows chr_null/flag under the scene object
		// named map_01(Clone), and calls CreateEndingMomo.
		m_hEventMap = m_MapManager.Create(MAP_KIND.BRINONO_LAND, true, true, true, true, false);
		m_EventPlayer = Common.CreateBrinono(Data.GetEquipCloth());
		m_EventBoat = Common.CreateBoat(Data.GetEquipShip(), Vector3.zero, Quaternion.identity, true, true);
		if (m_EventBoat != null && m_EventPlayer != null)
		{
			m_EventPlayer.PlayAnim("leave pose", 0f);
			m_EventBoat.SetNormalMode();
			m_EventBoat.SetCaptainBow(m_EventPlayer.gameObject);
			m_OPLocator = m_ParamManager.GetMapObject(0).transform.FindChild("chr_null").transform.FindChild("OP").gameObject;
			m_EDLocator = m_ParamManager.GetMapObject(0).transform.FindChild("chr_null").transform.FindChild("ED").gameObject;
			m_DemoBoatStartPos = m_OPLocator.transform.FindChild("OP01_shipmove_01").transform.position + m_DemoBoatPosOffset;
			m_DemoBoatEndPos = m_OPLocator.transform.FindChild("OP01_shipmove_02").transform.position + m_DemoBoatPosOffset;
			m_EventBoat.transform.rotation = Quaternion.LookRotation(m_DemoBoatEndPos - m_DemoBoatStartPos);
			GameObject mapObj = m_MapManager.GetMapObject(m_hEventMap).GetMapObj();
			if (mapObj != null)
			{
				Transform transform = mapObj.transform.FindChild("chr_null/flag02");
				if (transform != null)
				{
					transform.gameObject.SetActive(false);
				}
			}
			// GameObject.Find looks the object up by its exact name at runtime.
			GameObject gameObject = GameObject.Find("map_01(Clone)");
			GameObject gameObject2 = gameObject.transform.FindChild("chr_null/flag").gameObject;
			gameObject2.SetActive(true);
			CreateEndingMomo();
		}
		GUIMain.ReqScreen("DemoFace");
		m_CameraManager.Push(sCameraManager.MODE.OP_SHIP, false);
		CameraBase cameraBase = m_CameraManager.m_Stack.Peek();
		CameraOPShip cameraOPShip = cameraBase as CameraOPShip;
		if (cameraOPShip != null)
		{
			cameraOPShip.target_pos_offset = new Vector3(-0.34f, 1.3f, -1.69f);
			cameraOPShip.angle = new Vector3(-47.05f, 71.2f, 0f);
			cameraOPShip.distance = 15.3f;
			cameraOPShip.target = m_EventBoat.transform;
		}
		// The skip request is cleared here; ExecEnding03 reads it.
		m_SkipRequest = false;
		GUIManager.FadeIn();
        SoundManager.PlayBGM("BGM_009", 1f);
		SoundManager.PlaySE("SE_002", -1, 0f, false);
		ReqState(STATE.ENDING_01);
	}

	private void ExecEnding01()
	{
		// ExecEnding00 does not reset m_DemoTime or m_DemoTimeLimit, so this first leg continues
		// from whatever values they hold on entry.
		m_DemoTime += Time.deltaTime;
		m_DemoTime = Mathf.Min(m_DemoTime, m_DemoTimeLimit);
		// When the leg ends, the camera targets map object 0 with ZYX rotation, and the boat route
		// switches to the ED03 locators, timed at 2.5 s from zero.
		if (m_DemoTime >= m_DemoTimeLimit)
		{
			m_DemoTime = m_DemoTimeLimit;
			CameraBase cameraBase = m_CameraManager.m_Stack.Peek();
			CameraOPShip cameraOPShip = cameraBase as CameraOPShip;
			if (cameraOPShip != null)
			{
				cameraOPShip.target_pos_offset = new Vector3(-0.15f, -0.13f, 0.7f);
				cameraOPShip.angle = new Vector3(-10.28f, 0f, 0f);
				cameraOPShip.distance = 24.4f;
				cameraOPShip.target = m_ParamManager.GetMapObject(0).transform;
				cameraOPShip.rotation_type = CameraOPShip.ROTATION_TYPE.ZYX;
			}
			m_DemoBoatStartPos = m_EDLocator.transform.FindChild("ED03_shipmove_01").transform.position;
			m_DemoBoatEndPos = m_EDLocator.transform.FindChild("ED03_shipmove_02").transform.position;
			m_DemoBoatStartAngle = m_EDLocator.transform.FindChild("ED03_shipmove_01").transform.rotation;
			m_DemoBoatEndAngle = m_EDLocator.transform.FindChild("ED03_shipmove_02").transform.rotation;
			m_DemoTime = 0f;
			m_DemoTimeLimit = 2.5f;
			ReqState(STATE.ENDING_02);
		}
		// After the switch, m_DemoTime is 0, so on this same frame the boat snaps to
		// ED03_shipmove_01.
		m_EventBoat.transform.position = Vector3.Lerp(m_DemoBoatStartPos, m_DemoBoatEndPos, m_DemoTime / m_DemoTimeLimit);
	}

	private void ExecEnding02()
	{
		// This state does not move the boat; it holds it at ED03_shipmove_01 for 2.5 s. It then
		// loads the OP04 route and leaves m_DemoTime at 2.5 and the limit at 2.5.
		m_DemoTime += Time.deltaTime;
		if (m_DemoTime >= m_DemoTimeLimit)
		{
			m_DemoTime = m_DemoTimeLimit;
			CameraBase cameraBase = m_CameraManager.m_Stack.Peek();
			CameraOPShip cameraOPShip = cameraBase as CameraOPShip;
			if (cameraOPShip != null)
			{
				cameraOPShip.target_pos_offset = new Vector3(-16.54f, 2.4f, -1.35f);
				cameraOPShip.angle = new Vector3(-19.7f, -95.4f, 0f);
				cameraOPShip.distance = 11.1f;
				cameraOPShip.target = m_ParamManager.GetMapObject(0).transform;
				cameraOPShip.rotation_type = CameraOPShip.ROTATION_TYPE.ZYX;
			}
			m_OPLocator = m_ParamManager.GetMapObject(0).transform.FindChild("chr_null").transform.FindChild("OP").gameObject;
			m_DemoBoatStartPos = m_OPLocator.transform.FindChild("OP04_shipmove_01").transform.position;
			m_DemoBoatEndPos = m_OPLocator.transform.FindChild("OP04_shipmove_02").transform.position;
			m_DemoBoatStartAngle = m_OPLocator.transform.FindChild("OP04_shipmove_01").transform.rotation;
			m_DemoBoatEndAngle = m_OPLocator.transform.FindChild("OP04_shipmove_02").transform.rotation;
			ReqState(STATE.ENDING_03);
		}
	}

	private void ExecEnding03()
	{
		m_DemoTime += Time.deltaTime;
		// On entry m_DemoTime is already at the 2.5 limit, so the first frame sets time to 0.7 and
		// the limit to 1. That gives t = 0.7, placing the boat 70% along the OP04 route. While
		// m_SkipRequest is set, the state stays here, the boat runs from 70% to 100%, and it then
		// restarts at 70%.
		if (m_DemoTime >= m_DemoTimeLimit)
		{
			m_DemoTime = 0.7f;
			m_DemoTimeLimit = 1f;
			if (!m_SkipRequest)
			{
				ReqState(STATE.ENDING_04);
			}
		}
		float t = m_DemoTime / m_DemoTimeLimit;
		m_EventBoat.transform.position = Vector3.Lerp(m_DemoBoatStartPos, m_DemoBoatEndPos, t);
		m_EventBoat.transform.rotation = Quaternion.Slerp(m_DemoBoatStartAngle, m_DemoBoatEndAngle, t);
		// The two companions turn to face the boat every frame.
		m_Momo.transform.LookAt(m_EventBoat.transform.position);
		m_Kinoko.transform.LookAt(m_EventBoat.transform.position);
	}

	private void ExecEnding04()
	{
		// Time advances at one fifth speed. Going from 0.7 to 1.15 (the limit plus 0.15) takes
		// 0.45 / 0.2 = 2.25 s. Because t is clamped to 1, the boat rests at the route end for the
		// final 0.75 s.
		m_DemoTime += Time.deltaTime * 0.2f;
		if (m_DemoTime >= m_DemoTimeLimit + 0.15f)
		{
			// The boat snaps to OP04_shipmove_03 and the camera follows the player for the run
			// along the ED04_brinono locators.
			m_EventBoat.transform.position = m_OPLocator.transform.FindChild("OP04_shipmove_03").transform.position;
			m_EventBoat.transform.rotation = m_OPLocator.transform.FindChild("OP04_shipmove_03").transform.rotation;
			m_DemoTime = 0f;
			ReqState(STATE.ENDING_05);
			CameraBase cameraBase = m_CameraManager.m_Stack.Peek();
			CameraOPShip cameraOPShip = cameraBase as CameraOPShip;
			if (cameraOPShip != null)
			{
				cameraOPShip.target_pos_offset = new Vector3(-0.15f, -0.13f, 0.7f);
				cameraOPShip.angle = new Vector3(-10.28f, 0f, 0f);
				cameraOPShip.distance = 12.4f;
				cameraOPShip.target = m_EventPlayer.transform;
				cameraOPShip.rotation_type = CameraOPShip.ROTATION_TYPE.ZYX;
			}
			// The player is placed at ED04_brinono_01, faces ED04_brinono_02 and starts running.
			// The 3 s limit set below controls the turn in ExecEnding06.
			m_DemoBrinonoStartPos = m_EDLocator.transform.FindChild("ED04_brinono_01").transform.position;
			m_DemoBrinonoEndPos = m_EDLocator.transform.FindChild("ED04_brinono_02").transform.position;
			m_EventPlayer.transform.position = m_DemoBrinonoStartPos;
			m_EventPlayer.transform.rotation = Quaternion.LookRotation(m_DemoBrinonoEndPos - m_DemoBrinonoStartPos);
			m_EventPlayer.PlayAnim("run_speed", 0f);
			m_DemoTime = 0f;
			m_DemoTimeLimit = 3f;
            SoundManager.StopSE("SE_002", 1f);
        }
        else
		{
			float num = m_DemoTime / m_DemoTimeLimit;
			num = Mathf.Min(num, 1f);
			m_EventBoat.transform.position = Vector3.Lerp(m_DemoBoatStartPos, m_DemoBoatEndPos, num);
			m_EventBoat.transform.rotation = Quaternion.Slerp(m_DemoBoatStartAngle, m_DemoBoatEndAngle, num);
		}
	}

	private void ExecEnding05()
	{
		m_DemoTime += Time.deltaTime;
		// Movement is distance-based at ENDING_RUN_SPEED units per second, not time-based. The leg
		// ends when the remaining distance is no more than this frame's step, and the player then
		// snaps onto the locator instead of overshooting. Example: with a step of 0.1 and 0.08
		// remaining, the player snaps.
		float num = ENDING_RUN_SPEED * Time.deltaTime;
		Vector3 vector = m_DemoBrinonoEndPos - m_EventPlayer.transform.position;
		if (Vector3.Magnitude(vector) <= num)
		{
			m_DemoBrinonoStartPos = m_EDLocator.transform.FindChild("ED04_brinono_02").transform.position;
			m_DemoBrinonoEndPos = m_EDLocator.transform.FindChild("ED04_brinono_03").transform.position;
			m_EventPlayer.transform.position = m_DemoBrinonoStartPos;
			// The turn starts from the current facing and ends facing along the next leg;
			// ExecEnding06 slerps between the two.
			m_DemoBrinonoStartAngle = m_EventPlayer.transform.rotation;
			m_DemoBrinonoEndAngle = Quaternion.LookRotation(m_DemoBrinonoEndPos - m_DemoBrinonoStartPos);
			m_DemoTime = 0f;
			ReqState(STATE.ENDING_06);
		}
		else
		{
			m_EventPlayer.transform.position += vector.normalized * num;
		}
		// The companions follow the player only when both exist.
		if (m_Momo != null && m_Kinoko != null)
		{
			m_Momo.transform.LookAt(m_EventPlayer.transform.position);
			m_Kinoko.transform.LookAt(m_EventPlayer.transform.position);
		}
	}

	private void ExecEnding06()
	{
		m_DemoTime += Time.deltaTime;
		float num = ENDING_RUN_SPEED * Time.deltaTime;
		Vector3 vector = m_DemoBrinonoEndPos - m_EventPlayer.transform.position;
		if (Vector3.Magnitude(vector) <= num)
		{
			m_DemoBrinonoStartPos = m_EDLocator.transform.FindChild("ED04_brinono_03").transform.position;
			m_DemoBrinonoEndPos = m_EDLocator.transform.FindChild("ED04_brinono_04").transform.position;
			m_EventPlayer.transform.position = m_DemoBrinonoStartPos;
			m_DemoBrinonoStartAngle = m_EventPlayer.transform.rotation;
			m_DemoBrinonoEndAngle = Quaternion.LookRotation(m_DemoBrinonoEndPos - m_DemoBrinonoStartPos);
			m_DemoTime = 0f;
			// A limit of 1 s makes the turns in ENDING_07 and ENDING_08 take one second.
			m_DemoTimeLimit = 1f;
			ReqState(STATE.ENDING_07);
		}
		else
		{
			m_EventPlayer.transform.position += vector.normalized * num;
		}
		if (m_Momo != null && m_Kinoko != null)
		{
			m_Momo.transform.LookAt(m_EventPlayer.transform.position);
			m_Kinoko.transform.LookAt(m_EventPlayer.transform.position);
		}
		// The turn factor is clamped to 1. With the 3 s limit from ExecEnding04, being 1.5 s into
		// the leg gives a half-finished turn.
		float num2 = m_DemoTime / m_DemoTimeLimit;
		num2 = Mathf.Min(num2, 1f);
		m_EventPlayer.transform.rotation = Quaternion.Slerp(m_DemoBrinonoStartAngle, m_DemoBrinonoEndAngle, num2);
	}

	private void ExecEnding07()
	{
		m_DemoTime += Time.deltaTime;
		float num = ENDING_RUN_SPEED * Time.deltaTime;
		Vector3 vector = m_DemoBrinonoEndPos - m_EventPlayer.transform.position;
		if (Vector3.Magnitude(vector) <= num)
		{
			m_DemoBrinonoStartPos = m_EDLocator.transform.FindChild("ED04_brinono_04").transform.position;
			m_DemoBrinonoEndPos = m_EDLocator.transform.FindChild("ED04_brinono_05").transform.position;
			m_EventPlayer.transform.position = m_DemoBrinonoStartPos;
			m_DemoBrinonoStartAngle = m_EventPlayer.transform.rotation;
			m_DemoBrinonoEndAngle = Quaternion.LookRotation(m_DemoBrinonoEndPos - m_DemoBrinonoStartPos);
			m_DemoTime = 0f;
			ReqState(STATE.ENDING_08);
		}
		else
		{
			m_EventPlayer.transform.position += vector.normalized * num;
		}
		if (m_Momo != null && m_Kinoko != null)
		{
			m_Momo.transform.LookAt(m_EventPlayer.transform.position);
			m_Kinoko.transform.LookAt(m_EventPlayer.transform.position);
		}
		// The slerp completes within the 1 s limit and then holds the final facing for the rest of
		// the leg.
		float num2 = m_DemoTime / m_DemoTimeLimit;
		num2 = Mathf.Min(num2, 1f);
		m_EventPlayer.transform.rotation = Quaternion.Slerp(m_DemoBrinonoStartAngle, m_DemoBrinonoEndAngle, num2);
	}

	private void ExecEnding08()
	{
		m_DemoTime += Time.deltaTime;
		float num = ENDING_RUN_SPEED * Time.deltaTime;
		Vector3 vector = m_DemoBrinonoEndPos - m_EventPlayer.transform.position;
		if (Vector3.Magnitude(vector) <= num)
		{
			m_DemoBrinonoStartPos = m_EDLocator.transform.FindChild("ED04_brinono_05").transform.position;
			// The last leg runs from ED04_brinono_05 to ED05_brinono.
			m_DemoBrinonoEndPos = m_EDLocator.transform.FindChild("ED05_brinono").transform.position;
			m_EventPlayer.transform.position = m_DemoBrinonoStartPos;
			m_DemoBrinonoStartAngle = m_EventPlayer.transform.rotation;
			m_DemoBrinonoEndAngle = Quaternion.LookRotation(m_DemoBrinonoEndPos - m_DemoBrinonoStartPos);
			m_DemoTime = 0f;
			CameraBase cameraBase = m_CameraManager.m_Stack.Peek();
			CameraOPShip cameraOPShip = cameraBase as CameraOPShip;
			if (cameraOPShip != null)
			{
				// Camera height eases to 1.77 for the final approach to ED05_brinono.
				cameraOPShip.setLerp(new Vector3(cameraOPShip.target_pos_offset.x, 1.77f, cameraOPShip.target_pos_offset.z), Vector3.zero, 4f, 1f);
			}
			// ENDING_09 is requested with m_DemoTime at 0 and the player placed at the start of
			// that last leg.
			ReqState(STATE.ENDING_09);
		}
		else
		{
			m_EventPlayer.transform.position += vector.normalized * num;
		}
		if (m_Momo != null && m_Kinoko != null)
		{
			m_Momo.transform.LookAt(m_EventPlayer.transform.position);
			m_Kinoko.transform.LookAt(m_EventPlayer.transform.position);
			// The companions' facings are stored every frame, so the stored angles match the frame
			// on which ENDING_09 is requested.
			m_DemoMomoEndAngle = m_Momo.transform.rotation;
			m_DemoKinokoEndAngle = m_Kinoko.transform.rotation;
		}
		float num2 = m_DemoTime / m_DemoTimeLimit;
		num2 = Mathf.Min(num2, 1f);
		m_EventPlayer.transform.rotation = Quaternion.Slerp(m_DemoBrinonoStartAngle, m_DemoBrinonoEndAngle, num2);
	}
}
