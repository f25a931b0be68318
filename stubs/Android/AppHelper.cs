// Stand-in for the app's Java class AppHelper: device settings kept for the run (screen lock,
// interstitial reward), the boot time, the store page and quitting.
using System;
using System.Diagnostics;
using System.Globalization;
using Debug = UnityEngine.Debug;
using Application = UnityEngine.Application;

public static class AppHelper
{
	static string s_ScreenLockMode = "true";
	static int s_InterstitialRewardEnable;

	// The app's package, as Java's getPackageName() gives it.
	static string PackageName
	{
		get { return (string)Type.GetType("Property, Game").GetField("BundleIdentifier").GetValue(null); }
	}

	public static void goReview()
	{
		Application.OpenURL("market://details?id=" + PackageName);
	}

	// The developer's site is the Java side's own address, which is not here.
	public static void goDeveloperSite()
	{
		Debug.Log("AppHelper: developer site");
	}

	public static string getScreenLockMode()
	{
		return s_ScreenLockMode;
	}

	// "true" keeps the screen from locking while the game runs.
	public static void setScreenLockMode(string flag)
	{
		s_ScreenLockMode = flag;
		Debug.Log("AppHelper: screen lock mode " + flag);
	}

	// 0: the phone gives the sound back to the app.
	public static int getSoundResume()
	{
		return 0;
	}

	public static int isAdsRemoved()
	{
		return 0;
	}

	public static void setShopMode(bool flag)
	{
		Debug.Log("AppHelper: shop menu button " + (flag ? "shown" : "hidden"));
	}

	public static int isDailyPresentEnable()
	{
		return 0;
	}

	public static string getApplicationBootTime()
	{
		return Process.GetCurrentProcess().StartTime.ToString("s", CultureInfo.InvariantCulture);
	}

	public static void quit()
	{
		Application.Quit();
	}

	public static void agecheck()
	{
		Debug.Log("AppHelper: age check");
	}

	public static void setProgressBar(string flag)
	{
		Debug.Log("AppHelper: progress bar " + (flag == "true" ? "shown" : "hidden"));
	}

	public static int getInterstitialRewardEnable()
	{
		return s_InterstitialRewardEnable;
	}

	public static void setInterstitialRewardEnable(int flag)
	{
		s_InterstitialRewardEnable = flag;
	}
}
