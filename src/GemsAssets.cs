/*
 * Defines the store catalog handed to the Soomla Store through IStoreAssets. It holds one virtual
 * currency, single-use goods priced in that currency, lifetime goods and currency packs bought
 * with real money, and one category. Every coin price and every pack refers to the currency by the
 * string in BonusPointsItemId. That string has to equal the item id given to GoldenCoins, or
 * prices and pack grants would name a currency that is not in the catalog. The Get methods only
 * wrap the static objects into arrays, so the catalog is fixed once the class is initialized, and
 * static initializers run in textual order.
 */
using System.Collections.Generic;
using Soomla.Store;
using System.Linq;
public class GemsAssets : IStoreAssets
{
    /// <summary>
    /// Returns a fixed version number for this catalog as part of the IStoreAssets contract.
    /// </summary>
    public int GetVersion() { return 36; }

    /// <summary>
    /// The only currency in the catalog. Its item id must stay identical to BonusPointsItemId,
    /// because every price and pack below refers to the currency through that constant, not through
    /// this object.
    /// </summary>
    public static VirtualCurrency GoldenCoins = new VirtualCurrency(
        "Golden Coins",													// name
        "Golden Coins",	
        "currency_gc"							           	// item id
    );

    /// <summary>
    /// Real-money prices passed to PurchaseWithMarket, each paired with the product id declared
    /// next to its item. MediumGoldPackProductCost and NoAdsLifetimeProductCost have the same value
    /// but belong to different products.
    /// </summary>
    public const double TinyGoldPackProductCost = (0.99);
    public const double SmalGoldPackProductCost = (1.99);
    public const double MediumGoldPackProductCost = (2.99);
    public const double LargeGoldPackProductCost = (6.99);
    public const double UltimateGoldPackProductCost = (9.99);
    public const double NoAdsLifetimeProductCost = (2.99);
    public const double EasyModeProductCost = (4.99);
    /// <summary>
    /// Currency id used as the price unit of the bonus and achievement goods and as the currency
    /// credited by every pack.
    /// </summary>
    public const string BonusPointsItemId = "currency_gc";

    /// <summary>
    /// Item ids of the three bonus goods. InAppManager reads balances and takes items by these ids,
    /// so changing one changes which inventory entry its buttons use.
    /// </summary>
    public const string Bonus1ItemId = "bonus1";
    public const string Bonus2ItemId = "bonus2";
    public const string Bonus3ItemId = "bonus3";
    /// <summary>
    /// Item ids of the nine achievement goods, the keys under which their balances are kept.
    /// </summary>
    public const string Achievment1ItemId = "pointsReached500000";
    public const string Achievment2ItemId = "pointsReached5000000";
    public const string Achievment3ItemId = "pointsReached15000000";
    public const string Achievment4ItemId = "gemsEnchanter";
    public const string Achievment5ItemId = "bombCrafter";
    public const string Achievment6ItemId = "slowpok";
    public const string Achievment7ItemId = "monochrome";
    public const string Achievment8ItemId = "baggart";
    public const string Achievment9ItemId = "donater";

    /// <summary>
    /// Coin prices of the bonus goods. These are static fields, not constants, so the Bonus good
    /// initializers below see these values only because they are declared above them; moved below,
    /// the goods would be built with a price of 0. Example: a Small Gold Pack gives 500 coins,
    /// enough for one Level Extension at 300 with 200 left, but not for a Hummer at 600.
    /// </summary>
    public static int BonusGood1Cost = 300;
    public static int BonusGood2Cost = 600;
    public static int BonusGood3Cost = 600;

    /// <summary>
    /// Lookup keys for bonus titles and descriptions, kept apart from the literal names and
    /// descriptions passed to the goods below.
    /// </summary>
    public const string Bonus1TitleSearchKey = "bonus1_title";
    public const string Bonus1DescriptionSearchKey = "bonus1_description";
    public const string Bonus2TitleSearchKey = "bonus2_title";
    public const string Bonus2DescriptionSearchKey = "bonus2_description";
    public const string Bonus3TitleSearchKey = "bonus3_title";
    public const string Bonus3DescriptionSearchKey = "bonus3_description";

    /// <summary>
    /// Priced at BonusGood1Cost coins of the BonusPointsItemId currency. The catalog only tracks
    /// its balance; InAppManager applies the effect by adding 10 turns or 30 seconds.
    /// </summary>
    public static VirtualGood Bonus1Good = new SingleUseVG(
        "Level Extension",														// name    
        "Gives customers 30 seconds of additional time or 10 turns",								// description
        Bonus1ItemId,                                                // item id 
        new PurchaseWithVirtualItem(BonusPointsItemId, BonusGood1Cost)
    );

    /// <summary>
    /// Costs 600 coins. When used, InAppManager sets GameField's destroyAnyCristal mode.
    /// </summary>
    public static VirtualGood Bonus2Good = new SingleUseVG(
        "Hummer",														// name    
        "Destroys any crystal on the game field",								// description
        Bonus2ItemId,                                                // item id 
        new PurchaseWithVirtualItem(BonusPointsItemId, BonusGood2Cost)
    );

    /// <summary>
    /// All achievement goods share AchievmentsCost (2000 coins). AchievmentsCost is a const, so
    /// using it before its declaration at the end of the class is fine; a static field would still
    /// read 0 here.
    /// </summary>
    public static VirtualGood Achievment1Good = new SingleUseVG(
        "Crystal Collector lv1",														// name    
        "In total for all levels from the beginning of the game, the user scored 500000 points",								// description
        Achievment1ItemId,                                                // item id 
        new PurchaseWithVirtualItem(BonusPointsItemId, AchievmentsCost)
    );

    /// <summary>
    /// The second and third collector goods differ from the first only in item id and in the point
    /// threshold named in the description.
    /// </summary>
    public static VirtualGood Achievment2Good = new SingleUseVG(
        "Crystal Collector lv2",														// name    
        "In total for all levels from the beginning of the game, the user scored 5000000 points",								// description
        Achievment2ItemId,                                                // item id 
        new PurchaseWithVirtualItem(BonusPointsItemId, AchievmentsCost)
    );

    public static VirtualGood Achievment3Good = new SingleUseVG(
        "Crystal Collector lv3",														// name    
        "In total for all levels from the beginning of the game, the user scored 15000000 points",								// description
        Achievment3ItemId,                                                // item id 
        new PurchaseWithVirtualItem(BonusPointsItemId, AchievmentsCost)
    );

    public static VirtualGood Achievment4Good = new SingleUseVG(
        "Alchemist",														// name    
        "The level is completed only if there are eleven improved gems left",								// description
        Achievment4ItemId,                                                // item id 
        new PurchaseWithVirtualItem(BonusPointsItemId, AchievmentsCost)
    );

    public static VirtualGood Achievment5Good = new SingleUseVG(
        "Bomberman",														// name    
        "The level is completed only if there are four bonus gems lefts",								// description
        Achievment5ItemId,                                                // item id 
        new PurchaseWithVirtualItem(BonusPointsItemId, AchievmentsCost)
    );

    public static VirtualGood Achievment6Good = new SingleUseVG(
        "Slowpoke",														// name    
        "The level is completed in classical mode which duration exceeded ten minutes",								// description
        Achievment6ItemId,                                                // item id 
        new PurchaseWithVirtualItem(BonusPointsItemId, AchievmentsCost)
    );

    public static VirtualGood Achievment7Good = new SingleUseVG(
        "Monochrome gem",														// name    
        "The user matched nine threes of one color within one level.",								// description
        Achievment7ItemId,                                                // item id 
        new PurchaseWithVirtualItem(BonusPointsItemId, AchievmentsCost)
    );

    public static VirtualGood Achievment8Good = new SingleUseVG(
        "Braggart",														// name    
        "The user five times published the results of his achievements on social networks",								// description
        Achievment8ItemId,                                                // item id 
        new PurchaseWithVirtualItem(BonusPointsItemId, AchievmentsCost)
    );

    /// <summary>
    /// Last achievement good. Like the others it is returned by GetGoods, but no achievement is in
    /// GeneralCategory.
    /// </summary>
    public static VirtualGood Achievment9Good = new SingleUseVG(
        "Richie Rich",														// name    
        "The user seven times used the option bought by means of the module with in-app purchases",								// description
        Achievment9ItemId,                                                // item id 
        new PurchaseWithVirtualItem(BonusPointsItemId, AchievmentsCost)
    );

    /// <summary>
    /// Declared after the achievements, but listed with the other bonuses in GetGoods and
    /// GeneralCategory. It costs 600 coins, and InAppManager turns it into GameField's freeMove
    /// mode.
    /// </summary>
    public static VirtualGood Bonus3Good = new SingleUseVG(
        "Free Move",														// name    
        "Swaps any neighbor crystals on the game field",								// description
        Bonus3ItemId,                                                // item id 
        new PurchaseWithVirtualItem(BonusPointsItemId, BonusGood3Cost)
    );
    
    
    
    /** Virtual Currency Packs **/

    public const string TinyGoldPackProductId = "gems.tinygoldpack";
    /// <summary>
    /// Each pack has two ids: the product id sent to the market with the real-money price, and the
    /// item id used inside the catalog and the category. This pack gives 100 coins for 0.99.
    /// </summary>
    public const string TinyGoldPackId = "tiny_gold_pack";	
    public static VirtualCurrencyPack TinyGoldPack = new VirtualCurrencyPack(
        "Tiny Gold Pack",								// name
        "100 Golden Coins",	
        TinyGoldPackId,                           // item id
        100,                                            // number of currencies in the pack
        BonusPointsItemId,                 // the currency associated with this pack
        new PurchaseWithMarket(TinyGoldPackProductId, TinyGoldPackProductCost)
    );

    public const string SmalGoldPackProductId = "gems.smallgoldpack";
    /// <summary>
    /// 500 coins for SmalGoldPackProductCost (1.99).
    /// </summary>
    public const string SmalGoldPackId = "smal_gold_pack";
    public static VirtualCurrencyPack SmallGoldPack = new VirtualCurrencyPack(
        "Small Gold Pack",								// name
        "500 Golden Coins",	
        SmalGoldPackId,                           // item id
        500,                                            // number of currencies in the pack
        BonusPointsItemId,                 // the currency associated with this pack
        new PurchaseWithMarket(SmalGoldPackProductId, SmalGoldPackProductCost)
    );

    /// <summary>
    /// 3000 coins for 2.99, which is six times the coins of the small pack for 1.00 more.
    /// </summary>
    public const string MediumGoldPackProductId = "gems.mediumgoldpack";
    public const string MediumGoldPackId = "medium_gold_pack";
    public static VirtualCurrencyPack MediumGoldPack = new VirtualCurrencyPack(
        "Medium Gold Pack",								// name
        "3000 Golden Coins",	
        MediumGoldPackId,                           // item id
        3000,                                            // number of currencies in the pack
        BonusPointsItemId,                 // the currency associated with this pack
        new PurchaseWithMarket(MediumGoldPackProductId, MediumGoldPackProductCost)
    );

    /// <summary>
    /// The market product is identified only by this exact string. The pack gives 5000 coins for
    /// 6.99.
    /// </summary>
    public const string LargeGoldPackProductId = "gems.largegoldpack.new";
    public const string LargeGoldPackId = "large_gold_pack_id";
    public static VirtualCurrencyPack LargeGoldPack = new VirtualCurrencyPack(
        "Large Gold Pack",								// name
        "5000 Golden Coins",	
        LargeGoldPackId,                           // item id
        5000,                                            // number of currencies in the pack
        BonusPointsItemId,                 // the currency associated with this pack
        new PurchaseWithMarket(LargeGoldPackProductId, LargeGoldPackProductCost)
    );

    public const string UltimateGoldPackProductId = "gems.ultimategoldpack";
    public const string UltimateGoldPackId = "ultimate_gold_pack_id";	
    /// <summary>
    /// 15000 coins for 9.99, three times the large pack for 3.00 more. It is the last of the five
    /// packs returned by GetCurrencyPacks.
    /// </summary>
    public static VirtualCurrencyPack UltimateGoldPack = new VirtualCurrencyPack(
        "Ultimate Gold Pack",							// name
        "15000 Golden Coins",	
        UltimateGoldPackId,                           // item id
        15000,                                            // number of currencies in the pack
        BonusPointsItemId,                 // the currency associated with this pack
        new PurchaseWithMarket(UltimateGoldPackProductId, UltimateGoldPackProductCost)
    );

    /// <summary>
    /// A single category that groups the three bonus goods, all five packs and the two lifetime
    /// goods by item id; the achievement goods are left out. NoAdsLifetimeId and EasyModeId are
    /// consts, so they can be referenced before their declaration. The Bonus goods read here are
    /// already built by the initializers above.
    /// </summary>
    public static VirtualCategory GeneralCategory = new VirtualCategory(
            "General", new List<string>() {
				Bonus1Good.ItemId,
				Bonus2Good.ItemId,
				Bonus3Good.ItemId,
				TinyGoldPackId, 
				SmalGoldPackId,
				MediumGoldPackId,
				LargeGoldPackId,
				UltimateGoldPackId,
				NoAdsLifetimeId,
				EasyModeId
			}
    );
	
	/// <summary>
	/// Only GoldenCoins is returned, so every currency reference in the catalog must resolve to it.
	/// </summary>
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[] {GoldenCoins};
	}
	
	/// <summary>
	/// Collects every virtual good into one array in a fixed order: bonuses, then achievements,
	/// then the two lifetime goods. A good defined above but missing from this list is not part of
	/// the returned catalog. The list is rebuilt on each call.
	/// </summary>
	public VirtualGood[] GetGoods(){
		List<VirtualGood> allGames = new List<VirtualGood>() { Bonus1Good, Bonus2Good, Bonus3Good, Achievment1Good, Achievment2Good, Achievment3Good,Achievment4Good,Achievment5Good,Achievment6Good,Achievment7Good,Achievment8Good,Achievment9Good,NoAdsLtvg,EasyModeInApp}; 
		return allGames.ToArray();
	}
	
	/// <summary>
	/// Returns the five packs ordered from smallest to largest coin amount.
	/// </summary>
	public VirtualCurrencyPack[] GetCurrencyPacks(){
		return new VirtualCurrencyPack[] {TinyGoldPack, SmallGoldPack, MediumGoldPack, LargeGoldPack, UltimateGoldPack};
	}
	
	public VirtualCategory[] GetCategories(){
		return new VirtualCategory[] { GeneralCategory };
	}

    /// <summary>
    /// A lifetime good bought once with real money. Unlike the single-use goods, it has a market
    /// price instead of a coin price.
    /// </summary>
    public const string NoAdsLifetimeProductId = "gems.noads";
    public const string NoAdsLifetimeId = "no_ads";	
    public static VirtualGood NoAdsLtvg = new LifetimeVG(
        "No Ads",														// name
        "No More Ads",									// description
        NoAdsLifetimeId,						        // item id
        new PurchaseWithMarket(NoAdsLifetimeProductId, NoAdsLifetimeProductCost) //the way this virtual good is purchased
    );

    public const string EasyModeProductId = "gems.easymode";
    public const string EasyModeId = "easy_mode";
    /// <summary>
    /// Second lifetime good, bought with real money for EasyModeProductCost (4.99).
    /// </summary>
    public static VirtualGood EasyModeInApp = new LifetimeVG(
        "Easy Mode",                                                        // name
        "Destroy one color in game",                                    // description
        EasyModeId,                                                 // item id
        new PurchaseWithMarket(EasyModeProductId, EasyModeProductCost) //the way this virtual good is purchased
    );

    /// <summary>
    /// Coin price shared by all nine achievement goods. Being a const, its value is available to
    /// the initializers above even though it is declared last.
    /// </summary>
    public const int AchievmentsCost = 2000;
}
