/*
 * Pull-down for the equipment menu. When it opens, each entry that has a display object gets that
 * object placed on the UI layer, attached through SetObject and offset by -mesh. When it closes,
 * any rod or reel it holds is released through the Common helpers and its field cleared, and any
 * lure is released through ReleaseLure.
 */
using UnityEngine;

public class EquipPullDown:PullDown {
	RodBase rod;
	ReelBase reel;
	LureBase lure;
	protected override void OpenPullDown() {
		base.OpenPullDown();
		
		foreach(GUICollider b in pullDowns) {
			GameObject sObj = null;
			Vector3 mesh = new Vector3(0.0f,0.0f,0.0f);
			if(b.name == "FaceUIEquipRod") {
			} else if(b.name == "FaceUIEquipReel") {
			} else if(b.name == "FaceUIEquipLure") {
			}
			
			if(sObj != null) {
				Util.setLayer(sObj,LayerMask.NameToLayer("UI"));
				b.SetObject(sObj);
				sObj.transform.localPosition = -mesh;
			}
		}
	}
	protected override void ClosePullDown() {
		base.ClosePullDown();
		
		if(rod != null) {
			Common.ReleaseRod(ref rod);
			rod = null;
		}
		if(reel != null) {
			Common.ReleaseReel(ref reel);
			reel = null;
		}
		if(lure != null) {
			Common.ReleaseLure(ref lure);
			rod = null;
		}
	}
	
}
