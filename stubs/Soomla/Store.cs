// Stand-in for the Soomla store plugin (Soomla.Store), a small working replacement: the economy's
// asset classes, SoomlaStore, StoreInventory and StoreEvents. Balances are kept in the store's own
// file under persistentDataPath, not in PlayerPrefs. Market prices go to the Market stand-in below,
// which answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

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
        public readonly string Name, Description;
        public string ID { get; }
        protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ID = itemId; }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public abstract class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        public readonly string ProductId;
        public readonly double Price;
        public PurchaseWithMarket(string productId, double price) { ProductId = productId; Price = price; }
    }

    public class PurchaseWithVirtualItem : PurchaseType
    {
        public readonly string TargetItemId;
        public readonly int Amount;
        public PurchaseWithVirtualItem(string targetItemId, int amount) { TargetItemId = targetItemId; Amount = amount; }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public readonly PurchaseType PurchaseType;
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId) { PurchaseType = purchaseType; }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    /// <summary>Owned for life: its balance is 1 once given or bought.</summary>
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    /// <summary>
    /// Both are empty in this stub, unlike Soomla, where a currency pack carries its amount and
    /// currency id and a category its goods.
    /// </summary>
    public class VirtualCurrencyPack { }
    public class VirtualCategory { }

    public class VirtualItemNotFoundException : Exception
    {
        public VirtualItemNotFoundException(string itemId) : base("No virtual item with id " + itemId) { }
    }

    public class InsufficientFundsException : Exception
    {
        public InsufficientFundsException(string itemId) : base("Not enough to buy " + itemId) { }
    }

    public static class StoreEvents
    {
        public static event Action OnSoomlaStoreInitialized = delegate { };
        public static event Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
        public static event Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
        public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
        public static event Action<int> OnUnexpectedStoreError = delegate { };
        public static event Action OnRestoreTransactionsStarted = delegate { };
        public static event Action<bool> OnRestoreTransactionsFinished = delegate { };
        public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };

        internal static void Clear()
        {
            OnSoomlaStoreInitialized = delegate { }; OnItemPurchaseStarted = delegate { }; OnItemPurchased = delegate { };
            OnMarketPurchaseCancelled = delegate { }; OnUnexpectedStoreError = delegate { }; OnRestoreTransactionsStarted = delegate { };
            OnRestoreTransactionsFinished = delegate { }; OnCurrencyBalanceChanged = delegate { };
        }

        internal static void Initialized() => OnSoomlaStoreInitialized();
        internal static void PurchaseStarted(PurchasableVirtualItem pv) => OnItemPurchaseStarted(pv);
        /// <summary>
        /// The payload is always empty here, unlike Soomla, which passes the purchase's payload.
        /// </summary>
        internal static void Purchased(PurchasableVirtualItem pv) => OnItemPurchased(pv, "");
        internal static void Cancelled(PurchasableVirtualItem pv) => OnMarketPurchaseCancelled(pv);
        internal static void RestoreStarted() => OnRestoreTransactionsStarted();
        internal static void RestoreFinished(bool success) => OnRestoreTransactionsFinished(success);
        internal static void BalanceChanged(VirtualCurrency c, int balance, int added) => OnCurrencyBalanceChanged(c, balance, added);
    }

    public static class SoomlaStore
    {
        internal static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();
        public static bool Initialized { get; private set; }

        public static void Initialize(IStoreAssets assets)
        {
            items.Clear();
            // Currency packs and categories are not read here, unlike Soomla, which registers them
            // too.
            foreach (VirtualItem i in assets.GetCurrencies()) items[i.ID] = i;
            foreach (VirtualItem i in assets.GetGoods()) items[i.ID] = i;
            StoreInventory.Load();
            Initialized = true;
            StoreEvents.Initialized();
        }

        /// <summary>Asks the market for what was paid; gives those goods back.</summary>
        public static void RestoreTransactions()
        {
            // Restoring finishes at once and always reports success here, unlike Soomla, which
            // asks the billing service and can report failure.
            StoreEvents.RestoreStarted();
            foreach (var good in items.Values.OfType<VirtualGood>())
                if (good.PurchaseType is PurchaseWithMarket m && Market.IsPaid(m.ProductId)) StoreInventory.GiveItem(good.ID, 1);
            StoreEvents.RestoreFinished(true);
        }

        internal static void Reset()
        {
            Initialized = false;
            items.Clear();
            StoreEvents.Clear();
            Market.paid.Clear();
        }
    }

    public static class StoreInventory
    {
        static Dictionary<string, int> balances = new Dictionary<string, int>();

        internal static void Load()
        {
            balances = new Dictionary<string, int>();
            foreach (var p in SaveFile.Read("store.txt"))
                if (int.TryParse(p.Value, out int b)) balances[p.Key] = b;
        }

        static void Save() => SaveFile.Write("store.txt", balances);

        static VirtualItem Item(string itemId)
        {
            if (!SoomlaStore.Initialized) throw new InvalidOperationException("The store is not initialized");
            if (!SoomlaStore.items.TryGetValue(itemId, out var item)) throw new VirtualItemNotFoundException(itemId);
            return item;
        }

        public static int GetItemBalance(string itemId)
        {
            Item(itemId);
            return balances.TryGetValue(itemId, out int b) ? b : 0;
        }

        public static void GiveItem(string itemId, int amount)
        {
            var item = Item(itemId);
            if (item is LifetimeVG) { if (amount > 0) Set(item, 1, 1); }
            else Set(item, GetItemBalance(itemId) + amount, amount);
        }

        public static void BuyItem(string itemId)
        {
            if (!(Item(itemId) is PurchasableVirtualItem pv)) throw new VirtualItemNotFoundException(itemId);
            StoreEvents.PurchaseStarted(pv);
            if (pv.PurchaseType is PurchaseWithVirtualItem price)
            {
                if (GetItemBalance(price.TargetItemId) < price.Amount) throw new InsufficientFundsException(itemId);
                GiveItem(price.TargetItemId, -price.Amount);
                GiveItem(pv.ID, 1);
                StoreEvents.Purchased(pv);
            }
            else if (pv.PurchaseType is PurchaseWithMarket market)
            {
                // A market purchase ends at once here: the item is bought only if the product was
                // marked paid, and the purchase is cancelled otherwise. Soomla instead opens the
                // market's billing flow and reports the result later.
                if (Market.IsPaid(market.ProductId))
                {
                    GiveItem(pv.ID, 1);
                    StoreEvents.Purchased(pv);
                }
                else StoreEvents.Cancelled(pv);
            }
        }

        static void Set(VirtualItem item, int balance, int added)
        {
            balances[item.ID] = balance;
            Save();
            if (item is VirtualCurrency c) StoreEvents.BalanceChanged(c, balance, added);
        }
    }

    /// <summary>
    /// The market (billing) stand-in: it answers unpaid. Only a test's own call marks a product paid.
    /// </summary>
    public static class Market
    {
        internal static readonly HashSet<string> paid = new HashSet<string>();
        public static void MarkPaid(string productId) => paid.Add(productId);
        internal static bool IsPaid(string productId) => paid.Contains(productId);
    }
}
