/*
 * List entry that, while its children are scanned, keeps the FISH_NUM text font and the New marker
 * object.
 */
using UnityEngine;

public class GUIListViewFishs: GUIListViewParts {
	public exSpriteFont fishNum;
	public GameObject newSprite;
	public override void InitChild(Transform tm){
		base.InitChild(tm);
		if(tm.name == "FISH_NUM"){
			fishNum = tm.gameObject.GetComponent<exSpriteFont>();
		}else if(tm.name == "New"){
			newSprite = tm.gameObject;
		}
	}
}
