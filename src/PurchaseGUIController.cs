/*
 * Switches between the purchase GUI and an in-progress panel by polling StoreKitController's
 * PurchaseInProgress. Start picks the panel once, and Update swaps them whenever the flag and the
 * active panel disagree. The buy button and its text stay visible only while
 * GameManager.allLevelsUnlocked is false.
 */
using UnityEngine;

public class PurchaseGUIController : MonoBehaviour{

	public GameObject guiRoot;
	public GameObject purchaseInProgressRoot;

	public GameObject removeAllLevelsBuyButton;

	public GameObject textObj;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start(){
		if( StoreKitController.Instance().PurchaseInProgress == true ){
			purchaseInProgressRoot.SetActiveRecursively(true);
			guiRoot.SetActiveRecursively(false);
		} else {
			purchaseInProgressRoot.SetActiveRecursively(false);
			guiRoot.SetActiveRecursively(true);
			
			removeAllLevelsBuyButton.SetActiveRecursively( !GameManager.allLevelsUnlocked);
			textObj.SetActiveRecursively( !GameManager.allLevelsUnlocked );
		}
	}
	
	/// <summary>
	/// Updates the Purchase GUI instance.
	/// </summary>
	public void Update(){
		
		if( guiRoot.active == true && StoreKitController.Instance().PurchaseInProgress == true ){
			guiRoot.SetActiveRecursively(false);
			purchaseInProgressRoot.SetActiveRecursively(true);
		}
		
		if( purchaseInProgressRoot.active == true && StoreKitController.Instance().PurchaseInProgress == false ){
			guiRoot.SetActiveRecursively(true);
			purchaseInProgressRoot.SetActiveRecursively(false);
			// A purchase that ends with levels still locked brings back the button and text that
			// UnlockGame hid.
			SetGUI();
		}
	}
	
	public void UnlockGame() {
		StoreKitController.Instance().StartPurchase("pl2_all_levels", 1);
		// The button and text are hidden right after the request, before PurchaseInProgress
		// changes; SetGUI decides later whether they come back.
		removeAllLevelsBuyButton.SetActiveRecursively(false);
		textObj.SetActiveRecursively( false );
	}
	
	private void SetGUI(){
		Debug.Log ("ShopGUIController.SetGUI: Setting GUI");
		
		removeAllLevelsBuyButton.SetActiveRecursively( !GameManager.allLevelsUnlocked);
		textObj.SetActiveRecursively( !GameManager.allLevelsUnlocked );
	}
	
	public void RestorePurchases(){
		Debug.Log ("Start to restore all purchases");
		StoreKitController.Instance().RestorePurchases();
	}
}
