/*
 * Back button: a completed tap, or Escape while GUIMain.finishDialog is true, plays SE_020 and
 * returns to the previous screen through GUIMain.BackScreen.
 */
using UnityEngine;

/**
* GUI戻る
*/
[AddComponentMenu("GUI/Button Back")]
public class GUIButtonBack : GUICollider
{
    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        base.OnTouchEnded(touch, pos, flag);
        if (flag){
			SoundManager.PlaySE ("SE_020"); 	
            GUIMain.BackScreen();
		}
    }

    public override void Update()
    {
        base.Update();
        if (Input.GetKeyDown(KeyCode.Escape) && GUIMain.finishDialog) {
			SoundManager.PlaySE ("SE_020"); 	
            GUIMain.BackScreen();
		}
    }
}
