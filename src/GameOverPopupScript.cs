/*
 * Runs the popup shown when a round fails. Start hides every optional element. ShowGameOverPopup
 * picks a time-up or bad-landing banner, hides next-round on the last round, slides the panel in
 * and chooses between restart and continue buttons. The button handlers hide the panel and hand
 * control to GameUIController.
 */
using UnityEngine;

public class GameOverPopupScript : MonoBehaviour {
	
	
	public UIPanel myUIPanel;
	public GameObject badLandingText, badLandingImagePrefab;
	public GameObject footFaultText,footFaultImagePrefab,timeUpImagePrefab;
	public GameObject nextRoundButton,retryButton;
	public TextMesh timeOutText;
	
	public GameObject restartButton,continueButton;
	
	// Use this for initialization
	void Start () {
		badLandingText.SetActive (false);
		footFaultText.SetActive (false);
		timeOutText.text = string.Empty;
		restartButton.SetActive (false);
		continueButton.SetActive (false);
	}
	
	
	internal void  ShowGameOverPopup () {
		
		if (LevelManager.isTimeUp) {
			// Either banner is parented to this object's parent, placed at the same local spot and
			// tilted 90 degrees on x.
			GameObject gameOverImage = (GameObject) Instantiate (timeUpImagePrefab,Vector3.zero,Quaternion.identity);
			gameOverImage.transform.parent = transform.parent;
			gameOverImage.transform.localPosition = new Vector3(0,-0.055f,-0.1f);
			gameOverImage.transform.localEulerAngles = new Vector3(90,0,0);
			timeOutText.text = "Perfom stunts and jump before time runs out";
		} else {
			GameObject gameOverImage = (GameObject) Instantiate (badLandingImagePrefab,Vector3.zero,Quaternion.identity);
			gameOverImage.transform.parent = transform.parent;
			gameOverImage.transform.localPosition = new Vector3(0,-0.055f,-0.1f);
			gameOverImage.transform.localEulerAngles = new Vector3(90,0,0);
			badLandingText.SetActive (true);
		}
		if (LevelManager.currentRoundIndex == LevelManager.totalNumberOfRounds-1) {
			nextRoundButton.SetActive (false);
		}
		myUIPanel.StartTransition (UIPanelManager.SHOW_MODE.SHOW);
		
		// Timed games offer continue while numberOfTriesLeft is above zero, and restart once it
		// reaches zero or below. Other game types only offer restart.
		if (Game.gameType == Game.GameType.TimedGame) {
			if (FigureSkatingGameController.numberOfTriesLeft <= 0) {
				restartButton.SetActive (true);
			}else {
				continueButton.SetActive (true);
			}
		} else {
			restartButton.SetActive (true);
		}

	}
	
	void MainMenuButtonClicked () {
		UIController.mainMenuCameraPosition = UIController.CameraPosition.MainScreen;
		myUIPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		InGameScriptRefrences.gameUIController.MainMenuButtonClicked ();
	}
	
	void StoreButtonClicked () {
		// The shop camera position is stored, then the same main-menu exit as
		// MainMenuButtonClicked is taken.
		UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
		myUIPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		InGameScriptRefrences.gameUIController.MainMenuButtonClicked ();
	}
	
	void RestartButtonClicked () {
		iTween.PunchScale(retryButton,new Vector3(0.2f,0.2f,0.2f),0.8f);
		myUIPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		// With tries left the same round is replayed; with none the whole run restarts.
		if (FigureSkatingGameController.numberOfTriesLeft == 0) {
			InGameScriptRefrences.gameUIController.RestartButtonClicked();	
		} else {
			InGameScriptRefrences.gameUIController.RestartSameRound();	
		}
		
	}
	
	void NextRoundButtonClicked () {
		
	}
	
	void MoreGamesButtonClicked () {
		AdSettings.ShowMoreGames ();
	}
	
	void FreeAppButtonClicked () {
		AdSettings.ShowChartBoostAd ("FS_GameOver");
	}
}
