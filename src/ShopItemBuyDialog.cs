/*
 * Item dialog for a lure, reel or rod that can offer buying, taking the item for points, and a
 * Yes/No confirmation. The constructor fixes six button names; AddButtonAction keeps colliders
 * with those names and attaches handlers that set returnVal and close the panel, except the point
 * button, which switches to confirmation mode. Build reads the item's sale flags and fills the
 * name and point labels. UpdateButton, run on Show and on every Update, hides all buttons and
 * shows the set that matches the mode, the sale flags and the player's points.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopItemBuyDialog : CommonDialog {

	exSpriteFont playerPoint = null;	//ユーザーが持っているポイント
	exSpriteFont itemPoint = null;		//アイテムがいくらか
	exSpriteFont itemName = null;		//アイテムの名前

Transform pointToItem ;                 // ポイントが足りません
	/// <summary>
	/// Only these six keys are accepted; each value stays null until a collider with that name is
	/// passed to AddButtonAction.
	/// </summary>
	Dictionary<string, GUICollider> buttons ;	// 中の選択ボタンもらうボタンとかも含めて6つ

	bool dialogMode ;                   // もらうボタンが押されたら
	string selectItem ;                 // アイテム名
	int itemNum ;                       // アイテム番号
	int itemPlice ;                     // アイテムの値段   

	bool realMoneySale ;
	bool pointSale ;

	public ShopItemBuyDialog()
	{
		Dictionary<string, GUICollider> b = new Dictionary<string, GUICollider>() ;
		b.Add( "BuyButton", null ) ;
		b.Add( "GetPointButton", null ) ;
		b.Add( "GetImpossibleButton", null ) ;
		b.Add( "ShopCanselButton", null ) ;
		b.Add( "YesButton", null ) ;
		b.Add( "NoButton", null ) ;
		buttons = b ;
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
		else if( tm.name == "UISHOP_ITEMNAME" )
		{
			itemName = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "UIPOINT_TO_ITEM" )
		{
			pointToItem = tm ;
		}
	}

	public override void AddButtonAction( int index, GUICollider col )
	{
		System.Action<Touch, Vector2, bool> f = null ;
		// tmp is a per-call copy of index for the closures; each handler acts only when the
		// touch-end flag is true.
		int tmp = index ;
		if( buttons.ContainsKey( col.name ) )
		{
			if( col != null )
			{
				buttons[col.name] = col;
				if( col.name == "GetPointButton" )
				{	
					f = (Touch touch, Vector2 pos, bool flag ) =>
					{
						if( flag )
						{
							ToGet( tmp ) ;
						}	
					} ;
					col.onTouchEnded += f ;
				}
				else if( col.name == "BuyButton" )
				{
					f = (Touch touch, Vector2 pos, bool flag ) =>
					{
						if( flag )
						{
							ToBuy ( tmp ) ;
						}	
					} ;
					col.onTouchEnded += f ;
				}
				else if( col.name == "ShopCanselButton" )
				{	
					f = (Touch touch, Vector2 pos, bool flag ) =>
					{
						if( flag )
						{
							ToCancel( tmp ) ;
						}	
					} ;
					col.onTouchEnded += f ;
				}
				else if( col.name == "YesButton" )
				{	
					f = (Touch touch, Vector2 pos, bool flag ) =>
					{
						if( flag )
						{
							ToYes() ;
						}	
					} ;
					col.onTouchEnded += f ;
				}
				else if( col.name == "NoButton" )
				{	
					f = (Touch touch, Vector2 pos, bool flag ) =>
					{
						if( flag )
						{
							ToNo() ;
						}
					} ;
					col.onTouchEnded += f ;
				}
				else if( col.name == "GetImpossibleButton" )
				{
				}	
			}
			col.gameObject.SetActive(false) ;
		}
		// f stays null for a collider whose name is not a key, and is recorded in eventList either
		// way.
		eventList.Add( f ) ;
		col.onTouchEnded += f ;
	}                                        
	
	private void ToGet( int tmp )     // もらうのところをクリックした時
	{
		// Does not close; the next UpdateButton swaps in the Yes/No pair and the pointToItem text.
		dialogMode=true;
	}
	
	/// <summary>
	/// returnVal codes: Buy gives 1, Yes gives 0, Cancel and No give 2.
	/// </summary>
	private void ToBuy( int tmp )     // かうのところをクリックした時
	{
		returnVal = 1 ;
		ClosePanel(true);
	}

	private void ToCancel( int tmp )  //かないのところを押した時
	{
		returnVal = 2 ;
		ClosePanel(true);       
	}

	private void ToYes()       //はいを押した時
	{
		returnVal = 0 ;
		ClosePanel(true) ;
	}
	
	private void ToNo()        // いいえを押した時
	{
		returnVal = 2;
		ClosePanel(true);
	}

	public void Build( string name, string selectItem, int itemNum, int plice )
	{
		sParamManager param = Main.GetParamManager() ;
		// Any other selectItem leaves both sale flags as the previous Build set them.
		if( selectItem == "Lure" )
		{
			LureParam l = param.GetLureParam( itemNum ) ;
			realMoneySale = l.RealMoneySale ;
			pointSale = l.PointSale ;
		}
		else if( selectItem == "Reel" )
		{
			ReelParam rl = param.GetReelParam( itemNum ) ;
			realMoneySale = rl.RealMoneySale ;
			pointSale = rl.PointSale ;
		}
		else if( selectItem == "Rod" )
		{
			RodParam rd = param.GetRodParam( itemNum ) ;
			realMoneySale = rd.RealMoneySale ;
			pointSale = rd.PointSale ;
		}
		dialogMode = false ;
		// 現在のアイテム
		itemName.text = name ;
		
		// 現在のポイント	
		string playerpoint = GUIMain.haveMoney.ToString() ;
		playerPoint.text = playerpoint ;
		
		// 必要なポイント
		itemPlice = plice;
		string iteamplice= plice.ToString();
		itemPoint.text = iteamplice ;
		
	
	}
	public override void Show( System.Action<int> f, float sizeX, float sizeY, float aT )
	{
		base.Show ( f, sizeX, sizeY, aT ) ;
		UpdateButton() ;
	}
	
	private void UpdateButton() 
	{
		foreach( GUICollider ui in buttons.Values )
		{
			if( ui != null )
			{
				HideGUI( ui.transform ) ;	
			}

		}

		if( dialogMode )
		{
			// These entries are read without null checks, so the buttons needed must be registered
			// before Show.
			ShowGUI( buttons[ "YesButton" ].transform ) ;
			ShowGUI( buttons[ "NoButton" ].transform ) ;

			ShowGUI( pointToItem ) ;
		}
		else
		{
			HideGUI( pointToItem ) ;
			if( realMoneySale )
			{
				ShowGUI( buttons[ "BuyButton" ].transform ) ;
			}
			ShowGUI( buttons[ "ShopCanselButton" ].transform ) ;
			if( pointSale )
			{
				// An equal amount is enough; e.g. 500 points against a price of 800 shows
				// GetImpossibleButton instead of GetPointButton.
				if( GUIMain.haveMoney >= itemPlice )
				{
					ShowGUI( buttons[ "GetPointButton" ].transform ) ;
				}
				else
				{
					ShowGUI( buttons[ "GetImpossibleButton" ].transform ) ;
				}
			}
		}

	}
	
	public override void Update()
	{
		// Escape acts as cancel, returning 2, and skips base.Update and the button refresh for
		// that frame.
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			ToCancel( 0 ) ;
			
			return ;
		}

		base.Update() ;

		UpdateButton() ;
	}

	public void ShowGUI( Transform tm )
	{
		if( tm == null )
		{
			return ;
		}

		tm.localPosition = new Vector3( tm.localPosition.x, tm.localPosition.y, -10.0f ) ;
	}
	public void HideGUI( Transform tm )
	{
		if( tm == null )
		{
			return ;
		}

		tm.localPosition = new Vector3( tm.localPosition.x, tm.localPosition.y, -10000.0f ) ;
	}
}
