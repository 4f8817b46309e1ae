/*
 * Wraps the Soomla store: Start subscribes to its events and initializes it with MyStore, and an
 * index i refers to StoreInfo.Goods[i].
 */
using Soomla.Store;
using UnityEngine;

public class InAppManager : MonoBehaviour {
	
	public static InAppManager Instance;

	public delegate void Container();
	public event Container OnBuy;

	void Awake(){
		Instance = this;
	}
	// Use this for initialization
	void Start () {

		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaInitialized;
		SoomlaStore.Initialize(new MyStore());
	}

	public void tryBuy(int i){
		StoreInventory.BuyItem(Soomla.Store.StoreInfo.Goods[i].ItemId);
	}
	public void onSoomlaInitialized(){
	}
	public bool isInAppPurchased(int i){
		if(StoreInfo.Goods[i].GetBalance() > 0){
			return true;
		}
		return false;
	}
	/// <summary>
	/// OnBuy is raised on any balance change of any good, whichever good it was.
	/// </summary>
	public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
		if(OnBuy != null)
			OnBuy();
	}
	public void restore(){
		SoomlaStore.RestoreTransactions();
	}
}
