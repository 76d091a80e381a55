// The scenario page's buy button: asks the store for the scenario shown.
using UnityEngine;
using Soomla.Store;

public class BuyScenario : MonoBehaviour {

	public int id;

	public void Buy() {
		StoreInventory.BuyItem("sc" + id);
	}
}
