/*
 * Failure dialog showing a heading chosen by fish rarity and a reason line chosen by KIND.
 * InitChild captures the text children by name. Build must run after it has captured Text2 and
 * FISHINGFAILURE_TEXT, since it writes both without null checks.
 */
using UnityEngine;

public class FishingFailureDialog : CommonDialog {

	public enum KIND
	{
		HOOK_QUICK    = 0,
		HOOK_SLOW     = 1,
		ESCAPE        = 2,
		PICKUP_SLOW   = 3,
		NONE          = 4,

		/// <summary>
		/// NUM counts the kinds and is not itself a failure reason.
		/// </summary>
		NUM           = 5,
	}

	exSpriteFont text01;
	exSpriteFont text02;
	exSpriteFont text03;

	exSpriteFont spriteFont;

	public override void  InitChild (Transform tm)
	{
		base.InitChild (tm);
		if(tm.name == "Text2")
		{
			text01 = tm.gameObject.GetComponent<exSpriteFont>();
		}
		else if(tm.name == "UIFISHINGFAILURE02_TEXT")
		{
			text02 = tm.gameObject.GetComponent<exSpriteFont>();
		}
		else if(tm.name == "UIFISHINGFAILURE03_TEXT")
		{
			text03 = tm.gameObject.GetComponent<exSpriteFont>();
		}
		else if(tm.name == "FISHINGFAILURE_TEXT")
		{
			spriteFont = tm.gameObject.GetComponent<exSpriteFont>();
		}
	}

	public void Build(FISH_RARITY rarity , KIND kind)
	{
		// Defaults to the E heading, so a rarity outside A to E still gets text; later matches
		// overwrite it.
		string deco = GameString.GetString("FISH_FAILED_E");
		if(rarity == FISH_RARITY.A){
			deco = GameString.GetString("FISH_FAILED_A");
		}
		if(rarity == FISH_RARITY.B){
			deco = GameString.GetString("FISH_FAILED_B");
		}
		if(rarity == FISH_RARITY.C){
			deco = GameString.GetString("FISH_FAILED_C");
		}
		if(rarity == FISH_RARITY.D){
			deco = GameString.GetString("FISH_FAILED_D");
		}
		if(rarity == FISH_RARITY.E){
			deco = GameString.GetString("FISH_FAILED_E");
		}

		// Cleared first, so NONE, NUM or any other kind leaves the reason line empty rather than
		// stale.
		text01.text = string.Empty;
		if( kind == KIND.HOOK_QUICK ){
			text01.text = GameString.GetString("FISH_FAILED_HOOK_QUICK");
		}
		if( kind == KIND.HOOK_SLOW ){
			text01.text = GameString.GetString("FISH_FAILED_HOOK_SLOW");
		}
		if( kind == KIND.ESCAPE ){
			text01.text = GameString.GetString("FISH_FAILED_ESCAPE");
		}
		if( kind == KIND.PICKUP_SLOW ){
			text01.text = GameString.GetString("FISH_FAILED_PICKUP_SLOW");
		}
		
		spriteFont.text = deco;
	}
}
