/*
 * Back button that, on a completed tap, equips the cloth chosen in GUIBrinonoChange and refreshes
 * the equipment before going back.
 */
using UnityEngine;

public class GUIButtonBrinonoChange : GUIButtonBack {
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
		if (flag) Data.SetEquipCloth ((Player.KIND)GUIBrinonoChange.brinonoNum);
		if (flag) Main.self.UpdateEquip();
			
        base.OnTouchEnded(touch, pos, flag);
    }
}
