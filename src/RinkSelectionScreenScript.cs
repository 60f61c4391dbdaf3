/*
 * Runs the rink selection screen. It builds the rink list from the inspector arrays rinkSequence
 * and rinkNames, receives picks from RinkItem, and moves between the player, program and store
 * screens. Awake publishes the instance used by those screens. The scroll position is saved when
 * the screen is left and reapplied by MoveScrollListToBeginning. The list is emptied after a delay
 * once the camera starts moving.
 */
using UnityEngine;

public class RinkSelectionScreenScript : MonoBehaviour 
{
	internal static RinkSelectionScreenScript instance;
	public UIScrollList scrollList;
	
	public GameObject scrollListItemPrefab;
	
	public RinkType[] rinkSequence;
	public string[] rinkNames;
	
	private AudioSource buttonAudio;
	private RinkItem[] itemsArray;
	
	public GameObject unlockAllButton;
	
	internal float scrollPosition;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		buttonAudio = GameObject.Find("Button Tap Sound").GetComponent<AudioSource>();
		// rinkSequence, rinkNames and each RinkItem's nameGfxSize need at least
		// Game.totalNumberOfRinks entries.
		itemsArray = new RinkItem[Game.totalNumberOfRinks];
		
		Invoke("CheckForUnlockAllDisable", 0.2f);
	}
	
	internal void PopulateScrollList()
	{
		for(int i=0;i<Game.totalNumberOfRinks; i++)
		{
			AddListItem(i);
		}
		scrollList.ScrollListTo(1);
	}
	
	private void AddListItem(int index)
	{
		UIListItem item = scrollList.CreateItem(scrollListItemPrefab, "Level 1") as UIListItem;
		item.soundOnClick = buttonAudio;
		RinkItem rItem = item.gameObject.GetComponent<RinkItem>();
		// Item i gets type rinkSequence[i] and name rinkNames[i].
		rItem.ApplySettings(index, rinkSequence[index], rinkNames[index]);
		itemsArray[index] = rItem;
	}
	
	internal void CheckForUnlockAllDisable()
	{
		// Uses the same all-players check as the player screen.
		if(Game.IsAllPlayerUnlocked())
		{
			unlockAllButton.SetActive(false);
		}
	}
	
	internal void MoveScrollListToBeginning()
	{
		scrollList.ScrollListTo(scrollPosition);
	}
			
	void BackButtonClicked()
	{
		scrollPosition = scrollList.ScrollPosition;
		PlayerSelectionScreenScript.instance.PopulateScrollList();
		PlayerSelectionScreenScript.instance.MoveScrollListToBeginning();
		MainMenuCameraMovement.instance.MoveCameraTo("Player Select Screen");
		Invoke("EmptyScrollList", 0.2f);
	}
	
	void EmptyScrollList()
	{
		for(int i=0;i<itemsArray.Length; i++)
		{
			// Removes the first item once per slot; Destroy on the stored RinkItem removes that
			// component, not its game object.
			scrollList.RemoveItem(0, true);
			Destroy(itemsArray[i]);
		}
	}
	
	public void RinkSelected(RinkType rinkType)
	{
		// Input is blocked, the position saved and the rink type recorded before the 0.5 s delayed
		// switch.
		UIController.UIManager.blockInput = true;
		scrollPosition = scrollList.ScrollPosition;
		Game.currentRinkType = rinkType;
		Invoke("_RinkSelected", 0.5f);
	}
	
	void _RinkSelected()
	{
		EmptyScrollList();
		MainMenuCameraMovement.instance.MoveCameraTo("Program Selection Screen");
	}
	
	void StoreButtonClicked()
	{
		StoreScreenScript.instance.PopulateStore();
		MainMenuCameraMovement.instance.MoveCameraTo("Store Screen");
		Invoke("EmptyScrollList", 0.2f);
	}
	
	internal void RefreshScreen()
	{
		for(int i=0;i<itemsArray.Length; i++)
		{	
			// Unity's null check skips empty slots and components already destroyed by
			// EmptyScrollList.
			if(itemsArray[i])
			{
				itemsArray[i].SetButtonStates();
			}
		}
	}
}
