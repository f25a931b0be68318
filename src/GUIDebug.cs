/*
 * Debug button: when a touch ends on it, it runs the single action chosen in debugBehavior_ in the
 * inspector, with the serialized fields as arguments. Actions open GUIMain dialogs, wipe
 * PlayerPrefs and quit, add points, or call GUIMain.GoSkyLand; None, ShowPause and HidePause do
 * nothing.
 */
using UnityEngine;

public class GUIDebug : GUICollider
{
	public enum DebugBehavior
	{
		None,
		ShowDialog,
		ShowQuestDialog,
		QuestRemunerationDialog,
		FishingPointOpenDialog,
		ItemBrokenDialog,
		StampDialog,
		ClearMemory,
		AddMoney,
		ShowPause,
		HidePause,
		GoSkyLand,
	};
	
	[SerializeField]
	private DebugBehavior debugBehavior_ = DebugBehavior.None;
	
	[SerializeField]
	private string dialogName_ = null;
	
	[SerializeField]
	private int num_ = 0;
	
	[SerializeField]
	private int num1_ = 0;
	
	[SerializeField]
	private int num2_ = 0;
	
	[SerializeField]
	private GUIMain.QuestMode questMode_ = GUIMain.QuestMode.Success;
 
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		base.OnTouchEnded(touch, pos, flag);

		switch(debugBehavior_) {
		// Deletes every PlayerPrefs key and then quits, so the next launch starts with no stored
		// prefs.
		case DebugBehavior.ClearMemory:
			PlayerPrefs.DeleteAll();
			Application.Quit();
			break;
		case DebugBehavior.ShowDialog:
			// A null or empty dialog name is skipped.
			if (dialogName_ != null && dialogName_ != string.Empty) {
				GUIMain.ShowCommonDialog(null, dialogName_);
			}
			break;
		case DebugBehavior.QuestRemunerationDialog:
			GUIMain.ShowRemunerationDialog(null, num_ );
			break;
		case DebugBehavior.FishingPointOpenDialog:
			GUIMain.ShowFishingPointOpenDialog( null, num_, 2 );
			break;
		case DebugBehavior.ShowQuestDialog:
			GUIMain.ShowQuestOrderDialogYN( null, num_, questMode_ );
			break;
		case DebugBehavior.ItemBrokenDialog:
			GUIMain.ShowItemBrokenDialog( null, (RodBase.KIND)num_, (ReelBase.KIND)num1_, (LureBase.KIND)num2_ );
			break;
		case DebugBehavior.AddMoney:
			Data.AddPoint (1000000);
			break;
		case DebugBehavior.ShowPause:
			break;
		case DebugBehavior.HidePause:
			break;
		case DebugBehavior.StampDialog:
			GUIMain.ShowLogInContinuityDialog( null, num_ );
			break;
		case DebugBehavior.GoSkyLand:
		    GUIMain.GoSkyLand();
		    break;
		}
	}
}
