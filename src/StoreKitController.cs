using UnityEngine;

/// <summary>
/// Asks the App Store for purchases and restores. Paying for or restoring the full version unlocks
/// all levels and saves the unlock.
/// </summary>
public class StoreKitController : MonoBehaviour {
	static StoreKitController instance;
	
	private bool purchaseInProgress;
	
	/// <summary>
	/// True from a request until the store's answer comes.
	/// </summary>
	public bool PurchaseInProgress {
		get {
			return purchaseInProgress;
		}
	}
	
	public void Awake () {
		// Persistent like FBManager, so an answer that comes after a scene change is not lost.
		DontDestroyOnLoad(gameObject);
	}
	
	public void StartPurchase(string productId, int quantity) {
		purchaseInProgress = true;
		AppStore.Purchase(productId, quantity, PurchaseAnswered);
	}
	
	public void RestorePurchases() {
		purchaseInProgress = true;
		AppStore.Restore(RestoreAnswered);
	}
	
	private void PurchaseAnswered(string productId, bool paid) {
		purchaseInProgress = false;
		if(paid)
			ProductPaid(productId);
	}
	
	private void RestoreAnswered(string[] productIds) {
		purchaseInProgress = false;
		foreach(string productId in productIds)
			ProductPaid(productId);
	}
	
	private void ProductPaid(string productId) {
		Debug.Log("StoreKitController: " + productId + " paid");
		if(productId != Flags.iap_allLevels)
			return;
		
		GameManager.allLevelsUnlocked = true;
		PlayerPrefs.SetInt(Flags.saveId_allLevelsUnlocked, 1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// If no StoreKitController is found in the scene, one is created.
	/// </summary>
	public static StoreKitController Instance() {
		if (!instance) {
			instance = FindObjectOfType(typeof(StoreKitController)) as StoreKitController;
		}
		
		if (!instance) {
			GameObject container = new GameObject("StoreKitController");
			instance = container.AddComponent<StoreKitController>();
		}
		
		return instance;
	}
}
