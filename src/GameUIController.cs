/*
 * Central in-game UI controller, reachable through the static instance. It owns the fader panel,
 * the touch collider that gates input, the round title and the popups created on demand. Pausing
 * freezes Time.timeScale and stops looping sounds, and remembers what ContinueButtonClicked must
 * restore. Restart, retry, next-round and main-menu all set Time.timeScale to 1 before scheduling
 * a scene load with Invoke. ShowScorePopup spawns floating score text and crowd rewards scaled by
 * the points earned.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour {
	
	internal static GameUIController instance;
	public TextMesh timeText;
	public UIPanel faderPanel;
	
	public GameObject gameFinishPopupPrefab,gameOverPopupPrefab,pauseScreenPopupPrefab;
	
	internal GameFinishPopupScript gameFinishPopupScript;
	internal GameOverPopupScript gameOverPopupScript;
	public PauseScreenScript pauseScreenPopupScript;
	
	internal BoxCollider touchCollider;
	public 	PackedSprite roundPackedSprite;
	public AudioSource roundTitleAudio;

	float previousTimeScale = 1f;

	// Use this for initialization
	void Awake () {
		// Set in Awake so other scripts' Start methods can already reach it.
		instance = this;
		Game.isStarting = false;
		Game.LoadGameSettings ();

		// Both the main and GUI cameras are forced to a 1.5 (3:2) aspect ratio whatever the screen
		// shape.
		Camera.main.aspect = 1.5f;
		GameObject.Find("GUI Camera").camera.aspect = 1.5f;
	}
	
	void Start () {
		touchCollider = GameObject.Find ("Touch Script").GetComponent<BoxCollider> ();
		faderPanel.renderer.enabled = true;
		// The fader starts visible and fades out after 0.25.
		Invoke ("SendFaderBack",0.25f);
		// Input stays off until PunchScaleRoundtitle runs, and this method schedules that only
		// when the tutorial is off.
		EnableTouchCollider (false);
		roundPackedSprite.transform.localScale = Vector3.zero;
		roundPackedSprite.PlayAnim (LevelManager.currentRoundIndex);
		
		
		if (Game.isTutorialOn == 0) {
			Invoke ("PunchScaleRoundtitle",1f);
		}
		
		
	}
	
	internal void EnableTouchCollider (bool enable) {
		if (enable) {
			touchCollider.enabled = true;
		}else {
			touchCollider.enabled = false;
		}
	}
	
	void PunchScaleRoundtitle () {
		roundTitleAudio.Play ();
		
		roundPackedSprite.transform.localScale = new Vector3 (0.7f,0.7f,1f);
		iTween.Defaults.easeType = iTween.EaseType.bounce;
		// Bounces the title in from 8 times its 0.7 resting scale over 0.3, then turns input on.
		iTween.ScaleFrom(roundPackedSprite.gameObject , roundPackedSprite.transform.localScale * 8f,0.3f);
		EnableTouchCollider (true);
	}
	
	internal void RemoveRoundTitle () {
		iTween.Defaults.easeType = iTween.EaseType.bounce;
		iTween.ScaleTo(roundPackedSprite.gameObject , Vector3.zero,0.3f);
	}
		
	void SendFaderBack () {
		faderPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
	}
	
	internal void PauseButtonClicked () {
		
		if (Game.gameState == Game.GameState.Finish || Game.gameState == Game.GameState.GameOver) {
			return;
		}
		if (pauseScreenPopupScript == null) {
			// The pause popup is created on the first pause only and reused afterwards.
			GameObject pausescreenPopup = (GameObject) Instantiate (pauseScreenPopupPrefab,new Vector3(-30,40,2),Quaternion.identity);
			pauseScreenPopupScript = pausescreenPopup.transform.FindChild("Pause Screen Script").GetComponent<PauseScreenScript> ();
		}
		
		// Records which looping sounds were active, so ContinueButtonClicked restarts exactly
		// those.
		spinSoundWasPlaying = SoundFxManager.instance.spinSound.isPlaying;
		stuntSkateSoundWasPlaying = SoundFxManager.instance.stuntskateSound.isPlaying;
		SoundFxManager.instance.spinSound.Stop ();
		SoundFxManager.instance.stuntskateSound.Stop ();
		
		// The old scale is kept so ContinueButtonClicked can tell whether time was already frozen
		// before this pause.
		previousTimeScale = Time.timeScale;
		Time.timeScale = 0;
		
		EnableTouchCollider (false);
		print (Game.gameState);
		
		if (Game.gameState == Game.GameState.Finish) {
			return;
		}
		
		faderPanel.StartTransition (UIPanelManager.SHOW_MODE.SHOW);
		
		print ("Time Scale");
		pauseScreenPopupScript.ShowPauseScreen ();
		PlayerScript.instance.Paused ();
	}
	
	bool spinSoundWasPlaying,stuntSkateSoundWasPlaying;
	
	internal void ContinueButtonClicked () {
		
		// The player is resumed only if time was running when the pause began.
		if (previousTimeScale != 0f) {
			PlayerScript.instance.Continue();
		}
		
		if (spinSoundWasPlaying == true) {
			SoundFxManager.instance.spinSound.Play ();
		}
		if (stuntSkateSoundWasPlaying == true) {
			SoundFxManager.instance.stuntskateSound.Play ();
		}
		Time.timeScale = previousTimeScale;
		EnableTouchCollider (true);
		faderPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Reloads the current scene after 0.5 and leaves the round index and total score unchanged,
	/// unlike the restart paths.
	/// </summary>
	internal void  NextRoundButtonClicked () {
		// Invoke runs on scaled time, so the scale must be non-zero for the delayed reload to
		// fire.
		Time.timeScale = 1;
		Invoke("RestartClicked",0.5f);
			
	}
	public bool isGoingToMainMenu = false;
	internal void RestartButtonClicked () {
		// Repeated clicks do nothing once an exit has started. RestartSameRound and
		// MainMenuButtonClicked also set this flag, but they do not check it.
		if (isGoingToMainMenu) return;
		FigureSkatingGameController.numberOfTriesLeft = 3;
		isGoingToMainMenu = true;
		LevelManager.totalScore = 0;
		// A fresh run sets the round index to -1, while RestartSameRound lowers the current index
		// by one.
		LevelManager.currentRoundIndex = -1;
		Time.timeScale = 1;
		// The fader is moved to z 5 and given its DIE transition while the 0.5 delay runs.
		faderPanel.transform.position = new Vector3(0,0,5);
		faderPanel.StartTransition (UIPanelManager.SHOW_MODE.DIE);
		Invoke ("RestartClicked",0.5f);
	}
	
	internal void RestartSameRound () {
		LevelManager.currentRoundIndex--;
		isGoingToMainMenu = true;
		Time.timeScale = 1;
		faderPanel.transform.position = new Vector3(0,0,5);
		faderPanel.StartTransition (UIPanelManager.SHOW_MODE.DIE);
		Invoke ("RestartClicked",0.5f);	
	}
	
	
	void RestartClicked () {
		Application.LoadLevel (Application.loadedLevel);
	}
	
	internal void MainMenuButtonClicked () {
		FigureSkatingGameController.numberOfTriesLeft = 3;
		isGoingToMainMenu = true;
		LevelManager.totalScore = 0;
		LevelManager.currentRoundIndex = -1;
		Time.timeScale = 1;
		faderPanel.transform.position = new Vector3(0,0,5);
		faderPanel.StartTransition (UIPanelManager.SHOW_MODE.DIE);
		Invoke ("MainMenuClicked",0.5f);
	}
	
	void MainMenuClicked () {
		Application.LoadLevel ("Main Menu");
	}
	
	internal void ShowGameFinishedPopup () {
		// The finish popup is created once and reused; its script sits on the child named Game
		// Finish Script.
		if (gameFinishPopupScript == null) {
			GameObject gameFinishObject = (GameObject) Instantiate (gameFinishPopupPrefab,Vector3.zero,Quaternion.identity);
			gameFinishPopupScript = gameFinishObject.transform.FindChild("Game Finish Script").GetComponent<GameFinishPopupScript> ();
		}
		
		faderPanel.StartTransition (UIPanelManager.SHOW_MODE.SHOW);
		gameFinishPopupScript.ShowGameFinishPopup ();
	}
	
	internal void ShowGameOverPopup () {
		faderPanel.StartTransition (UIPanelManager.SHOW_MODE.SHOW);
		gameOverPopupScript.ShowGameOverPopup ();
	}
	
	internal void StoreClicked () {
		MainMenuButtonClicked ();
	}
	
	void AskForReview () {
	}
	internal void MoveCameraToPodium () {
		faderPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		// Moves the GUI camera object linearly to (-49,40,0) over 0.5. After 1, RemoveFader parks
		// the fader far off at (1000,1000,1000).
		GameObject gameCamera = GameObject.Find ("GUI Camera Object").gameObject;
		iTween.Defaults.easeType = iTween.EaseType.linear;
		iTween.MoveTo(gameCamera ,new Vector3 (-49,40,0),0.5f);	
		Invoke ("RemoveFader",1f);
	}
	
	void RemoveFader () {
		faderPanel.transform.position = new Vector3 (1000,1000,1000);
	}
	
	public GameObject scoreItemPrefab;
	
	internal void ShowScorePopup (int points) {
		print (points);
		// Scores from -9 to 9 show nothing.
		if (points < 10 && points > -10) return;
		
		Vector3 itemSpawnPos = PlayerScript.instance.transform.position + new Vector3 (0,1.1f,0);
		// If a score popup is still showing, a negative score spawns 0.5 higher so both stay
		// readable. A non-negative score replaces the old popup instead.
		if (GameObject.Find ("Score Text Item(Clone)")) {
			if (points < 0)
			{
				print ("Shifted");
				itemSpawnPos = PlayerScript.instance.transform.position + new Vector3 (0,1.6f,0);
			}else 
				Destroy(GameObject.Find ("Score Text Item(Clone)"));
		}
		
		GameObject scoreItemObject = (GameObject) Instantiate (scoreItemPrefab,itemSpawnPos,Quaternion.identity);
		// Parented to the player so the text moves with it.
		scoreItemObject.transform.parent = PlayerScript.instance.transform;
		scoreItemObject.GetComponent<ScorePopupItem>().BringItForward (points);
		
		// During the tutorial, no rewards or tutorial completion happen until the flower
		// instruction has been shown.
		if (Game.isTutorialOn == 1 && !FigureSkatingTutorial.instance.flowerInstructionShown)
			return;
		
		if (Game.isTutorialOn == 1 && points > 500) {
			FigureSkatingTutorial.instance.FinishTutorial ();
		}
		
		
		// Tiers are checked from highest down, and roses use points/200 in integer division, so
		// 1500 throws 7. From 1001 to 1200 the crowd reacts only 70% of the time. A failed roll
		// falls through to the 500 tier, which applies only in the tutorial.
		if ( points > 1400) {
			
			SoundFxManager.instance.bounsSound.Play ();
			SoundFxManager.instance.PlayCrowdHappySound ();
			ParticleManager.instance.ThrowRose (points/200);
			Instantiate (ParticleManager.instance.pinkStarPrefab, PlayerScript.instance.transform.position + new Vector3(0,0.5f,0),Quaternion.identity);
			Instantiate (ParticleManager.instance.yellowStarPrefab, PlayerScript.instance.transform.position + new Vector3(0,0.5f,0),Quaternion.identity);
			Instantiate (ParticleManager.instance.greenStarPrefab, PlayerScript.instance.transform.position + new Vector3(0,0.5f,0),Quaternion.identity);
		}
		else if (points > 1200) {
			
			SoundFxManager.instance.PlayCrowdHappySound ();
			ParticleManager.instance.ThrowRose (points/200);
			Instantiate (ParticleManager.instance.yellowStarPrefab, PlayerScript.instance.transform.position + new Vector3(0,0.5f,0),Quaternion.identity);
			Instantiate (ParticleManager.instance.greenStarPrefab, PlayerScript.instance.transform.position + new Vector3(0,0.5f,0),Quaternion.identity);
		}
		else if (points > 1000 &&  Random.value < 0.7f) {
			
			SoundFxManager.instance.PlayCrowdHappySound ();
			ParticleManager.instance.ThrowRose (points/200);
			Instantiate (ParticleManager.instance.greenStarPrefab, PlayerScript.instance.transform.position + new Vector3(0,0.5f,0),Quaternion.identity);
		}
		else if (Game.isTutorialOn == 1 && points > 500) {
			
			SoundFxManager.instance.PlayCrowdHappySound ();
			ParticleManager.instance.ThrowRose (points/200);
			Instantiate (ParticleManager.instance.greenStarPrefab, PlayerScript.instance.transform.position + new Vector3(0,0.5f,0),Quaternion.identity);
		}
	}
}
