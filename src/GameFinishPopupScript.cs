/*
 * Drives the end-of-round results popup. Start lays out a static snapshot: medals of earlier
 * rounds at 0.4 scale, later slots scaled to zero, counters at zero and the total showing the
 * score before this round. ShowGameFinishPopup waits 0.1, slides the panel in and scrolls each
 * counter up to its real value in a staggered sequence. ShowMedal then reveals this round's medal.
 * On the last round the podium button replaces next-round, and PodiumButtonClicked loads the
 * podium scene additively before moving the camera there.
 */
using UnityEngine;

public class GameFinishPopupScript : MonoBehaviour {
	
	
	public UIPanel myUIPanel;
	public TextMesh highScoreText;
	public AudioSource highScoreSound, pointClickSound, medalSound, noMedalSound;
	
	public TextMesh stuntCount, stuntPoints, faultCount, faultPoints, totalScoreText;
	public GameObject nextRoundButton, podiumButton;
	/// <summary>
	/// Holds the current round's score only, captured in _ShowGameFinishPopup. ShowMedal uses a
	/// zero here to pick the no-medal sound.
	/// </summary>
	int totalScore;
	float tempScore;
	
	public PackedSprite[] medalImagesPlaceHolder, ribbonImagesPlaceHolder;
	public PackedSprite[] medalImages, ribbonImages;
	public PackedSprite roundText;
	public AudioSource[] sounds;
	// Use this for initialization
	void Start () {
		
		// Each placeholder array needs at least three slots. Medals start on frame 3 and ribbons
		// on frame 1, the same frames Start uses below for Medals.None.
		for (int i = 0; i < 3; i++) {
			medalImagesPlaceHolder[i].PlayAnim(3);	
			ribbonImagesPlaceHolder[i].PlayAnim(1);	
		}
		for(int i=0;i<sounds.Length;i++) {
			sounds[i].volume = AudioSettings.soundEffectVolume;
		}
		
		transform.parent.position = new Vector3(-40,47,2);
		// On the last round the podium button takes the next-round button's place.
		if (LevelManager.currentRoundIndex == LevelManager.totalNumberOfRounds-1) {
			nextRoundButton.SetActive (false);
			podiumButton.SetActive(true);
		}else {
			nextRoundButton.SetActive(true);
			podiumButton.SetActive(false);
			
		}
		
		faultCount.text = "0";
		faultPoints.text = "0";
		stuntCount.text = "0";
		stuntPoints.text = "0";
		
		// Shows the total before this round: with 3000 overall and 800 this round it reads 2200,
		// and _ShowGameFinishPopup later scrolls it up to 3000.
		totalScoreText.text = ((int)LevelManager.totalScore - (int)LevelManager.currentRoundTotalScore).ToString ();
		
		highScoreText.text = LevelManager.previousHighScore.ToString();
		roundText.PlayAnim (LevelManager.currentRoundIndex);
		
		// Indexes below currentRoundIndex are rounds already played. The current round's medal is
		// left for ShowMedal to reveal.
		for (int i = 0; i < LevelManager.currentRoundIndex; i++) {
			if (LevelManager.medalsAwarded[i] == LevelManager.Medals.Bronze) {
				medalImages[i].PlayAnim (0);	
			} else if (LevelManager.medalsAwarded [i] == LevelManager.Medals.Silver) {
				medalImages[i].PlayAnim (1);
			} else if (LevelManager.medalsAwarded [i] == LevelManager.Medals.Gold) {
				medalImages[i].PlayAnim (2);
			} else if (LevelManager.medalsAwarded [i] == LevelManager.Medals.None) {
				medalImages[i].PlayAnim (3);
				ribbonImages[i].PlayAnim (1);
			}
		
			medalImages[i].transform.parent.localScale = new Vector3 (0.4f,0.4f,0.4f); 
		}
		
		for (int i = LevelManager.currentRoundIndex; i < medalImages.Length ; i++) {
			medalImages [i].transform.parent.localScale = Vector3.zero;
		}
		
	}
	
	/// <summary>
	/// Returns the largest entry in Game.playersBestScoreFS over the first totalNumberOfPlayers
	/// players. It starts from 0, so no players, or only negative scores, give 0.
	/// </summary>
	int GetHighScore () {
		int highestScore = 0;
		
		for (int i = 0 ; i < Game.totalNumberOfPlayers ; i ++) 
		{
			if (highestScore < Game.playersBestScoreFS[i])
			{
				highestScore = Game.playersBestScoreFS[i];
			}
		}
		return highestScore;

	}
	
	internal void ShowGameFinishPopup () {
		Invoke ("_ShowGameFinishPopup",0.1f);
	}
	
	void _ShowGameFinishPopup () {
		totalScore = (int)LevelManager.currentRoundTotalScore;
		Invoke ("BringItToFront",0.2f);
		// The fifth arguments rise from 1 to 5 down this list, and ShowMedal is invoked at 5 so it
		// comes after them.
		ScrollTextScript.Scroll (stuntCount,0,LevelManager.stuntCount,0.1f, 1f,pointClickSound);
		// Stunt points add back the deduction shown on the fault line. With stuntScore 800,
		// faultPoint 50 and 2 faults this gives 900 here and -100 below, netting 800.
		int  s = (int) (LevelManager.stuntScore + GameVariables.faultPoint * LevelManager.noOfFaults);
		ScrollTextScript.Scroll (stuntPoints,0,s,1.5f , 1f,pointClickSound);
		ScrollTextScript.Scroll (faultCount,0,LevelManager.noOfFaults,0.1f , 2.5f,pointClickSound);
		ScrollTextScript.Scroll (faultPoints,0,-LevelManager.noOfFaults * GameVariables.faultPoint, 1f , 2.5f,pointClickSound);
		ScrollTextScript.Scroll (totalScoreText,(int)LevelManager.totalScore - (int)LevelManager.currentRoundTotalScore,(int)LevelManager.totalScore, 1f , 3.5f,pointClickSound);
		
		print (LevelManager.previousHighScore);
		
		print (GetHighScore ());
		// The high score counter only moves when some player's best now beats the stored previous
		// high score.
		if (LevelManager.previousHighScore < GetHighScore ()) {
			ScrollTextScript.Scroll (highScoreText,LevelManager.previousHighScore,GetHighScore (),2f,5f,pointClickSound);
		}
		Invoke ("ShowMedal",5f);
		
	}
	
	void ShowMedal () {
		// The medal enum value is cast straight to the animation index.
		medalImages[LevelManager.currentRoundIndex].PlayAnim((int)LevelManager.medalsAwarded[LevelManager.currentRoundIndex]);	
		if (LevelManager.medalsAwarded[LevelManager.currentRoundIndex] == LevelManager.Medals.None) {
			ribbonImages[LevelManager.currentRoundIndex].PlayAnim(1);	
		}
		
		
		if (totalScore == 0) {
			noMedalSound.Play ();
		}else {
			
			medalSound.Play ();
		}
		// The resting scale is set first so ScaleFrom can bounce the medal in from 8 times it
		// (3.2) down to 0.4 over 0.3.
		medalImages[LevelManager.currentRoundIndex].transform.parent.localScale = new Vector3 (0.4f,0.4f,0.4f); 
		iTween.Defaults.easeType = iTween.EaseType.bounce;
		iTween.ScaleFrom(medalImages[LevelManager.currentRoundIndex].transform.parent.gameObject , medalImages[LevelManager.currentRoundIndex].transform.parent.localScale * 8f,0.3f);
		if (LevelManager.medalsAwarded[LevelManager.currentRoundIndex] != LevelManager.Medals.None) {
			Instantiate (InGameScriptRefrences.gamePrefabs.GUISparkParticle, medalImages[LevelManager.currentRoundIndex].transform.parent.position , Quaternion.identity);
		}
	}
	
	
	
	void ShowPodium () {
		InGameScriptRefrences.gameUIController.MoveCameraToPodium ();
	}
	
	
	void BringItToFront () {
		myUIPanel.StartTransition (UIPanelManager.SHOW_MODE.SHOW);
	}
	
	/// <summary>
	/// Keeps a second click from loading the Podium scene again. Nothing in this class sets it back
	/// to false.
	/// </summary>
	bool podiumLoaded = false;
	void PodiumButtonClicked () {
		if (podiumLoaded) {
			return;
		}
		podiumLoaded = true;
		Application.LoadLevelAdditiveAsync ("Podium");
				
		// ShowPodium moves the camera 0.5 later, while the additive load keeps running.
		Invoke ("ShowPodium",0.5f);
	}
	
	void NextRoundButtonClicked () {
		myUIPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		InGameScriptRefrences.gameUIController.NextRoundButtonClicked ();		
	}
	
	/// <summary>
	/// The camera position is stored before the controller leaves for the Main Menu scene.
	/// </summary>
	void MainMenuButtonClicked () {
		UIController.mainMenuCameraPosition = UIController.CameraPosition.MainScreen;
		myUIPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		InGameScriptRefrences.gameUIController.MainMenuButtonClicked ();
	}
	
	void RestartButtonClicked () {
		myUIPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		InGameScriptRefrences.gameUIController.RestartButtonClicked ();
	}
	
	void StoreButtonClicked () {
		UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
		myUIPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		
		InGameScriptRefrences.gameUIController.StoreClicked ();
	}
	
	void MoreGamesButtonClicked () {
		AdSettings.ShowMoreGames ();
	}
	
	void FreeAppButtonClicked () {
		AdSettings.ShowChartBoostAd ("FS_Podium");
	}
}
