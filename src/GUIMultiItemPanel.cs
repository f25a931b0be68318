/*
 * Each time the panel is shown, sets itemNum to how many of the rod, reel or lure this panel
 * stands for are owned.
 */
using UnityEngine;

/// <summary>
/// ロッド・リール・ルアーを扱うパネルの基底クラス（ショップ、装備一覧、現在の装備）
/// selectItem（"Rod","Reel","Lure"）は派生クラスがShowGUIの前に設定し、アイテム番号は
/// オブジェクト名の5文字目からの3桁（"panel007"）。ShowGUIでその所持数をitemNumに入れる。
/// </summary>
public class GUIMultiItemPanel : GUIListViewParts
{
	public string selectItem;
	public int itemNum;

	public override void ShowGUI()
	{
		base.ShowGUI();

		int index;
		// The name needs at least eight characters. Non-digits there fall back to item 0, and a
		// selectItem other than the three keeps the old itemNum.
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
	}
}
