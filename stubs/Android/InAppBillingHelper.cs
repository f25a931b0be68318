// Stand-in for the app's Java class InAppBillingHelper (Google Play billing). There is no store on
// this machine, so a purchase is never made and ItemShop.buyItem is never called from here.
using UnityEngine;

public static class InAppBillingHelper
{
	public static void requestMarket(int index)
	{
		Debug.Log("InAppBilling: purchase " + index + " not made (no store, unpaid)");
	}
}
