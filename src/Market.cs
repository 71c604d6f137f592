/*
 * Persistent store singleton: the first instance survives scene loads and starts the Soomla store.
 * Once the store reports initialization, it builds the Purchase components that the purchases menu
 * offers, and only then sets isSoomlaInit. On first launch it grants starting items, and it also
 * shows, hides and removes offers.
 */
using UnityEngine;
using Soomla.Store;
using System;
using UnityEngine.SceneManagement;
using Soomla;

public class Market : MonoBehaviour 
{
	public PurchasesMenu pm;

	public static Market Instance;
	
	public bool isSoomlaInit;


	public Sprite itemIcon;
	public Sprite Bonus1;
	public Sprite Bonus2;
	public Sprite Bonus3;

	
	private StoreEventHandler eh;
	
	void Awake()
	{
        // A later copy, such as one placed in a reloaded scene, is destroyed at once, so only the
        // first instance stays as Instance.
        if (Instance != null)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;

            // The handler is attached before Initialize is called so the initialization event is
            // not missed.
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;

            SoomlaStore.Initialize(new GemsAssets());
        }
	}


	private void onSoomlaStoreInitialized()
	{
		eh = new StoreEventHandler();

		CreateItems();

		isSoomlaInit = true ;		
	}

    void Start()
    {
        // The flag lives in PlayerPrefs and reads as true until it is stored as false, so the
        // grant happens once: 600 bonus points and 3 of each of the three bonus goods.
        if (isFistLaunch)
        {
            addStartItems();
            isFistLaunch = false;
        }
    }

    private void addStartItems()
    {
        StoreInventory.GiveItem(GemsAssets.BonusPointsItemId, 600);
        StoreInventory.GiveItem(GemsAssets.Bonus1ItemId, 3);
        StoreInventory.GiveItem(GemsAssets.Bonus2ItemId, 3);
        StoreInventory.GiveItem(GemsAssets.Bonus3ItemId, 3);
    }
	
	public void ShowMarket()
	{
		pm.Show (false);
	}
	
	
	public void HideMarket()
	{
		pm.Hide ();	
	}

	public void ChangeMarketCanvasGroupActiveState(bool needShowMarket)
	{
		// Alpha, interactability and raycast blocking are switched together so a hidden market is
		// invisible and lets input through to the scene below.
		CanvasGroup cg = gameObject.GetComponent<CanvasGroup>();
        cg.alpha = needShowMarket ? 1 : 0;
		cg.interactable = needShowMarket;
		cg.blocksRaycasts = needShowMarket;
	}


	// Update is called once per frame
	void Update () 
	{
	
	}
	
	
	/// <summary>
	/// Removes a bought item's offer: the Purchase component whose purchaseId equals the item id,
	/// and the child menu item whose title text equals the item name. Only the first match of each
	/// is destroyed; if nothing matches, nothing changes.
	/// </summary>
	public void RemoveInappFromGame(VirtualGood SoomlaItem)
	{
		Debug.Log ("CALLED");
		Purchase[] purchases = gameObject.GetComponents<Purchase> ();
		
		PurchaseMenuItem[] menuItems = gameObject.GetComponentsInChildren<PurchaseMenuItem> ();
		
		foreach (Purchase item in purchases) 
		{
			if(item.purchaseId.Equals(SoomlaItem.ItemId))
			{
				Destroy(item);
				break;
			}
		}
		
		foreach (PurchaseMenuItem item in menuItems) 
		{
			if(item.Title.text.Equals(SoomlaItem.Name))
			{
				Destroy(item.gameObject);
				break;
			}
		}
	}


    private bool isFistLaunch
    {
        get { return PlayerPrefs.GetInt("isFistLaunch", 1) == 1 ? true : false; }
        set { PlayerPrefs.SetInt("isFistLaunch", value ? 1 : 0); }
    }

	/// <summary>
	/// Each call adds a fresh set of Purchase components to this object; the no-ads offer is added
	/// only while that item is not owned.
	/// </summary>
	public void CreateItems()
	{	

        if (!AdsStatusChecker.isNoAdsPurchased)
        {
            Purchase p3 = gameObject.AddComponent<Purchase>();
            p3.icon = itemIcon;
            p3.name = GemsAssets.NoAdsLtvg.Name;
            p3.description = GemsAssets.NoAdsLtvg.Description;
            // Dollar prices come from GemsAssets and are cast to float for the Purchase cost
            // field.
            p3.cost = (float)GemsAssets.NoAdsLifetimeProductCost;
            p3.purchaseId = GemsAssets.NoAdsLtvg.ItemId;
            p3.curency = Purchase.Curencies.Dollar;
            p3.descriptionSearchKey = "no_ads_descritption";
            p3.titleSearchKey = "no_ads_title";
        }
		

		Purchase p4 = gameObject.AddComponent<Purchase>();
		p4.icon = itemIcon;
		p4.name = GemsAssets.TinyGoldPack.Name;
		p4.description = GemsAssets.TinyGoldPack.Description;
		p4.cost = (float)GemsAssets.TinyGoldPackProductCost;
		p4.purchaseId = GemsAssets.TinyGoldPack.ItemId;
		p4.curency = Purchase.Curencies.Dollar;
		p4.descriptionSearchKey = "tiny_pack_descritption";
		p4.titleSearchKey = "tiny_pack_title";


		Purchase p5 = gameObject.AddComponent<Purchase>();
		p5.icon = itemIcon;
		p5.name = GemsAssets.SmallGoldPack.Name;
		p5.description = GemsAssets.SmallGoldPack.Description;
		p5.cost = (float)GemsAssets.SmalGoldPackProductCost;
		p5.purchaseId = GemsAssets.SmallGoldPack.ItemId;
		p5.curency = Purchase.Curencies.Dollar;
		p5.descriptionSearchKey = "small_pack_descritption";
		p5.titleSearchKey = "small_pack_title";

		Purchase p6 = gameObject.AddComponent<Purchase>();
		p6.icon = itemIcon;
		p6.name = GemsAssets.MediumGoldPack.Name;
		p6.description = GemsAssets.MediumGoldPack.Description;
		p6.cost = (float)GemsAssets.MediumGoldPackProductCost;
		p6.purchaseId = GemsAssets.MediumGoldPack.ItemId;
		p6.curency = Purchase.Curencies.Dollar;
		p6.descriptionSearchKey = "medium_pack_descritption";
		p6.titleSearchKey = "medium_pack_title";

		Purchase p7 = gameObject.AddComponent<Purchase>();
		p7.icon = itemIcon;
		p7.name = GemsAssets.LargeGoldPack.Name;
		p7.description = GemsAssets.LargeGoldPack.Description;
		p7.cost = (float)GemsAssets.LargeGoldPackProductCost;
		p7.purchaseId = GemsAssets.LargeGoldPack.ItemId;
		p7.curency = Purchase.Curencies.Dollar;
		p7.descriptionSearchKey = "large_pack_descritption";
		p7.titleSearchKey = "large_pack_title";

		Purchase p8 = gameObject.AddComponent<Purchase>();
		p8.icon = itemIcon;
		p8.name = GemsAssets.UltimateGoldPack.Name;
		p8.description = GemsAssets.UltimateGoldPack.Description;
		p8.cost = (float)GemsAssets.UltimateGoldPackProductCost;
		p8.purchaseId = GemsAssets.UltimateGoldPack.ItemId;
		p8.curency = Purchase.Curencies.Dollar;
		p8.descriptionSearchKey = "ultimate_pack_descritption";
		p8.titleSearchKey = "ultimate_pack_title";


		// The bonus good is priced in bonus points rather than dollars, and its localization keys
		// come from GemsAssets instead of literals.
		Purchase p9 = gameObject.AddComponent<Purchase>();
		p9.icon = Bonus1;
		p9.name = GemsAssets.Bonus1Good.Name;
		p9.description = GemsAssets.Bonus1Good.Description;
		p9.cost = GemsAssets.BonusGood1Cost;
		p9.purchaseId = GemsAssets.Bonus1Good.ItemId;
		p9.curency = Purchase.Curencies.BonusPoint;
		p9.titleSearchKey = GemsAssets.Bonus1TitleSearchKey;
		p9.descriptionSearchKey = GemsAssets.Bonus1DescriptionSearchKey;

	}
	
	/// <summary>
	/// Because this object survives scene loads, the market canvas is hidden after every newly
	/// loaded scene so it does not stay open across a transition.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		ChangeMarketCanvasGroupActiveState (false);
	}
}
