using UnityEngine;

public class GUIButtonBrinonoChange : GUIButtonBack {
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
		Data.SetEquipCloth ((Player.KIND)GUIBrinonoChange.brinonoNum);
		Main.self.UpdateEquip();
			
        base.OnTouchEnded(touch, pos, flag);
    }
}
