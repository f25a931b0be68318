/*
 * After the base list setup, fits scrolling to the parent list: scrolling starts at this panel's
 * offset inside the parent, and the width matches the parent's.
 */
using UnityEngine;

public class GUIHelpSelectPanel : GUIListView
{
	public GUIHelpSelectPanel() {}

	public override void ShowGUI()
	{
		base.ShowGUI();

		minLocate = listViewRect.yMin - parent.listViewRect.yMin;
		maxLocate = height + minLocate - parent.listViewRect.height;
		selectLoc = minLocate;
		width = parent.listViewRect.width;
		height += parent.listViewRect.height * 2;
	}
}
