/*
 * Runs the main menu buttons and restores the camera on scene load. Awake loads saved settings
 * before any Start runs. Start places the GUI camera at the origin on first start, or else from
 * mainMenuCameraPosition. Play and tutorial share a queued delayed step guarded by _playQueued,
 * and shop fills the store before the camera moves there.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	
	
	public enum CameraPosition
	{
		None,
		MainScreen,
		ShopScreen,
		ShopScreenUpgrade,
		ShopScreenCoin	
	}
	
	/// <summary>
	/// Static, so it survives scene reloads and tells the next load where to return.
	/// </summary>
	public static CameraPosition mainMenuCameraPosition = CameraPosition.None;
	
	/// <summary>
	/// True from the first play or tutorial tap until _PlayButtonClicked runs, so repeated taps in
	/// that half second do nothing.
	/// </summary>
	bool _playQueued = false;

    public GameObject playButton;
    public GameObject shopButton;
    public GameObject moreGamesButton;
	
	internal static UIManager UIManager = null;
	

	
	void Awake()
	{
		// Loaded here, in Awake, so every script's Start sees saved unlocks.
		Game.LoadGameSettings();
		UIManager = GameObject.Find("UIManager").GetComponent<UIManager>();
	}
	

	
	// Use this for initialization
	void Start () 
	{
		// The GUI camera's aspect is fixed at 1.5 whatever the screen shape.
		GameObject.Find("GUI Camera").camera.aspect = 3f / 2f;
		
		// On first start the camera is simply placed at the origin, and the saved position is
		// ignored.
		if(Game.isStarting == true)
			MainMenuCameraMovement.GUICameraTransform.position = new Vector3(0.0f,0.0f,MainMenuCameraMovement.GUICameraTransform.position.z);
		else
		   CheckForCameraPosition();
	}

	void CheckForCameraPosition()
	{
		if(mainMenuCameraPosition == CameraPosition.None)
		{
			
		}
		else if(mainMenuCameraPosition == CameraPosition.MainScreen)
		{
			MainMenuCameraMovement.GUICameraTransform.position = new Vector3(0.0f,0.0f,MainMenuCameraMovement.GUICameraTransform.position.z);
		}
		else if(mainMenuCameraPosition ==  CameraPosition.ShopScreen)
		{
			StoreScreenScript.instance.PopulateStore();
			// Returning to the shop skips the half-second delay used by the shop button.
			_ShopButtonClicked();
		}
	}

    void TutorialButtonClicked()
    {
        if (!_playQueued)
        {
            Game.isTutorialOn = 1;
            UIManager.blockInput = true;
            // Shares the play path, differing only in setting the tutorial flag to 1 instead of 0.
            Invoke("_PlayButtonClicked", 0.5f);
            _playQueued = true;
        }
    }
	
	void PlayButtonClicked()
	{
		if(_playQueued == false)
		{
            Game.isTutorialOn = 0;
			UIManager.blockInput = true;
			
			iTween.PunchScale(playButton, new Vector3(0.2f,0.2f,0.2f), 1.0f);

			this.Invoke("_PlayButtonClicked" , 0.5f);
			_playQueued = true;
		}
	}
	
	
	void _PlayButtonClicked()
	{
		// Drops any other pending call of this method, so the player list is built once per queue.
		this.CancelInvoke("_PlayButtonClicked");
		
		PlayerSelectionScreenScript.instance.PopulateScrollList();
		PlayerSelectionScreenScript.instance.MoveScrollListToBeginning();
		
		MainMenuCameraMovement.instance.MoveCameraTo("Player Select Screen");
		_playQueued = false;
	}
	
	void ShopButtonClicked()
	{
		UIManager.blockInput = true;
		
		StoreScreenScript.instance.PopulateStore();
        iTween.PunchScale(shopButton, new Vector3(0.2f, 0.2f, 0.2f), 1.0f);
		// The store is filled now, and the camera moves 0.5 seconds later. Input is released once
		// the camera move's fade-out finishes.
		this.Invoke("_ShopButtonClicked",0.5f);
	}
	
	void _ShopButtonClicked()
	{
		MainMenuCameraMovement.instance.MoveCameraTo("Store Screen");
	}
	
	void SettingsButtonClicked()
	{
		MainMenuCameraMovement.instance.MoveCameraTo("Settings Screen");
	}
	
	void MoreGamesButtonClicked()
	{
        iTween.PunchScale(moreGamesButton, new Vector3(0.2f, 0.2f, 0.2f), 1.0f);
        AdSettings.ShowMoreGames();
	}

    void FreeAppButtonClicked()
    {
        AdSettings.ShowChartBoostAd("FS_MainMenu");
    }
	
	void ResetButtonClicked()
	{
		// Set to None before reloading, so the reloaded menu plays the full intro.
		mainMenuCameraPosition = CameraPosition.None;
		Game.Reset();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void GEButtonClicked()
	{
        // Opens the Android store listing for the Android API type, and the other store listing
        // for any other type.
        if (PluginPrefabScript.AndroidApi == PluginPrefabScript.AndroidAPIType.Android)
        {
            Application.OpenURL("http://play.google.com/store/apps/details?id=com.selterexandroid.gym");
        }
        else
        {
            Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.selterex.gym");
        }
	}
}
