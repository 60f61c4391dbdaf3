/*
 * Builds the store's scroll list from one of two prefab sets, themes or stunts, chosen by a static
 * category that survives scene reloads. PopulateStore raises the active tab, punches it and
 * creates the items. The tab handlers empty the list first, and RefreshStore asks each live item
 * to recheck ownership. A purchase requested before this screen loaded is started once, one second
 * after Start.
 */
using UnityEngine;

public class StoreScreenScript : MonoBehaviour 
{
	static internal StoreScreenScript instance;
	
	public UIScrollList itemScrollList;
	
	AudioSource buttonAudio;
	
	public enum IAPCategory
	{
		Stunts,
		Themes
	};
	
	/// <summary>
	/// Static, so the last chosen tab is reused the next time the store is built.
	/// </summary>
	public static IAPCategory currentIAPCategory = IAPCategory.Stunts;
	
	public GameObject[] FSThemePrefabs;
	
	public GameObject[] FSOtherPrefabs;
	
	internal GameObject[] scrollListItemsArray;

	/// <summary>
	/// "none" means no request is pending, and anything else is treated as a product identifier.
	/// </summary>
	public static string currentlyRequestedIAP = "none"; 
	
	public Transform themeButton;
	public Transform stuntButton;

	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		buttonAudio = GameObject.Find("Button Tap Sound").GetComponent<AudioSource>();
		
		// The one-second delay lets InAppController and the screens finish starting before a
		// purchase begins.
		this.Invoke("CheckForRequestedIAP" , 1.0f);
	}
	
	void CheckForRequestedIAP()
	{
		if(currentlyRequestedIAP != "none")
			InAppController.instance.PurchaseProduct(currentlyRequestedIAP);
		
		// Reset unconditionally, so a request is attempted at most once.
		currentlyRequestedIAP = "none";

	}

	

	internal void PopulateStore()
	{
		if(currentIAPCategory == IAPCategory.Themes)
		{
			// The active tab sits at y 2.0 and the other at 1.8, so the selected tab looks raised.
			themeButton.localPosition = new Vector3(themeButton.localPosition.x,2.0f,themeButton.localPosition.z);
			
			stuntButton.localPosition = new Vector3(stuntButton.localPosition.x , 1.8f, stuntButton.localPosition.z);
			iTween.PunchScale(themeButton.gameObject,new Vector3(0.2f,0.2f,0.2f), 1.0f);
			PopulateFigureSkatingThemesIAPs();
		}
		else if(currentIAPCategory == IAPCategory.Stunts)
		{
			themeButton.localPosition = new Vector3(themeButton.localPosition.x,1.8f,themeButton.localPosition.z);
			
			stuntButton.localPosition = new Vector3(stuntButton.localPosition.x, 2.0f, stuntButton.localPosition.z);
			iTween.PunchScale(stuntButton.gameObject,new Vector3(0.2f,0.2f,0.2f), 1.0f);

			PopulateFigureSkatingOthersIAPs();
		}
	}
	
	
	internal void ThemeButtonClicked()
	{
		// Tapping the tab that is already active does nothing, which avoids rebuilding the same
		// list.
		if(currentIAPCategory == IAPCategory.Themes)
			return;
		
		currentIAPCategory = IAPCategory.Themes;
		
		EmptyScrollList();
		
		PopulateStore();		
	}
	
	internal void StuntsButtonClicked()
	{
		if(currentIAPCategory == IAPCategory.Stunts)
			return;
		
		currentIAPCategory = IAPCategory.Stunts;
		
		EmptyScrollList();
		
		PopulateStore();	
	}
	
	
	void PopulateFigureSkatingThemesIAPs()
	{
		// The array is replaced on each build, so it always lists only the current tab's items.
		scrollListItemsArray = new GameObject[FSThemePrefabs.Length];
		
		for(int i = 0; i < FSThemePrefabs.Length; i++)
		{
			UIListItem uiListItem = (UIListItem) this.itemScrollList.CreateItem(FSThemePrefabs[i], "Level1");
			//configure button sound 
			uiListItem.soundOnClick = this.buttonAudio;
			scrollListItemsArray[i] = uiListItem.gameObject;

		}
	}

	void PopulateFigureSkatingOthersIAPs()
	{
		scrollListItemsArray = new GameObject[FSOtherPrefabs.Length];
		
		for(int i = 0; i < FSOtherPrefabs.Length; i++)
		{
			UIListItem uiListItem = (UIListItem) this.itemScrollList.CreateItem(FSOtherPrefabs[i], "Level1");
			//configure button sound 
			uiListItem.soundOnClick = this.buttonAudio;
			scrollListItemsArray[i] = uiListItem.gameObject;

		}
	}
	
	
	void EmptyScrollList()
	{
		// The count comes from the array, and index 0 is removed each pass because the list shifts
		// down after every removal.
		for(int i = 0; i < scrollListItemsArray.Length; i++)
		{
			itemScrollList.RemoveItem(0, true);
			Destroy(scrollListItemsArray[i]);

		}
	}


    internal void RefreshStore()
    {
        // Null until the store has been populated once, so refreshes before that do nothing.
        if (scrollListItemsArray == null)
        {
            return;
        }

        for (int i = 0; i < scrollListItemsArray.Length; i++)
        {
            // Unity treats a destroyed GameObject as false, so items removed by EmptyScrollList
            // are skipped.
            if(scrollListItemsArray[i])
                scrollListItemsArray[i].transform.FindChild("StoreItemScript").GetComponent<StoreItemScript>().Refresh();
        }
    }
	
	
	void BackButtonClicked()
	{
		// The 0.2 second delay matches the fade-in before the camera moves, so the list clears
		// behind the fader.
		this.Invoke("EmptyScrollList",0.2f);
		MainMenuCameraMovement.instance.MoveCameraTo("Main Screen");
	}
}
