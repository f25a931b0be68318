/*
 * Screen that lists equipment of the kind in GUIMain.equipItem; Awake publishes the instance in
 * the static self so panels can redraw it, Start finds the current-equipment panel and the header
 * label among the direct children, and ShowGUI sets the header text and passes the equipped item's
 * index to that panel.
 */
using UnityEngine;

public class GUIEquipSelect : GUIListViewScreen {
	public static GUIEquipSelect self;
	public GUIEquipNowPanel equipNowPanel;		// 「現在の装備」パネル

	exSpriteFont equipStringFont;				// 「ルアーを、リールを選ぼう！」フォント
	
	sParamManager param;

	public void Awake()
	{
		self = this;
	}
	
	// Use this for initialization
	public override void Start () {
	    base.Start();

	    foreach (Transform t in transform)
		{
			if (t.name == "EquipNowPanel")
			{
				equipNowPanel = t.gameObject.GetComponent<GUIEquipNowPanel>();							// パネル取得
			}
			else if (t.name == "EquipSelectStringBar")
			{
				// If both header bars exist, the one met last in child order supplies
				// equipStringFont.
				Transform child1 = t.FindChild("EQUIPSTRING_TEXT");										// 「ルアーを、リールを選ぼう！」を子にもつ
				
				if (child1 != null)
				{
					equipStringFont = child1.gameObject.GetComponent<exSpriteFont>();					// 「ルアーを、リールを選ぼう！」フォント取得
				}
			}
			else if (t.name == "ShopItemStringBar")
			{
				Transform child2 = t.FindChild("SHOPITEMSTRING_TEXT");									// 「アイテムを選ぼう！」を子にもつ
				
				if (child2 != null)
				{
					equipStringFont = child2.gameObject.GetComponent<exSpriteFont>();					// 「アイテムを選ぼう！」フォント取得
				}
			}	
		}
	}

	// パネル上に装備状態等を表示する
	public override void ShowGUI()
	{
		base.ShowGUI();

		param = Main.GetParamManager();
		
		// Stays 0 if equipItem matches none of the three kinds, and the header text is then left
		// unchanged.
		int itemIndex = 0;

		if (GUIMain.equipItem == "Lure")				// アイテムタイプがルアーなら
		{				
			itemIndex =	(int)Data.GetEquipLure();		// index取得
			equipStringFont.text = GameString.GetString("UI_LURE");		// "ルアーを選ぼう！"を表示
		}
		if (GUIMain.equipItem == "Reel")				// アイテムタイプがリールなら
		{
			itemIndex =	(int)Data.GetEquipReel();		// index取得
			equipStringFont.text = GameString.GetString("UI_REEL");		// "リールを選ぼう！"を表示
		}
		if (GUIMain.equipItem == "Rod")					// アイテムタイプがロッドなら
		{
			itemIndex =	(int)Data.GetEquipRod();		// index取得
			equipStringFont.text = GameString.GetString("UI_ROD");		// "ロッドを選ぼう！"を表示
		}

		if (equipNowPanel != null)
		{
			equipNowPanel.ShowGUI(itemIndex);			// パネル上の子の表示をアップデート
		}
	}
}
