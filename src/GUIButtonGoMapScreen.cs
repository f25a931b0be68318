/*
 * Opens the map screen. A completed tap first clears the island-move tutorial request. Escape
 * while a dialog has finished opens the map without touching that flag.
 */
using UnityEngine;

/**
* GUI進む
*/
[AddComponentMenu("GUI/Button GoMap")]
public class GUIButtonGoMapScreen : GUICollider
{
    /**
     * OnTouchEnded
     */
    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        base.OnTouchEnded(touch, pos, flag);
        if (flag){
            Main.ReqTutorial(Data.TUTORIAL_NO.ISLAND_MOVE, false);
            GUIMain.GoMapScreen();
        }
    }

    public override void Update()
    {
        base.Update();
        if (Input.GetKeyDown(KeyCode.Escape) && GUIMain.finishDialog){
            GUIMain.GoMapScreen();
        }
    }
}
