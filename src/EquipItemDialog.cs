/// <summary>
/// Dialog whose message names an item through a formatted game string; Build fills whichever of two
/// named text children InitChild captured, preferring the first.
/// </summary>
public class EquipItemDialog : CommonDialog
{
	exSpriteFont text;
	exSpriteFont textQ;

	public override void	InitChild(UnityEngine.Transform tm)
	{
		base.InitChild(tm);
		if (tm.name == "UIEQUIPITEM_TEXT")
		{
			text = tm.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tm.name == "UIEQUIPITEMQ_TEXT") {
			textQ = tm.gameObject.GetComponent<exSpriteFont>();
		}
	}

	public	void	Build(string name)
	{
		if(text != null)
		{
			text.text = string.Format(GameString.GetString("UIEQUIPITEM_TEXT"),name);
		}
		else if (textQ != null)
		{
			textQ.text = string.Format(GameString.GetString("UIEQUIPITEMQ_TEXT"),name);
		}
	}

	public void Update()
	{
		// Escape closes the panel, sets returnVal to 1 and skips the base update for that frame.
		if (UnityEngine.Input.GetKeyDown (UnityEngine.KeyCode.Escape)) {
			ClosePanel(true);
			returnVal = 1;
		} 
		else 
		{
			base.Update();
		}

	}
}
