/*
 * Binds each known child's touch in Start: the rod, reel and lure entries store their category
 * name in GUIMain.shopItem and open the item list, the item entry opens the drink screen, and the
 * remaining entries call the matching purchase action.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Top shop menu: rod, reel and lure open the item list, item opens the drink screen, whose drinks
/// and set are bought through the store.
/// </summary>
public class GUIShopSelect : GUIScreen {
	/// <summary>
	/// Child names looked for in Start; each value becomes that child's GUICollider.
	/// </summary>
	private Dictionary<string, GUICollider> shops = new Dictionary<string, GUICollider> ()
	{
		{"ShopSelectItem",				null},
		{"ShopSelectRod",				null},
		{"ShopSelectReel",				null},
		{"ShopSelectLure",				null},
		{"ShopSelectSet",				null},
		{"ShopSelectDrink1",			null},
		{"ShopSelectDrink3",			null},
		{"ShopSelectDrink9",			null},
	};

	/// <summary>
	/// Every key in shops other than Rod, Reel, Lure and Item needs an entry here, because Start's
	/// last branch calls purchases by name.
	/// </summary>
	private Dictionary<string, System.Action> purchases = new Dictionary<string, System.Action> ()
	{
		{"ShopSelectSet",				GUIMain.BuyAd},
		{"ShopSelectDrink1",			GUIMain.buyDrink1},
		{"ShopSelectDrink3",			GUIMain.buyDrink3},
		{"ShopSelectDrink9",			GUIMain.buyDrink9},
	};

	public static string				selectBook;

	public override void Start ()
	{
		base.Start ();

		foreach (Transform tm in this.transform) {
			GameObject obj = tm.gameObject;

			// 選択肢の項目
			if (shops.ContainsKey (obj.name)) {
				shops [obj.name] = obj.GetComponent<GUICollider> ();
				
				if ("ShopSelectRod" == obj.name || "ShopSelectReel" == obj.name || "ShopSelectLure" == obj.name) {
					shops [obj.name].onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
						// Touches that end during a fade are ignored.
						if(flag && !GUIManager.IsFade()){
							// Dropping the ten-character prefix leaves Rod, Reel or Lure, the
							// names the shop panels compare against.
							GUIMain.shopItem = obj.name.Substring(10);
							GUIMain.ReqScreen("UIShopItem");
						}
					};
				} else if ("ShopSelectItem" == obj.name) {
					shops [obj.name].onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
						if(flag && !GUIManager.IsFade()){
							GUIMain.ReqScreen("UIShopDrink");
						}
					};
				} else {
					shops [obj.name].onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
						if(flag && !GUIManager.IsFade()){
							purchases [obj.name] ();
						}
					};
				}
			}
		} // end foreach
	}
}
