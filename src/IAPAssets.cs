using UnityEngine;

/// <summary>
/// Store assets registered with Soomla: one currency and five coin packs, with no goods or
/// categories.
/// </summary>
public class IAPAssets : Soomla.Store.IStoreAssets {
	public int GetVersion() {
		// Soomla compares this version to decide whether stored asset metadata must be refreshed,
		// so raise it whenever the assets below change.
		return 0;
	}
	
	public Soomla.Store.VirtualCurrency[] GetCurrencies() {
		return new Soomla.Store.VirtualCurrency[]{PSYCHO_CURRENCY};
	}
	
	public Soomla.Store.VirtualGood[] GetGoods() {
		return new Soomla.Store.VirtualGood[]{};
	}
	
	public Soomla.Store.VirtualCurrencyPack[] GetCurrencyPacks() {
		return new Soomla.Store.VirtualCurrencyPack[]{HANDFUL_PACK, PILE_PACK, BAG_PACK, SACK_PACK, CHEST_PACK};
	}
	
	public Soomla.Store.VirtualCategory[] GetCategories() {
		return new Soomla.Store.VirtualCategory[]{};
	}
	
	/** Static Final Members **/
	
	public const string PSYCHO_CURRENCY_ITEM_ID        = "psycho_coins";
	
	/// <summary>
	/// These product ids match the item ids and market ids passed inline in the packs below. Change
	/// each pair together or purchases will not map to a pack.
	/// </summary>
	public const string HANDFUL_PACK_PRODUCT_ID        = "handful_of_coins";
	public const string PILE_PACK_PRODUCT_ID           = "pile_of_coins";
	public const string BAG_PACK_PRODUCT_ID            = "bag_of_coins";
	public const string SACK_PACK_PRODUCT_ID           = "sack_of_coins";
	public const string CHEST_PACK_PRODUCT_ID          = "chest_of_coins";
	
	/** Virtual Currencies **/
	
	public static Soomla.Store.VirtualCurrency PSYCHO_CURRENCY = new Soomla.Store.VirtualCurrency (
		"Coins",                           // name
		"Coins",                          // description
		"psycho_coins"                // item id
		);
	

	/// <summary>
	/// Per-dollar value rises with pack size: 1000 coins for 0.99 is about 1010 per dollar, while
	/// 15000 for 7.99 is about 1877.
	/// </summary>
	public static Soomla.Store.VirtualCurrencyPack HANDFUL_PACK = new Soomla.Store.VirtualCurrencyPack(
		"Handful of Coins",              // name
		"Handful of Coins",              // description
		"handful_of_coins",             // item id
		1000,                         // number of currencies in the pack
		"psycho_coins",                // the currency associated with this pack
		new Soomla.Store.PurchaseWithMarket("handful_of_coins", 0.99)); // the way this pack should be purchased
	
	public static Soomla.Store.VirtualCurrencyPack PILE_PACK = new Soomla.Store.VirtualCurrencyPack(
		"Pile of Coins",              // name
		"Pile of Coins",                 // description
		"pile_of_coins",             // item id
		2500,                         // number of currencies in the pack
		"psycho_coins",                // the currency associated with this pack
		new Soomla.Store.PurchaseWithMarket("pile_of_coins", 1.99)); // the way this pack should be purchased
	
	public static Soomla.Store.VirtualCurrencyPack BAG_PACK = new Soomla.Store.VirtualCurrencyPack(
		"Bag of Coins",              // name
		"Bag of Coins",                  // description
		"bag_of_coins",             // item id
		6000,                         // number of currencies in the pack
		"psycho_coins",                // the currency associated with this pack
		new Soomla.Store.PurchaseWithMarket("bag_of_coins", 3.99)); // the way this pack should be purchased
	
	public static Soomla.Store.VirtualCurrencyPack SACK_PACK = new Soomla.Store.VirtualCurrencyPack(
		"Sack of Coins",              // name
		"Sack of Coins",                 // description
		"sack_of_coins",             // item id
		10000,                        // number of currencies in the pack
		"psycho_coins",                // the currency associated with this pack
		new Soomla.Store.PurchaseWithMarket("sack_of_coins", 5.99)); // the way this pack should be purchased
	
	public static Soomla.Store.VirtualCurrencyPack CHEST_PACK = new Soomla.Store.VirtualCurrencyPack(
		"Chest of Coins",              // name
		"Chest of Coins",                // description
		"chest_of_coins",             // item id
		15000,                         // number of currencies in the pack
		"psycho_coins",                // the currency associated with this pack
		new Soomla.Store.PurchaseWithMarket("chest_of_coins", 7.99)); // the way this pack should be purchased
}
