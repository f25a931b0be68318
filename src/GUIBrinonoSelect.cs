/*
 * List screen that, after the base handling of a chosen item, requests the UIBrinonoChange screen.
 */
using UnityEngine;

public class GUIBrinonoSelect : GUIListViewScreen {
	public override void SelectItem (string name)
	{
		base.SelectItem (name);

		GUIMain.ReqScreen("UIBrinonoChange");
	}
}
