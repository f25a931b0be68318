/*
 * Shows the reward of a quest: a text line and either a rod, reel, lure or Brinono model, or a
 * ship piece or drink that already sits in the dialog. InitChild stores the drink and the ship
 * piece transforms, filing the pieces in a 4 by 6 table from their names. Build looks up the
 * quest's RemunerationParam, clears what the previous build showed, sets the text and dispatches
 * on the reward kind. Models are created here and released on the next Build and in ClosePanel,
 * while pieces and drink are shown and hidden by local z.
 */
using UnityEngine;

public class QuestRemunerationDialog : CommonDialog {

	private Transform text ;
	private Transform shop_drink ;
	
	/// <summary>
	/// Indexed [kind - 1, piece], with kind 1 to 4 and piece 0 to 5 as parsed from the child names.
	/// </summary>
	private Transform[,] ship_piece = new Transform[ 4, 6 ] ;


	private RodBase rod ;
	private ReelBase reel ;
	private LureBase lure ;
	private Player brinono ;

	/// <summary>
	/// Set when the dialog is constructed and fetched again at the start of each Build.
	/// </summary>
	private sParamManager param = Main.GetParamManager() ;

	public QuestRemunerationDialog()
	{
	}
	
	public override void Awake()
	{
		base.Awake() ;
	}
	
	public override void InitChild( Transform tm )
	{
		base.InitChild( tm ) ;
		

		if( tm.name == "QUEST_SUCCES_TEXT" )
		{
			text = tm ;
		}
		else if( tm.name == "ShopDrink" )
		{
			shop_drink = tm ;
		}
		else if( tm.name == "ShipParts" )
		{
			foreach( Transform pt in tm )
			{
				// The piece number is the last two characters and the kind the one character after
				// the first lowercase p: a child named ship1Piece03 goes to [0, 3]. int.Parse
				// throws on a non-digit, and both values must fit the table.
				if( pt.name.Contains( "Piece" ) )
				{
					string pn = pt.name.Substring( pt.name.Length - 2, 2 ) ;
					int num = int.Parse( pn ) ;

					string kind = pt.name.Substring( pt.name.IndexOf( 'p' ) + 1, 1 ) ;
					int knum = int.Parse( kind ) ;

					ship_piece[ knum - 1, num ] = pt ;
				}
			}
		}
	}

	public void Build( int id )
	{
		param = Main.GetParamManager() ;
		
		QuestParam q = param.GetQuestParam( (QUEST_KIND)id ) ;
		RemunerationParam r = q.Remuneration ;

		// The ship parts and the drink are hidden and the models released first, so a rebuilt
		// dialog shows only the current reward.
		DispOffAllShipParts() ;
		DispDrink( false ) ;
		Common.ReleaseBrinono( ref brinono ) ;
		Common.ReleaseRod( ref rod ) ;
		Common.ReleaseReel( ref reel ) ;
		Common.ReleaseLure( ref lure ) ;

		if( text != null )
		{
			exSpriteFont font = text.gameObject.GetComponent<exSpriteFont>() ;
			if( font != null )
			{
				font.text = QuestUtil.QuestRemunerationString( q.Remuneration ) ;
			}
		}
		// Reward kinds not listed leave only the text, since everything else was cleared above.
		switch( r.Kind )
		{
			case QUEST_REMUNERATION.ROD:
				ItemRod( (int)r.RodKind ) ;
			break;
			case QUEST_REMUNERATION.REEL:
				ItemReel( (int)r.ReelKind ) ;
			break;
			case QUEST_REMUNERATION.LURE:
				ItemLure( (int)r.LureKind ) ;
			break;
			case QUEST_REMUNERATION.BRINONO_CLOTH:
				ItemBrinono( (int)r.BrinonoCloth ) ;
			break;
			case QUEST_REMUNERATION.SHIP_PARTS:
				ItemShipParts( r.BoatKind, r.BoatPiece ) ;
			break;
			case QUEST_REMUNERATION.DRINK:
				ItemDrink() ;
			break;
		}
	}


	/// <summary>
	/// An id of -1 creates nothing; SetEquipClothNew is called before the model is made, even if
	/// creation then fails.
	/// </summary>
	public void ItemBrinono( int id )
	{
		Vector3 loc = new Vector3( 0.0f, 0.0f, 0.0f ) ;
		Vector3 scl = new Vector3( 1.0f, 1.0f, 1.0f ) ;
		Vector3 rot = new Vector3( 0.0f, 0.0f, 0.0f ) ;
		
		if( id != -1 )
		{
			Data.SetEquipClothNew( (Player.KIND)id, 0 ) ;
			
			brinono = Common.CreateBrinono( (Player.KIND)id ) ;
			if( brinono != null )
			{
				Util.setLayer( brinono.gameObject, LayerMask.NameToLayer( "UI" ) ) ;
				SetObject( brinono.gameObject, "BrinonoLocator" ) ;
			}
		}
	}
	
	/// <summary>
	/// Rod and reel follow the same steps: create, call ReqShop, move to the UI layer, parent under
	/// the locator, then apply the Book position, scale and rotation from the parameter table; the
	/// lure skips ReqShop.
	/// </summary>
	public void ItemRod( int id )
	{
		Vector3 loc = new Vector3( 0.0f, 0.0f, 0.0f ) ;
		Vector3 scl = new Vector3( 1.0f, 1.0f, 1.0f ) ;
		Vector3 rot = new Vector3( 0.0f, 0.0f, 0.0f ) ;

		if( id != -1 )
		{
			rod = Common.CreateRod( (RodBase.KIND)id ) ;
			if( rod != null )
			{
				rod.ReqShop() ;
		
				GameObject obj = rod.gameObject ;
				Vector3 ls = new Vector3( 0.0f, 0.0f, 0.0f ) ;
				Util.setLayer( obj, LayerMask.NameToLayer( "UI" ) ) ;
				SetObject( obj, "RodLocator" ) ;

				RodParam rp = param.GetRodParam( id ) ;
				loc = rp.BookPosition ;
				scl = rp.BookScale ; 
				rot = rp.BookRotation ;

				// These overwrite the transform that SetObject reset, so the book values are local
				// to the locator.
				obj.transform.localPosition = loc ;
				obj.transform.localScale    = scl ;
				obj.transform.localRotation = Quaternion.Euler( rot ) ;
			}
		}
	}
	
	public void ItemReel( int id )
	{
		Vector3 loc = new Vector3( 0.0f, 0.0f, 0.0f ) ;
		Vector3 scl = new Vector3( 1.0f, 1.0f, 1.0f ) ;
		Vector3 rot = new Vector3( 0.0f, 0.0f, 0.0f ) ;

		if( id != -1 )
		{
			reel = Common.CreateReel( (ReelBase.KIND)id ) ;
			if( reel != null )
			{
				reel.ReqShop() ;

				GameObject obj = reel.gameObject ;
				Vector3 ls = new Vector3( 0.0f, 0.0f, 0.0f ) ;
				Util.setLayer( obj, LayerMask.NameToLayer( "UI" ) ) ;
				SetObject( obj, "ReelLocator" ) ;
			
				ReelParam rp = param.GetReelParam( id ) ;
				loc = rp.BookPosition ;
				scl = rp.BookScale ; 
				rot = rp.BookRotation ;

				obj.transform.localPosition = loc ;
				obj.transform.localScale    = scl ;
				obj.transform.localRotation = Quaternion.Euler( rot ) ;
			}
		}
	}
	
	public void ItemLure( int id )
	{
		Vector3 loc = new Vector3( 0.0f, 0.0f, 0.0f ) ;
		Vector3 scl = new Vector3( 1.0f, 1.0f, 1.0f ) ;
		Vector3 rot = new Vector3( 0.0f, 0.0f, 0.0f ) ;

		if( id != -1 )
		{
			lure = Common.CreateLure( (LureBase.KIND)id ) ;
			if( lure != null )
			{
				GameObject obj = lure.gameObject ;
				Vector3 ls = new Vector3( 0.0f, 0.0f, 0.0f ) ;
				Util.setLayer( obj, LayerMask.NameToLayer( "UI" ) ) ;
				SetObject( obj, "LureLocator" ) ;

				LureParam lp = param.GetLureParam( id ) ;
				loc = lp.BookPosition ;
				scl=  lp.BookScale ;
				rot = lp.BookRotation ;

				obj.transform.localPosition = loc ;
				obj.transform.localScale    = scl ;
				obj.transform.localRotation = Quaternion.Euler( rot ) ;
			}
		}
	}
	
	public void ItemShipParts( BoatBase.KIND kind, BoatBase.PIECE piece )
	{
		DispShipParts( (int)kind, (int)piece, true ) ;
	}
	
	public void ItemDrink()
	{
		DispDrink( true ) ;
	}
	
	/// <summary>
	/// Finds the named locator among this dialog's children, parents the object to it, then resets
	/// its local transform through Util.clearTransform.
	/// </summary>
	public void SetObject( GameObject obj, string locator )
	{
		Transform loc = transform.FindChild( locator ) ;
		obj.transform.parent = loc ;
		Util.clearTransform( obj ) ;
	}

	/// <summary>
	/// Shows a piece at local z -100 and hides it at 100, keeping x and y; empty slots are skipped.
	/// </summary>
	private void DispShipParts( int kind, int parts, bool disp )
	{
		if( ship_piece[ kind, parts ] != null )
		{
			Transform st = ship_piece[ kind, parts ] ;
			
			if( !disp )
			{
				ship_piece[ kind, parts ].localPosition = new Vector3( st.localPosition.x, st.localPosition.y, 100.0f ) ;
			}
			else
			{
				ship_piece[ kind, parts ].localPosition = new Vector3( st.localPosition.x, st.localPosition.y, -100.0f ) ;
			}
		}
	}

	private void DispOffAllShipParts()
	{
		// Visits all 24 slots of the 4 by 6 table, outer loop over pieces, inner over kinds.
		for( int i = 0 ; i < 6 ; i ++ )
		{
			for( int j = 0 ; j < 4 ; j ++ )
			{
				DispShipParts( j, i, false ) ;
			}
		}
	}
	
	private void DispDrink( bool disp )
	{
		if( shop_drink != null )
		{
			if( !disp )
			{
				shop_drink.localPosition = new Vector3( shop_drink.localPosition.x, shop_drink.localPosition.y, 100.0f ) ;
			}
			else
			{
				shop_drink.localPosition = new Vector3( shop_drink.localPosition.x, shop_drink.localPosition.y, -100.0f ) ;
			}
		}
	}

	/// <summary>
	/// The base close runs first, then each model still held is released and its field set to null.
	/// </summary>
	public override void ClosePanel( bool animation = true )
	{
		base.ClosePanel( animation ) ;
	
		if( brinono != null )
		{
			Common.ReleaseBrinono( ref brinono ) ;
			brinono = null ;
		}
		
		if( rod != null )
		{
			Common.ReleaseRod( ref rod ) ;
			rod = null ;
		}
		
		if( reel != null )
		{
			Common.ReleaseReel( ref reel ) ;
			reel = null ;
		}
		
		if( lure != null )
		{
			Common.ReleaseLure( ref lure ) ;
			lure = null ;
		}
	}
	
}
