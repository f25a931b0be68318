using UnityEngine;

/// <summary>
/// Costume list entry; GUIBrinonoSelectPanel moves its New and EQUIP markers by z.
/// </summary>
public class GUIListViewBrinono : GUIListViewParts {
	public exSpriteFont brinonoName;
	public GameObject newSprite;
	public GameObject equipSprite;
	public override void InitChild(Transform tm){
		base.InitChild(tm);
		if(tm.name == "KUMACOSTUME_TEXT"){
			brinonoName = tm.gameObject.GetComponent<exSpriteFont>();
		}else if(tm.name == "New"){
			newSprite = tm.gameObject;
		}else if(tm.name == "EQUIP"){
			equipSprite = tm.gameObject;
		}
	}
}
