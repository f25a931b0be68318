/*
 * Lists the shop items of the category in GUIMain.shopItem, numbered from 1. ShowGUI sets the
 * count from that category's parameter total before the base list builds, and CheckParts rejects
 * items sold neither for points nor for real money.
 */
using UnityEngine;

public class GUIShopSelectPanel : GUIVerticalListView {
	public override void Awake ()
	{
		base.Awake ();

		// リスト数設定
		partsNum = (int)GUIMain.itemNum;
		// スタート番号設定
		partsStartNum = 1;
	}

	/// <summary>
	/// Any other category passes every item; e.g. a reel with both sale flags false returns false.
	/// </summary>
	protected override bool CheckParts (int pn)
	{
		sParamManager paramManager = Main.GetParamManager ();
		
		if (GUIMain.shopItem == "Lure") {
			LureParam lp = paramManager.GetLureParam (pn);
			if (!lp.PointSale && !lp.RealMoneySale) {
				return false;
			}
		}
		if (GUIMain.shopItem == "Reel") {
			ReelParam rp = paramManager.GetReelParam (pn);
			if (!rp.PointSale && !rp.RealMoneySale) {
				return false;
			}
		}
		if (GUIMain.shopItem == "Rod") {
			RodParam rp = paramManager.GetRodParam (pn);
			if (!rp.PointSale && !rp.RealMoneySale) {
				return false;
			}
		}

		return true;
	}

	public override void ShowGUI ()
	{
		// リスト数設定
		sParamManager paramManager = Main.GetParamManager ();
		
		if (GUIMain.shopItem == "Lure") {
			partsNum = paramManager.GetLureNum ();
		}
		if (GUIMain.shopItem == "Reel") {
			partsNum = paramManager.GetReelNum ();
		}
		if (GUIMain.shopItem == "Rod") {
			partsNum = paramManager.GetRodNum ();
		}

		base.ShowGUI ();
	}
}
