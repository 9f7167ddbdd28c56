/*
 * Defines the store economy that is handed to SoomlaStore.Initialize. It has one virtual currency,
 * a no-ads lifetime good sold through the app market, and thirteen lifetime characters, each
 * bought with 100 units of that currency. The static fields hold the item objects, and the
 * IStoreAssets methods return them as arrays, with no currency packs or categories.
 */
using Soomla.Store;

/// <summary>
/// This class is used to initialize your game economy.
/// It contains the initial definitions of your virtual currencies, virtual goods, etc.
/// </summary>
public class IStoreCredits : IStoreAssets {
    /** Virtual-Currencies */
    public static VirtualCurrency VIRTUAL_CURRENCY = new VirtualCurrency("Currency", string.Empty, "vc");

    /** Virtual Goods */
    public static VirtualGood NO_ADS_LTVG = new LifetimeVG("No Ads", "No More Ads!", IStoreIDS.REMOVE_AD,
        new PurchaseWithMarket(IStoreIDS.BUILD_ID + ".removead", 0.99));

    /// <summary>
    /// Every character is priced in the item whose id is IStoreIDS.VIRTUAL_CURRENCY. That id must
    /// stay equal to the "vc" id given to VIRTUAL_CURRENCY so the price refers to the defined
    /// currency.
    /// </summary>
    public static VirtualGood CHAR_0 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_0,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    public static VirtualGood CHAR_1 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_1,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    public static VirtualGood CHAR_2 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_2,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    public static VirtualGood CHAR_3 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_3,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    public static VirtualGood CHAR_4 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_4,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    public static VirtualGood CHAR_5 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_5,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    public static VirtualGood CHAR_6 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_6,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    public static VirtualGood CHAR_7 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_7,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    public static VirtualGood CHAR_8 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_8,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    public static VirtualGood CHAR_9 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_9,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    public static VirtualGood CHAR_10 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_10,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    public static VirtualGood CHAR_11 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_11,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    public static VirtualGood CHAR_12 = new LifetimeVG("Character", string.Empty, IStoreIDS.CHARACTER_12,
        new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, 100));

    /// <summary>
    /// Asset version reported to the store library together with these definitions.
    /// </summary>
    public int GetVersion() {
        return 2;
    }

    /// <summary>
    /// Each call builds a new array, but the array holds the same static item objects every time.
    /// </summary>
    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[] { VIRTUAL_CURRENCY };
    }

    /// <summary>
    /// Only goods listed here are handed to the store, in this order: no-ads first, then characters
    /// 0 to 12. A good declared above but left out of this array is not passed on.
    /// </summary>
    public VirtualGood[] GetGoods() {
        return new VirtualGood[] { NO_ADS_LTVG, CHAR_0, CHAR_1, CHAR_2, CHAR_3, CHAR_4,CHAR_5,CHAR_6,CHAR_7,CHAR_8,CHAR_9,
            CHAR_10,CHAR_11,CHAR_12};
    }

    /// <summary>
    /// Unused asset kinds are returned as empty arrays rather than null.
    /// </summary>
    public VirtualCurrencyPack[] GetCurrencyPacks() {
        return new VirtualCurrencyPack[] { };
    }

    public VirtualCategory[] GetCategories() {
        return new VirtualCategory[] { };
    }
}
