/*
 * Sends m_State to the handlers for hunger failure, new fishing points, point and stage changes,
 * special stages, quest results, ship pieces, bonuses, invites, fish counts and release.
 * MainUpdate calls it fourth on every frame. Each listed state calls exactly one handler, and
 * unlisted states fall through to the empty default. Most states come in numbered runs, such as
 * QUEST_SUCCESS_00 to 03, with one handler for each step.
 */
using UnityEngine;
using ex2D.Anim;

/// <summary>
/// メインプロセス（通過禁止パート）
/// </summary>
public partial class Main : MonoBehaviour
{
	//------------------
	//Update
	//------------------
	private void MainUpdate4()
	{
		switch (m_State)
		{
			case STATE.FISH_FAILED_HUNGRY_00: ExecFishFailedHungry00(); break;
			case STATE.FISH_FAILED_HUNGRY_01: ExecFishFailedHungry01(); break;
			case STATE.FISHING_NEW_POINT_00: ExecFishingNewPoint00(); break;
			case STATE.FISHING_NEW_POINT_01: ExecFishingNewPoint01(); break;
			case STATE.POINT_CHANGE_00: ExecPointChange00(); break;
			case STATE.POINT_CHANGE_01: ExecPointChange01(); break;
			case STATE.SPECIAL_STAGE_DIALOG: ExecSpecialStageDialog(); break;
			case STATE.SPECIAL_STAGE_00: ExecSpecialStage00(); break;
			case STATE.SPECIAL_STAGE_01: ExecSpecialStage01(); break;
			case STATE.SPECIAL_STAGE_02: ExecSpecialStage02(); break;
			case STATE.SPECIAL_STAGE_03: ExecSpecialStage03(); break;
			case STATE.SPECIAL_STAGE_END_00: ExecSpecialStageEnd00(); break;
			case STATE.SPECIAL_STAGE_END_01: ExecSpecialStageEnd01(); break;
			case STATE.QUEST_NON_CLEAR_00: ExecQuestNonClear00(); break;
			case STATE.QUEST_NON_CLEAR_01: ExecQuestNonClear01(); break;
			case STATE.QUEST_SUCCESS_00: ExecQuestSuccess00(); break;
			case STATE.QUEST_SUCCESS_01: ExecQuestSuccess01(); break;
			case STATE.QUEST_SUCCESS_02: ExecQuestSuccess02(); break;
			case STATE.QUEST_SUCCESS_03: ExecQuestSuccess03(); break;
			case STATE.QUEST_FAILED_00: ExecQuestFailed00(); break;
			case STATE.QUEST_FAILED_01: ExecQuestFailed01(); break;
			case STATE.QUEST_FAILED_02: ExecQuestFailed02(); break;
			case STATE.SHIP_PIECE_00: ExecShipPiece00(); break;
			case STATE.SHIP_PIECE_01: ExecShipPiece01(); break;
			case STATE.SHIP_PIECE_02: ExecShipPiece02(); break;
			case STATE.SHIP_PIECE_03: ExecShipPiece03(); break;
			case STATE.LOGIN_BONUS_00: ExecLoginBonus00(); break;
			case STATE.LOGIN_BONUS_01: ExecLoginBonus01(); break;
			case STATE.LOGIN_BONUS_02: ExecLoginBonus02(); break;
			case STATE.GET_REWARD_BONUS_00: ExecGetRewardBonus00(); break;
			case STATE.GET_REWARD_BONUS_01: ExecGetRewardBonus01(); break;
			case STATE.FRIEND_INVITE_00: ExecFriendInvite00(); break;
			case STATE.FRIEND_INVITE_01: ExecFriendInvite01(); break;
			case STATE.FISH_ESCAPE_COUNT_00: ExecFishEscapeCount00(); break;
			case STATE.FISH_ESCAPE_COUNT_01: ExecFishEscapeCount01(); break;
			case STATE.FISH_SAME_COUNT_00: ExecFishSameCount00(); break;
			case STATE.FISH_SAME_COUNT_01: ExecFishSameCount01(); break;
			case STATE.GET_INVITE_BONUS_00: ExecGetInviteBonus00(); break;
			case STATE.GET_INVITE_BONUS_01: ExecGetInviteBonus01(); break;
			case STATE.RELEASE_00: ExecRelease00(); break;
			case STATE.RELEASE_01: ExecRelease01(); break;
			case STATE.RELEASE_02: ExecRelease02(); break;
			case STATE.STAGE_CHANGE_00: ExecStageChange00(); break;
			case STATE.STAGE_CHANGE_01: ExecStageChange01(); break;
			case STATE.STAGE_CHANGE_02: ExecStageChange02(); break;
			// RELEASE_03 comes after the STAGE_CHANGE cases; the order of cases in a switch does
			// not change which handler runs.
			case STATE.RELEASE_03: ExecRelease03(); break;
			default: break;
		}
	}
}
