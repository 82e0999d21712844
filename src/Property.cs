/*
 * Holds global build settings as static fields. The static constructor runs init, which, while
 * release is true, swaps in release values for the save version, language index, analytics, debug
 * flags and API URL.
 */
using UnityEngine;

public static class Property {
	public static string BundleIdentifier	= "jp.brarovik.enmoon";
	public static bool enBinary = true;
	public static string enIdentifier = "jp.brarovik.enmoon";
	public static string DEVELOPMENT_API_URL 
							= "http://stg.game-api.example/";
	public static string PRODUCTION_API_URL 
							= "http://game-api.example/";
	public static string SAVE_VERSION
							= "10011";
	//大元にリリース用の情報を入力する｡
	public static bool release = true;
	
	public static SystemLanguage language		= SystemLanguage.English;
	public static SystemLanguage targetLanguage = SystemLanguage.English;
	public static int LanguageIndex				= 0;
	
	public static bool analytics	= false;
	public static bool debugMax 	= false;
	public static bool debugLog 	= true;
	public static Vector3 screen 	= new Vector3(480 , 800 , 0);

	/// <summary>
	/// Field initializers run in declaration order after PRODUCTION_API_URL, so this already holds
	/// that URL before init runs.
	/// </summary>
	public static string ApiUrl		= PRODUCTION_API_URL;

	/// <summary>
	/// Returns the version followed by an underscore, so a version of "10" gives "10_".
	/// </summary>
	public static string SaveVersion()
	{
		return SAVE_VERSION + "_";
	}

	public static void init() {
		if(release) {
			SAVE_VERSION 		= "9999";
			LanguageIndex		= 0;
			analytics			= true;
			debugMax			= false;
			debugLog			= false;

			ApiUrl				= PRODUCTION_API_URL;		
			
			//開発時用の識別を本番用に切り替える。
			if(enBinary) {
				BundleIdentifier = enIdentifier;
			}
		}
	}

	static Property() {
		init();
	}
}
