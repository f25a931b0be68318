/*
 * Shows one costume of the Player kind picked on the list screen. ShowGUI reads the kind from the
 * inherited selectItem and builds that model under the panel's Locator on the UI layer. It fills
 * the name and description text from the param manager and shows either the equip or the equipped
 * button. Start must run before ShowGUI, because it looks up the panel, locator, buttons and fonts
 * that ShowGUI uses; HideGUI releases the model that ShowGUI built.
 */
using UnityEngine;

public class GUIBrinonoChange : GUIScreen {
	/// <summary>
	/// Static and never reset by HideGUI, so it keeps the last shown kind after the screen closes.
	/// </summary>
	public static int brinonoNum;
	GameObject brinonoPanel;
	GameObject brinonoLocator;
	exSpriteFont brinonoCostumeFont;
	exSpriteFont brinonoDescriptionFont;
	Transform equipButton;
	Transform equippedButton;
	
	Player brinono;

	// Use this for initialization
	public override void Start () {
		base.Start();

		brinonoPanel = transform.FindChild("BrinonoChangePanel").gameObject;
		brinonoLocator = brinonoPanel.transform.FindChild("Locator").gameObject;
		equipButton = transform.FindChild("EquipButton");
		equippedButton = transform.FindChild("EquippedButton");

		Transform tm = transform.FindChild("KUMACOSTUME_TEXT");
		if(tm != null){
			brinonoCostumeFont = tm.gameObject.GetComponent<exSpriteFont>();
		}
		tm = transform.FindChild("KUMADESCRIPTION_TEXT");
		if(tm != null){
			brinonoDescriptionFont = tm.gameObject.GetComponent<exSpriteFont>();
		}
	}

	public override void ShowGUI () {
		sParamManager paramManager = Main.GetParamManager();

		base.ShowGUI();
		
		// Reads the three characters from index 4 as a number; a name whose characters 4–6 are
		// "012" gives kind 12.
		brinonoNum = int.Parse(selectItem.Substring(4, 3));
		Data.SetEquipClothNew((Player.KIND)brinonoNum, 1);

		brinono = Common.CreateBrinono((Player.KIND)brinonoNum);
		if(brinono != null){
			brinono.gameObject.transform.parent = brinonoLocator.transform;
			// The model is parented to the Locator first, so clearing its transform places it at
			// the locator.
			Util.clearTransform(brinono.gameObject);
			Util.setLayer(brinono.gameObject, LayerMask.NameToLayer("UI"));
		}

		// Exactly one of the two buttons gets the visible depth, chosen by whether this kind is
		// the one Data reports as equipped.
		if(brinonoNum == (int)Data.GetEquipCloth()){
			ShowGUI(equippedButton);
			HideGUI(equipButton);
		}else{
			ShowGUI(equipButton);
			HideGUI(equippedButton);
		}
		
		BrinonoClothesParam clothesParam = paramManager.GetBrinonoClothesParam(brinonoNum);
		if(brinonoCostumeFont != null){
			brinonoCostumeFont.text = clothesParam.GetName();
		}
		if(brinonoDescriptionFont != null){
			brinonoDescriptionFont.text = clothesParam.GetDescription();
		}
	}
	public override void HideGUI () {
		if(brinono != null){
			Common.ReleaseBrinono(ref brinono);
		}
		base.HideGUI();
	}

	public void ShowGUI(Transform tm)
	{
		if(tm == null){return;}
		// Only z changes; x and y stay as laid out.
		tm.localPosition = new Vector3(tm.localPosition.x, tm.localPosition.y, -10.0f);
	}
	public void HideGUI(Transform tm)
	{
		if(tm == null){return;}
		tm.localPosition = new Vector3(tm.localPosition.x, tm.localPosition.y, -10000.0f);
	}
}
