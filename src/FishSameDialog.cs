/*
 * Dialog that puts the FISH_SAME_TEXT game string into its Text child; ClosePanel ignores its
 * argument and always animates.
 */
using UnityEngine;
public class FishSameDialog : CommonDialog
{
	GameObject  m_Message;
	
	public override void Awake ()
	{
		base.Awake ();
	}
	
	public override void  InitChild (Transform tm)
	{
		base.InitChild (tm);
	}
	
	public void Build()
	{
		Transform   tm0          = null;
		exSpriteFont  spriteFont1   = null;
		
		// Looks the child up by name on every call, so it needs nothing from InitChild, and each
		// missing piece only skips the write.
		tm0 = transform.FindChild ("Text");
		if (tm0 != null)
		{
			m_Message = tm0.gameObject;
		}
		
		if(m_Message != null)
		{
			spriteFont1 = m_Message.GetComponent<exSpriteFont>();
		}
		
		if( spriteFont1 != null )
		{
			spriteFont1.text = GameString.GetString("FISH_SAME_TEXT");
		}
	}
	
	public override void ClosePanel (bool animation=true)
	{
		base.ClosePanel (true);
	}
}
