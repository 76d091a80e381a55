using System.Collections.Generic;

namespace Soomla.Store {

    /// <summary>
    /// An example implementation of <c>IStoreAssets</c>.
    /// </summary>
	public class IAP : IStoreAssets {

		/** Static Final Members **/
		
		// The ID of the our Muffins currency.
		public const string MUFFIN_CURRENCY_ITEM_ID = "currency_muffin";
		
		// Currency packs product IDs.
		public const string TENMUFF_PACK_PRODUCT_ID = "android.test.refunded";
		/// <summary>
		/// The android.test.* ids are Google Play's reserved test products. Each returns a fixed
		/// canned result, as the pack descriptions say, instead of a real charge.
		/// </summary>
		public const string FIFTYMUFF_PACK_PRODUCT_ID = "android.test.canceled";
		public const string FOURHUNDMUFF_PACK_PRODUCT_ID = "android.test.purchased";
		public const string THOUSANDMUFF_PACK_PRODUCT_ID = "2500_pack";
		
		// non consumables
		public const string SC1_NONCONS_PRODUCT_ID = "sc1";
		/// <summary>
		/// Market product ids for the scenario unlocks. The store treats a changed id as a
		/// different product, so existing owners would lose their unlock.
		/// </summary>
		public const string SC2_NONCONS_PRODUCT_ID = "sc2";
		public const string SC3_NONCONS_PRODUCT_ID = "sc3";
		public const string SC4_NONCONS_PRODUCT_ID = "sc4";

		//donation
		public const string SMALL_PRODUCT_ID = "small";
		/// <summary>
		/// DonationPanel uses these strings as literals, not through these constants, so a rename
		/// needs edits there too.
		/// </summary>
		public const string MEDIUM_PRODUCT_ID = "medium";
		public const string BIG_PRODUCT_ID = "big";

		/// <summary>
		/// Item ids equal the product ids, so one string works both for StoreInfo lookups and for
		/// StoreInventory calls.
		/// </summary>
		public const string SMALL_ITEM_ID = "small";
		public const string MEDIUM_ITEM_ID = "medium";
		public const string BIG_ITEM_ID = "big";

		// Goods IDs 
		public const string CREAMCUP_ITEM_ID = "cream_cup";

        /** Virtual Currencies **/
		
		public static VirtualCurrency MUFFIN_CURRENCY = new VirtualCurrency(
		"Muffins",                  // Name
		string.Empty,               // Description
		MUFFIN_CURRENCY_ITEM_ID     // Item ID
		);
		
        /** Virtual Currency Packs **/

		public static VirtualCurrencyPack TENMUFF_PACK = new VirtualCurrencyPack(
		"10 Muffins",                   // Name
		"Test refund of an item",       // Description
		"muffins_10",                   // Item ID
		10,                             // Number of currencies in the pack
		MUFFIN_CURRENCY_ITEM_ID,        // The currency associated with this pack
		new PurchaseWithMarket(TENMUFF_PACK_PRODUCT_ID, 0.99)                                        // Purchase type and parameters
		);
		
		/// <summary>
		/// Every currency pack credits the muffin currency, which must stay in GetCurrencies.
		/// </summary>
		public static VirtualCurrencyPack FIFTYMUFF_PACK = new VirtualCurrencyPack(
		"50 Muffins",                   // Name
		"Test cancellation of an item", // Description
		"muffins_50",                   // Item ID
		50,                             // Number of currencies in the pack
		MUFFIN_CURRENCY_ITEM_ID,        // The currency associated with this pack
		new PurchaseWithMarket(FIFTYMUFF_PACK_PRODUCT_ID, 1.99)                                       // Purchase type and parameters
		);
		
		public static VirtualCurrencyPack FOURHUNDMUFF_PACK = new VirtualCurrencyPack(
		"400 Muffins",                  // Name
		"Test purchase of an item",     // Description
		"muffins_400",                  // Item ID
		400,                            // Number of currencies in the pack
		MUFFIN_CURRENCY_ITEM_ID,        // The currency associated with this pack
		new PurchaseWithMarket(FOURHUNDMUFF_PACK_PRODUCT_ID, 4.99)                                   // Purchase type and parameters
		);
		
		public static VirtualCurrencyPack THOUSANDMUFF_PACK = new VirtualCurrencyPack(
		"1000 Muffins",                 // Name
		"Test item unavailable",        // Description
		"muffins_1000",                 // Item ID
		1000,                           // Number of currencies in the pack
		MUFFIN_CURRENCY_ITEM_ID,        // The currency associated with this pack
		new PurchaseWithMarket(THOUSANDMUFF_PACK_PRODUCT_ID, 8.99)                                          // Purchase type and parameters
		);

		/** Virtual Goods **/

		//donations
		public static VirtualGood SMALL_GOOD = new SingleUseVG(
			"Small donation",
			"Thank you for your donation!",
			SMALL_ITEM_ID,
			new PurchaseWithMarket(new MarketItem (
			"small",
			MarketItem.Consumable.CONSUMABLE,
			0.99
			)));

		/// <summary>
		/// Donations are consumable, so they can be bought again. DonationPanel shows the price the
		/// market reports, not the number given here.
		/// </summary>
		public static VirtualGood MEDIUM_GOOD = new SingleUseVG(
			"Medium donation",
			"Thank you for your donation!",
			MEDIUM_ITEM_ID,
			new PurchaseWithMarket(new MarketItem (
			"medium",
			MarketItem.Consumable.CONSUMABLE,
			2.99
			)));

		public static VirtualGood BIG_GOOD = new SingleUseVG(
			"Big donation",
			"Thank you for your donation!",
			BIG_ITEM_ID,
			new PurchaseWithMarket(new MarketItem (
			"big",
			MarketItem.Consumable.CONSUMABLE,
			0.99
			)));

		/// <summary>
		/// Paid with 50 muffins rather than money, so it has no market product id.
		/// </summary>
		public static VirtualGood CREAMCUP_GOOD = new SingleUseVG(
			"Cream Cup",
			"Increase bakery reputation with this original pastry",
			CREAMCUP_ITEM_ID,                                        // Item ID
			new PurchaseWithVirtualItem(MUFFIN_CURRENCY_ITEM_ID, 50)    // Purchase type and parameters
			);

        /** Virtual Categories **/
		
		// The muffin rush theme doesn't support categories, so we just put everything under a general category.
		public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
			"General", new List<string>(new string[]{"cream_cup"})
		);
		
		/// <summary>
		/// Non-consumable: owned at most once, with ownership kept by the store.
		/// </summary>
		public static NonConsumableItem SC1_NONCONS = new NonConsumableItem(
			"Kim Jong's Nuclear Mayhem",                            // Name
			"Second Scenario",                                    // Description
			"sc1",                                              // Item ID
			new PurchaseWithMarket(new MarketItem(SC1_NONCONS_PRODUCT_ID,              // Product ID
			                                                                                MarketItem.Consumable.NONCONSUMABLE,
			                                                                                1.99))
			);
		
		public static NonConsumableItem SC2_NONCONS = new NonConsumableItem(
			"Conquest of the World",                            // Name
			"Third Scenario",                                    // Description
			"sc2",                                              // Item ID
			new PurchaseWithMarket(new MarketItem(SC2_NONCONS_PRODUCT_ID,              // Product ID
			                                                              MarketItem.Consumable.NONCONSUMABLE,
			                                                              1.99))
			);
		
		public static NonConsumableItem SC3_NONCONS = new NonConsumableItem(
			"My Own Country",                            // Name
			"Fourth Scenario",                                    // Description
			"sc3",                                              // Item ID
			new PurchaseWithMarket(new MarketItem(SC3_NONCONS_PRODUCT_ID,              // Product ID
			                                                              MarketItem.Consumable.NONCONSUMABLE,
			                                                              1.99))
			);
		
		public static NonConsumableItem SC4_NONCONS = new NonConsumableItem(
			"The Almighty Sandbox",                            // Name
			"Fifth Scenario",                                    // Description
			"sc4",                                              // Item ID
			new PurchaseWithMarket(new MarketItem(SC4_NONCONS_PRODUCT_ID,              // Product ID
			                                                              MarketItem.Consumable.NONCONSUMABLE,
			                                                              1.99))
			);

        /** IStoreAssets implementation **/

		public int GetVersion() {
			// Soomla compares this number with the stored metadata. Raise it whenever the items
			// here change, or the old definitions stay in use.
			return 6;
		}

		/// <summary>
		/// The only currency. The packs and the cream cup price all refer to it by id.
		/// </summary>
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{ MUFFIN_CURRENCY };
		}

		public VirtualGood[] GetGoods() {
			// DonationPanel looks up small, medium and big, so they must stay in this list.
			return new VirtualGood[]{ SMALL_GOOD,MEDIUM_GOOD,BIG_GOOD, CREAMCUP_GOOD };
		}

		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{ TENMUFF_PACK, FIFTYMUFF_PACK, FOURHUNDMUFF_PACK, THOUSANDMUFF_PACK };
		}

		public VirtualCategory[] GetCategories() {
			// The only category, and it holds just cream_cup.
			return new VirtualCategory[]{ GENERAL_CATEGORY };
		}

		public NonConsumableItem[] GetNonConsumableItems() {
			// All four scenario unlocks. Leaving one out would make it unpurchasable.
			return new NonConsumableItem[]{ SC1_NONCONS,SC2_NONCONS,SC3_NONCONS, SC4_NONCONS };
		}
	}
}
