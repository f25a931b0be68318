/*
 * Static settings shared across the game: bundle identifier, API endpoints, ranking constants,
 * save version, language and debug switches. The static constructor calls init, which applies
 * release overrides before any member is first read.
 */
using UnityEngine;
using System;

public static class Property
{
	public static string	BundleIdentifier = "jp.brarovik.enfishing";
	public static bool		enBinary = true;
	public static string	enIdentifier = "jp.brarovik.enfishing";

	public static string	DEVELOPMENT_API_URL = "http://stg.brinono-api.example/";

	public static string	PRODUCTION_API_URL = "http://brinono-api.example/";
	
	public static int		APP_ID = 4;
	
	public static int		RANKING_TYPE_INCREMENT	= 0;
	
	public static int		RANKING_ID_NORMAL	= 0;

	public static int		RANKING_TERM_TOTAL	= 0;
	public static int		RANKING_TERM_DAILY	= 1;
	public static int		RANKING_TERM_WEEKLY	= 2;
	

	public static int		RANKING_MAX_LIMIT	= 100;

	// Save SerialNo
	public static string	SAVE_VERSION = "00008";

	// リリース版フラグ
	public static bool		release = true;

	// 現在プレイヤーが設定している言語
	public static SystemLanguage language = SystemLanguage.English;

	// 実際に対応する言語
	public static SystemLanguage targetLanguage = SystemLanguage.English;

	/// <summary>
	/// Selects per-language entries, as in quest names read with this index.
	/// </summary>
	public static int LanguageIndex = 1;

	// 言語の数
	public const int LANGUAGE_MAX = 4;
	
	// Google Analytics
	public static bool		analytics = false;

	// 魚をMAXまで鍛えたと見るなす
	public static bool	debugMax = false;	

	// 船を壊れ寸前まで鍛えたと見るなす
	public static bool	debugBoatComp = false;	

	// 図鑑が埋まっていることにする
	public static bool	debugFishComp = false;	

	public static bool	debugLog = true;

	// 魚の生息域を表示する
	public static bool	fishAreaFlag = false;

	public static bool	rankingFlag = true;

	// デバック用フラグ
	public static FISH_INDEX debugFishIndex = FISH_INDEX.NONE;
	
	// 標準画面サイズ
	public static Vector3 screen = new Vector3(480.0f, 800.0f, 0.0f);
	
	/// <summary>
	/// Starts at the development endpoint; init switches it to production in release builds.
	/// </summary>
	public static String ApiUrl = DEVELOPMENT_API_URL;

	static Property()
	{
		init();
	}

	/// <summary>
	/// Appends an underscore; for example, "9999" in release gives "9999_".
	/// </summary>
	public static string SaveVersion()
	{
		return SAVE_VERSION + "_";
	}

	public static void init()
	{
		if(release)
		{
			SAVE_VERSION		= "9999";
			// Release builds follow the device's system language.
			language			= Application.systemLanguage;
			analytics			= true;

			debugMax			= false;
			debugBoatComp		= false;
			debugFishComp		= false;
			debugLog			= false;
			ApiUrl				= PRODUCTION_API_URL;
			// With enBinary set, the identifier used by Native's Java lookups becomes
			// enIdentifier.
			if(enBinary)
			{
				BundleIdentifier = enIdentifier;
			}
		}
	}
}
