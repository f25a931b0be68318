/*
 * Sends m_State to the handlers for tutorials, drink use, quest updates, the new-quest dialog
 * wait, fish-book completion and the wrong-area quest, one for each state. MainUpdate calls it
 * last, just before it applies any pending m_NextState, so a next state set here takes effect on
 * the following call. Unlisted states do nothing here.
 */
using UnityEngine;
using ex2D.Anim;

/// <summary>
/// メインプロセス（通過禁止パート）
/// </summary>
public partial class Main : MonoBehaviour
{
	/// <summary>
	/// メインプロセス6
	/// </summary>
	private void MainUpdate6()
	{
		// 各ステート処理
		switch ( m_State )
		{
			case STATE.TUTORIAL_CAST_00: ExecTutorialCast00(); break;
			case STATE.TUTORIAL_CAST_01: ExecTutorialCast01(); break;
			case STATE.TUTORIAL_CAST_02: ExecTutorialCast02(); break;
			case STATE.TUTORIAL_CAST_03: ExecTutorialCast03(); break;
			case STATE.TUTORIAL_01: ExecTutorial01(); break;
			case STATE.TUTORIAL_02: ExecTutorial02(); break;
			case STATE.TUTORIAL_QUEST_START_00: ExecTutorialQuestStart00(); break;
			case STATE.TUTORIAL_QUEST_START_01: ExecTutorialQuestStart01(); break;
			case STATE.TUTORIAL_FISHING_POINT_00: ExecTutorialFishingPoint00(); break;
			case STATE.DRINK_USE_00: ExecDrinkUse00(); break;
			case STATE.DRINK_USE_01: ExecDrinkUse01(); break;
			case STATE.DRINK_USE_02: ExecDrinkUse02(); break;
			case STATE.QUEST_UPDATE_00: ExecQuerstUpdate00(); break;
			case STATE.QUEST_UPDATE_01: ExecQuerstUpdate01(); break;
			case STATE.TUTORIAL_EQUIP_START_00: ExecTutorialEquipStart00(); break;
			case STATE.TUTORIAL_EQUIP_START_01: ExecTutorialEquipStart01(); break;
			case STATE.TUTORIAL_EQUIP_START_02: ExecTutorialEquipStart02(); break;
			case STATE.NEWQUEST_DIALOG_WAIT: ExecNewQuestDialogWait(); break;
			case STATE.COMPLETE_FISH_BOOK: ExeCompleteFishBook(); break;
			case STATE.QUEST_WRONG_AREA: ExecQuestWrongArea(); break;
			default: break;
		}
	}
}
