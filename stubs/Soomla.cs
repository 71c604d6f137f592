// Stand-in for the in-app store SDK: the catalogue that the game registers, balances kept in
// memory, purchases priced in a virtual currency, and market (real money) purchases that go to
// Billing, the stand-in of the app store's billing service.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public abstract class VirtualItem
    {
        public string Name, Description, ItemId;
        protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public abstract class PurchaseType { }

    public class PurchaseWithVirtualItem : PurchaseType
    {
        public string TargetItemId;
        public int Amount;
        public PurchaseWithVirtualItem(string targetItemId, int amount) { TargetItemId = targetItemId; Amount = amount; }
    }

    public class MarketItem
    {
        public string ProductId;
        public double Price;
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public MarketItem MarketItem;
        public PurchaseWithMarket(string productId, double price) { MarketItem = new MarketItem { ProductId = productId, Price = price }; }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId) { PurchaseType = purchaseType; }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class SingleUseVG : VirtualGood
    {
        public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public int CurrencyAmount;
        public string CurrencyItemId;
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { CurrencyAmount = currencyAmount; CurrencyItemId = currencyItemId; }
    }

    public class VirtualCategory
    {
        public string Name;
        public List<string> GoodItemIds;
        public VirtualCategory(string name, List<string> goodItemIds) { Name = name; GoodItemIds = goodItemIds; }
    }

    public class InsufficientFundsException : Exception
    {
        public InsufficientFundsException(string itemId) : base("not enough " + itemId) { }
    }

    public static class StoreEvents
    {
        public static event Action OnSoomlaStoreInitialized;
        public static event Action<PurchasableVirtualItem> OnItemPurchased;

        internal static void Initialized() { if (OnSoomlaStoreInitialized != null) OnSoomlaStoreInitialized(); }
        internal static void Purchased(PurchasableVirtualItem item) { if (OnItemPurchased != null) OnItemPurchased(item); }
    }

    public static class SoomlaStore
    {
        /// <summary>
        /// Only currencies, goods and packs are registered, so the version and the categories are
        /// dropped; the real store keeps the categories for its lookups.
        /// </summary>
        public static void Initialize(IStoreAssets assets)
        {
            foreach (VirtualItem item in assets.GetCurrencies().Cast<VirtualItem>().Concat(assets.GetGoods()).Concat(assets.GetCurrencyPacks()))
                StoreInfo.items[item.ItemId] = item;
            StoreEvents.Initialized();
        }
    }

    public static class StoreInfo
    {
        internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

        public static VirtualItem GetItemByItemId(string itemId)
        {
            VirtualItem item;
            // An unknown id throws ArgumentException here, while the real store throws
            // VirtualItemNotFoundException.
            if (!items.TryGetValue(itemId, out item)) throw new ArgumentException("no store item " + itemId);
            return item;
        }
    }

    public static class StoreInventory
    {
        /// <summary>
        /// Balances live only in this dictionary for the process, while the real inventory keeps
        /// them in the device's storage across runs.
        /// </summary>
        static Dictionary<string, int> balances = new Dictionary<string, int>();

        public static int GetItemBalance(string itemId)
        {
            int balance;
            balances.TryGetValue(StoreInfo.GetItemByItemId(itemId).ItemId, out balance);
            return balance;
        }

        public static void GiveItem(string itemId, int amount) { balances[itemId] = GetItemBalance(itemId) + amount; }
        public static void TakeItem(string itemId, int amount) { balances[itemId] = Math.Max(0, GetItemBalance(itemId) - amount); }

        /// <summary>
        /// A virtual price is taken from its currency, or InsufficientFundsException is thrown; a
        /// market price goes to billing, and nothing is given unless it answers paid.
        /// </summary>
        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
            PurchaseWithVirtualItem price = item.PurchaseType as PurchaseWithVirtualItem;
            if (price != null)
            {
                if (GetItemBalance(price.TargetItemId) < price.Amount) throw new InsufficientFundsException(price.TargetItemId);
                TakeItem(price.TargetItemId, price.Amount);
            }
            else if (!Billing.Charge(((PurchaseWithMarket)item.PurchaseType).MarketItem))
            {
                return;
            }
            VirtualCurrencyPack pack = item as VirtualCurrencyPack;
            if (pack != null) GiveItem(pack.CurrencyItemId, pack.CurrencyAmount);
            else GiveItem(itemId, 1);
            StoreEvents.Purchased(item);
        }
    }

    /// <summary>
    /// Stand-in for the app store's billing service: every charge answers unpaid. Only a test's
    /// own call may set answerPaid.
    /// </summary>
    public static class Billing
    {
        internal static bool answerPaid;

        internal static bool Charge(MarketItem item)
        {
            Console.WriteLine("billing: " + item.ProductId + " for " + item.Price + " answered " + (answerPaid ? "paid" : "unpaid"));
            return answerPaid;
        }
    }
}
