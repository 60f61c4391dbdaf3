/*
 * Plays the main menu intro in a timed order: it hides the title and three buttons, reveals each
 * at a fixed spacing with a scale-in animation and a sound on the buttons, then releases input.
 * The sequence runs only when the menu camera position is MainScreen or None, so returning to
 * another screen skips it.
 */
using UnityEngine;

public class MainMenuEffects : MonoBehaviour 
{
	public GameObject gameTitle;
	public GameObject playButton;
	public GameObject moreGamesButton;
	public GameObject storeButton;

    public AudioSource whopSound;
	
	public float gap = 0.5f;
	public float delay = 1.0f;
	
	float scaleFromValue = 5.0f;
	
	void Start () 
	{
		// For any other position the objects keep their scene state and no input blocking is
		// scheduled.
		if(UIController.mainMenuCameraPosition != UIController.CameraPosition.MainScreen && UIController.mainMenuCameraPosition != UIController.CameraPosition.None)
			return;

		
		gameTitle.SetActive(false);
		playButton.SetActive(false);
		moreGamesButton.SetActive(false);
		storeButton.SetActive(false);
		
		
		// show the game title first
		this.Invoke("ShowGameTitle", delay);
		// With delay 1 and gap 0.5, the title appears at 1.0 s, play at 1.5 s, more games at 2.0
		// s, store at 2.5 s, and input is released at 3.0 s.
		this.Invoke("ShowPlayButton", delay + gap);
		this.Invoke("ShowMoreGamesButton", delay + gap * 2.0f);
		this.Invoke("ShowStoreButton", delay + gap * 3.0f);

        this.Invoke("UnBlockImput", delay + gap * 4.0f);
		
	}
	
    void UnBlockImput()
    {
        UIManager.instance.blockInput = false;
    }

	void ShowGameTitle()
	{
        // Input is blocked when the title appears, so taps are ignored for the rest of the
        // sequence.
        UIManager.instance.blockInput = true;
		gameTitle.SetActive(true);
		
		// Keeps the title's own x scale and animates only y and z from 1 and 0 to its current
		// scale.
		iTween.ScaleFrom(gameTitle, new Vector3(gameTitle.transform.localScale.x,1,0), 0.5f);
	}
	
	void ShowPlayButton()
	{

        whopSound.Play();
		playButton.SetActive(true);

		iTween.ScaleFrom(playButton, new Vector3(scaleFromValue,scaleFromValue,scaleFromValue), 0.5f);
	}
	
	void ShowMoreGamesButton()
	{
        whopSound.Play();
		moreGamesButton.SetActive(true);
		iTween.ScaleFrom(moreGamesButton, new Vector3(scaleFromValue,scaleFromValue,scaleFromValue), 0.5f);
	}
	
	void ShowStoreButton()
	{
        whopSound.Play();
		storeButton.SetActive(true);
		iTween.ScaleFrom(storeButton, new Vector3(scaleFromValue,scaleFromValue,scaleFromValue), 0.5f);
	}
}
