/*
 * Routes platform requests to Java helper classes through Unity's Android bridge. Each method
 * builds an AndroidJavaClass from Property.BundleIdentifier plus a helper class name and calls one
 * static method by name. It turns the returned strings or ints into C# values and falls back to
 * fixed defaults. Property.release and Property.analytics decide whether some calls reach Java at
 * all. GetApplicationBootTime records in isNativeTimeReceived whether its last parse succeeded.
 */
using UnityEngine;
using System;

public static class Native
{
	/// <summary>
	/// Written only by GetApplicationBootTime.
	/// </summary>
	private static bool isNativeTimeReceived = false;

	/// <summary>
	/// Both indicator methods have empty bodies, so calling them does nothing.
	/// </summary>
	public static void ShowIndicator()
	{
	}
	public static void HideIndicator()
	{
	}
	
	public static void RequestPurchase(int index)
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".InAppBillingHelper");
		helper.CallStatic("requestMarket", index);
	}
	
	public static void TrackPageView(string page)
	{
		// Nothing is sent while analytics is off; Property.init turns it on in release builds.
		if( !Property.analytics ) return;

		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AnalyticsHelper");
		helper.CallStatic("trackPageView", page);
	}
	
	public static void goReview()
	{
		// Skipped in non-release builds.
		if( !Property.release ) return;

		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if( helper != null ) {
			helper.CallStatic("goReview");
		}
	}
	
	public static void goDeveloperSite()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if( helper != null ) {
			helper.CallStatic("goDeveloperSite");
		}
	}
	
	public static bool getScreenLockMode()
	{
		bool ret = true;

		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if( helper != null ) {
			string result = helper.CallStatic<string>("getScreenLockMode");
			// Only the exact string "true" gives true; any other text gives false.
			ret = result.Equals("true");
		}

		return ret;
	}
	
	public static void setScreenLockMode(bool flag)
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if( helper != null ) {
			// The flag is sent as "true" or "false", the same text getScreenLockMode compares
			// against.
			helper.CallStatic("setScreenLockMode", flag?"true":"false");
		}
	}

	public static int getSoundResume()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if( helper != null ) {
			int resume = helper.CallStatic<int>("getSoundResume");
			return resume;
		}

		return 0;
	}

	public static bool IsAdsRemoved()
	{
		// Non-release builds always report ads as removed without calling Java.
		if( !Property.release ) return true;

		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if( helper != null ) {
			int flag = helper.CallStatic<int>("isAdsRemoved");
			// The Java side answers with an int; only 1 means removed.
			return flag==1;
		}
		return false;
	}
	
	public static void SetShopMenuButton(bool flag)
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		helper.CallStatic("setShopMode",flag);
	}

	public static bool IsDailyPresentEnable()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		// Only 1 counts as enabled.
		int flag = helper.CallStatic<int>("isDailyPresentEnable");
		return flag==1;
	}
	
	public static bool IsNativeTimeReceived()
	{
		return isNativeTimeReceived;
	}
	
	/// <summary>
	/// Parses a time string from Java with DateTime.Parse in the current culture. Null, empty or
	/// unparseable text gives DateTime.MinValue, and only a successful parse sets
	/// isNativeTimeReceived.
	/// </summary>
	public static DateTime GetApplicationBootTime()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		string result = helper.CallStatic<string>("getApplicationBootTime");
		// Reset before each attempt, so a failed call does not keep an earlier true.
		isNativeTimeReceived = false;
		if( result != null && !result.Equals(string.Empty) ) {
			try {
				DateTime date = DateTime.Parse(result);
				isNativeTimeReceived = true;
				return date;
			}
			catch ( Exception ) {
				return DateTime.MinValue;
			}
		}
		return DateTime.MinValue;
	}
	
	public static void applicationQuit()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		helper.CallStatic("quit");
	}
	
	public static void agecheck()
	{
		if( !Property.release ) return;

		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		helper.CallStatic("agecheck");
	}
	
	public static void SetProgressBar(bool flag)
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if( helper != null ) {
			helper.CallStatic("setProgressBar",flag?"true":"false");
		}
	}
	
	/// <summary>
	/// The ranking requests return nothing to the caller.
	/// </summary>
	public static void RequestDailyRanking()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".BrinonoApiHelper");
		helper.CallStatic("RequestDailyRanking");
	}
	
	public static void RequestWeeklyRanking()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".BrinonoApiHelper");
		helper.CallStatic("RequestWeeklyRanking");
	}
	
	public static void RequestKingRanking()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".BrinonoApiHelper");
		helper.CallStatic("RequestKingRanking");
	}
	
	public static string RequestInviteCreate()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".BrinonoApiHelper");
		// Passes back the Java string unchanged.
		return helper.CallStatic<string>("RequestInviteCreate");
	}
	
	public static void ShowInviteInput()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".BrinonoApiHelper");
		helper.CallStatic("StartInviteInput");
	}
	
	public static void RequestInviteCheck()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".BrinonoApiHelper");
		helper.CallStatic("CheckInviteOwnerStatus");
	}
	
	public static bool checkLowLevel()
	{
		// Always reports false.
		return false;
	}

	public static bool GetInterstitialRewardEnable()
	{
		// Non-release builds always get false; in release, only an int of 1 means enabled.
		if( !Property.release ) return false;

		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if( helper != null ) {
			int flag = helper.CallStatic<int>("getInterstitialRewardEnable");
			return flag==1;
		}
		return false;
	}
	
	public static void SetInterstitialRewardEnable(bool flag)
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if( helper != null ) {
			// The flag is sent as 1 or 0, matching what GetInterstitialRewardEnable reads back.
			helper.CallStatic("setInterstitialRewardEnable",flag?1:0);
		}
	}
	
	public static void ShowRankingInputDialog()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".BrinonoApiHelper");
		helper.CallStatic("ShowRankingInputDialog");
	}
	
	public static void ShowRankingDialog()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".BrinonoApiHelper");
		helper.CallStatic("ShowRankingDialog");
	}
	
	public static void ShowMessage( string title, string message, string positiveButtonCaption )
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".BrinonoApiHelper");
		helper.CallStatic("ShowMessage",title,message,positiveButtonCaption);
	}
	
	public static void getUserKey()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".BrinonoApiHelper");
		// Calls the Java method and returns nothing to the caller.
		helper.CallStatic("getUniqueIdOnUnity");
	}
	
	public static void loadingStart()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".BrinonoApiHelper");
		helper.CallStatic("LoadingStart");
	}
	
	public static void loadingStop()
	{
		AndroidJavaClass helper = new AndroidJavaClass(Property.BundleIdentifier + ".BrinonoApiHelper");
		helper.CallStatic("LoadingStop");
	}
}
