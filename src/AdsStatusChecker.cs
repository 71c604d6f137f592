/*
 * Checks ownership of the no-ads item by its store balance, and destroys the AdsManager ad if one
 * exists.
 */
using UnityEngine;

public static class AdsStatusChecker  {

	public static bool isNoAdsPurchased{
		get{ return Soomla.Store.StoreInventory.GetItemBalance(GemsAssets.NoAdsLtvg.ItemId) > 0; }
	}


	public static void DestroyAds()
	{
		if(AdsManager._webBasedAdsServer != null)
		{
			AdsManager._webBasedAdsServer.DestroyAd();
		}
	}
}
