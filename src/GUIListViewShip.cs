/*
 * List entry for a ship that, while its children are scanned, keeps the SHIPNAME_TEXT font and the
 * ABOARD and ShipParts transforms.
 */
using UnityEngine;

public class GUIListViewShip: GUIListViewParts {
	public exSpriteFont shipNameFont;
	public Transform aboard;
	public Transform shipParts;
	public GameObject equipSprite;
	public override void InitChild(Transform tm){
		base.InitChild(tm);
		if(tm.name == "SHIPNAME_TEXT"){
			shipNameFont = tm.gameObject.GetComponent<exSpriteFont>();
		}else if(tm.name == "ABOARD"){
			aboard = tm;
		}else if(tm.name == "ShipParts"){
			shipParts = tm;
		}
	}
}
