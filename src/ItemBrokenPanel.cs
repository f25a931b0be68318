/*
 * Holds the rod, reel and lure locators of one panel. The constructor seeds the three keys, Awake
 * fills them from direct children with the same names, and GetLocator returns the match, or null
 * for an unknown or unfilled name.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @brief アイテム破壊パネル
 */
public class ItemBrokenPanel : MonoBehaviour
{
	private Dictionary<string, GameObject> locators;
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ItemBrokenPanel()
	{
		Dictionary<string, GameObject> l = new Dictionary<string, GameObject>();
		l.Add("RodLocator", null);
		l.Add("ReelLocator", null);
		l.Add("LureLocator", null);
		locators = l;
	}

	/**
	 * 初期化処理 子要素からロケーターを取得
	 */
	public void Awake()
	{
		foreach(Transform tm in transform)
		{
			// Only the three seeded names are recorded; other children are ignored.
			if(locators.ContainsKey(tm.name))
			{
				locators[tm.name] = tm.gameObject;
			}

		}
	}
	/**
	 * ロケーターを取得
	 * @param loc ロケーター名
	 * @return GameObject
	 */
	public GameObject GetLocator(string loc)
	{
		if(locators.ContainsKey(loc))
		{
			return locators[loc];
		}
		return null;
	}
}
