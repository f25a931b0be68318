/*
 * Serializable quest row that ties a target fish, a RemunerationParam reward, counts, a time
 * limit, a size and per-map flags to localized text read through Property.LanguageIndex, with an
 * empty string for an out-of-range index.
 */
using UnityEngine;

[System.Serializable]
public class QuestParam 
{
	public		string				QuestName;
	/// <summary>
	/// FishIndex and Rarity both start at NONE.
	/// </summary>
	public		FISH_INDEX			FishIndex = FISH_INDEX.NONE;
	public		QUEST_STATE			State;
	public		RemunerationParam	Remuneration;
	public		int					FishCount;
	public		int					TimeLimitSec;
	public		float				Size;
	public		bool				Loop;
	public		MapSelectParam[]	MapSelect = new MapSelectParam[5];
	public		string[]	        Name = new string[ Property.LANGUAGE_MAX ];
	public		string[]		    Description = new string[ Property.LANGUAGE_MAX ];
    public      FISH_RARITY         Rarity = FISH_RARITY.NONE;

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
