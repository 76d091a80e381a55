// Stand-in for the Soomla store (billing service). It answers unpaid: BuyItem completes no purchase, balances
// stay 0 and no non-consumable is owned. Only a test's own call to CompletePurchase gives an item.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Soomla.Store {

	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
		NonConsumableItem[] GetNonConsumableItems();
	}

	public abstract class VirtualItem {
		public string Name, Description, ItemId;
		protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public class VirtualCategory {
		public string Name;
		public List<string> GoodItemIds;
		public VirtualCategory(string name, List<string> goodItemIds) { Name = name; GoodItemIds = goodItemIds; }
	}

	public abstract class PurchaseType { }

	public class MarketItem {
		public enum Consumable { NONCONSUMABLE, CONSUMABLE, SUBSCRIPTION }
		public string ProductId;
		public Consumable consumable;
		public double Price;
		public MarketItem(string productId, Consumable consumable, double price) { ProductId = productId; this.consumable = consumable; Price = price; }
		public string MarketPrice { get { return Price.ToString("0.00", CultureInfo.InvariantCulture); } }
	}

	public class PurchaseWithMarket : PurchaseType {
		public MarketItem MarketItem;
		public PurchaseWithMarket(MarketItem marketItem) { MarketItem = marketItem; }
		public PurchaseWithMarket(string productId, double price) : this(new MarketItem(productId, MarketItem.Consumable.CONSUMABLE, price)) { }
	}

	public class PurchaseWithVirtualItem : PurchaseType {
		public string TargetItemId;
		public int Amount;
		public PurchaseWithVirtualItem(string targetItemId, int amount) { TargetItemId = targetItemId; Amount = amount; }
	}

	public abstract class PurchasableVirtualItem : VirtualItem {
		public PurchaseType PurchaseType;
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId) { PurchaseType = purchaseType; }
	}

	public class VirtualGood : PurchasableVirtualItem {
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class SingleUseVG : VirtualGood {
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class NonConsumableItem : PurchasableVirtualItem {
		public NonConsumableItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem {
		public int CurrencyAmount;
		public string CurrencyItemId;
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public static class StoreEvents {
		public static Action<PurchasableVirtualItem, string, string, string> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
	}

	public static class SoomlaStore {
		internal static List<PurchasableVirtualItem> items = new List<PurchasableVirtualItem>();

		// The market restores no purchase: it has none.
		public static void Initialize(IStoreAssets assets) {
			StoreInventory.balances.Clear();
			items = assets.GetGoods().Cast<PurchasableVirtualItem>().Concat(assets.GetCurrencyPacks()).Concat(assets.GetNonConsumableItems()).ToList();
		}

		// A test's own call only: the market completes a purchase of the item, as a paid purchase would.
		public static void CompletePurchase(string itemId) {
			PurchasableVirtualItem item = items.First(i => i.ItemId == itemId);
			StoreInventory.balances[itemId] = StoreInventory.GetItemBalance(itemId) + 1;
			StoreEvents.OnMarketPurchase(item, "token", "", "order");
			StoreEvents.OnItemPurchased(item, "");
		}
	}

	public static class StoreInfo {
		public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId) {
			// A product id that no item uses gives null here, where Soomla throws
			// VirtualItemNotFoundException.
			return SoomlaStore.items.FirstOrDefault(i => i.PurchaseType is PurchaseWithMarket m && m.MarketItem.ProductId == productId);
		}
	}

	public static class StoreInventory {
		internal static Dictionary<string, int> balances = new Dictionary<string, int>();

		// Unpaid: the market completes no purchase.
		public static void BuyItem(string itemId) { }
		/// <summary>
		/// An item id the store never defined gives 0 here, where Soomla throws
		/// VirtualItemNotFoundException.
		/// </summary>
		public static int GetItemBalance(string itemId) { return balances.TryGetValue(itemId, out int n) ? n : 0; }
		public static void TakeItem(string itemId, int amount) { balances[itemId] = Math.Max(0, GetItemBalance(itemId) - amount); }
		public static bool NonConsumableItemExists(string itemId) { return GetItemBalance(itemId) > 0; }
	}
}
