/*
 * List panel that attaches small images to its list parts and turns a completed touch on a part
 * into a selection on the parent screen. ShowGUI collects exSprite images under listViewParts,
 * keyed by a number in their names, and detaches them. After the base list builds its parts, it
 * reparents each image onto the part whose item number maps to it through Item2Image and destroys
 * images that no part took. HideGUI saves sprites back to listViewParts before it destroys the
 * parts.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIImageSelectPanel : GUIVerticalListView
{
	protected Dictionary<int, GameObject>	image = new Dictionary<int, GameObject>();

	public GUIImageSelectPanel() {}

	// itemからimageへの対応付け
	protected virtual int Item2Image(int pn)
	{
		return pn;
	}
	protected virtual int Image2Item(int pn)
	{
		return pn;
	}

	public override void ShowGUI()
	{
		// 背景用のオブジェクトがCommonのlistViewMarginの下にあるかチェック
		if ( listViewParts != null )
		{
			GUIListViewParts part = listViewParts.GetComponent<GUIListViewParts>();
			if ( part != null )
			{
				SearchImage(listViewParts);
			}
		}
		// 背景用のオブジェクトがCommonのlistViewMarginの下にない場合用
		foreach(GameObject i in image.Values)
		{
			i.transform.parent = null;
		}

		// 初期化の実行
		base.ShowGUI();

		if ( 0 < partsNum )
		{
			foreach (GameObject obj in partsList)
			{
				GUICollider parentCol = obj.GetComponent<GUICollider>() as GUICollider;
				// Characters at index 5 to 7 of the part's name are read as its item number.
				int val = int.Parse(obj.name.Substring(5,3));

				// パーツにコールバック付与
				int tmp = val;
				parentCol.onTouchEnded += (touch, pos, flag) => {
					if ( flag )
					{
						SelectPanel("item" + tmp.ToString("D3"));
					}
				};

				if ( image.ContainsKey(this.Item2Image(val)) == true )
				{
					image[this.Item2Image(val)].transform.parent = obj.transform;
					Util.clearTransform(image[this.Item2Image(val)]);

					Vector3 pos = image[this.Item2Image(val)].transform.localPosition;
					// After Util.clearTransform resets the image against its part, it is moved one
					// unit along negative local z.
					image[this.Item2Image(val)].transform.localPosition = new Vector3(pos.x, pos.y, pos.z - 1.0f);
				}
			}
		}

		// 画像が使用されていない物は削除
		foreach(int key in new List<int>(image.Keys))
		{
			// Images still without a parent matched no part, so they are destroyed and forgotten.
			if ( null == image[key].transform.parent )
			{
				Destroy(image[key]);
				image.Remove(key);
			}
		}
	}
	// UIから小画像探し出し、対応したp番号管理に放り込む
	private void SearchImage(GameObject obj)
	{
		foreach (Transform child in obj.transform)
		{
			// Children are searched before the child itself is checked, so the whole subtree is
			// covered.
			SearchImage(child.gameObject);

			int key;
			exSprite sprite = child.gameObject.GetComponent<exSprite>();
			// Only sprites whose names are at least 7 characters long with digits at index 4 to 6
			// are collected; Dictionary.Add throws if two of them share a number.
			if ( sprite != null && sprite.name.Length >= 7 && int.TryParse(sprite.name.Substring(4,3), out key) )
			{
				image.Add(key, child.gameObject);
			}
		}
	}

	private void SelectPanel(string name)
	{
		// 押下音
		SoundManager.PlaySE("SE_019");

		// The selection goes to the GUIScreen on this panel's direct parent; nothing happens when
		// the parent has none.
		GUIScreen screen = this.transform.parent.gameObject.GetComponent<GUIScreen>() as GUIScreen;
		if ( screen != null )
		{
			screen.SelectItem(name);
		}
	}

	public override void HideGUI()
	{
		// image改善の為に実装
		foreach(GameObject obj in partsList)
		{
			foreach (Transform child in obj.transform)
			{
				GameObject childObj = child.gameObject;
				exSprite s = childObj.GetComponent<exSprite>() as exSprite;
				if ( s != null )
				{
					// Only direct children of each part that carry an exSprite are saved;
					// everything else is destroyed with the part.
					s.gameObject.transform.parent = listViewParts.transform;
				}
			}
			Destroy(obj);
		}
		partsList = new List<GameObject>();
		// The images are back under listViewParts, where the next show finds them again.
		image.Clear();

		// Hidden by the base only now: it destroys the parts it still lists, images and all.
		base.HideGUI();
	}
}
