/*
 * Shows the player's points and an item price in two labels found by InitChild.
 */
using UnityEngine;

public class ShopItemUseDialogYN : CommonDialog {

	exSpriteFont playerPoint = null;	//ユーザーが持っているポイント
	exSpriteFont itemPoint = null;		//アイテムがいくらか


	public ShopItemUseDialogYN()
	{
	}


	public override void InitChild( Transform tm )
	{
		base.InitChild( tm ) ;

		if( tm.name == "PLAYERPOINT_TEXT" )
		{
			playerPoint = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "ITEMPOINT_TEXT" )
		{
			itemPoint = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
	}

	/// <summary>
	/// Both labels must be found before Build, which writes them without null checks.
	/// </summary>
	public void Build(int plice)
	{
		// 現在のポイント
		string playerpoint = GUIMain.haveMoney.ToString() ;
		playerPoint.text = playerpoint ;
		
		// 必要なポイント
		string iteamplice= plice.ToString();
		itemPoint.text = iteamplice ;
	
	}

}
