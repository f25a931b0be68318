/*
 * Fills the costume list with one entry per costume that the param manager counts. For each entry
 * it sets the localized name. It tints the picture by whether that costume is enabled, and it
 * places the New and EQUIP markers at a visible or a far depth. Enabled entries show EQUIP only
 * for the kind that is currently equipped.
 */
using UnityEngine;

public class GUIBrinonoSelectPanel : GUIImageSelectPanel {
	public override void ShowGUI () {
		sParamManager paramManager = Main.GetParamManager();

		// The count is set before base.ShowGUI so it is in place when the base builds partsList.
		partsNum=paramManager.GetBrinonoClothNum();
		base.ShowGUI();

		Player.KIND kind = Data.GetEquipCloth();

		foreach(GameObject parts in partsList){
			GUIListViewBrinono brinonoObject = parts.GetComponent<GUIListViewBrinono>();
			if(brinonoObject != null){
				// Characters 5–7 of the part's name give the costume index; a part whose
				// characters 5–7 are "003" maps to index 3.
				int index = int.Parse(parts.name.Substring(5, 3));
				BrinonoClothesParam clothesParam = paramManager.GetBrinonoClothesParam(index);
				exSpriteFont brinonoName = brinonoObject.brinonoName;
				if(brinonoName != null && clothesParam != null){
					// Name holds one string per language, picked by Property.LanguageIndex.
					brinonoName.text = clothesParam.Name[Property.LanguageIndex];
				}
				{
					// The name is already set when an entry with no image for its index is
					// skipped, so only the tint and markers are left unchanged.
					if(image.ContainsKey(Item2Image(int.Parse(parts.name.Substring(5, 3)))) == false){
						continue;
					}
					exSprite sprite = image[Item2Image(int.Parse(parts.name.Substring(5, 3)))].gameObject.GetComponent<exSprite>();
					if(sprite != null){
						if(Data.GetEquipClothEnable((Player.KIND)index) == true){	
							sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
							GameObject newSprite = brinonoObject.newSprite;
							if(newSprite != null){
								Vector3 pos = newSprite.transform.localPosition;
								// The New marker goes to z -5 only when GetEquipClothNew is false,
								// and to -10000 otherwise.
								if(Data.GetEquipClothNew((Player.KIND)index) == true){
									pos.z = -10000.0f;
								}else{
									pos.z = -5.0f;
								}
								newSprite.transform.localPosition = pos;
							}
							GameObject equipSprite = brinonoObject.equipSprite;
							if(equipSprite != null){
								Vector3 pos = equipSprite.transform.localPosition;
								if((int)kind != index){
									pos.z = -10000.0f;
								}else{
									pos.z = -5.0f;
								}
								equipSprite.transform.localPosition = pos;
							}
						}else{
							GUIListViewParts parts2 = parts.GetComponent<GUIListViewParts>();
							// In release builds a locked entry gets panelEnable false.
							// GUIListViewParts then skips the entry's own touch handling but still
							// forwards touches to the list, so the list keeps scrolling.
							if(Property.release && parts2 != null){
								parts2.panelEnable = false;
							}
							// Locked entries get a dark, 40% alpha tint, and both markers are
							// moved to z -10000.
							sprite.color = new Color(0.0f, 0.0f, 0.0f, 0.4f);
							GameObject newSprite = brinonoObject.newSprite;
							if(newSprite != null){
								Vector3 pos = newSprite.transform.localPosition;
								pos.z = -10000.0f;
								newSprite.transform.localPosition = pos;
							}
							GameObject equipSprite = brinonoObject.equipSprite;
							if(equipSprite != null){
								Vector3 pos = equipSprite.transform.localPosition;
								pos.z = -10000.0f;
								equipSprite.transform.localPosition = pos;
							}
						}
					}
				}
			}
		}
	}
}
