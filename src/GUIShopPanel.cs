/*
 * Shows one shop entry for the rod, reel or lure category held in GUIMain.shopItem and carries out
 * its two ways of obtaining it. InitChild picks out named children (text fonts, stat labels, star
 * rows and the Buy, Get and GetImpossible buttons) and hooks the Buy and Get touches. ShowGUI
 * reads the item number from this object's name, loads that item's parameters, fills the texts and
 * stars, and calls SetShopButton to place the buttons by sale flags and the player's points. Buy
 * sends a store purchase request, while Get opens a yes/no dialog and, on confirm, spends points
 * and adds one to the owned count.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIShopPanel : GUIMultiItemPanel {
	private exSpriteFont		itemNameFont;
	private exSpriteFont		itemNumFont;
	private exSpriteFont		itemPriceFont;

	private exSpriteFont		itemDescriptionFont;

	/// <summary>
	/// Stat labels; ShowGUI brings only the one for the current category into view: charm for
	/// lures, power for rods, range for reels.
	/// </summary>
	private Transform			itemCharm;
	private Transform			itemPower;
	private Transform			itemRange;

	/// <summary>
	/// Star rows whose starNum ShowGUI sets to 5 minus the item's spec values.
	/// </summary>
	private GUIRankStar			pointStar;
	private GUIRankStar			strongStar;

	/// <summary>
	/// Values of the item now shown, set by ShowGUI; itemPrice is both the shown price and the
	/// points GetItem takes.
	/// </summary>
	private string				itemName;
	private string				itemDescription;
	private int					itemPrice;
	private int					itemPoint;
	private int					strongPoint;

	/// <summary>
	/// Colliders of the three buttons; SetShopButton moves their transforms on z to show or hide
	/// them.
	/// </summary>
	private Collider			getCollider;
	private Collider			buyCollider;
	private Collider			impossibleCollider;
	
	/// <summary>
	/// Button names looked for among the children; InitChild replaces each null value with that
	/// button's GUICollider when it meets the button.
	/// </summary>
	private Dictionary<string, GUICollider> buttons = new Dictionary<string, GUICollider> ()
	{
		{"BuyButton",					null},
		{"GetButton",					null},
		{"GetImpossibleButton",			null},
	};

	/// <summary>
	/// Handles one child transform. A name found in buttons stores its GUICollider and, for Buy and
	/// Get, adds a touch handler; other known names fill the font, star and label fields. The
	/// GetImpossible button only has its collider stored, so touching it does nothing here.
	/// </summary>
	public override void InitChild (Transform tm)
	{
		base.InitChild (tm);

		GameObject obj = tm.gameObject;
		if (buttons.ContainsKey (obj.name)) {
			GUICollider gui = obj.GetComponent<GUICollider> ();
			// A button without a GUICollider stays null in buttons and its Collider field is not
			// set, so SetShopButton skips it.
			if (gui != null) {
				buttons [obj.name] = gui;

				if (obj.name == "BuyButton") {
					// The handler acts only when flag is true; a touch that ends with flag false
					// is ignored.
					gui.onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
						if (flag) {
							ToBuy ();
						}
					};
					buyCollider = obj.GetComponent<Collider> ();
				} else if (obj.name == "GetButton") {
					gui.onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
						if (flag) {
							ToGet ();
						}
					};
					getCollider = obj.GetComponent<Collider> ();
				} else if (obj.name == "GetImpossibleButton") {
					impossibleCollider = obj.GetComponent<Collider> ();
				}
			}
		} else if (obj.name == "UISHOP_ITEMNAME") {
			itemNameFont = obj.GetComponent<exSpriteFont> ();
		} else if (obj.name == "UISHOP_ITEMNUM") {
			itemNumFont = obj.GetComponent<exSpriteFont> ();
		} else if (obj.name == "UISHOP_ITEMPRICE") {
			itemPriceFont = obj.GetComponent<exSpriteFont> ();
		} else if (obj.name == "UIDESCRIPTION_TEXT") {
			itemDescriptionFont = obj.GetComponent<exSpriteFont> ();
		} else if (tm.name == "Health_Star") {
			pointStar = tm.gameObject.GetComponent<GUIRankStar> ();
		} else if (tm.name == "Strong_Star") {
			strongStar = tm.gameObject.GetComponent<GUIRankStar> ();
		} else if (tm.name == "UICHARM_TEXT") {
			itemCharm = tm;
		} else if (tm.name == "UIPOWER_TEXT") {
			itemPower = tm;
		} else if (tm.name == "UIRANGE_TEXT") {
			itemRange = tm;
		}
	}

	private void ToBuy ()
	{

		// The item number is parsed from index 5 of this object's name to its end, so the name
		// must end in digits there. Store request ids run in blocks of six: lures 16 to 21, reels
		// 10 to 15, rods 4 to 9, each being n plus a category offset; e.g. reel 3 requests 12. An
		// n outside 1 to 6 or any other category sends no request, but the equip screen below is
		// still refreshed.
		int n = int.Parse (this.name.Substring (5));
		// ID取得
		if (this.selectItem == "Lure") {
			if (n == 1) {
				Native.RequestPurchase (16);
			} else if (n == 2) {
				Native.RequestPurchase (17);
			} else if (n == 3) {
				Native.RequestPurchase (18);
			} else if (n == 4) {
				Native.RequestPurchase (19);
			} else if (n == 5) {
				Native.RequestPurchase (20);
			} else if (n == 6) {
				Native.RequestPurchase (21);
			}
		} else if (this.selectItem == "Reel") {
			if (n == 1) {
				Native.RequestPurchase (10);
			} else if (n == 2) {
				Native.RequestPurchase (11);
			} else if (n == 3) {
				Native.RequestPurchase (12);
			} else if (n == 4) {
				Native.RequestPurchase (13);
			} else if (n == 5) {
				Native.RequestPurchase (14);
			} else if (n == 6) {
				Native.RequestPurchase (15);
			}
		} else if (this.selectItem == "Rod") {
			if (n == 1) {
				Native.RequestPurchase (4);
			} else if (n == 2) {
				Native.RequestPurchase (5);
			} else if (n == 3) {
				Native.RequestPurchase (6);
			} else if (n == 4) {
				Native.RequestPurchase (7);
			} else if (n == 5) {
				Native.RequestPurchase (8);
			} else if (n == 6) {
				Native.RequestPurchase (9);
			}
		}

		// 装備更新
		GUIEquipSelect.self.ShowGUI ();
	}

	/// <summary>
	/// Opens the yes/no dialog with itemPrice and passes its answer to GetItem; nothing changes
	/// until the dialog calls back.
	/// </summary>
	private void ToGet ()
	{
		GUIMain.ShowShopItemUseDialogYN (
			(int x) => {
				GetItem (x);
			},
			itemPrice
		);
	}

	/// <summary>
	/// Only an answer of 0 takes effect; any other value leaves points and counts alone. Points
	/// drop by itemPrice with no check here, relying on SetShopButton to show Get only when points
	/// cover the price; e.g. 500 points and a price of 120 leave 380. The new count then goes into
	/// itemNum, and the equipment and equip screen are refreshed.
	/// </summary>
	private void GetItem (int x)
	{
		if (x == 0) {
			// Three digits from index 5 of the name pick the item; e.g. "007" gives 7, which is
			// cast straight to the category's KIND enum.
			int n = int.Parse (this.name.Substring (5, 3));

			// ポイント減らす
			Data.SetPoint (Data.GetPoint () - itemPrice);
			if (this.selectItem == "Rod") {
				// 数足す
				Data.AddEquipRodCount ((RodBase.KIND)n, 1);
				itemNum = Data.GetEquipRodCount ((RodBase.KIND)n);
			} else if (this.selectItem == "Reel") {
				Data.AddEquipReelCount ((ReelBase.KIND)n, 1);
				itemNum = Data.GetEquipReelCount ((ReelBase.KIND)n);
			} else if (this.selectItem == "Lure") {
				Data.AddEquipLureCount ((LureBase.KIND)n, 1);
				itemNum = Data.GetEquipLureCount ((LureBase.KIND)n);
			}
			// 装備更新
			Main.self.UpdateEquip ();
			// GUI画面
			GUIEquipSelect.self.ShowGUI ();
		}
	}


	/// <summary>
	/// Places buttons by z: -5 is in view and -10000 is far out of it. Buy follows buyItem alone.
	/// When points reach itemPrice, Get follows useItem and GetImpossible stays hidden; below the
	/// price, Get is hidden and GetImpossible follows useItem. E.g. a price of 300 with 200 points
	/// and useItem true shows only GetImpossible of the two.
	/// </summary>
	private void SetShopButton (
		bool buyItem,
		bool useItem
		)
	{
		if (buyCollider != null) {
			Vector3 pos = buyCollider.transform.localPosition;
			
			if (buyItem) {
				pos.z = -5f;
			} else {
				pos.z = -10000f;
			}
			
			buyCollider.transform.localPosition = pos;
		}
		
		
		if (Data.GetPoint () >= itemPrice) {
			if (getCollider != null) {
				Vector3 pos = getCollider.transform.localPosition;
				
				if (useItem) {
					pos.z = -5f;
				} else {
					pos.z = -10000f;
				}
				
				getCollider.transform.localPosition = pos;
			}

			if (impossibleCollider != null) {
				Vector3 pos = impossibleCollider.transform.localPosition;
				
				if (useItem) {
					pos.z = -10000f;
				} else {
					pos.z = -10000f;
				}
				
				impossibleCollider.transform.localPosition = pos;
			}
		} else {
			if (getCollider != null) {
				Vector3 pos = getCollider.transform.localPosition;
				
				if (useItem) {
					pos.z = -10000f;
				} else {
					pos.z = -10000f;
				}
				
				getCollider.transform.localPosition = pos;
			}
			
			if (impossibleCollider != null) {
				Vector3 pos = impossibleCollider.transform.localPosition;
				
				if (useItem) {
					pos.z = -5f;
				} else {
					pos.z = -10000f;
				}
				
				impossibleCollider.transform.localPosition = pos;
			}
		}
	}

	/// <summary>
	/// Rebuilds the panel for the item named by characters 5 to 7 of this object's name. All three
	/// stat labels are hidden first, then the category's own label is shown and its spec is stored
	/// in itemPoint. A category other than Lure, Reel or Rod keeps the previous item's fields and
	/// button placement but still rewrites the texts.
	/// </summary>
	public override void ShowGUI ()
	{
		// 道具の種類を取得
		selectItem = GUIMain.shopItem;
		base.ShowGUI ();

		sParamManager paramManager = Main.GetParamManager ();
		int num = int.Parse (this.name.Substring (5, 3));
		HideGUI (itemCharm);
		HideGUI (itemPower);
		HideGUI (itemRange);

		if (this.selectItem == "Lure") {
			LureParam lp = paramManager.GetLureParam (num);
			itemName = lp.GetName ();
			itemDescription = lp.GetDescription ();
			itemPrice = lp.Price;
			ShowGUI (itemCharm);
			itemPoint = (int)lp.GetCharm ();
			strongPoint = (int)lp.HitPointSpec;
			SetShopButton (lp.RealMoneySale, lp.PointSale);
		} else if (this.selectItem == "Reel") {
			ReelParam rp = paramManager.GetReelParam (num);
			itemName = rp.GetName ();
			itemDescription = rp.GetDescription ();
			itemPrice = rp.Price;
			ShowGUI (itemRange);
			itemPoint = (int)rp.RangeSpec;
			strongPoint = (int)rp.HitPointSpec;
			SetShopButton (rp.RealMoneySale, rp.PointSale);
		} else if (selectItem == "Rod") {
			RodParam rp = paramManager.GetRodParam (num);
			itemName = rp.GetName ();
			itemDescription = rp.GetDescription ();
			itemPrice = rp.Price;
			ShowGUI (itemPower);
			itemPoint = (int)rp.AttackSpec;
			strongPoint = (int)rp.HitPointSpec;
			SetShopButton (rp.RealMoneySale, rp.PointSale);
		}

		if (itemNameFont != null) {
			itemNameFont.text = itemName;
		}

		if (itemDescriptionFont != null) {
			itemDescriptionFont.text = itemDescription;
		}

		if (itemPriceFont != null) {
			itemPriceFont.text = itemPrice.ToString ();
		}

		if (pointStar != null) {
			// Stars count down from 5: a spec of 2 gives starNum 3, and a spec of 0 gives 5.
			pointStar.starNum = 5 - itemPoint;
		}

		if (strongStar != null) {
			strongStar.starNum = 5 - strongPoint;
		}

		UpdateGUI ();
	}

	/// <summary>
	/// Writes the owned count as X plus at least two digits: 7 becomes X07 and 123 becomes X123.
	/// The bare font test is Unity's object check, which is false when the font is missing or
	/// destroyed.
	/// </summary>
	public void UpdateGUI ()
	{	
		if (itemNumFont) {
			itemNumFont.text = "X" + itemNum.ToString ("D2");
		}
	}

	/// <summary>
	/// Runs every frame, but the Get button's own GUICollider.Update turns its collider back on, so
	/// it is SetShopButton that keeps a dearer item's Get button out of view; it assumes getCollider
	/// was found.
	/// </summary>
	public override void Update ()
	{
		// お金がないと買えない
		if (GUIMain.haveMoney >= itemPrice) {
			// Reads GUIMain.haveMoney; e.g. 100 against a price of 150 keeps the Get collider off
			// until that value reaches the price.
			getCollider.enabled = true;
		} else {
			getCollider.enabled = false;
		}
	}

	/// <summary>
	/// Shows or hides a label by moving it only on z, to -10 or -10000, keeping x and y; the object
	/// stays active.
	/// </summary>
	public void ShowGUI( Transform tm )
	{
		tm.localPosition = new Vector3( tm.localPosition.x, tm.localPosition.y, -10f );
	}
	
	public void HideGUI( Transform tm )
	{
		tm.localPosition = new Vector3( tm.localPosition.x, tm.localPosition.y, -10000f );
	}
	
}
