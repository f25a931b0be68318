/*
 * Serializable table rows for fish, boats and per-map selection flags. Each row keeps localized
 * Name and Description arrays sized Property.LANGUAGE_MAX. Its getters index them by the shared
 * Property.LanguageIndex and return an empty string when that index is out of range. FishParam
 * also derives reward bounds: the minimum is the base Exp or Point, and the maximum scales it by
 * sFishBase.GetFishSizeScale at SizeMax and truncates to int. Private constructors fill the
 * defaults each row starts from.
 */
using UnityEngine;

[System.Serializable]
public class FishParam
{
	public		string			ArticleNamw;
	
	public		FISH_KIND		Kind;
	public		FISH_RARITY		Rarity;
	public		float			SizeMin;
	public 		float			SizeMax;
	public		float			AttackPoint;
	public      float          DefencePoint;
	public      float           EscapeSpeed;
	public 		float			AddPower;
	public		float			RiotsPointMin;
	public		float			RiotsPointMax;
	public		float			FullLength;
	public 		int				Point;
	public 		int				Exp;
	public 		int				AppearancePer;
	public		FISH_HAND_KIND	FishHandKind;
	public		Vector3			Scale;
	//Table表示のためのオフセット
	public		Vector3			BookPosition;
	public		Vector3			BookScale;
	public 		Vector3			BookRotation;
	
	public 		int     		  PrefabRefCount = 0;
	public 		string			  PrefabName;
	public 		GameObject		PrefabObject;
	public 		int				  BookTexID = 0;
	/// <summary>
	/// Entries start null, so GetName returns null for a language the table never filled, unlike
	/// the empty string it gives for an out-of-range index.
	/// </summary>
	public 		string[]	      Name = new string[ Property.LANGUAGE_MAX ];
	public 		string[]		  Description = new string[ Property.LANGUAGE_MAX ];
	/// <summary>
	/// Five slots that hold null until assigned; the constructor below does not fill them.
	/// </summary>
	public 		MapSelectParam[]  MapSelect = new MapSelectParam[5];

	private FishParam()
	{
		Scale.x = 1.0f;
		Scale.y = 1.0f;
		Scale.z = 1.0f;
		// SizeMin and SizeMax both start at 0.2, so a fish has no size range until the table
		// widens it.
		SizeMin = 0.2f;
		SizeMax = 0.2f;
		FullLength  = 1.0f;
		BookPosition.x = 0.0f;
		BookPosition.y = 0.0f;
		BookPosition.z = 0.0f;
		BookScale.x = 1.0f;
		BookScale.y = 1.0f;
		BookScale.z = 1.0f;
		AttackPoint = 0.0f;
		AddPower = 0.1f;
		PrefabRefCount = 0;
		BookTexID = 0;
		RiotsPointMin = 2.0f;	// 暴れ値（最小）
		RiotsPointMax = 4.0f;	// 暴れ値（最大）
		BookRotation = Vector3.zero;
		FishHandKind = FISH_HAND_KIND.AUTO;
	}

	public string GetName()
	{
		if( Property.LanguageIndex < 0 || Property.LanguageIndex >= Property.LANGUAGE_MAX )
		{
			return( string.Empty );
		}
		return( Name[Property.LanguageIndex] );
	}

	public string GetDescription()
	{
		if( Property.LanguageIndex < 0 || Property.LanguageIndex >= Property.LANGUAGE_MAX )
		{
			return( string.Empty );
		}
		return( Description[Property.LanguageIndex] );
	}

	public int GetMinExp()
	{
		return( (int)Exp );
	}
	public int GetMaxExp()
	{
		// The scale is taken at the largest size; if it returned 1.5, Exp 7 would give (int)10.5 =
		// 10, since the cast truncates.
		float size = sFishBase.GetFishSizeScale( SizeMin, SizeMax, SizeMax );
		return( (int)((float)Exp * size) );
	}
	public int GetMinPoint()
	{
		return( (int)Point );
	}
	public int GetMaxPoint()
	{
		float size = sFishBase.GetFishSizeScale( SizeMin, SizeMax, SizeMax );
		return( (int)((float)Point * size) );
	}
}
[System.Serializable]
public class BoatParam
{
	public		int					PrefabRefCount = 0;
	public		GameObject			PrefabObject;
	public 		string				PrefabName;
	public		string[]            Name = new string[ Property.LANGUAGE_MAX ];
	public		string[]			Description = new string[ Property.LANGUAGE_MAX ];
	/// <summary>
	/// Six slots, each set to -1 by the constructor.
	/// </summary>
	public 		int[]				Piece = new int[6];
	
	private BoatParam()
	{
		for( int i = 0; i < 6; ++i )
		{
			Piece[i] = -1;
		}
	}

	public string GetName()
	{
		if( Property.LanguageIndex < 0 || Property.LanguageIndex >= Property.LANGUAGE_MAX )
		{
			return( string.Empty );
		}
		return( Name[Property.LanguageIndex] );
	}

	public string GetDescription()
	{
		if( Property.LanguageIndex < 0 || Property.LanguageIndex >= Property.LANGUAGE_MAX )
		{
			return( string.Empty );
		}
		return( Description[Property.LanguageIndex] );
	}

}
[System.Serializable]
public class MapSelectParam
{
	public	string		Name;
	public	bool		Point1;
	public	bool		Point2;
	public	bool		Point3;

	/// <summary>
	/// All three flags start true.
	/// </summary>
	private MapSelectParam()
	{
		Point1 = true;
		Point2 = true;
		Point3 = true;
	}
}
