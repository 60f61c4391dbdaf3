/*
 * Drives the player selection menu: it builds the scroll list of player items on demand, confirms
 * player unlock purchases through an Android alert, and hands off to the rink selection or store
 * screens. Awake publishes the instance so other screens can call PopulateScrollList,
 * MoveScrollListToBeginning and RefreshPlayerSelectionScreen. The unlock flow runs in order:
 * ShowPlayerUnlockPopup records the player index and alert type, OnAlertButtonClicked schedules
 * AlertClicked on "Yes", and AlertClicked starts the matching purchase and clears the pending
 * state. When the screen is left, the scroll position is saved and the list is emptied after a
 * short Invoke delay.
 */
using UnityEngine;

public class PlayerSelectionScreenScript : MonoBehaviour
{
	/// <summary>
	/// Tells the shared Android alert callback which question it is answering.
	/// </summary>
	internal enum AlertType{None, PlayerUnlock}; 
	internal AlertType alertType;
	
	internal static PlayerSelectionScreenScript instance;
	public UIScrollList playerScrollList;
	public GameObject playerItemPrefab;
	
	/// <summary>
	/// True while an unlock alert is open, so a second alert is not shown; any button click resets
	/// it.
	/// </summary>
	public bool popUpIs;
		
	private AudioSource buttonAudio;
	/// <summary>
	/// Sized in Start to Game.totalNumberOfPlayers; slot i holds the item built for player i and
	/// stays null until PopulateScrollList fills it.
	/// </summary>
	private PlayerItem[] playerItemsArray;
	
	public GameObject unlockAllButton;
	public GameObject unlockAllText1;
	public GameObject unlockAllText2;

	/// <summary>
	/// Saved when the screen is left and reapplied by MoveScrollListToBeginning.
	/// </summary>
	internal float scrollPosition;
	private bool ScrollToBeginning;
	private float val = 1;
	
	public PackedSprite kidsModeIndicator;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		if (Game.isKidsModeOn) {
			kidsModeIndicator.PlayAnim(1);
		}
		else {
			kidsModeIndicator.PlayAnim(0);
		}
		
		buttonAudio = GameObject.Find("Button Tap Sound").GetComponent<AudioSource>();
		playerItemsArray = new PlayerItem[Game.totalNumberOfPlayers];
		
		// Removed again in OnDisable.
		EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
		
		Invoke("CheckForUnlockAllDisable", 0.2f);
		popUpIs = false;
	}
	
	/// <summary>
	/// -1 means no purchase is pending; ShowPlayerUnlockPopup sets it and AlertClicked reads and
	/// resets it.
	/// </summary>
	private int currentiAPPlayerIndex = -1;
	void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
	}
	
	void OnAlertButtonClicked( string buttonString )
	{
		// Only "Yes" on a player-unlock alert schedules the purchase, 0.5 s later; every button
		// clears popUpIs.
		if(alertType == AlertType.PlayerUnlock && buttonString == "Yes")
		{
			Invoke("AlertClicked", 0.5f);
		}
		
		popUpIs = false;
	}
	
	void AlertClicked()
	{
		// Player indices 2 through 7 each map to one rink product; any other index buys nothing
		// but still resets the state below.
		if(currentiAPPlayerIndex == 2)
		{
			InAppController.instance.PurchaseProduct(InAppController.olympicRinkIAP);
		}
		if(currentiAPPlayerIndex == 3)
		{
			InAppController.instance.PurchaseProduct(InAppController.pixieGardenRinkIAP);
		}
		if(currentiAPPlayerIndex == 4)
		{
			InAppController.instance.PurchaseProduct(InAppController.princessCastleRinkIAP);
		}
		if(currentiAPPlayerIndex == 5)
		{
			InAppController.instance.PurchaseProduct(InAppController.rock50RinkIAP);
		}
		if(currentiAPPlayerIndex == 6)
		{
			InAppController.instance.PurchaseProduct(InAppController.salsaRinkIAP);
		}
		if(currentiAPPlayerIndex == 7)
		{
			InAppController.instance.PurchaseProduct(InAppController.highSchoolRinkIAP);
		}
		alertType = AlertType.None;
		currentiAPPlayerIndex = -1;
	}
	
	internal void ShowPlayerUnlockPopup(int currentPlayerIndex)
	{
		alertType = AlertType.PlayerUnlock;
		// The index is stored even when an alert is already open, so a later "Yes" buys for the
		// most recent request.
		currentiAPPlayerIndex = currentPlayerIndex;
		if(!popUpIs)
		{
			popUpIs = true;
			// The rink name is looked up at currentPlayerIndex-1, so player index 2 shows
			// rinkNames[1].
			EtceteraAndroid.showAlert("Confirm Purchase", "Unlock current Player and "+RinkSelectionScreenScript.instance.rinkNames[currentPlayerIndex-1]+" Rink.", "Yes", "No" );
		}
	}
	
	internal void PopulateScrollList()
	{
		// Items are added in player order, so list item i matches player i and playerItemsArray
		// slot i.
		for(int i=0;i<Game.totalNumberOfPlayers; i++)
		{
			AddPlayerItem(i);
		}
		if(playerScrollList != null)
		{
			playerScrollList.ScrollListTo(1);
		}
	}
	
	internal void CheckForUnlockAllDisable()
	{
		if(Game.IsAllPlayerUnlocked())
		{
			unlockAllButton.SetActive(false);
		}
	}
	
	internal void MoveScrollListToBeginning()
	{
		if(playerScrollList != null)
		{
			playerScrollList.ScrollListTo(scrollPosition);
		}
	}
	
	void FixedUpdate()
	{
		if(!ScrollToBeginning)
		{
			return;
		}
		
		// Each step moves val toward 0 by a fraction deltaTime of the remaining distance; with
		// deltaTime 0.02, 1 becomes 0.98, and scrolling stops once val drops below 0.05.
		val = Mathf.Lerp(val, 0, Time.deltaTime);
		playerScrollList.ScrollListTo(val);
		if(val < 0.05f)
		{
			ScrollToBeginning = false;
		}
	}
	
	private void AddPlayerItem(int index)
	{
		if(playerScrollList != null)
		{
			UIListItem item = playerScrollList.CreateItem(playerItemPrefab, "Level 1") as UIListItem;
			item.soundOnClick = buttonAudio;
			if(item != null)
			{
				// The PlayerItem is set up for this player and kept so
				// RefreshPlayerSelectionScreen can update its buttons later.
				PlayerItem pItem = item.gameObject.GetComponent<PlayerItem>();
				if(pItem)
				{
					pItem.ApplySettings(index);
					playerItemsArray[index] = pItem;
				}
			}
		}
	}
	
	void BackButtonClicked()
	{
		scrollPosition = playerScrollList.ScrollPosition;
		MainMenuCameraMovement.instance.MoveCameraTo("Main Screen");
		// Emptying is delayed 0.2 s after the camera move starts.
		Invoke("EmptyScrollList", 0.2f);
	}
	
	void EmptyScrollList()
	{
		// Removes the first item once per array slot, which matches the count added by one
		// PopulateScrollList call.
		for(int i=0;i<playerItemsArray.Length; i++)
		{
			playerScrollList.RemoveItem(0, true);
		}
	}
	
	public void PlayerSelected(int index)
	{
		// Input is blocked, the position saved and the player recorded before the 0.5 s delayed
		// switch.
		UIController.UIManager.blockInput = true;
		scrollPosition = playerScrollList.ScrollPosition;
		Game.currentPlayerIndex = index;
		print(" Game.currentPlayerIndex  "+Game.currentPlayerIndex );
		Invoke("_PlayerSelected", 0.5f);
	}
	
	void _PlayerSelected()
	{
		// This list is emptied first, then the rink list is built and scrolled to its saved
		// position before the camera moves.
		EmptyScrollList();		
		RinkSelectionScreenScript.instance.PopulateScrollList();
		RinkSelectionScreenScript.instance.MoveScrollListToBeginning();
		MainMenuCameraMovement.instance.MoveCameraTo("Rink Select Screen");
	}
	
	void TraningCampButtonClicked()
	{
		StoreScreenScript.instance.PopulateStore();
		MainMenuCameraMovement.instance.MoveCameraTo("Store Screen");
		Invoke("EmptyScrollList", 0.2f);
	}
	
	void MoreGamesButtonClicked()
	{
		AdSettings.ShowMoreGames();
	}
	
	internal void RefreshPlayerSelectionScreen()
	{
		CheckForUnlockAllDisable();
		
		for(int i=0;i<playerItemsArray.Length; i++)
		{		
			// Skips slots with no PlayerItem.
			if(playerItemsArray[i])
			{
				playerItemsArray[i].SetButtonStates();
			}
		}
	}
	
	void KidsModeButtonClicked()
	{
		iTween.PunchScale(kidsModeIndicator.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 1);
		 
		// With kidsMode 0 the toggle is ignored, though the indicator still punches; animation 1
		// shows on and 0 shows off, as in Start.
		if (Game.kidsMode == 0) {
			return;
		}
		else 
		{
			if (Game.isKidsModeOn) 
			{
				Game.isKidsModeOn = false;
				kidsModeIndicator.PlayAnim(0);
				
			}
			else 
			{
				Game.isKidsModeOn = true;
				kidsModeIndicator.PlayAnim(1);
			}
		}
	}
}
