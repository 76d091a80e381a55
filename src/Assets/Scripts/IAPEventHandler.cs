/*
 * Subscribes to Soomla store events in Start, then initializes the store with the IAP asset list.
 * After any market or item purchase it asks the ScenarioWindow on the ScenarioScreen object to
 * refresh its purchases.
 */
using UnityEngine;
using Soomla.Store;

public class IAPEventHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnItemPurchased += onItemPurchased;
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;

		SoomlaStore.Initialize(new IAP());

	}

	private void WaitForInit(){
	}

	public void onMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, string payload, string orderId) {
		// GameObject.Find returns null when ScenarioScreen is absent or inactive, and the
		// GetComponent call then throws.
		GameObject.Find("ScenarioScreen").GetComponent<ScenarioWindow>().RefreshPurchases();
		Debug.Log("market");
	}

	public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
		GameObject.Find("ScenarioScreen").GetComponent<ScenarioWindow>().RefreshPurchases();
		Debug.Log("item");
	}

	public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded){
	}

	// Update is called once per frame
	void Update () {
	
	}
}
