/*
 * Shows one catalogue entry of the selected equipment kind (lure, reel or rod), with name,
 * description, price, stat stars, owned count and action buttons, and handles the equip,
 * exchange-for-points and real-money purchase actions. InitChild collects child labels and button
 * colliders, then ShowGUI reads selectItem from GUIMain.equipItem and the item number from the
 * object's name, loads that item's parameters and fills the labels. UpdateGUI, run on ShowGUI and
 * on every Update, rereads the owned count and picks the visible buttons and stat layout. After
 * any action the code refreshes the equipment state through Main.self and redraws
 * GUIEquipSelect.self, whose list is told not to reset its scroll first.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIEquipPanel : GUIMultiItemPanel {
	/// <summary>
	/// Set by UpdateGUI: Get when none are owned, Use when at least one is; Busy is not assigned in
	/// this class.
	/// </summary>
	public enum StateItem {
		Busy,
		Get,
		Use
	}
	public StateItem state;

	exSpriteFont itemNameFont = null;	// アイテム名フォント
	exSpriteFont itemNumFont = null;		// アイテム所持数フォント
	exSpriteFont itemDescriptionFont = null;	// アイテム説明フォント
	exSpriteFont itemPriceFont = null;	// アイテム値段フォント

	Transform itemCharm = null;			// 魅了
	Transform itemPower = null;			// 威力
	Transform itemRange = null;			// 射程
	Transform itemDurability = null;	// 耐久
	Transform itemStrong = null;		// 頑健
	Transform itemStrongDefault = null;		// 頑健無限

	GUIRankStar pointStar = null;		// 威力・射程・魅了のスター
	GUIRankStar strongStar = null;		// 耐久・頑健のスター

	string itemName = null;				// アイテム名
	string itemDescription = null;		// アイテム説明
	int itemNumber = 0;				// アイテム番号
	int itemPrice = 0;					// アイテム値段
	/// <summary>
	/// Converted to stars as 5 minus this value, so a spec of 2 shows 3 stars.
	/// </summary>
	int itemPoint = 0;					// アイテムポイント（威力・射程・魅了）
	int strongPoint = 0;				// アイテムポイント（耐久・頑健）

	/// <summary>
	/// Keys are the child object names InitChild looks for; values stay null until a child with
	/// that name and a GUICollider is found.
	/// </summary>
	Dictionary<string, GUICollider> buttons;
	private bool realMoneySale;
	private bool pointSale;

	public GUIEquipPanel() {

		buttons = new Dictionary<string, GUICollider>() {
			{ "BusyButton", null },
			{ "EquipButton", null },
			{ "EquipCantButton", null },
			{ "GetButton", null },
			{ "BuyButton", null },
			{ "GetImpossibleButton", null },
			{ "UseButton", null },
		};
	}

	/// <summary>
	/// Called per child transform; a child whose name is a key of buttons gets its collider stored
	/// and, for three of the names, a touch handler, and is then deactivated so SetShopButton alone
	/// decides what is visible.
	/// </summary>
	public override void InitChild(Transform tm)
	{
		base.InitChild(tm);

		var gob = tm.gameObject;

		if (buttons.ContainsKey(gob.name)) {
			var cl = gob.GetComponent<GUICollider>();			// コライダ取得
			if (cl != null) {
				
				buttons[gob.name] = cl;

				// コライダにコールバック登録
				if (gob.name == "GetButton") {
					// The handlers act only when flag is true, so touches that end with a false
					// flag do nothing.
					cl.onTouchEnded += (Touch touch, Vector2 pos, bool flag) =>
					{
						if(flag)
							ToGet();
					};
				}else if (gob.name == "EquipButton") {
						cl.onTouchEnded += (Touch touch, Vector2 pos, bool flag) =>
						{
							if(flag)
								ToUse();
						};
				}else if (gob.name == "BuyButton") {
					cl.onTouchEnded += (Touch touch, Vector2 pos, bool flag) =>
					{
						if(flag)
							ToBuy();
					};
				}

			}

			gob.SetActive(false);
		}

		if (gob.name == "UISHOP_ITEMNAME") {
			itemNameFont = gob.GetComponent<exSpriteFont>();
		}
		else if (gob.name == "UIEQUIP_ITEMNUM") {
			itemNumFont = gob.GetComponent<exSpriteFont>();
		}
		else if (gob.name == "UIDESCRIPTION_TEXT") {
			itemDescriptionFont = gob.GetComponent<exSpriteFont>();
		}
		else if (gob.name == "UISHOP_ITEMPRICE") {
			itemPriceFont = gob.GetComponent<exSpriteFont>();
		}
		else if (tm.name == "Health_Star") {
			pointStar = tm.gameObject.GetComponent<GUIRankStar>();
		}
		else if (tm.name == "Strong_Star") {
			strongStar = tm.gameObject.GetComponent<GUIRankStar>();
		}
		else if (tm.name == "STRONG_DEFAULT") {
			itemStrongDefault = tm;
		}
		else if (tm.name == "UICHARM_TEXT") {
			itemCharm = tm;
		}
		else if (tm.name == "UIPOWER_TEXT") {
			itemPower = tm;
		}
		else if (tm.name == "UIRANGE_TEXT") {
			itemRange = tm;
		}
		else if (tm.name == "UISTRONG_TEXT") {
			itemStrong = tm;
		}
		else if (tm.name == "UIDURABILITY_TEXT") {
			itemDurability = tm;
		}
	}

	/// <summary>
	/// Sets nonUpdateScrollPos on the selection screen's list view so the list does not move its
	/// scroll position when the following ShowGUI calls redraw it; it does nothing if the screen,
	/// its list object or the GUIListView component is missing.
	/// </summary>
	void NonScrollUpdate(){
		GameObject equipSelectList = null;
		GUIListView equipSelectView = null;
		if(GUIEquipSelect.self!=null){
			equipSelectList = GUIEquipSelect.self.listViewObject;
			if(equipSelectList!=null){
				equipSelectView = equipSelectList.GetComponent<GUIListView>();
			}
			if(equipSelectView!=null){
				equipSelectView.nonUpdateScrollPos = true;
			}
		}
	}

	// 「装備」が押された
	void ToUse()
	{
		NonScrollUpdate();

	    // The characters from index 5 of the GameObject name to its end are the item number;
	    // int.Parse throws if they are not all digits.
	    var lstr = name.Substring(5);
	    var n = int.Parse(lstr);

		if (selectItem == "Lure")
		{
			// Only a lure change also records the one-time change flag.
			Data.SetEvenOnceChangeEquip();

			Data.SetEquipLure((LureBase.KIND)n);
		}
		else if (selectItem == "Reel")
		{
			Data.SetEquipReel((ReelBase.KIND)n);
		}
		else if (selectItem == "Rod")
		{
			Data.SetEquipRod((RodBase.KIND)n);
		}
		
		Main.self.UpdateEquip();	// 装備を更新
		GUIEquipSelect.self.ShowGUI();	// 装備選択GUIを更新して表示状態に
		
		GUIMain.ShowEquipItemDialog(null, itemName);
	}

	// 「魔法の靴で買いに行こうボタン」が押された
	void ToBuy()
	{
        // Takes the item number the same way as ToUse, from the name's characters after index 5.
        var lstr = name.Substring(5);
        var n = int.Parse(lstr);

		// インデックス値＋１がt_buyの列になるので、それを入れてIAPリクエストをする.
		if (selectItem == "Lure")
		{
			// Each kind maps n from 1 to 6 onto six consecutive purchase codes: lures 16 to 21,
			// reels 10 to 15, rods 4 to 9, so lure n = 3 requests 18; n outside 1 to 6 requests
			// nothing but still redraws the list.
			if (n == 1)
				Native.RequestPurchase(16);
			else if (n == 2)
				Native.RequestPurchase(17);
			else if (n == 3)
				Native.RequestPurchase(18);
			else if (n == 4)
				Native.RequestPurchase(19);
			else if (n == 5)
				Native.RequestPurchase(20);
			else if (n == 6)
				Native.RequestPurchase(21);
		}
		else if (selectItem == "Reel")
		{
			if (n == 1)
				Native.RequestPurchase(10);
			else if (n == 2)
				Native.RequestPurchase(11);
			else if (n == 3)
				Native.RequestPurchase(12);
			else if (n == 4)
				Native.RequestPurchase(13);
			else if (n == 5)
				Native.RequestPurchase(14);
			else if (n == 6)
				Native.RequestPurchase(15);
		}
		else if (selectItem == "Rod")
		{
			if (n == 1)
				Native.RequestPurchase(4);
			else if (n == 2)
				Native.RequestPurchase(5);
			else if (n == 3)
				Native.RequestPurchase(6);
			else if (n == 4)
				Native.RequestPurchase(7);
			else if (n == 5)
				Native.RequestPurchase(8);
			else if (n == 6)
				Native.RequestPurchase(9);
		}
		NonScrollUpdate();
		GUIEquipSelect.self.ShowGUI();
	}
	
	// 「たからもので手に入れるボタン」が押された
	void ToGet()
	{
		// Here exactly three characters from index 5 are parsed, unlike ToUse and ToBuy, which
		// read to the end of the name.
		var lstr = name.Substring(5, 3);
		var n = int.Parse(lstr);
		GUIMain.ShowShopItemBuyDialogYN((int x) =>
		{
			GetItem(x);
		}, itemName, selectItem, n, itemPrice);
	}

	/// <summary>
	/// Callback of the yes/no shop dialog: x == 0 exchanges points for one item, x == 1 falls
	/// through to the real-money purchase, and any other value does nothing.
	/// </summary>
	void GetItem(int x){
		if (x == 0) {
			NonScrollUpdate();
			var lstr = name.Substring(5, 3);
			var n = int.Parse(lstr);

			// Deducts itemPrice set by the last ShowGUI; the balance is not compared with the
			// price here.
			Data.SetPoint(Data.GetPoint() - itemPrice);	// ポイント減らす
			
			if (selectItem == "Rod")
			{
				Data.AddEquipRodCount((RodBase.KIND)n, 1);	// 交換した個数（１）を足す
				
				// 装備するか聞く
				if ((int)Data.GetEquipRod() != n)
				{
					GUIMain.ShowEquipItemDialogYN((int p) =>
					{
						if(p==0){
							Data.SetEquipRod((RodBase.KIND)n);	// 買ったの装備する
						}

						Main.self.UpdateEquip();	// 装備を更新
						GUIEquipSelect.self.ShowGUI();	// 装備選択GUIを更新して表示状態に
					}, itemName);
				}
				else
				{
					Main.self.UpdateEquip();	// 装備を更新
					GUIEquipSelect.self.ShowGUI();	// 装備選択GUIを更新して表示状態に
				}
			}
			else if (selectItem == "Reel")
			{
				Data.AddEquipReelCount((ReelBase.KIND)n, 1);	// 交換した個数（１）を足す
				
				// 装備するか聞く
				if ((int)Data.GetEquipReel() != n)
				{
					GUIMain.ShowEquipItemDialogYN((int p) =>
					{
						if(p==0){
							Data.SetEquipReel((ReelBase.KIND)n);	// 買ったの装備する
						}
						Main.self.UpdateEquip();	// 装備を更新
						GUIEquipSelect.self.ShowGUI();	// 装備選択GUIを更新して表示状態に
					}, itemName);
				}
				else
				{
					Main.self.UpdateEquip();	// 装備を更新
					GUIEquipSelect.self.ShowGUI();	// 装備選択GUIを更新して表示状態に
				}
			}
			else if (selectItem == "Lure")
			{
				Data.AddEquipLureCount((LureBase.KIND)n, 1);	// 交換した個数（１）を足す
				// 装備するか聞く
				if ((int)Data.GetEquipLure() != n)
				{
					GUIMain.ShowEquipItemDialogYN((int p) =>
					{
						if(p==0){
							Data.SetEquipLure((LureBase.KIND)n);	// 買ったの装備する
						}
						Main.self.UpdateEquip();	// 装備を更新
						GUIEquipSelect.self.ShowGUI();	// 装備選択GUIを更新して表示状態に
					}, itemName);
				}
				else
				{
					Main.self.UpdateEquip();	// 装備を更新
					GUIEquipSelect.self.ShowGUI();	// 装備選択GUIを更新して表示状態に
				}
			}
		}
		if (x == 1){
			
			
			Debug.Log(" ToBuy ");
			ToBuy();
		}
	}
	// パネル上の装備状態などを表示
	public override void ShowGUI()
	{
		// selectItem must be set before base.ShowGUI and UpdateGUI, which both depend on it.
		selectItem = GUIMain.equipItem;	// どの装備か選択
		
		base.ShowGUI();

		// UpdateGUI runs before itemNumber is parsed below, so it works from the value left by the
		// previous call; the count is reread below and Update calls UpdateGUI again every frame.
		UpdateGUI();	// パネル上の装備状態等を更新

		sParamManager param = Main.GetParamManager();

	    // TryParse leaves itemNumber at 0 when the three characters are not a number, so the entry
	    // then shows item 0.
	    if (!int.TryParse(name.Substring(5, 3), out itemNumber))
	    {
	        if (selectItem == "Lure")
                itemNumber = 0;
            else if (selectItem == "Reel")
                itemNumber = 0;
            else if (selectItem == "Rod")
                itemNumber = 0;

	    }

		if (selectItem == "Lure")
		{
			itemNum = Data.GetEquipLureCount((LureBase.KIND)itemNumber);
		}
		else if (selectItem == "Reel")
		{
			itemNum = Data.GetEquipReelCount((ReelBase.KIND)itemNumber);
		}
		else if (selectItem == "Rod")
		{
			itemNum = Data.GetEquipRodCount((RodBase.KIND)itemNumber);
		}

		// Hides all three stat labels first, then each kind shows its own one: charm for lures,
		// range for reels, power for rods.
		HideGUI(itemCharm);
		HideGUI(itemPower);
		HideGUI(itemRange);

		if(selectItem == "Lure")
		{
			LureParam lureParam = param.GetLureParam(itemNumber);	// ルアー番号から、ルアーパラメータを取得
						
			itemName = lureParam.GetName();
			itemDescription = lureParam.GetDescription();
			itemPrice = lureParam.Price;
			
			ShowGUI(itemCharm);
			
			itemPoint = (int)lureParam.GetCharm();
			strongPoint = (int)lureParam.HitPointSpec;

			realMoneySale = lureParam.RealMoneySale;
			pointSale = lureParam.PointSale;
		    SetShopButton(itemNumber, realMoneySale, pointSale);
		}
		else if(selectItem == "Reel")
		{
			ReelParam reelParam = param.GetReelParam(itemNumber);	// リール番号から、リールパラメータを取得
						
			itemName = reelParam.GetName();
			itemDescription = reelParam.GetDescription();
			itemPrice = reelParam.Price;

			ShowGUI(itemRange);
			
			itemPoint = (int)reelParam.RangeSpec;
			strongPoint = (int)reelParam.HitPointSpec;
			
			realMoneySale = reelParam.RealMoneySale;
			pointSale = reelParam.PointSale;
		    SetShopButton(itemNumber, realMoneySale, pointSale);
		}
		else if(selectItem == "Rod")
		{
			RodParam rodParam = param.GetRodParam(itemNumber);	// ロッド番号から、ロッドパラメータを取得
						
			itemName = rodParam.GetName();
			itemDescription = rodParam.GetDescription();
			itemPrice = rodParam.Price;

			ShowGUI(itemPower);
	
			itemPoint = (int)rodParam.AttackSpec;
			strongPoint = (int)rodParam.HitPointSpec;
			
			realMoneySale = rodParam.RealMoneySale;
			pointSale = rodParam.PointSale;
		    SetShopButton(itemNumber, realMoneySale, pointSale);
		}

		// パネル上のアイテム名等を更新
		if (itemNameFont != null)
		{
			itemNameFont.text = itemName;
		}
		if (itemDescriptionFont != null)
		{
			itemDescriptionFont.text = itemDescription;
		}
		if (itemPriceFont != null)
		{
			itemPriceFont.text = itemPrice.ToString();
		}
		if (pointStar != null)
		{
			// Higher spec values give fewer stars: a spec of 0 gives 5, a spec of 5 gives 0.
			pointStar.starNum = 5 - itemPoint;
		}
		if (strongStar != null)
		{
			strongStar.starNum = 5 - strongPoint;
		}
	}

	// パネル上の装備状態等を更新
	public void UpdateGUI(){
		// sw stays 0 for every kind, so item number 0 is the one treated as initial equipment.
		int sw = 0;

		if(selectItem == "Lure"){
			sw= 0;
			itemNum = Data.GetEquipLureCount((LureBase.KIND)itemNumber);
		}else if(selectItem == "Reel"){
			sw= 0;
			itemNum = Data.GetEquipReelCount((ReelBase.KIND)itemNumber);
		}else if(selectItem == "Rod"){
			sw= 0;
			itemNum = Data.GetEquipRodCount((RodBase.KIND)itemNumber);
		}

		SetShopButton(itemNumber, realMoneySale, pointSale);

		// Formats the count with at least two digits, so 3 shows as X03.
		if(itemNumFont)
			itemNumFont.text = "X" + itemNum.ToString("D2");

		// With none owned, the panel shows the strength label and hides durability and the gauge;
		// with one or more it shows the reverse; in both cases item 0 shows the default-strength
		// marker instead of the strength stars.
		if(itemNum <= 0){

			ShowGUI(itemStrong);
			HideGUI(itemDurability);
			
			if (guageBar != null)
			{
				guageBar.gameObject.SetActive(false);
			}
			state = StateItem.Get;
			if(itemNumber==sw){//初期装備なら
				HideGUI(strongStar.transform);
				ShowGUI(itemStrongDefault);
			}else{
				ShowGUI(strongStar.transform);
				HideGUI(itemStrongDefault);
			}
		}else{
			HideGUI(itemStrong);
			ShowGUI(itemDurability);
			
			if (guageBar != null)
			{
				guageBar.gameObject.SetActive(true);
			}
			state = StateItem.Use;
			if(itemNumber==sw){//初期装備なら
				HideGUI(strongStar.transform);
				ShowGUI(itemStrongDefault);
			}else{
				ShowGUI(strongStar.transform);
				HideGUI(itemStrongDefault);
			}
		}
					
	}

    /// <summary>
    /// buyItem receives the real-money flag and useItem the point-sale flag.
    /// </summary>
    private void SetShopButton(int itemIndex, bool buyItem, bool useItem)
    {
        // Starts from all buttons hidden, then shows exactly one of Busy (item currently
        // equipped), Equip (owned) or EquipCant (not owned), plus GetButton when the item is for
        // sale in either way; BuyButton is never shown here.
        foreach (var button in buttons.Values)
        {
            if (button != null)
            {
                button.gameObject.SetActive(false);
            }
        }

        GUICollider button2;
        // useItemIndex is the static equipped index that GUIEquipSelectPanel.ShowGUI stores for
        // the current kind.
        if (GUIEquipSelectPanel.useItemIndex == itemIndex)
        {
            button2 = buttons["BusyButton"];
        }
        else if (itemNum > 0)
        {
            button2 = buttons["EquipButton"];
        }
        else
        {
            button2 = buttons["EquipCantButton"];
        }

        if (button2 != null)
        {
            button2.gameObject.SetActive(true);
        }

        button2 = buttons["GetButton"];

        if (button2 != null)
        {
            if (buyItem || useItem)
            {
                button2.gameObject.SetActive(true);
            }
        }
    }

	public override void Update()
	{
		base.Update();
		UpdateGUI();	// パネル上のアイテム状態等を更新
	}

	/// <summary>
	/// Shows or hides a child by setting its local z to -10 or -10000 rather than changing its
	/// active state, keeping x and y; a null transform is ignored.
	/// </summary>
	public void ShowGUI(Transform tm)
	{
		if(tm == null)
			return;
		
		tm.localPosition =
			new Vector3(tm.localPosition.x, tm.localPosition.y, -10.0f);
	}

	public void HideGUI(Transform tm)
	{
		if (tm == null)
			return;

		tm.localPosition =
			new Vector3(tm.localPosition.x, tm.localPosition.y, -10000.0f);
	}
}
