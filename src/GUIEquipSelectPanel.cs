/*
 * Vertical list of equipment panels for the kind in GUIMain.equipItem; ShowGUI stores the equipped
 * index and item count before the base class builds the panels, and CheckParts filters which item
 * numbers are listed.
 */
using UnityEngine;

public class GUIEquipSelectPanel : GUIVerticalListView {
	sParamManager param;							// XmlManager取得
	
	/// <summary>
	/// Static, so GUIEquipPanel.SetShopButton can compare each panel's item number against it to
	/// show the Busy button.
	/// </summary>
	public static int useItemIndex;		// 使用中アイテム番号
	
	override public void Awake ()
	{
		base.Awake();
		partsNum = GUIMain.itemNum;					// 各アイテム持ち数を指定
	}

	/// <summary>
	/// CheckParts reads param, which only ShowGUI assigns; owned items are always listed, and
	/// unowned ones only when they are for sale for real money or points.
	/// </summary>
	override protected bool CheckParts(int pn)
	{
		int itemNum = 0;

		if (GUIMain.equipItem == "Lure")
		{
			itemNum = Data.GetEquipLureCount((LureBase.KIND)pn);

			// During the equip tutorial only the tutorial lure passes, falling back to LURE_9 when
			// no parameter manager is available; e.g. with the tutorial lure at 9, pn = 4 is
			// rejected even if owned.
			if (Main.getReqTutorialFlag(Data.TUTORIAL_NO.EQUIP_START)) {
				var param = Main.GetParamManager ();
				var reqLure = LureBase.KIND.LURE_9;
				if(param != null){
					reqLure = param.getTutorialLure ();
				}
				if ((int)reqLure != pn) {
					return false;		// 条件を満たしていない
				}
			}
		}
		if (GUIMain.equipItem == "Reel")
		{
			itemNum = Data.GetEquipReelCount((ReelBase.KIND)pn);
		}
		if (GUIMain.equipItem == "Rod")				
		{
			itemNum = Data.GetEquipRodCount((RodBase.KIND)pn);
		}

		if (itemNum == 0)
		{
			if (GUIMain.equipItem == "Lure")
			{
				LureParam lureParam = param.GetLureParam(pn);	// ルアー番号から、ルアーパラメータを取得
				
				if (!lureParam.RealMoneySale && !lureParam.PointSale)
				{
					return false;
				}
			}
			else if (GUIMain.equipItem == "Reel")
			{
				ReelParam reelParam = param.GetReelParam(pn);	// リール番号から、リールパラメータを取得
				
				if (!reelParam.RealMoneySale && !reelParam.PointSale)
				{
					return false;
				}
			}
			else if (GUIMain.equipItem == "Rod")				
			{
				RodParam rodParam = param.GetRodParam(pn);		// ロッド番号から、ロッドパラメータを取得
				
				if (!rodParam.RealMoneySale && !rodParam.PointSale)
				{
					return false;
				}
			}
		}

		return true;
	}
	
	override public void ShowGUI () {
		param = Main.GetParamManager();							// XmlManager取得
		
		if (GUIMain.equipItem == "Lure")						// アイテムタイプがルアーなら
		{				
			useItemIndex =	(int)Data.GetEquipLure();			// index取得
			// Overrides the count set in Awake with the number of items of this kind in the
			// parameters.
			partsNum = param.GetLureNum();						// パラメータから、持ち数セット
		}
		if (GUIMain.equipItem == "Reel")				// アイテムタイプがリールなら
		{
			useItemIndex =	(int)Data.GetEquipReel();			// index取得
			partsNum = param.GetReelNum();						// パラメータから、持ち数セット
		}
		if (GUIMain.equipItem == "Rod")					// アイテムタイプがロッドなら
		{
			useItemIndex =	(int)Data.GetEquipRod();			// index取得
			partsNum = param.GetRodNum();						// パラメータから、持ち数セット
		}

		base.ShowGUI();											// partsNumの個数のアイテムパネルを準備
	}
}
