/*
 * Handles the choice of program length after a rink is picked. The short, long and free skate
 * buttons set Game.totalGameTime to 30, 90 or 99999 and load the Figure Skating scene 0.5 s later.
 * Free skate is gated by Game.isFreeSkatesUnlocked: when it is 0, an alert offers the purchase and
 * OnAlertButtonClicked starts it on "Yes". Back rebuilds the rink list, restores its scroll
 * position and moves the camera there.
 */
using UnityEngine;

public class ProgramSelectionScreenScript : MonoBehaviour
{
	public static ProgramSelectionScreenScript instance;
	
	internal enum AlertType{None, FreeSkates}; 
	internal AlertType alertType;
	
	public GameObject shortProgramButton;
	public GameObject longProgramButton;
	
	public GameObject freeSkatesButton;
	public GameObject freeSkateLock;
	
	public TextMesh currentRinkName;
	public PackedSprite currentRinkNameGfx;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		currentRinkName.renderer.material.color = Color.blue;
		EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
		
		// Polling every 0.5 s picks up an unlock that happens while this screen is open.
		InvokeRepeating("RefreshGUI", 0, 0.5f);
	}
	
	void RefreshGUI()
	{
		if(Game.isFreeSkatesUnlocked == 1)
		{
			freeSkateLock.SetActive(false);
		}
	}
	
	void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
	}
	
	void OnAlertButtonClicked( string buttonString )
	{
		if(alertType == AlertType.FreeSkates && buttonString == "Yes")
		{
			InAppController.instance.PurchaseProduct(InAppController.freeSkatesIAP);
		}

		// Any button resets alertType, so a later unrelated alert cannot trigger this purchase.
		alertType = AlertType.None;
	}
	
	void BackButtonClicked()
	{
		RinkSelectionScreenScript.instance.PopulateScrollList();
		RinkSelectionScreenScript.instance.MoveScrollListToBeginning();
		MainMenuCameraMovement.instance.MoveCameraTo("Rink Select Screen");
	}
	
	void ShortProgramButtonClicked()
	{
		iTween.PunchScale(shortProgramButton, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
		Game.totalGameTime = 30;
		
		Invoke("ProgramSelected", 0.5f);
	}
	
	void LongProgramButtonClicked()
	{
		iTween.PunchScale(longProgramButton, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
		Game.totalGameTime = 90;
		Invoke("ProgramSelected", 0.5f);
	}
	
	void FreeSkateButtonClicked()
	{
		iTween.PunchScale(freeSkatesButton, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
		if(Game.isFreeSkatesUnlocked == 0)
		{
			// While free skates are locked, no time is set and no scene loads; only the purchase
			// alert is shown.
			Invoke("ShowFreeSkatesIApPopup", 0.2f);
		}
		else
		{
			Game.totalGameTime = 99999;
			Invoke("ProgramSelected", 0.5f);
		}
	}
	
	void ProgramSelected()
	{
		if(Game.figureSkatingTutorialPlayed == 0)
		{
			// The tutorial is switched on only when it has not been played; this method never
			// switches it off.
			Game.isTutorialOn = 1;
		}
		Application.LoadLevel("Figure Skating");
	}
	
	internal void ShowFreeSkatesIApPopup()
	{
		alertType = AlertType.FreeSkates;
		EtceteraAndroid.showAlert("Free Skates Mode?", "Buy this item? Free Skates Mode allows you to play with no timer. Play as long as you want!", "Yes", "No");
	}
}
