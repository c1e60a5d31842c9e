namespace Soomla.Store.Example
{
    /// <summary>
    /// The store's items: packs of gems, by the item ids the shop's ItemUI rows carry.
    /// </summary>
    public class ItemAssets : IStoreAssets
    {
        public const string GEMS_10_PACK_ID = "gems_10";
        public const string GEMS_50_PACK_ID = "gems_50";
        public const string GEMS_100_PACK_ID = "gems_100";

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[] {
                new VirtualCurrencyPack("10 Gems", GEMS_10_PACK_ID, 10),
                new VirtualCurrencyPack("50 Gems", GEMS_50_PACK_ID, 50),
                new VirtualCurrencyPack("100 Gems", GEMS_100_PACK_ID, 100)
            };
        }
    }
}
