// Stand-in for the app's Java class AnalyticsHelper (Google Analytics): a page view is printed.
using UnityEngine;

public static class AnalyticsHelper
{
	public static void trackPageView(string page)
	{
		Debug.Log("Analytics: page view " + page);
	}
}
