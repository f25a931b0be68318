using UnityEngine;

/// <summary>
/// 画面（スクリーン）基底クラス
/// GUIMain.ReqScreen で読み込まれ、GUIForeman.ShowGUI / HideGUI で表示を切り替える。
/// 派生クラスはAwakeとUpdateを自前で持つので、ここでは宣言しない。
/// </summary>
public class GUIScreen : GUIBase
{
	//! リストで選ばれた項目の名前（"item007"など、次の画面が読む）
	public static string selectItem = string.Empty;

	//! 名前が"StringBar"で終わる子（画面の見出し）
	protected Transform stringBar;

	public override void Start()
	{
		base.Start();

		foreach (Transform tm in transform) {
			if (tm.name.EndsWith("StringBar")) {
				stringBar = tm;
			}
		}
	}

	/**
	 * リストの項目が選ばれた
	 * @param name 項目名
	 */
	public virtual void SelectItem(string name)
	{
		selectItem = name;
	}
}
