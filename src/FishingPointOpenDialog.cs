/*
 * Dialog announcing a newly opened fishing point. Build looks up island and point names from game
 * strings, formats them into one message for the first text and clears the second.
 */
using UnityEngine;

public class FishingPointOpenDialog : CommonDialog {

	exSpriteFont text01;
	exSpriteFont text02;

	string[]	ilandName		=	new	string[5];
	string[]	pointName		=	new	string[3];

	string	text;
	string	text0;
	string	text1;
	string	text2;

	public override void  InitChild (Transform tm)
	{
		base.InitChild (tm);
		if(tm.name == "FISHINGPOINTOPEN01_TEXT")
		{
			text01 = tm.gameObject.GetComponent<exSpriteFont>();
		}
		else if(tm.name == "FISHINGPOINTOPEN02_TEXT")
		{
			text02 = tm.gameObject.GetComponent<exSpriteFont>();
		}
	}

	public void Build(int iland , int point)
	{
		ilandName[0]	=	GameString.GetString("BRINONO LAND");
		ilandName[1]	=	GameString.GetString("SNOW LAND");
		ilandName[2]	=	GameString.GetString("JUNGLE");
		ilandName[3]	=	GameString.GetString("RESORT");
		ilandName[4]	=   GameString.GetString("SKY LAND");
		
		pointName[0]	=	GameString.GetString("MARU1");
		pointName[1]	=	GameString.GetString("MARU2");
		pointName[2]	=	GameString.GetString("MARU3");

		text	=	GameString.GetString("UI_OPEN_FISHING_POINT");
		// A locked map gets a generic name and is not range-checked; otherwise iland must be 0 to
		// 4 and point 0 to 2, and a bad index logs and returns before either label changes.
		if(Common.CheckMapLock((MAP_KIND)iland)){
			text1	=	GameString.GetString("NEW_FISHING_POINT_TEXT_1");
		}else if(iland >= 0 && iland < 5){
			text1	=	ilandName[iland];
		}else{
			Debug.Log("map num out of rage");
			return;
		}

		if(point >= 0 && point < 3){
			text2	=	pointName[point];
		}else{
			Debug.Log("map num out of rage");
			return;
		}

		// The same lock test picks the template: a locked map uses TEXT_3 and an unlocked one
		// TEXT_4, each given island then point.
		if(Common.CheckMapLock((MAP_KIND)iland)){
			text0	=	string.Format(GameString.GetString("NEW_FISHING_POINT_TEXT_3"),text1,text2);
		}else if(iland >= 0 && iland < 5){
			text0	=	string.Format(GameString.GetString("NEW_FISHING_POINT_TEXT_4"),text1,text2);
		}
		
		if(text01 != null){
			text01.text = text0;
		}
		
		if(text02 != null){
			text02.text = string.Empty;
		}
	}
}
