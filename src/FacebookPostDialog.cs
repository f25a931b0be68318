/*
 * Dialog that runs a caller's action when its YesButton touch ends; each Build call adds another
 * handler, so repeated calls run the action repeatedly.
 */
using System;
using UnityEngine;

public class FacebookPostDialog : CommonDialog
{
	GUICollider yesButton;

	public override void InitChild(Transform tm)
	{
		base.InitChild(tm);
		if (tm.name == "YesButton")
		{
			yesButton = tm.gameObject.GetComponent<GUICollider>();
		}
	}

	public void Build(Action yesButtonAction)
	{
		if (yesButtonAction != null)
		{
			yesButton.onTouchEnded += delegate (Touch touch, Vector2 pos, bool flag)
			{
				yesButtonAction.Invoke();
			};
		}
	}
}
