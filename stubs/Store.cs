// Plain stand-in for the Soomla store (billing), which cannot be had here: an unknown item id
// throws, and a known one is never paid for.
using System;

namespace Soomla.Store {
    public class VirtualCurrencyPack {
        public readonly string Name, ItemId;
        public readonly int CurrencyAmount;

        public VirtualCurrencyPack(string name, string itemId, int currencyAmount) {
            Name = name;
            ItemId = itemId;
            CurrencyAmount = currencyAmount;
        }
    }

    public interface IStoreAssets {
        VirtualCurrencyPack[] GetCurrencyPacks();
    }

    public static class SoomlaStore {
        internal static IStoreAssets assets;

        public static void Initialize(IStoreAssets storeAssets) { assets = storeAssets; }
    }

    public static class StoreInventory {
        public static void BuyItem(string itemId) {
            if (SoomlaStore.assets == null || !Array.Exists(SoomlaStore.assets.GetCurrencyPacks(), pack => pack.ItemId == itemId)) {
                throw new ArgumentException("no store item " + itemId);
            }
            Console.WriteLine("store: " + itemId + " not paid");
        }
    }
}
