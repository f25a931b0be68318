/*
 * Serializable lure row with a prefab reference, hit point, specs, price, sale flags, per-rarity
 * weights and book display offsets; its localized getters return an empty string when
 * Property.LanguageIndex is out of range.
 */
using UnityEngine;

[System.Serializable]
public class LureParam
{
	public		int					PrefabRefCount = 0;
	public		GameObject			PrefabObject;
	public		string				PrefabName;
	public		int					HitPoint;
	public		ITEM_SPEC			ItemSpec = ITEM_SPEC.CLASS_E;
    public      ITEM_SPEC           HitPointSpec;
    public      int                 Price;
	public		string[]			Name = new string[ Property.LANGUAGE_MAX ];
	public		string[]			Description = new string[ Property.LANGUAGE_MAX ];
	public		bool				PointSale = true;
	public		bool				RealMoneySale = true;
	public		bool				SampleFlag = false;
	public		int[]				RarityPer = new int[5];
	//Table表示のためのオフセット
	public		Vector3				BookPosition = Vector3.zero;
	public		Vector3				BookScale = new Vector3( 1.0f, 1.0f, 1.0f );
	public      Vector3             BookRotation = Vector3.zero;	

	private LureParam()
	{
		// Every one of the five RarityPer weights starts at 1.
		for( int i = 0; i < 5; ++i )
		{
			RarityPer[i] = 1;
		}
	}

	/// <summary>
	/// Returns ItemSpec, which starts at CLASS_E; there is no separate charm field.
	/// </summary>
	public ITEM_SPEC	GetCharm()
	{
		return( ItemSpec );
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
