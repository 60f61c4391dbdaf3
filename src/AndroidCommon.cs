/*
 * Handles the Android back key. While the game UI controller exists, Escape pauses the game.
 * Otherwise it opens a native quit confirmation, and the reply comes back through the alert event
 * subscribed in Start; the app quits only when the reply is "Quit".
 */
using UnityEngine;

public class AndroidCommon : MonoBehaviour {
	
	#region Private Variables
	internal enum AlertType {None,Quit};
	/// <summary>
	/// Records which alert is open, so that a button reply is acted on only for the quit dialog. It
	/// is reset to None after any reply.
	/// </summary>
	internal AlertType currentAlertType;
	
	#endregion
	
	#region Start Methods
	void Start () {
		EtceteraAndroidManager.alertButtonClickedEvent += OnAlertWindowClicked;
	}
	#endregion
	
	
	#region OnDisable Methods
	void OnDisable(){
		EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertWindowClicked;
	}
	#endregion
	
	
	#region OnAlertWindowClicked Methods
	void OnAlertWindowClicked (string buttonString) {
		
		// The alert-type check keeps a "Quit" button label from another dialog from closing the
		// app.
		if(currentAlertType == AlertType.Quit && buttonString == "Quit"){
			Application.Quit();
		}
		
		
		currentAlertType = AlertType.None;
	}
	#endregion
	
	
	
	#region Update Methods
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(GameUIController.instance){
				EscapeClicked();
			}
			else{
				ShowQuitGamePopup();
			}
			
		}
		
	}
	#endregion
	
	#region ShowQuitGamePopup Methods
	internal void ShowQuitGamePopup(){
		currentAlertType = AlertType.Quit;
		EtceteraAndroid.showAlert("Quit Game!!","Are you sure?","Quit", "Cancel");	
	}
	#endregion
	
	
	void EscapeClicked () {
		// Pause is offered only while playing or in the start state; in any other state Escape
		// does nothing here.
		if(Game.gameState == Game.GameState.Playing || Game.gameState == Game.GameState.Start){
			GameUIController.instance.PauseButtonClicked();
		}
	}
	
	
	
	
		
		
}
