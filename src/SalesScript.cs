/*
 * Offers at most one random upsell alert for each run of CallSalesPopup and sends an accepted
 * offer to the matching store page. The static alertType records which of this class's popups is
 * open, so the shared alert-click callback knows what the click means. The callback resets it to
 * None after any click.
 */
using UnityEngine;

public class SalesScript : MonoBehaviour
{
    internal enum AlertType
    {
        None,
        AnotherSkater,
        FreeSkate,
        PerfectBalance,
    }

    internal static AlertType alertType;
    internal static SalesScript instance = null;
    bool popupShown;
    /// <summary>
    /// Counts the draws made by CheckForSales, which stops once the count passes 5.
    /// </summary>
    int counter;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        print("Sales");
        // Subscribes so that clicks on the Android alerts reach OnAlertButtonClicked.
        EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
    }

    /// <summary>
    /// This popup's buttons are "Yes" and "No", so its branch in OnAlertButtonClicked checks for
    /// "Yes", while the other popups check for "OK".
    /// </summary>
    void ShowPerfectBalancePopUp()
    {
        alertType = AlertType.PerfectBalance;
        EtceteraAndroid.showAlert("Better Balance?", "Do you want to buy Perfect Balance and never fall down again?", "Yes", "No");
    }

    internal void CallSalesPopup()
    {
        // Polls every 0.1 seconds, so the offers are drawn within about half a second.
        InvokeRepeating("CheckForSales", 0, 0.1f);
    }

    void OnDisable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
    }

    void OnAlertButtonClicked(string buttonString)
    {
        if (alertType == AlertType.AnotherSkater)
        {
            if (buttonString == "OK")
            {
                StoreScreenScript.currentIAPCategory = StoreScreenScript.IAPCategory.Themes;
                UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
                GameUIController.instance.StoreClicked();
            }
        }
        else if (alertType == AlertType.FreeSkate)
        {
            if (buttonString == "OK")
            {
                StoreScreenScript.currentIAPCategory = StoreScreenScript.IAPCategory.Stunts;
                UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
                StoreScreenScript.currentlyRequestedIAP = InAppController.freeSkatesIAP;
                GameUIController.instance.StoreClicked();
            }
        }
        else if (alertType == AlertType.PerfectBalance)
        {
            if (buttonString == "Yes")
            {
                StoreScreenScript.currentIAPCategory = StoreScreenScript.IAPCategory.Stunts;
                UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
                StoreScreenScript.currentlyRequestedIAP = InAppController.betterBalanceIAP;
                GameUIController.instance.StoreClicked();
            }
        }
        alertType = AlertType.None;
    }

    /// <summary>
    /// Draws up to 6 times, with counter going from 0 to 5, and stops once a popup shows or the
    /// seventh call finds counter at 6. A value below 0.3 offers a skater, below 0.6 offers tricks
    /// or dance moves, and below 0.9 offers free skate; 0.9 and above shows nothing. popupShown is
    /// never cleared here, so once a popup has shown, later runs stop at once.
    /// </summary>
    void CheckForSales()
    {
        if (popupShown || counter > 5)
        {
            CancelInvoke("CheckForSales");
            return;
        }
        counter++;
        float f = Random.value;
        if (f < 0.3f)
        {
            if (!Game.IsAllPlayerUnlocked())
            {
                alertType = AlertType.AnotherSkater;
                EtceteraAndroid.showAlert("Try New Skater!", "Wear new costume and perform in cool rink?", "OK", "Close");
                popupShown = true;
            }
        }
        else if (f < 0.6f)
        {
            if (Game.FSTricks == 0)
            {
                // The trick and dance offers set NativeAlertManager's alert type, not this
                // class's, so OnAlertButtonClicked takes no store action for them.
                NativeAlertManager.alertType = NativeAlertManager.AlertType.Tricks;
                EtceteraAndroid.showAlert("Perfrom more Tricks!", "Go To Store And Unlock Cool Tricks?", "OK", "Close");
                popupShown = true;
            }
            else if (Game.FSDanceMoves == 0)
            {
                NativeAlertManager.alertType = NativeAlertManager.AlertType.DanceMoves;
                EtceteraAndroid.showAlert("Perfrom more Dance Moves!", "Go To Store And Unlock Cool Dance Moves?", "OK", "Close");
                popupShown = true;
            }
        }
        else if (f < 0.9f)
        {
            if (Game.isFreeSkatesUnlocked == 0)
            {
                alertType = AlertType.FreeSkate;
                EtceteraAndroid.showAlert("Free Skate!", "Would you like to buy Free Skate with no time limit?", "OK", "Close");
                popupShown = true;
            }
        }
    }
}
