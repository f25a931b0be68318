/*
 * The list screen for one fish book. Start links stringBar children by name to the FishBook
 * entries. ShowGUI pushes every title bar out of view, then brings back the one whose name equals
 * GUIFishBook.selectBook, masking its text when that map is locked. Selecting a list item opens
 * UIFishGuide.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Game/GUI/Screen/UIFishSelect")]
public class GUIFishSelect : GUIListViewScreen
{
	/// <summary>
	/// Keys are stringBar child names, and each name field matches a selectBook value. Other uses
	/// MAP_KIND.NONE, so its title is never masked.
	/// </summary>
	private Dictionary<string, FishBook> fishBooks = new Dictionary<string, FishBook>
	{
		{"BRINONO LAND", new FishBook{name="BrinonoLand"}},
		{"JUNGLE",    new FishBook{name="Jungle", mapKind=MAP_KIND.JUNGLE}},
		{"SNOW LAND", new FishBook{name="SnowLand", mapKind=MAP_KIND.SNOW_LAND}},
		{"RESORT",    new FishBook{name="Resort", mapKind=MAP_KIND.RESORT}},
		{"OTHER",     new FishBook{name="Other", mapKind=MAP_KIND.NONE}},
		{"SKY LAND",  new FishBook{name="SkyLand", mapKind=MAP_KIND.SKY_LAND}},
	};

	public override void Start()
	{
		// Panels
		base.Start();
		
		foreach (Transform sb in stringBar) {
			if (fishBooks.ContainsKey(sb.name)) {
				fishBooks[sb.name].tm = sb;
			}
		}
	}
	
	// ListParts Touch Event
    public override void SelectItem(string name)
    {
        base.SelectItem(name);
		GUIMain.ReqScreen("UIFishGuide");
    }

	public override void ShowGUI()
	{
		base.ShowGUI();

		// Disable all
		foreach (FishBook book in fishBooks.Values) {
			// Hiding only changes the z coordinate, so ShowGUI(Transform) below must restore it to
			// -10.
			HideGUI(book.tm);
		}

		// Enable one
		foreach (FishBook book in fishBooks.Values) {
			if (GUIFishBook.selectBook == book.name) {
				if (book.mapKind != MAP_KIND.NONE && !Data.GetMapInEnable(book.mapKind)) {
					exSpriteFont nameFont = book.tm.gameObject.GetComponent<exSpriteFont>();
					if (nameFont != null) {
						nameFont.text = "?????";
					}
				}
				ShowGUI(book.tm);
			}
		}
	}
    /// <summary>
    /// The title bar is shown or hidden by depth alone, -10 versus -10000, and the GameObject stays
    /// active.
    /// </summary>
    public void ShowGUI(Transform tm)
    {
		if (tm == null) {
			return;
		}

		// Displayed
       	tm.localPosition = new Vector3(tm.localPosition.x, tm.localPosition.y, -10f);
	}
	
	public void HideGUI(Transform tm)
    {
		if (tm == null) {
			return;
		}
		
		// Hidden
       	tm.localPosition = new Vector3(tm.localPosition.x, tm.localPosition.y, -10000f);	}
	
	private class FishBook {
		public string name;
		public MAP_KIND mapKind;
		public Transform tm;
	}
}
