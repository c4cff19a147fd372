// Stand-in for the Soomla store (a billing service, not rebuilt): it keeps the store assets and
// answers every market purchase unpaid. Only a test may set StoreInventory.marketPays; then a
// bought pack's amount is added to its currency and OnCurrencyBalanceChanged is raised.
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

    public class VirtualCurrency
    {
        public string name;
        public string itemId;

        /// <summary>
        /// The description argument is dropped in this stub, while Soomla's virtual items keep it.
        /// </summary>
        public VirtualCurrency(string name, string description, string itemId)
        {
            this.name = name;
            this.itemId = itemId;
        }
    }

    public class VirtualGood
    {
    }

    public class VirtualCategory
    {
    }

    public class MarketItem
    {
        public string productId;
        public double price;
    }

    public class PurchaseWithMarket
    {
        public MarketItem marketItem;

        public PurchaseWithMarket(string productId, double price)
        {
            marketItem = new MarketItem { productId = productId, price = price };
        }
    }

    public class VirtualCurrencyPack
    {
        public string name;
        public string itemId;
        public int amount;
        public string currencyItemId;
        public PurchaseWithMarket purchase;

        public VirtualCurrencyPack(string name, string description, string itemId, int amount, string currencyItemId, PurchaseWithMarket purchase)
        {
            this.name = name;
            this.itemId = itemId;
            this.amount = amount;
            this.currencyItemId = currencyItemId;
            this.purchase = purchase;
        }
    }

    public static class StoreEvents
    {
        public static event Action OnSoomlaStoreInitialized;
        public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        /// <summary>
        /// Never raised in this stub; Soomla raises it after refreshing item prices from the
        /// market.
        /// </summary>
        public static event Action<List<MarketItem>> OnMarketItemsRefreshFinished;

        internal static void Initialized()
        {
            if (OnSoomlaStoreInitialized != null) OnSoomlaStoreInitialized();
        }

        internal static void BalanceChanged(VirtualCurrency currency, int balance, int added)
        {
            if (OnCurrencyBalanceChanged != null) OnCurrencyBalanceChanged(currency, balance, added);
        }
    }

    public static class SoomlaStore
    {
        internal static IStoreAssets assets;

        /// <summary>
        /// Only stores the assets, writes a line and raises OnSoomlaStoreInitialized at once;
        /// Soomla also sets up market billing here.
        /// </summary>
        public static void Initialize(IStoreAssets storeAssets)
        {
            assets = storeAssets;
            Host.Write("store: " + assets.GetCurrencyPacks().Length + " coin packs");
            StoreEvents.Initialized();
        }
    }

    public static class StoreInventory
    {
        public static bool marketPays;
        static Dictionary<string, int> balances = new Dictionary<string, int>();

        public static void BuyItem(string itemId)
        {
            var pack = SoomlaStore.assets.GetCurrencyPacks().First(p => p.itemId == itemId);
            if (!marketPays)
            {
                Host.Write("market: " + pack.purchase.marketItem.productId + " not paid, nothing credited");
                return;
            }
            var currency = SoomlaStore.assets.GetCurrencies().First(c => c.itemId == pack.currencyItemId);
            int balance;
            balances.TryGetValue(currency.itemId, out balance);
            balances[currency.itemId] = balance + pack.amount;
            StoreEvents.BalanceChanged(currency, balance + pack.amount, pack.amount);
        }
    }
}
