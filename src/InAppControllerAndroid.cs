/*
 * Routes in-app purchases to the Google or Amazon store plugin according to
 * PluginPrefabScript.AndroidApi; in Utest mode it grants purchases at once without any store.
 * Purchases, refusals and restored items are reported to InAppController.instance through
 * OnPurchaseSuccessful or OnPurchaseFailed, with a quantity of 1. Amazon callbacks carry no
 * product id, so PurchaseProduct stores the requested id in skuString and the callbacks read and
 * clear it. Restore reuses the Google inventory query, and restoreClicked decides whether its
 * outcome is shown to the user in an alert.
 */
using System.Collections.Generic;
using UnityEngine;

public class InAppControllerAndroid : MonoBehaviour {
	
	#region Static members
	/// <summary>
	/// Set in Awake to the most recently awakened instance, so other scripts can call
	/// PurchaseProduct and RestoreCompletedTransactions.
	/// </summary>
	public static InAppControllerAndroid instance;
	#endregion	////////Static members
	
	#region Private Variables
	/// <summary>
	/// Set only by RestoreCompletedTransactions. Inventory results from the Awake or OnEnable
	/// queries therefore leave it false and show no alert.
	/// </summary>
	private bool restoreClicked;
	/// <summary>
	/// Cleared by OnApplicationFocus when the internet is unreachable. While it is false,
	/// PurchaseProduct shows an alert instead of contacting a store.
	/// </summary>
	private bool isNetwork;
	
	/// <summary>
	/// Product id of the pending Amazon purchase. It holds one id at a time, so a second
	/// PurchaseProduct call overwrites it.
	/// </summary>
	private string skuString ;
	
	
	// The base-64 encoded RSA public key for your app. This can be found on the "Services & APIs" page of the Google Play Developer Console.
	private string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	/// <summary>
	/// Product ids sent to the stores for item data and inventory queries.
	/// </summary>
	public static string[] prodIds = new string[]{
		"com.selterex.skating.olympic","com.selterex.skating.pixie","com.selterex.skating.princess","com.selterex.skating.50s",
		"com.selterex.skating.salsa","com.selterex.skating.highschool","com.selterex.skating.alldance","com.selterex.skating.alltricks",
		"com.selterex.skating.jump","com.selterex.skating.balance","com.selterex.skating.free"
	};
	#endregion	////////Private Variables

	#region Awake Methods
	
	void Awake () {
		
		instance=this;
		
		skuString = string.Empty;
		

		
		restoreClicked=false;
		
		// On Amazon, only item data is requested here; Amazon purchase events are subscribed in
		// Start and OnEnable.
		if(PluginPrefabScript.AndroidApi == PluginPrefabScript.AndroidAPIType.Amazon){
			//Method starts the confirmation of item creation.
			AmazonIAP.initiateItemDataRequest(prodIds);
		}
		else if(PluginPrefabScript.AndroidApi != PluginPrefabScript.AndroidAPIType.Utest ){
			
			// Initialize the Store
			GoogleIAB.init(key);
			GoogleIAB.enableLogging(true);
			// The result goes to ProcessInventory, which reports every owned product, so purchased
			// items are granted again whenever this object awakes.
			GoogleIAB.queryInventory(prodIds);
			


			// Listen to all events
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.queryInventorySucceededEvent += ProcessInventory;
			GoogleIABManager.queryInventoryFailedEvent += ProcessInventoryFailed;	
		}
		
		isNetwork=true;
		

	}
	#endregion
	
	#region Start Methods
	void Start () {
		
		skuString = string.Empty;	
		restoreClicked=false;
		
		if(PluginPrefabScript.AndroidApi == PluginPrefabScript.AndroidAPIType.Amazon){
			AmazonIAPManager.purchaseFailedEvent += HandleAmazonIAPManagerpurchaseFailedEvent;
			AmazonIAPManager.purchaseSuccessfulEvent += HandleAmazonIAPManagerpurchaseSuccessfulEvent;
		}
			

		isNetwork=true;
		
	}
	#endregion
	
	
	#region HandleAmazonIAPManagerpurchaseSuccessfulEvent Methods
	void HandleAmazonIAPManagerpurchaseSuccessfulEvent (AmazonReceipt obj) {
		
		// The receipt is not read; the product comes from skuString, which PurchaseProduct set.
		InAppController.instance.OnPurchaseSuccessful(skuString,string.Empty,1);
		skuString = string.Empty;
	}
	#endregion
	
	
	#region HandleAmazonIAPManagerpurchaseFailedEvent Methods
	void HandleAmazonIAPManagerpurchaseFailedEvent (string obj) {
		
		// An already-owned item is reported as a success, so the player still receives it.
		if(obj=="Already Entitled"){
			InAppController.instance.OnPurchaseSuccessful(skuString,string.Empty,1);
		}
		else{
			InAppController.instance.OnPurchaseFailed(obj);
		}
		
		skuString = string.Empty;
	}
	#endregion

	
	

	
	#region OnEnable Methods
	void OnEnable () {
		if(PluginPrefabScript.AndroidApi == PluginPrefabScript.AndroidAPIType.Android){
			// Initialize the Store
			GoogleIAB.init(key);
			GoogleIAB.enableLogging(true);
			GoogleIAB.queryInventory(prodIds);
			
			// Listen to all events
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.queryInventorySucceededEvent += ProcessInventory;
			GoogleIABManager.queryInventoryFailedEvent += ProcessInventoryFailed;
			
		}
		else if(PluginPrefabScript.AndroidApi != PluginPrefabScript.AndroidAPIType.Utest)//for Amazon Store
		{
			AmazonIAPManager.purchaseFailedEvent += HandleAmazonIAPManagerpurchaseFailedEvent;
			AmazonIAPManager.purchaseSuccessfulEvent += HandleAmazonIAPManagerpurchaseSuccessfulEvent;
		}
	}
	#endregion
	
	#region OnDisable Methods
	void OnDisable () {
		if(PluginPrefabScript.AndroidApi == PluginPrefabScript.AndroidAPIType.Android){
			GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
			GoogleIABManager.queryInventorySucceededEvent -= ProcessInventory;
			GoogleIABManager.queryInventoryFailedEvent -= ProcessInventoryFailed;
		}
		else if(PluginPrefabScript.AndroidApi != PluginPrefabScript.AndroidAPIType.Utest)//for Amazon Store
		{
			AmazonIAPManager.purchaseFailedEvent -= HandleAmazonIAPManagerpurchaseFailedEvent;
			AmazonIAPManager.purchaseSuccessfulEvent -= HandleAmazonIAPManagerpurchaseSuccessfulEvent;
		}
	}
	#endregion
	


	
	#region InAppSuccessful Methods
	
	
	
	void purchaseSucceededEvent (GooglePurchase purchase) {
		// Google purchases carry their own productId, so skuString is not used on this path.
		InAppController.instance.OnPurchaseSuccessful(purchase.productId,string.Empty,1);
	}
	
	
	#endregion
	
	
	#region InAppFailed Methods
	
	void purchaseFailedEvent( string error){
		if(PluginPrefabScript.AndroidApi == PluginPrefabScript.AndroidAPIType.Amazon)
		{
			if(error=="Already Entitled"){
				AmazonIAP.initiatePurchaseRequest(skuString);
			}
			skuString = string.Empty;
		}
		else{
			InAppController.instance.OnPurchaseFailed(error);
		}
	}

	#endregion
	
	
	#region Restore Methods

	
	void ProcessInventory( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ){

		
		if(purchases != null){
			foreach (GooglePurchase item in purchases) {

				// Only items in the Purchased state are granted; other states are skipped.
				if(item.purchaseState == GooglePurchase.GooglePurchaseState.Purchased){
					InAppController.instance.OnPurchaseSuccessful(item.productId,string.Empty,1);
				}
			}
		}
		
		// Called even when purchases is null, so a user-started restore still reports success.
		restoreTransactionsFinished();
	}
	
	
	void ProcessInventoryFailed( string error ){
		restoreTransactionsFailed(error);
	}
	#endregion
	
	#region RestoreTransactionsFailed Methods
	private void restoreTransactionsFailed (string error) {
		
		Debug.Log("restoreTransactionsFailed: "+error);
		
		
		// Failures from queries the user did not start are only logged; the alert appears only for
		// a restore requested by the user.
		if(restoreClicked){
			restoreClicked=false;
			EtceteraAndroid.showAlert("Restore Failed","Please try again later!!! ","OK");
			
		}
	}
	#endregion
	
	#region RestoreTransactionsFinished Methods
	private void restoreTransactionsFinished () {
		
		Debug.Log("restoreTransactionsFinished");
		
		if(restoreClicked){
			restoreClicked=false;
			EtceteraAndroid.showAlert("Restore Successful",string.Empty,"OK");
			
		}
	}
	
	#endregion
	
	#region PurchaseProduct Methods
	public void PurchaseProduct(string productIdentifier){
		
		Debug.Log("PurchaseProduct");
		
		if(!isNetwork){
			
			EtceteraAndroid.showAlert("Alert!","Something just happened! No data connection.","Close");
			
		}else{
						
			if(PluginPrefabScript.AndroidApi == PluginPrefabScript.AndroidAPIType.Amazon)
			{
				skuString = productIdentifier;
				//initiates the Purchase request
				AmazonIAP.initiatePurchaseRequest(productIdentifier);
	
				Debug.Log("productid Android:" + productIdentifier);
			}
			else if(PluginPrefabScript.AndroidApi == PluginPrefabScript.AndroidAPIType.Utest){
				// Test mode grants the product immediately with no store call.
				InAppController.instance.OnPurchaseSuccessful(productIdentifier,string.Empty,1);
			}
			else {
				GoogleIAB.purchaseProduct(productIdentifier);
			}
				
		}

	}
	#endregion
	
	#region RestoreCompletedTransactions Methods
	public void RestoreCompletedTransactions(){
		
		restoreClicked=true;
					
		// The result arrives later through ProcessInventory or ProcessInventoryFailed.
		GoogleIAB.queryInventory(prodIds);
	}
	#endregion
	
	
	
	#region Network change check Methods
	public void OnApplicationFocus () {
		
		
		// NotReachable blocks purchases; carrier data or a local network allows them again.
		if(Application.internetReachability == NetworkReachability.NotReachable){
			isNetwork=false;
		}
		else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || 
				Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork){
			isNetwork=true;

		}
	}
	#endregion
}
