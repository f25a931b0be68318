/*
 * Quest reward record and its consistency check. CheckValidate rejects a missing reward kind, a
 * negative Point, Exp or DrinkCount, and a DRINK reward without drinks. It also rejects any boat,
 * outfit, rod, lure or reel kind that is DEFAULT or out of range, then counts how many reward
 * items are set and rejects more than one. Errors are logged only when Property.debugLog is on,
 * and the return value does not depend on it.
 */
using UnityEngine;

[System.Serializable]
public class RemunerationParam
{
	public		QUEST_REMUNERATION	Kind = QUEST_REMUNERATION.NONE;
	public		RodBase.KIND		RodKind = RodBase.KIND.NONE;
	public		LureBase.KIND		LureKind = LureBase.KIND.NONE;
	public		ReelBase.KIND		ReelKind = ReelBase.KIND.NONE;
	public		BoatBase.KIND		BoatKind = BoatBase.KIND.NONE;
	public		BoatBase.PIECE		BoatPiece = BoatBase.PIECE.NONE;
	public		Player.KIND 		BrinonoCloth = Player.KIND.NONE;
	public		int		DrinkCount;
	public		int		Point;
	public		int		Exp;

	public bool CheckValidate()
	{
		// Counts the reward items set: DrinkCount 3 alone gives 1 and passes, while DrinkCount 3
		// with Point 10 gives 2 and fails.
		int n = 0;

		// 報酬none?
		if( Kind == QUEST_REMUNERATION.NONE )
		{
			if(Property.debugLog){
			 	Debug.LogError( "Quest Param Error Kind !!!!" );
			}
			return false;
		}
		if( Point < 0 )
		{
			if(Property.debugLog){
			 	Debug.LogError( "Quest Param Error Points !!!!" );
			}
			return false;
		}
		if( Exp < 0 )
		{
			if(Property.debugLog){
			 	Debug.LogError( "Quest Param Error Exp !!!!" );
			}
			return false;
		}
		if( DrinkCount < 0 )
		{
			if(Property.debugLog){
			 	Debug.LogError( "Quest Param Error DrinkCount !!!!" );
			}
			return false;
		}
		// A DRINK kind needs at least one drink; other kinds may still carry drinks, which the
		// count below limits.
		if( Kind == QUEST_REMUNERATION.DRINK && DrinkCount <= 0 )
		{
			if(Property.debugLog){
			 	Debug.LogError( "Quest Param Error DrinkCount !!!!" );
			}
			return false;
		}
		// 利用者ミス
		if( BoatKind != BoatBase.KIND.NONE )
		{
			if( BoatKind == BoatBase.KIND.DEFAULT )
			{
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error BoatKind !!!!" );
				}
					return false;
			}
			// Boat kinds must lie from DEFAULT up to but not including NUM; the rod, lure and reel
			// checks below test only the upper bound.
			if( BoatKind < BoatBase.KIND.DEFAULT || BoatKind >= BoatBase.KIND.NUM )
			{
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error BoatKind !!!!" );
				}
				return false;
			}
			// With a boat kind set, a NONE piece makes the check fail.
			if( BoatPiece == BoatBase.PIECE.NONE )
			{
				if( BoatPiece < BoatBase.PIECE.P_1 || BoatPiece >= BoatBase.PIECE.NUM )
				{
					if(Property.debugLog){
					 	Debug.LogError( "Quest Param Error BoatPiece !!!!" );
					}
				}
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error BoatKind !!!!" );
				}
				return false;
			}
		}
		
		if( BrinonoCloth != Player.KIND.NONE )
		{
			// DEFAULT is treated as the default outfit and is not a valid reward.
			if( BrinonoCloth == Player.KIND.DEFAULT )
			{
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error BrinonoCloth !!!!" );
				}
				return false;
			}
			if( BrinonoCloth < Player.KIND.DEFAULT || BrinonoCloth >= Player.KIND.NUM )
			{
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error BrinonoCloth !!!!" );
				}
				return false;
			}
		}
		
		if( RodKind != RodBase.KIND.NONE )
		{
			if( RodKind == RodBase.KIND.DEFAULT )
			{
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error RodKind !!!!" );
				}
				return false;
			}
			if( RodKind >= RodBase.KIND.NUM )
			{
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error RodKind !!!!" );
				}
				return false;
			}
			// Each set rod, lure, reel, outfit, drink count or boat piece, and each positive Point
			// or Exp, adds one to n.
			n++;
		}
		if( LureKind != LureBase.KIND.NONE )
		{
			if( LureKind == LureBase.KIND.DEFAULT )
			{
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error LureKind !!!!" );
				}
				return false;
			}
			if( LureKind >= LureBase.KIND.NUM )
			{
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error LureKind !!!!" );
				}
				return false;
			}
			n++;
		}
		if( ReelKind != ReelBase.KIND.NONE )
		{
			if( ReelKind == ReelBase.KIND.DEFAULT )
			{
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error ReelKind !!!!" );
				}
				return false;
			}
			if( ReelKind >= ReelBase.KIND.NUM )
			{
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error ReelKind !!!!" );
				}
				return false;
			}
			n++;
		}
		
		if( BrinonoCloth != Player.KIND.NONE )
		{
			if( BrinonoCloth == Player.KIND.DEFAULT )
			{
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error BrinonoCloth !!!!" );
				}
				return false;
			}
			n++;
		}
		
		// DrinkCount is already known to be non-negative here, so only a positive count is a
		// reward item.
		if( DrinkCount > 0 )
		{
			n++;
		}
		if( BoatKind != BoatBase.KIND.NONE )
		{
			if( BoatKind == BoatBase.KIND.DEFAULT )
			{
				if(Property.debugLog){
				 	Debug.LogError( "Quest Param Error BoatKind !!!!" );
				}
				return false;
			}
			if( BoatPiece != BoatBase.PIECE.NONE )
			{
				n++;
			}
		}

		if( Point > 0 )
		{
			n++;
			if(Property.debugLog){
			 	Debug.Log( "Quest Param Point count !!!! " + n );
			}
		}
		if( Exp > 0 )
		{
			n++;
			if(Property.debugLog){
			 	Debug.Log( "Quest Param Exp count !!!! " + n );
			}
		}
		// At most one item may be set; a reward with none, such as a set Kind with every other
		// field zero, still passes.
		if( n > 1 )
		{
			if(Property.debugLog){
			 	Debug.LogError( "Quest Param Error count !!!! " + n );
			}
			return false;
		}
		return true;
	}
}
