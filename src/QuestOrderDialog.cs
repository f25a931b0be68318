/*
 * Fills a quest details dialog from quest parameters and saved progress. InitChild is called per
 * child transform and keeps the text labels, rank stars and stamp objects whose names it knows.
 * Build(quest number, mode) then reads QuestParam and Data and writes each label that was found,
 * skipping labels that are null. Visibility is toggled by moving a transform's local z between -10
 * and -10000 rather than deactivating it, and the mode picks which stamp and which sub text is
 * shown. Escape closes the panel with return value 1.
 */
using UnityEngine;
using System.Text;

public class QuestOrderDialog : CommonDialog {
	
	/// <summary>
	/// Size of questSubText, whose slots are indexed by the integer value of GUIMain.QuestMode;
	/// InitChild fills only slots 1 to 4, so slot 0 stays empty.
	/// </summary>
	private const int questSubTextNum = 5 ; 

	private exSpriteFont fishName ;	// 魚名
	private exSpriteFont fishNum ;		// 匹数
	private exSpriteFont fishSize ;	// 大きさ
	
	private exSpriteFont questName ;	// クエスト名
	private exSpriteFont questNum ;	// 番号
	private exSpriteFont questClearNum ; // クリア回数
	private exSpriteFont questText ;	// クエスト内容
	private exSpriteFont questTime ;	// 時間
	private exSpriteFont questIsland ;	// 場所
	
	private exSpriteFont questRemuneration;	// 報酬
	private exSpriteFont questProgress;	// 進行
	
	private exSpriteFont rank_unspec;
	
	private GUIRankStar rankStar ;	// レアリティ
	private GameObject[] sizeRankTable = new GameObject[ 5 ] ;	// 大きさランク
	
	private GameObject newObject ;    // 新規
	private GameObject questClearCountStamp ; // 連れてたらN回/ 終わり
	private GameObject questFailureStamp ;    // 失敗
	private GameObject questClearStamp ;      // クリア

	private GameObject hiScore ;    // 自己記録

	private exSpriteFont[] questSubText = new exSpriteFont[ questSubTextNum ] ;

	private System.Action facebookButton ;
	private bool facebookClick = true ;

	
	public QuestOrderDialog()
	{
	}
	
	public override void Awake()
	{
		base.Awake() ;
	}
	
	/// <summary>
	/// Compares the child's exact name against each known name; a name that matches none is
	/// ignored, and a later child with the same name replaces the stored reference.
	/// </summary>
	public override void InitChild( Transform tm )
	{
		base.InitChild( tm ) ;

		if( tm.name == "QUEST_FISH_NAME" )
		{
			fishName = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_FISH_NUM" )
		{
			fishNum = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_FISH_SIZE" )
		{
			fishSize = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_NAME" )
		{
			questName = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_NUM" )
		{
			questNum = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_TEXT" )
		{
			questText = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_ISLAND" )
		{
			questIsland = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_TIME" )
		{
			questTime = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "Rank_Star" )
		{
			rankStar = tm.gameObject.GetComponent<GUIRankStar>() ;
		}
		else if( tm.name == "QUEST_REMUNERATION_TEXT" )
		{
			questRemuneration = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_PROGRESS_TEXT" )
		{
			questProgress = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_ORDER_TEXT" )
		{
			questSubText[ 1 ] = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_CANSEL_TEXT" )
		{
			questSubText[ 2 ] = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_RETRY_TEXT" )
		{
			questSubText[ 3 ] = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_SUCCES_TEXT" )
		{
			questSubText[ 4 ] = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "QUEST_CLEAR_NUM" )
		{
			questClearNum = tm.gameObject.GetComponent<exSpriteFont>() ;
		}
		else if( tm.name == "questclearCountStamp" )
		{
			questClearCountStamp = tm.gameObject ;
		}
		else if( tm.name == "questfailureStamp" )
		{
			questFailureStamp = tm.gameObject ;
		}
		else if( tm.name == "questclearStamp" )
		{
			questClearStamp = tm.gameObject ;
		}
		else if( tm.name == "UIQUEST_UNSPECIFIED" )
		{
			rank_unspec = tm.gameObject.GetComponent<exSpriteFont>() ;
		}

	}

	/// <summary>
	/// Returns the index of the first map with any of its three points set, or -1 when none is set
	/// or the array is empty; e.g. entry 0 all false and entry 1 with Point2 set gives 1.
	/// </summary>
	private int CheckIslandNum( MapSelectParam[] MapSelect )
	{
		for( int i = 0 ; i < MapSelect.Length ; i++ )
		{
			if( MapSelect[ i ].Point1 || MapSelect[ i ].Point2 || MapSelect[ i ].Point3 )
			{
				return i ;
			}
		}
		return -1 ;
	}

	/// <summary>
	/// qnum is a zero-based QUEST_KIND value; challengeReady, worked out from the player's level,
	/// decides whether the name and island are masked.
	/// </summary>
	public void Build( int qnum, GUIMain.QuestMode tnum )
	{
		bool challengeReady = QuestUtil.CheckChallengeReady( (QUEST_KIND)qnum, Data.GetLevel() ) ;
		
		sParamManager param = Main.GetParamManager() ;
		
		QuestParam q = param.GetQuestParam( (QUEST_KIND)qnum ) ;

		if( questNum != null )
		{
			// Shown one-based with two digits: qnum 0 gives No.01, qnum 11 gives No.12.
			questNum.text = "No." + (qnum+1).ToString("D2") ;
		}

		if( questName != null )
		{
			questName.text = q.GetName() ;
			
			// 仮追加
			if( tnum == GUIMain.QuestMode.Order && !challengeReady )
			{
				questName.text = "?????" ;
			}
		}
		
		if( fishName != null )
		{
			if( q.FishIndex == FISH_INDEX.NONE )
			{
				fishName.text = GameString.GetString("UIQUEST_UNSPECIFIED") ;
			}
			else
			{
				FishParam fp = param.GetFishParam( q.FishIndex ) ;
				
				fishName.text = fp.GetName() ;
			}
		}

		if( fishNum != null )
		{
			// A count of zero or less means the condition is unspecified, as do a size or time
			// limit of zero or less below.
			if( q.FishCount <= 0 )
			{
				fishNum.text = GameString.GetString("UIQUEST_UNSPECIFIED") ;
			}
			else
			{
				fishNum.text = q.FishCount.ToString() + GameString.GetString("QUEST_FISH_COUNT") ;
			}
		}
		
		if( fishSize != null )
		{
			if( q.Size <= 0.0f )
			{
				fishSize.text = GameString.GetString("UIQUEST_UNSPECIFIED") ;
			}
			else
			{
				string temp ;
				// Below 100 the size is shown in whole centimetres, otherwise in metres with one
				// decimal: 85 gives 85cm, 150 gives 1.5m; F0 rounds, so 99.6 gives 100cm.
				if( q.Size < 100.0f )
				{
					temp = q.Size.ToString( "F0" ) + "cm" + GameString.GetString("QUEST_ORDER_SIZE") ;
				}
				else
				{
					temp = ( q.Size / 100.0f ).ToString( "F1" ) + "m" + GameString.GetString("QUEST_ORDER_SIZE") ;
				}

				fishSize.text = temp ;
			}
		}

		if( questText != null )
		{
			questText.text = q.GetDescription() ;
		}
		
		if( questIsland != null )
		{
			int mapIndex = CheckIslandNum( q.MapSelect ) ;
			if( mapIndex < 0 )
			{
				questIsland.text = GameString.GetString("UIQUEST_UNSPECIFIED") ;
			}
			else
			{
				// The MapSelect index is cast straight to MAP_KIND, so the array order is read as
				// the map order.
				MapParam mp = param.GetMapParam( (MAP_KIND)mapIndex ) ;

				string temp = mp.GetName() + " " ;
				// All three points give the all-points label; otherwise only the first point set
				// is named, so Point2 and Point3 together show MARU2 alone.
				if( q.MapSelect[ mapIndex ].Point1 && q.MapSelect[ mapIndex ].Point2 && q.MapSelect[ mapIndex ].Point3 )
				{
					temp += GameString.GetString("FISHING_POINT_ALL") ;
				}
				else if( q.MapSelect[ mapIndex ].Point1 )
				{
					temp += GameString.GetString("MARU1") ;
				}
				else if( q.MapSelect[ mapIndex ].Point2 )
				{
					temp += GameString.GetString("MARU2") ;
				}
				else if( q.MapSelect[ mapIndex ].Point3 )
				{
					temp += GameString.GetString("MARU3") ;
				}

				questIsland.text = temp ;
			}
			
			// 仮追加
			if( tnum == GUIMain.QuestMode.Order || tnum == default(GUIMain.QuestMode) )
			{
				if( !challengeReady && Data.GetQuestClearCount((QUEST_KIND)qnum) <= 0 )
				{
					questIsland.text = "?????" ;
				}
			}
		}
		
		if( questTime != null )
		{
			if( q.TimeLimitSec <= 0 )
			{
				questTime.text = GameString.GetString("UIQUEST_UNSPECIFIED") ;
			}
			else
			{
				// Integer division truncates: 150 seconds shows 2 minutes, and a limit under 60
				// seconds shows 0.
				int min = q.TimeLimitSec / 60 ;
				questTime.text = min.ToString() + GameString.GetString("MINUTE") ;
			}
		}
		
		if( questClearNum != null )
		{
			int temp = Data.GetQuestClearCount((QUEST_KIND)qnum) ;
			questClearNum.text = temp.ToString( "D2" ) ;
		}

		// In Order and Cansel modes a cleared looping quest gets the count stamp and a cleared
		// one-off quest the clear stamp, while an uncleared quest gets neither; modes other than
		// these four leave all stamps as they were.
		if( tnum == GUIMain.QuestMode.Order || tnum == GUIMain.QuestMode.Cansel )
		{
			HideItem( questClearStamp ) ;
			if( Data.GetQuestClearCount((QUEST_KIND)qnum) > 0 )
			{
				if( q.Loop )
				{
					ShowItem( questClearCountStamp ) ;
				}
				else
				{
					HideItem( questClearCountStamp ) ;
					ShowItem( questClearStamp ) ;
				}
			}
			else
			{
				HideItem( questClearCountStamp ) ;
			}
			
			HideItem( questFailureStamp ) ;
		}
		else if( tnum == GUIMain.QuestMode.Failure )
		{
			HideItem( questClearCountStamp ) ;
			ShowItem( questFailureStamp ) ;
			HideItem( questClearStamp ) ;
		}
		else if( tnum == GUIMain.QuestMode.Success )
		{
			HideItem( questClearCountStamp ) ;
			HideItem( questFailureStamp ) ;
			ShowItem( questClearStamp ) ;
		}

		if( questClearNum != null )
		{
			questClearNum.text = Data.GetQuestClearCount((QUEST_KIND)qnum).ToString("D2") ;
		}
		
		if( questProgress != null )
		{
			// The caught count comes from Data without a quest number, so it is the same whichever
			// quest is built; e.g. 3 caught of 5 shows 3/5.
			questProgress.text = Data.GetQuestFishCount().ToString() + "/" + q.FishCount.ToString() ; 
		}

		if( rankStar != null )
		{
			// rank_unspec is swapped with the stars and used without a null check, so it must be
			// found whenever rankStar is.
			if( q.Rarity == FISH_RARITY.NONE )
			{
				HideItem( rankStar.transform ) ;
				rankStar.starNum = 0 ;
				ShowItem( rank_unspec.transform ) ;	
			}
			else
			{
				ShowItem( rankStar.transform ) ;

				// The star count falls as the rarity value rises: a rarity with value 0 shows 5
				// stars, value 1 shows 4.
				rankStar.starNum = 5 - (int)(q.Rarity) ;

				HideItem( rank_unspec.transform ) ;	
			}
		}
		
		// 報酬
		if( questRemuneration != null )
		{
			questRemuneration.text = QuestUtil.QuestRemunerationString( q.Remuneration ) ;
		}

		// All sub texts are hidden first so only the one matching the mode is left showing; a mode
		// outside 0 to 4 shows none.
		for( int i = 0 ; i < questSubTextNum ; i++ )
		{
			if( questSubText[i] != null )
			{
				HideItem( questSubText[i].transform ) ;
			}
		}
		if( (int)tnum >= 0 && (int)tnum < questSubTextNum )
		{
			if( questSubText[ (int)tnum ] != null )
			{
				ShowItem( questSubText[ (int)tnum ].transform ) ;
			}
		}
	}

	/// <summary>
	/// ShowItem and HideItem change only local z and keep x and y; the GameObject overloads skip
	/// null, the Transform overloads do not check.
	/// </summary>
	private void ShowItem( GameObject tm )
	{
		if( tm == null )
		{
			return ;
		}
		ShowItem( tm.transform ) ;
	}
	private void ShowItem( Transform tm )
	{
		Vector3 temp = tm.localPosition ;
		temp.z = -10.0f ;
		tm.localPosition = temp ;
	}

	private void HideItem( GameObject tm )
	{
		if( tm == null )
		{
			return ;
		}
		HideItem( tm.transform ) ;
	}
	private void HideItem( Transform tm )
	{
		Vector3 temp = tm.localPosition ;
		temp.z = -10000.0f ;
		tm.localPosition = temp ;
	}

	
	private void Update()
	{
		// Escape closes and sets returnVal to 1, returning before base.Update so the base does not
		// run in that frame.
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			ClosePanel( true ) ;
			
			returnVal = 1 ;	// 閉じる
			
			return ;
		}

		base.Update() ;
	}
}
