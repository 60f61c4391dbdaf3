/*
 * Drives one entry of the player list. ApplySettings fills the stat sliders, best score, medal
 * counts and images for a player index, then SetButtonStates shows or hides the lock from
 * Game.isplayerUnlocked. Each slider value is the player's stat divided by one more than the value
 * GetMax returns for that array: if GetMax gives 8 and the player has 8, the slider reads 8/9,
 * about 0.89. Clicking opens the player when unlocked, or the unlock popup otherwise.
 */
using UnityEngine;

public class PlayerItem : MonoBehaviour 
{

    public int playerIndex;

    public UISlider speedSlider;
    public UISlider strengthSlider;
    public UISlider skillsSlider;
    public UISlider formSlider;

	public static Camera guiCamera;
	
	public GameObject lockImage;
	private Vector3 lockInitialScale;
	
	public GameObject[] playersImage;

    public PackedSprite playerImage;

    public PackedSprite myName;

    public TextMesh[] medalTexts;
    public TextMesh bestScore;
    public PackedSprite[] bestMedals;
	

	void Awake()
	{
		// Captured in Awake, before any shrinking, so a locked state can restore the original
		// size.
		lockInitialScale = lockImage.transform.localScale;
	}

    void Start()
    {
		// Static, so every item shares one camera reference, found by the first item to start.
		if(guiCamera == null)
			guiCamera = GameObject.Find("GUI Camera").camera;
		
		//atach GUIcamera
		GetComponent<UIListItem>().renderCamera = guiCamera;
		
		//configure sound 
		AudioSource buttonTap = GameObject.Find("Button Tap Sound").GetComponent<AudioSource>();
		// Every item uses the same tap sound object, which must exist in the scene by this name.
		GetComponent<UIListButton>().soundOnClick = buttonTap;

        // black color for medals
        for (int i = 0; i < medalTexts.Length; i++)
        {
            // Setting the color through renderer.material gives each text its own material
            // instance.
            medalTexts[i].renderer.material.color = Color.black;
        }
    }

    
	// configure the stats
    internal void ApplySettings(int _itemIndex)
    {
        // specifying the character type for the item
        playerIndex = _itemIndex;
	
		// speed slider
		speedSlider.Value = GameVariables.playersMaxSpeedDummy[playerIndex] / ( GameVariables.GetMax( GameVariables.playersMaxSpeedDummy ) + 1f);
		
		// strength slider
		strengthSlider.Value = GameVariables.playersStrengthDummy[playerIndex] / ( GameVariables.GetMax( GameVariables.playersStrengthDummy ) + 1f);
		
		// skills slider
		skillsSlider.Value = GameVariables.playerSkill[playerIndex] / (GameVariables.GetMax(GameVariables.playerSkill) + 1f);
		
		// form slider
		formSlider.Value = GameVariables.playerForm[playerIndex] / (GameVariables.GetMax(GameVariables.playerForm) + 1f);


        // best score
        bestScore.text = "Best : " + Game.playersBestScoreFS[playerIndex];

        // medal counts & lock status  
        for (int i = 0; i < 3; i++)
        {
            // Game arrays keep three medal slots per player, so player 2 reads indices 6, 7 and 8.
            medalTexts[i].text =  Game.medalAwarded[playerIndex*3+i].ToString() ;
            bestMedals[i].PlayAnim(Game.playersBestMedalsFS[playerIndex*3+i]);
        }


        // my images
        playerImage.PlayAnim(playerIndex);
        myName.PlayAnim(playerIndex);
		
		// Must run after the texts are filled, because a locked player's medal texts are blanked
		// there.
		SetButtonStates();
    }

    internal void SetButtonStates()
    {
        // A zero scale hides the lock without deactivating it.
        if (Game.isplayerUnlocked[playerIndex] == 1)
        {
            // shrink the lock image
            lockImage.transform.localScale = new Vector3(0,0,0);
        }
        else
        {
			// Locked players keep their medal images but show no medal counts.
			lockImage.transform.localScale = lockInitialScale;
            for (int i = 0; i < 3; i++)
            {
                medalTexts[i].text = string.Empty;
            }
        }
    }
	
    /// <summary>
    /// character has been click
    /// </summary>
    void PlayerClicked()
    {
        // The punch plays on every click, whether the player is locked or not.
        iTween.PunchScale(gameObject, new Vector3(0.1f,0.1f,0.1f), 0.8f);

        if (Game.isplayerUnlocked[playerIndex] == 1)
        {
			PlayerSelectionScreenScript.instance.PlayerSelected(playerIndex);
		
        }
        else
        {
			PlayerSelectionScreenScript.instance.ShowPlayerUnlockPopup(playerIndex);
				
        }
        
    }
}
