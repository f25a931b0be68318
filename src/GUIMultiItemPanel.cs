using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ロッド・リール・ルアーを扱うパネルの基底クラス（ショップ、装備一覧、現在の装備）
/// selectItem（"Rod","Reel","Lure"）は派生クラスがShowGUIの前に設定し、アイテム番号は
/// オブジェクト名の5文字目からの3桁（"panel007"）。ShowGUIで所持数をitemNumに入れ、
/// その種類のLocatorに3Dモデルを置く（GUIItemPanel.ShowGUIと同じ置き方）。
/// </summary>
public class GUIMultiItemPanel : GUIListViewParts
{
	public string selectItem;
	public int itemNum;

	Dictionary<string, GameObject> locators = new Dictionary<string, GameObject>{
		{"RodLocator", null},
		{"ReelLocator", null},
		{"LureLocator", null},
	};

	RodBase rod = null;
	ReelBase reel = null;
	LureBase lure = null;

	public override void InitChild(Transform tm)
	{
		base.InitChild(tm);
		if (locators.ContainsKey(tm.name)) {
			locators[tm.name] = tm.gameObject;
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();

		int index;
		if (!int.TryParse(name.Substring(5, 3), out index)) {
			index = 0;
		}

		// 所持数
		if (selectItem == "Rod") {
			itemNum = Data.GetEquipRodCount((RodBase.KIND)index);
		} else if (selectItem == "Reel") {
			itemNum = Data.GetEquipReelCount((ReelBase.KIND)index);
		} else if (selectItem == "Lure") {
			itemNum = Data.GetEquipLureCount((LureBase.KIND)index);
		}

		// 3Dモデル（前のモデルは外す）
		ReleaseModel();
		if (!locators.ContainsKey(selectItem + "Locator")) {
			return;
		}
		locator = locators[selectItem + "Locator"];
		if (locator == null) {
			return;
		}
		GameObject obj = null;
		if (selectItem == "Rod") {
			rod = Common.CreateRod((RodBase.KIND)index);
			if (rod != null) {
				rod.ReqShop();
				obj = rod.gameObject;
			}
		} else if (selectItem == "Reel") {
			reel = Common.CreateReel((ReelBase.KIND)index);
			if (reel != null) {
				reel.ReqShop();
				obj = reel.gameObject;
			}
		} else if (selectItem == "Lure") {
			lure = Common.CreateLure((LureBase.KIND)index);
			if (lure != null) {
				obj = lure.gameObject;
			}
		}
		if (obj != null) {
			Util.setLayer(obj, LayerMask.NameToLayer("UI"));
			SetObject(obj);
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		ReleaseModel();
	}

	void ReleaseModel()
	{
		if (rod != null) {
			Common.ReleaseRod(ref rod);
		}
		if (reel != null) {
			Common.ReleaseReel(ref reel);
		}
		if (lure != null) {
			Common.ReleaseLure(ref lure);
		}
	}
}
