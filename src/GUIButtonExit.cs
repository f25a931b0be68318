/*
 * Exit button that leaves the screen through GUIMain.ExitScreen on a completed tap, or on Escape
 * while a dialog has finished, unless checkTutorial holds the player back.
 */
using UnityEngine;

/**
* GUI終了
*/
[AddComponentMenu("GUI/Button Exit")]
public class GUIButtonExit : GUICollider
{
    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        base.OnTouchEnded(touch, pos, flag);
        if (flag && !checkTutorial()){
			SoundManager.PlaySE ("SE_020"); 	
            GUIMain.ExitScreen();
		}
    }

    public override void Update()
    {
        base.Update();
        if (Input.GetKeyDown(KeyCode.Escape) && !checkTutorial() && GUIMain.finishDialog) {
            GUIMain.ExitScreen();
		}
    }
	
	/// <summary>
	/// Returns true to block exiting while a tutorial step is unmet. That happens in the quest
	/// tutorial when no quest is playing, or in the equip tutorial when the equipped lure is not
	/// the tutorial lure (LURE_9 when there is no param manager); either case shows a hint dialog.
	/// When the step is met, it clears the tutorial request and returns to the game. It then
	/// returns false, so the caller exits as well.
	/// </summary>
	public bool checkTutorial ()
	{
		if (Main.getReqTutorialFlag(Data.TUTORIAL_NO.QUEST)) {
			if (Data.GetQuestPlaying() == QUEST_KIND.NONE) {
				GUIMain.ShowCommonDialog(null, "TU027_3PleaseQuestStart");
				return true;
			}
			
			Main.ReqTutorial(Data.TUTORIAL_NO.QUEST, false);
			SoundManager.PlaySE ("SE_020"); 
			Main.RetunGame();
		} else if(Main.getReqTutorialFlag(Data.TUTORIAL_NO.EQUIP_START)) {
			sParamManager pm = Main.GetParamManager();
			
			LureBase.KIND Kind = LureBase.KIND.LURE_9;
			
			if (pm != null) {
				Kind = pm.getTutorialLure();
			}
			
			if (Data.GetEquipLure() != Kind)  {
				GUIMain.ShowCommonDialog(null, "TU039Equip_3");
				return true;
			}
			
			Main.ReqTutorial(Data.TUTORIAL_NO.EQUIP_START, false);
			// Marks tutorial 6 as done once the equip step is met.
			Data.SetTutorialNoFlag(6, 1);
			SoundManager.PlaySE ("SE_020"); 
			Main.RetunGame();
		}
		
		return false;
	}
}
