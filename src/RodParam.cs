/*
 * Serializable rod row with a prefab reference, attack and hit point with their specs, price, sale
 * flags, localized text and book display offsets; the getters return an empty string when
 * Property.LanguageIndex is out of range.
 */
using UnityEngine;

[System.Serializable]
public class RodParam
{
	public		int					PrefabRefCount = 0;
	public		GameObject			PrefabObject;
	public		string				PrefabName;
	public		float				AttackPoint;
	public		int					HitPoint;
	public      int                 Price;
	public		ITEM_SPEC			AttackSpec;
    public      ITEM_SPEC           HitPointSpec;
    public      string[]            Description = new string[Property.LANGUAGE_MAX];
	public		bool				PointSale = true;
	public		bool				RealMoneySale = true;
	public		bool				SampleFlag = false;
	public		string[]			Name = new string[ Property.LANGUAGE_MAX ];
	//Table表示のためのオフセット
	public		Vector3				BookPosition = Vector3.zero;
	public		Vector3				BookScale = new Vector3( 1.0f, 1.0f, 1.0f );
	public      Vector3             BookRotation = Vector3.zero;
	
	/// <summary>
	/// Empty body: every default comes from the field initializers, with both sale flags true and
	/// SampleFlag false.
	/// </summary>
	private RodParam()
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
