/*
 * Hides the restore purchases button on the Amazon API type and forwards restore taps to
 * InAppController.InitiateRestoreProduct.
 */
using UnityEngine;

public class SettingScreenScript : MonoBehaviour 
{
	
	void Start()
	{
        var restorePurchasesButton = GameObject.Find("Restore Purchases");
        // A missing button is skipped. Only the renderer is turned off, so the button's object
        // stays active.
        if (restorePurchasesButton != null && PluginPrefabScript.AndroidApi == PluginPrefabScript.AndroidAPIType.Amazon)
        {
            restorePurchasesButton.renderer.enabled = false;
        }
	}
	
	void BackButtonClicked()
	{
		MainMenuCameraMovement.instance.MoveCameraTo("Main Screen");
	}

    void RestoreAllPurchasesClicked()
    {
        InAppController.instance.InitiateRestoreProduct(); 

    }
	
}
