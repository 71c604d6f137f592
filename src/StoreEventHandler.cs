using Soomla.Store;

/// <summary>
/// Hears the store's purchases: buying the no-ads good removes the ads and the no-ads offer.
/// </summary>
public class StoreEventHandler
{
	public StoreEventHandler()
	{
		StoreEvents.OnItemPurchased += onItemPurchased;
	}

	void onItemPurchased(PurchasableVirtualItem item)
	{
		if (item.ItemId == GemsAssets.NoAdsLtvg.ItemId)
		{
			AdsStatusChecker.DestroyAds();
			Market.Instance.RemoveInappFromGame(GemsAssets.NoAdsLtvg);
		}
	}
}
