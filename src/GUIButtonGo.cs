/*
 * Forward button: a completed tap, or Escape while GUIMain.finishDialog is true, plays SE_020 and
 * moves to the screen named in goScreen.
 */
using UnityEngine;

/**
* GUI進む
*/
[AddComponentMenu("GUI/Button Go")]
public class GUIButtonGo : GUICollider
{
	//! 進む先
	public string goScreen = string.Empty;

    /**
     * OnTouchEnded
     */
    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        base.OnTouchEnded(touch, pos, flag);
        if (flag){
			SoundManager.PlaySE ("SE_020"); 	
            GUIMain.GoScreen(goScreen);
		}
    }

    public override void Update()
    {
        base.Update();
        if (Input.GetKeyDown(KeyCode.Escape) && GUIMain.finishDialog){
			SoundManager.PlaySE ("SE_020"); 	
            GUIMain.GoScreen(goScreen);
		}
    }
}
