using UnityEngine;

/// <summary>
/// 星の数表示
/// 子を星とみなし、並び順に starNum 個だけ表示する（0未満は0個、子の数より多ければ全部）。
/// </summary>
public class GUIRankStar : MonoBehaviour
{
	public int starNum
	{
		set {
			int i = 0;
			foreach (Transform star in transform) {
				star.gameObject.SetActive(i < value);
				++i;
			}
		}
	}
}
