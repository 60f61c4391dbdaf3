/*
 * Runs the pause menu panel. Start picks the tutorial indicator frame: 0 when the tutorial is off
 * and 1 when it is on. GameUIController shows the panel through ShowPauseScreen. Each button hides
 * the panel and hands the choice back to GameUIController, and the menu and store exits first
 * store which main-menu screen to open.
 */
using UnityEngine;

public class PauseScreenScript : MonoBehaviour {
	
	
	public UIPanel myPanel;
	public PackedSprite tutorialIndicator;
	
	// Use this for initialization
	void Start () {
		if (Game.isTutorialOn == 0) {
			tutorialIndicator.PlayAnim (0);
		}else {
			tutorialIndicator.PlayAnim (1);
		}
	}
	
	
	internal void ShowPauseScreen () {
		myPanel.StartTransition (UIPanelManager.SHOW_MODE.SHOW);
	}
	
	void ContinueButtonClicked () {
		myPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		InGameScriptRefrences.gameUIController.ContinueButtonClicked ();
	}
	
	void RestartButtonClicked () {
		myPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		InGameScriptRefrences.gameUIController.RestartButtonClicked ();
	}
	
	void MainMenuButtonClicked () {
		UIController.mainMenuCameraPosition = UIController.CameraPosition.MainScreen;
		myPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		
		InGameScriptRefrences.gameUIController.MainMenuButtonClicked ();
	}
	
	void StoreButtonClicked () {
		UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
		myPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
		
		InGameScriptRefrences.gameUIController.StoreClicked ();
	}
	
	/// <summary>
	/// FigureSkatingTutorial handles the tutorial toggle before the panel hides.
	/// </summary>
	void TutorialButtonClicked () {
		FigureSkatingTutorial.instance.TutorialButtonClicked ();
		myPanel.StartTransition (UIPanelManager.SHOW_MODE.HIDE);
	}
	
	
	void MoreGamesButtonClicked () {
		AdSettings.ShowMoreGames ();
	}
	
	void FreeAppButtonClicked () {
		AdSettings.ShowChartBoostAd ("FS_Pause");
	}
}
