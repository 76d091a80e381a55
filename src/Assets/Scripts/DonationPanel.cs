/*
 * Shows the donation window and labels its three buttons with the store prices of the small,
 * medium and big products. Each button buys its product through the Soomla store and logs a
 * transaction to Unity Analytics. OpenDonation and CloseDonation swap the window with the separate
 * donate button.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using UnityEngine.Analytics;

public class DonationPanel : MonoBehaviour {
		
	public Text[] btnTexts;
	public GameObject donButton;
	public GameObject thankYou;
	public PurchasableVirtualItem pvi;

	// Use this for initialization
	void Start () {
		// The placeholder stays on the first button if the small product is not found.
		btnTexts[0].text= "test";
		pvi=StoreInfo.GetPurchasableItemWithProductId("small");
		if(pvi!=null){
			// The cast assumes the item is bought through the market; any other purchase type
			// would throw here.
			MarketItem  m = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem;
			btnTexts[0].text= "Donate "+m.MarketPrice;
		}
		pvi=StoreInfo.GetPurchasableItemWithProductId("medium");
		if(pvi!=null){
			MarketItem  m = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem;
			btnTexts[1].text= "Donate "+m.MarketPrice;
		}
		pvi=StoreInfo.GetPurchasableItemWithProductId("big");
		if(pvi!=null){
			MarketItem  m = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem;
			btnTexts[2].text= "Donate "+m.MarketPrice;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CloseDonation () {
		gameObject.SetActive(false);
		// The donate button comes back only on Android and only while Underworld's branch flag is
		// off.
		if(!GameObject.Find("Underworld").GetComponent<Underworld>().branch && Application.platform==RuntimePlatform.Android){
			donButton.SetActive(true);
		}
	}
	
	public void OpenDonation () {

		thankYou.SetActive(false);

		gameObject.SetActive(true);

		donButton.SetActive(false);

		// Each opening of the window consumes one small item if the inventory holds any.
		if(StoreInventory.GetItemBalance("small")>0)
		{
			StoreInventory.TakeItem("small",1);
		}
		
	}

	public void BuySmall (){
		thankYou.SetActive(true);
		StoreInventory.BuyItem("small");
		Analytics.Transaction("small",0.83m,"EUR",null,null);
	}

	public void BuyMedium (){
		thankYou.SetActive(true);

		StoreInventory.BuyItem("medium");
		Analytics.Transaction("medium",2.50m,"EUR",null,null);
		
	}

	public void BuyBig (){
		thankYou.SetActive(true);
		
		StoreInventory.BuyItem("big");
		Analytics.Transaction("big",8.33m,"EUR",null,null);
		
	}
}
