/*
 * Turns stunt button input into player moves. A held move starts its animation on press and sets
 * StuntScoreManager.currentPoint to a nonzero value, so the scorer adds points on each tick. On
 * release, currentPoint is set back to 0, the points just earned are shown, and the animation is
 * unwound by ending its loop or playing it in reverse. OnAnimationComplete is then called 0.2
 * seconds before that animation ends. Jump buttons play a move once through PerformMoves with
 * true. Locks and button states come from Game.FSTricks and Game.FSDanceMoves.
 */
using UnityEngine;
 
public class StuntButtonsScript : MonoBehaviour
{
	public static StuntButtonsScript instance;
	public UIButton[] tricksButtons;
	public GameObject[] tricksLockButtons;
	public UIButton[] danceButtons;
	public GameObject[] danceLockButtons;
 
	PlayerScript playerScript;
	PlayerSpeedController playerSpeedController;
 
	public TextMesh danceText, tricksText;
	public Color textColor;
	float mouseDownTime, mouseUpTime;
	string currentButtonName;
 
	void Awake ()
	{
		instance = this;
	}
	
	void Start ()
	{
		// The dance and trick labels are shown only in tutorial mode.
		if (Game.isTutorialOn == 0) {
			danceText.transform.localScale = Vector3.zero;
			tricksText.transform.localScale = Vector3.zero;
		}
 
		danceText.renderer.material.color = textColor;
		tricksText.renderer.material.color = textColor;
 
		playerScript = GameObject.Find ("Player").GetComponent<PlayerScript> ();
		playerSpeedController = playerScript.GetComponent<PlayerSpeedController> ();
	
		if (Game.FSTricks == 0)
			DisableTrickButtons (tricksLockButtons, tricksButtons);
		else
			EnableTrickButtons (tricksLockButtons, tricksButtons);
 
		if (Game.FSDanceMoves == 0)
			DisableTrickButtons (danceLockButtons, danceButtons);
		else
			EnableTrickButtons (danceLockButtons, danceButtons);
	}
 
	internal void StuntButtonPressed (string buttonName)
	{
		print (buttonName);
 
		// Refuses the press while the player cannot take a new move, and then the press time and
		// name are not recorded.
		if (!PlayerScript.instance.ShouldPerformTrick ())
			return;
		mouseDownTime = Time.time;
		// Stores the name so that release unwinds the same move that was pressed.
		currentButtonName = buttonName;
 
		if (buttonName == "Spin With Arms Out") {
			// A loopCycles of -1 keeps the spin looping until release sets it to 0.
			PlayerScript.instance.playerImage.GetAnim (buttonName).loopCycles = -1;
			playerScript.PerformMoves (buttonName, 0.1f, false);
			StuntScoreManager.currentPoint = 18;
		}
		if (buttonName == "Lean Back" || buttonName == "Leg Up") {
			playerScript.PerformMoves (buttonName, 0.1f, false);
			StuntScoreManager.currentPoint = 18;
		}
		if (buttonName == "Side Way Lean Back") {
			playerScript.PerformMoves (buttonName, 0.1f, false);
			StuntScoreManager.currentPoint = 18;
		}
		if (buttonName == "Arm Out") {
			// The arm-out animation name depends on the current speed, and release asks for it
			// again to reverse it.
			string animName = playerSpeedController.GetArmOutAnimationName ();
			playerScript.PerformMoves (animName, 0.1f, false);
			StuntScoreManager.currentPoint = 18;
		}
		if (buttonName == "Camel Spin" || buttonName == "Upright Spin") {
			PlayerScript.instance.playerImage.GetAnim (buttonName).loopCycles = -1;
			playerScript.PerformMoves (buttonName, 0.1f, false);
			StuntScoreManager.currentPoint = 18;
		}
	}
 
 
	internal void StuntButtonReleased ()
	{
		// Enforces a minimum hold of 0.5 seconds by retrying every 0.02 seconds. A release at 0.2
		// seconds retries about 15 times before it goes on.
		if (Time.time - mouseDownTime < 0.5f) {
			Invoke ("StuntButtonReleased", 0.02f);
			print ("Waiting");
			return;
		}
		SoundFxManager.instance.spinSound.Stop ();
		SoundFxManager.instance.stuntskateSound.Stop ();
		GameUIController.instance.ShowScorePopup (StuntScoreManager.currentlyAddedPoint);
		StuntScoreManager.currentPoint = 0;
		// Score display and the point reset above happen even if the player crashed or is no
		// longer doing tricks; only the animation unwinding is skipped.
		if (FigureSkatingGameController.isPlayerCrashed || !PlayerScript.instance.isDoingTricks)
			return;
		print ("Released : " + currentButtonName);
 
		if (currentButtonName == "Spin With Arms Out") {
			PlayerScript.instance.playerImage.GetAnim (currentButtonName).loopCycles = 0;
			// Ending the spin loop lets the current cycle finish, and completion fires 0.2 seconds
			// before the animation's duration.
			Invoke ("OnAnimationComplete", PlayerScript.instance.playerImage.GetAnim (currentButtonName).GetDuration () - 0.2f);
		}
		if (currentButtonName == "Lean Back" || currentButtonName == "Leg Up") {
			PlayerScript.instance.playerImage.PlayAnimInReverse (currentButtonName);
			Invoke ("OnAnimationComplete", PlayerScript.instance.playerImage.GetAnim (currentButtonName).GetDuration () - 0.2f);
		}
		if (currentButtonName == "Side Way Lean Back") {
			PlayerScript.instance.playerImage.PlayAnimInReverse (currentButtonName);
			Invoke ("OnAnimationComplete", PlayerScript.instance.playerImage.GetAnim (currentButtonName).GetDuration () - 0.2f);
		}
		if (currentButtonName == "Arm Out") {
			string animName = playerSpeedController.GetArmOutAnimationName ();
			PlayerScript.instance.playerImage.PlayAnimInReverse (animName);
			Invoke ("OnAnimationComplete", PlayerScript.instance.playerImage.GetAnim (animName).GetDuration () - 0.2f);
		}
		if (currentButtonName == "Camel Spin" || currentButtonName == "Upright Spin") {
			PlayerScript.instance.playerImage.GetAnim (currentButtonName).loopCycles = 0;
			Invoke ("OnAnimationComplete", PlayerScript.instance.playerImage.GetAnim (currentButtonName).GetDuration () - 0.2f);
		}
	}
 
	void OnAnimationComplete ()
	{
		PlayerScript.instance.OnAnimationComplete (false);
	}
 
	void SplitJumpButtonClicked ()
	{
		playerScript.PerformMoves ("Split Leg Jump", 0.1f, true);
	}
 
	void ToeLoopButtonClicked ()
	{
		playerScript.PerformMoves ("Toe Loop", 0.1f, true);
	}
 
	void LutzButtonClicked ()
	{
		playerScript.PerformMoves ("Lutz", 0.1f, true);
	}
 
	void SalchowsButtonClicked ()
	{
		playerScript.PerformMoves ("Salchows", 0.1f, true);
	}
 
	void AxelButtonClicked ()
	{
		playerScript.PerformMoves ("Axel", 0.1f, true);
	}
 
	void CamelSpinButtonClicked ()
	{
		playerScript.PerformMoves ("Camel Spin", 0.1f, true);
	}
 
	/// <summary>
	/// Shows every lock overlay and disables every button; the two arrays are walked separately, so
	/// their lengths do not have to match.
	/// </summary>
	internal void DisableTrickButtons (GameObject[] locks, UIButton[] buttons)
	{
		for (int i = 0; i < locks.Length; i++)
			locks [i].SetActive (true);
		for (int i = 0; i < buttons.Length; i++)
			buttons [i].SetControlState (UIButton.CONTROL_STATE.DISABLED);
	}
 
	internal void EnableTrickButtons (GameObject[] locks, UIButton[] buttons)
	{
		for (int i = 0; i < locks.Length; i++)
			locks [i].SetActive (false);
		for (int i = 0; i < buttons.Length; i++)
			buttons [i].SetControlState (UIButton.CONTROL_STATE.NORMAL);
	}

	void UnlockDanceButtonClicked ()
	{
		// Unlock prompts are blocked in tutorial mode.
		if (Game.isTutorialOn == 1)
			return;
		NativeAlertManager.alertType = NativeAlertManager.AlertType.DanceMoves;
		EtceteraAndroid.showAlert ("Unlock All Dance Moves!", "Go To Store And Unlock All Dance Moves?", "OK", "Close");
	}
 
	void UnlockTricksButtonClicked ()
	{
		if (Game.isTutorialOn == 1)
			return;
		NativeAlertManager.alertType = NativeAlertManager.AlertType.Tricks;
		EtceteraAndroid.showAlert ("Unlock All Tricks!", "Go To Store And Unlock All Tricks?", "OK", "Close");
	}
}
