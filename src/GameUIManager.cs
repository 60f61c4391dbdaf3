/*
 * Holds an empty GameUIManager component and NativeAlertManager, which reacts to native alert
 * buttons. alertType records which alert is open. An OK on a stunt-purchase alert primes the store
 * with the matching item and leaves through GameUIController.StoreClicked. An OK on the tutorial
 * alert restarts the run once the tutorial has just been turned off.
 */
using UnityEngine;

public class GameUIManager : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	}

}

public class NativeAlertManager : MonoBehaviour {

	internal static AlertType alertType = AlertType.None;
	internal static NativeAlertManager instance = null;

	internal enum AlertType {
		None, 
		DanceMoves,
		Tutorial, 
		Tricks,
		PerfectLandingIAP	
	}

	void Start () {
		instance = this;
		alertType = AlertType.None;
		// Subscribed in Start and removed again in OnDisable.
		EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
	}

	void OnDisable() {
		EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;

	}
	void OnAlertButtonClicked( string buttonString ) {
		if (alertType == AlertType.DanceMoves && buttonString == "OK") {
			StoreScreenScript.currentIAPCategory = StoreScreenScript.IAPCategory.Stunts;
			UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
			StoreScreenScript.currentlyRequestedIAP = InAppController.danceMovesIAP;
			GameUIController.instance.StoreClicked();
		}
		if (alertType == AlertType.Tricks && buttonString == "OK") {
			StoreScreenScript.currentIAPCategory = StoreScreenScript.IAPCategory.Stunts;
			UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
			StoreScreenScript.currentlyRequestedIAP = InAppController.allTricksIAP;
			GameUIController.instance.StoreClicked();
		}
		if (alertType == AlertType.Tutorial && buttonString == "OK" && FigureSkatingTutorial.instance.tutorialJustTurnedOff) {
			InGameScriptRefrences.gameUIController.RestartButtonClicked();
		}
		// Any button, OK or not, clears the alert type so a later click is not matched to an old
		// alert.
		alertType = AlertType.None;

	}
}
