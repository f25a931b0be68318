/*
 * Shows one rod, reel or lure kind as a list entry, with a count label and one action button
 * picked by state. InitChild records the child buttons, the three locators and the count font as
 * the children are scanned. ShowGUI uses GUIMain.equipItem and digits from this panel's name to
 * build the model under the matching locator. UpdateGUI runs from ShowGUI and again on every
 * Update, so the count and the visible button follow itemNum and state each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIItemPanel : GUIListViewParts {
	public enum StateItem {
		Busy,
		Get,
		Use,
	}
	public StateItem state;
	public int itemNum;
	public string equipItem;
	public string selectItem;
	public exSpriteFont itemNumFont;

	/// <summary>
	/// Keys are the enum names plus "Button", so UpdateGUI can find a button from state.ToString().
	/// The keys are fixed, and InitChild fills in the values.
	/// </summary>
	Dictionary<string, GUICollider> buttons = new Dictionary<string, GUICollider>{
		{"BusyButton", null},
		{"GetButton", null},
		{"UseButton", null},
	};
	Dictionary<string, GameObject> locators = new Dictionary<string, GameObject>{
		{"RodLocator", null},
		{"ReelLocator", null},
		{"LureLocator", null},
	};

	// Use this for initialization
	public override void Awake () {
		base.Awake();
	}
	
	public override void InitChild(Transform tm){
		base.InitChild(tm);
		GameObject obj = tm.gameObject;
		if(buttons.ContainsKey(obj.name) == true){
			GUICollider collider = obj.GetComponent<GUICollider>();
			if(collider != null){
				buttons[obj.name] = collider;
				if(obj.name == "GetButton"){
					// The shop opens only when the touch end reports flag true.
					collider.onTouchEnded += ((touch, pos, flag) => {
						if(flag == true){
							ToShop();
						}
					});
				}else if(obj.name == "UseButton"){
					collider.onTouchEnded += ((touch, pos, flag) => {
						if(flag == true){
							ToUse();
						}
					});
				}
			}
			// Every matched button starts inactive; UpdateGUI turns on the one for the current
			// state.
			obj.SetActive(false);
		}
		if(locators.ContainsKey(obj.name) == true){
			locators[obj.name] = obj;
		}
		if(obj.name == "UIEQUIP_ITEMNUM"){
			itemNumFont = obj.GetComponent<exSpriteFont>();
		}
	}
	
	void ToShop(){
		GUIMain.shopItem = equipItem;
		GUIMain.ReqScreen("UIShopItem");
	}
	void ToUse(){
	}
	
	public override void ShowGUI () {
		equipItem = GUIMain.equipItem;
		base.ShowGUI();
		// For example, equipItem "Reel" selects "ReelLocator". Any other value builds no model,
		// but UpdateGUI still runs.
		if(locators.ContainsKey(equipItem + "Locator") == true){
			locator = locators[equipItem + "Locator"];

			if(locator != null){
				RodBase rod = null;
				ReelBase reel = null;
				LureBase lure = null;
				// Characters 5–7 of this panel's name give the kind index passed to the factory
				// for the chosen category.
				int index = int.Parse(name.Substring(5, 3));
				GameObject obj = null;
				Vector3 offset = new Vector3(0.0f, 0.0f,0.0f);
				if(equipItem == "Rod"){
					rod = Common.CreateRod((RodBase.KIND)index);
					if(rod != null){
						rod.ReqShop();
						obj = rod.gameObject;
					}
				}else if(equipItem == "Reel"){
					reel = Common.CreateReel((ReelBase.KIND)index);
					if(reel != null){
						reel.ReqShop();
						obj = reel.gameObject;
					}
				}else if(equipItem == "Lure"){
					lure = Common.CreateLure((LureBase.KIND)index);
					if(lure != null){
						obj = lure.gameObject;
					}
				}
				if(obj != null){
					Util.setLayer(obj, LayerMask.NameToLayer("UI"));
					SetObject(obj);
					// offset is zero, so the model sits at the origin of its new parent.
					obj.transform.localPosition = - offset;
				}
			}
		}
		UpdateGUI();
	}

	public void UpdateGUI () {
		// D2 pads to two digits: 7 shows "X07", and 123 shows "X123".
		if(itemNumFont){itemNumFont.text = "X" + itemNum.ToString("D2");}
		// A count of zero or less forces Get; otherwise state keeps whatever was last set.
		if(itemNum <= 0){
			state = StateItem.Get;
		}
		foreach(GUICollider collider in buttons.Values){
			if(collider != null){
				collider.gameObject.SetActive(false);
			}
		}
		// Every StateItem name has a key, so this lookup always finds an entry, though its value
		// is null if InitChild met no such child.
		GUICollider button = buttons[state.ToString() + "Button"];
		if(button != null){
			button.gameObject.SetActive(true);
		}
	}

	// Update is called once per frame
	public override void Update () {		
		UpdateGUI();
	}
}
