/*
 * Serializable rows for maps, map extras, levels and outfits. MapParam and BrinonoClothesParam
 * read their localized text through Property.LanguageIndex and return an empty string when it is
 * out of range.
 */
using UnityEngine;

[System.Serializable]
public class MapParam
{
	public		BoatBase.KIND		UnlockShip = BoatBase.KIND.NONE;
	public		int					PrefabRefCount;
	public		GameObject			PrefabObject;
	public 		GameObject			PrefabBottomObj;
	public 		GameObject			PrefabSeaObj;
	public 		GameObject			PrefabSkyObj;
	public 		GameObject 			PrefabUISeaObj;
	public 		string[]			Name = new string[ Property.LANGUAGE_MAX ];
	public 		string[]			Description = new string[ Property.LANGUAGE_MAX ];
	/// <summary>
	/// Nine area prefab slots, each null until assigned.
	/// </summary>
	public 		GameObject[]		PrefabFishAreaObj = new GameObject[9];
    /// <summary>
    /// Three level entries, each 0 until set.
    /// </summary>
    public      int[]               Level = new int[3];

	/// <summary>
	/// Empty body: defaults come from the initializers and from the field types, so PrefabRefCount
	/// starts at 0.
	/// </summary>
	private MapParam()
	{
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
public class MapExtParam
{
	public		MAP_EXT_KIND	ExtKind;
	public		string			PrefabName;
	public		GameObject		PrefabObject;
}
[System.Serializable]
public class LevelParam
{
	public		int			HitPoint;
	public		int			Exp;
}
/// <summary>
/// With no declared constructor it gets a public parameterless one, unlike the private constructor
/// of MapParam.
/// </summary>
[System.Serializable]
public class BrinonoClothesParam
{
	public		int					PrefabRefCount;
	public		GameObject			PrefabObject;
	public		string[]            Name = new string[ Property.LANGUAGE_MAX ];
	public		string[]			Description = new string[ Property.LANGUAGE_MAX ];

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
