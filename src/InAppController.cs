/*
 * Turns a product identifier into unlock flags saved in Game. PurchaseProduct is the entry point:
 * it ignores new requests while purchaseUnderProcess is set, then either schedules DummyPurchase
 * after dummyTestingTime seconds when isTesting is on, or hands the identifier to
 * InAppControllerAndroid. Both success handlers map the identifier to Game flags the same way,
 * then refresh the player, rink and store screens, save settings and clear purchaseUnderProcess.
 * OnPurchaseFailed only clears the flag, so nothing is unlocked.
 */
using UnityEngine;

public class InAppController : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake, so other scripts can reach the controller this way only after this object
	/// has woken; if several exist, the last to wake wins.
	/// </summary>
	static internal InAppController instance;
	

	/// <summary>
	/// When true, no store is contacted and every purchase succeeds after dummyTestingTime seconds;
	/// being public and serialized, the inspector value overrides this default.
	/// </summary>
	public bool isTesting =  true;
	/// <summary>
	/// Written only by OnApplicationFocus from Unity's reachability state.
	/// </summary>
	bool isNetwork = true;
	/// <summary>
	/// Delay in seconds before a test purchase succeeds, so 3 seconds pass between the tap and the
	/// unlock.
	/// </summary>
	float dummyTestingTime = 3.0f;
	
	/// <summary>
	/// Matched with plain string equality in the success handlers; each of the six rink identifiers
	/// also unlocks one player slot.
	/// </summary>
	public static string olympicRinkIAP       = "com.selterex.skating.olympic";
	public static string pixieGardenRinkIAP   = "com.selterex.skating.pixie";
	public static string princessCastleRinkIAP= "com.selterex.skating.princess";
	public static string rock50RinkIAP        = "com.selterex.skating.50s";
	public static string salsaRinkIAP         = "com.selterex.skating.salsa";
	public static string highSchoolRinkIAP    = "com.selterex.skating.highschool";
	
	/// <summary>
	/// These four identifiers set only a feature flag in Game and unlock no player.
	/// </summary>
	public static string danceMovesIAP        = "com.selterex.skating.alldance";
	public static string allTricksIAP         = "com.selterex.skating.alltricks";
	public static string boostJumpIAP         = "com.selterex.skating.jump";
	public static string betterBalanceIAP     = "com.selterex.skating.balance";
	
	public static string freeSkatesIAP        = "com.selterex.skating.free";
	
	
	/// <summary>
	/// Holds the identifier between PurchaseProduct and the delayed DummyPurchase, because a method
	/// scheduled with Invoke by name cannot take arguments.
	/// </summary>
	string currentDummyIdentifier = string.Empty;
	
    void Awake()
    {
        instance = this; 
    }
    void Start()
    {
    }

    // the purchase has been successful,
    // so give the users the benefits here
    public void OnPurchaseSuccessful(string productIdentifier, string receipt, int quantity)
    {           

        // Rinks map to player slots in order: olympic 2, pixie 3, princess 4, rock 50s 5, salsa 6,
        // high school 7. An identifier matching none of the branches changes no flag, but the
        // screens are still refreshed, settings saved and the busy flag cleared. The receipt and
        // quantity are not read.
        if (productIdentifier == olympicRinkIAP)
        {
            Game.isOlympicsRinkUnlocked = 1;
  
			Game.isplayerUnlocked[2] = 1;
        }
        else if (productIdentifier == pixieGardenRinkIAP)
        {
            Game.isPixieGardensRinkUnlocked = 1;
			
			Game.isplayerUnlocked[3] = 1;
        }
        else if (productIdentifier == princessCastleRinkIAP)
        {
            Game.isPrincessCastleRinkUnlocked = 1;
			
			Game.isplayerUnlocked[4] = 1;
        }
        else if (productIdentifier == rock50RinkIAP)
        {
            Game.isRock50RinkUnlocked = 1;
			
			Game.isplayerUnlocked[5] = 1;
        }
        else if (productIdentifier == salsaRinkIAP)
        {
            Game.isSalsaDanceRinkUnlocked = 1;
			
			Game.isplayerUnlocked[6] = 1;
        }
        else if (productIdentifier == highSchoolRinkIAP)
        {
            Game.isHighSchoolDaysRinkUnlocked = 1;
			
			Game.isplayerUnlocked[7] = 1;
        }
		else if (productIdentifier == danceMovesIAP)
        {
            Game.FSDanceMoves = 1;
        }
		else if (productIdentifier == allTricksIAP)
        {
            Game.FSTricks = 1;
        }
		else if (productIdentifier == boostJumpIAP)
        {
            Game.FSBoostJump = 1;
        }
		else if (productIdentifier == betterBalanceIAP)
        {
            Game.FSPerfectBalance = 1;
        }
		else if (productIdentifier == freeSkatesIAP)
        {
            Game.isFreeSkatesUnlocked = 1;
        }
		
		
		
		// Each of the three screen instances must already exist. These calls come before the save
		// and before the busy flag is cleared.
		PlayerSelectionScreenScript.instance.RefreshPlayerSelectionScreen();
		RinkSelectionScreenScript.instance.RefreshScreen();
		StoreScreenScript.instance.RefreshStore();

		// Saving after the flags are set is what makes the unlock persist.
		Game.SaveGameSettings();

        // Cleared last, so PurchaseProduct accepts the next request.
        purchaseUnderProcess = false;
    }

    /// <summary>
    /// Performs the same identifier-to-flag mapping as OnPurchaseSuccessful, but from the
    /// identifier alone, and logs it first.
    /// </summary>
    public void OnPurchaseSuccessfulKindle(string productIdentifier)
    {   
		Debug.Log("OnPurchaseSuccessfulKindle " + productIdentifier);
        if (productIdentifier == olympicRinkIAP)
        {
            Game.isOlympicsRinkUnlocked = 1;

            Game.isplayerUnlocked[2] = 1;
        }
        else if (productIdentifier == pixieGardenRinkIAP)
        {
            Game.isPixieGardensRinkUnlocked = 1;

            Game.isplayerUnlocked[3] = 1;
        }
        else if (productIdentifier == princessCastleRinkIAP)
        {
            Game.isPrincessCastleRinkUnlocked = 1;

            Game.isplayerUnlocked[4] = 1;
        }
        else if (productIdentifier == rock50RinkIAP)
        {
            Game.isRock50RinkUnlocked = 1;

            Game.isplayerUnlocked[5] = 1;
        }
        else if (productIdentifier == salsaRinkIAP)
        {
            Game.isSalsaDanceRinkUnlocked = 1;

            Game.isplayerUnlocked[6] = 1;
        }
        else if (productIdentifier == highSchoolRinkIAP)
        {
            Game.isHighSchoolDaysRinkUnlocked = 1;

            Game.isplayerUnlocked[7] = 1;
        }
		else if (productIdentifier == danceMovesIAP)
        {
            Game.FSDanceMoves = 1;
        }
		else if (productIdentifier == allTricksIAP)
        {
            Game.FSTricks = 1;
        }
		else if (productIdentifier == boostJumpIAP)
        {
            Game.FSBoostJump = 1;
        }
		else if (productIdentifier == betterBalanceIAP)
        {
            Game.FSPerfectBalance = 1;
        }
		else if (productIdentifier == freeSkatesIAP)
        {
            Game.isFreeSkatesUnlocked = 1;
        }

        PlayerSelectionScreenScript.instance.RefreshPlayerSelectionScreen();
        RinkSelectionScreenScript.instance.RefreshScreen();
        StoreScreenScript.instance.RefreshStore();

        Game.SaveGameSettings();

        purchaseUnderProcess = false;
    }
	
	
	
    /// <summary>
    /// A restored product goes through the full success path with an empty receipt and quantity 1.
    /// Restoring something already owned just sets its flags to 1 again. This path does not check
    /// the busy flag, but it still clears it.
    /// </summary>
    public void RestoreProduct(string productIdentifier)
    {
		OnPurchaseSuccessful(productIdentifier, string.Empty, 1);
    }
	
	/// <summary>
	/// Clears the busy flag and logs, but unlocks nothing.
	/// </summary>
	internal void OnPurchaseFailed(string error)
	{
		Debug.Log("purchase failed with error: " +  error);
		purchaseUnderProcess = false;
	}
		
	/// <summary>
	/// Runs through Invoke by name, so renaming it would silently stop test purchases.
	/// </summary>
	void DummyPurchase()
	{
		OnPurchaseSuccessful(currentDummyIdentifier,string.Empty, 1);
	}
	
	/// <summary>
	/// Set by PurchaseProduct and cleared only by OnPurchaseSuccessful, OnPurchaseSuccessfulKindle,
	/// RestoreProduct and OnPurchaseFailed.
	/// </summary>
	bool purchaseUnderProcess = false;
    /// <summary>
    /// Set true by InitiateRestoreProduct.
    /// </summary>
    bool restoreClicked = false;
	public void PurchaseProduct(string productIdentifier)
	{
		// Requests made while one is pending are dropped without notice. In test mode, tapping two
		// store items within 3 seconds unlocks only the first.
		if (purchaseUnderProcess == false)
		{
			print("productid :" + productIdentifier);
			purchaseUnderProcess = true;
			
			if(isTesting == true)
			{
				currentDummyIdentifier = productIdentifier;
				this.Invoke("DummyPurchase" , dummyTestingTime);
				
			}
			else
			{
				// Only a call back into one of the success handlers or OnPurchaseFailed clears the
				// busy flag. Until then, further purchases are ignored.
				InAppControllerAndroid.instance.PurchaseProduct(productIdentifier);
			}
		}
	}
	
	
	
	
	// called by the restore button
	internal void InitiateRestoreProduct()
	{
        // A restore bypasses both isTesting and the busy flag and always goes to the Android
        // controller.
        restoreClicked = true;

        InAppControllerAndroid.instance.RestoreCompletedTransactions();
	}
			
    public void OnApplicationFocus()
    {
       
        // Any reachability other than these leaves isNetwork unchanged.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            isNetwork = false;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            isNetwork = true;
        }
    }
}
