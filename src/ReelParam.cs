/*
 * Serializable reel row holding a prefab reference, range, hit point, their specs, price, sale
 * flags, per-size-rarity weights and book display offsets; localized getters return an empty
 * string for an out-of-range Property.LanguageIndex.
 */
using UnityEngine;

[System.Serializable]
public class ReelParam 
{
	public		int				PrefabRefCount = 0;
	public		GameObject		PrefabObject;
	public		string			PrefabName;
	public		float			Range;
	public		int				HitPoint;
	public		ITEM_SPEC		RangeSpec;
	public		ITEM_SPEC		HitPointSpec;
	public		int				Price;
	public		string[]        Name = new string[ Property.LANGUAGE_MAX ];
	public		string[]		Description = new string[ Property.LANGUAGE_MAX ];
	/// <summary>
	/// Both sale flags start true and SampleFlag starts false.
	/// </summary>
	public		bool			PointSale = true;
	public		bool			RealMoneySale = true;
	public		bool			SampleFlag = false;
	public		int[]			SizeRarityPer = new int[5];
	//Table表示のためのオフセット
	public		Vector3			BookPosition = Vector3.zero;
	public		Vector3			BookScale = new Vector3( 1.0f, 1.0f, 1.0f );
	public      Vector3         BookRotation = Vector3.zero;

	private ReelParam()
	{
		// All five SizeRarityPer weights start at 1.
		for( int i = 0; i < 5; ++i )
		{
			SizeRarityPer[i] = 1;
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
