/*
 * Runs the skating tutorial as a chain of instruction steps, each one started by an event reported
 * from outside: fader clicks, screen touches, the stunt count and balance button taps. One shared
 * instruction panel is reused for every step: its position is set, its text replaced, it is
 * punch-scaled and a sound is played. The private "Shown" flags record which steps have run and
 * gate their order. Some steps follow on timers through Invoke, so the balance step leads to the
 * balance-button step, and the wall step leads to the flower step and then to TutorialFinished, 4
 * seconds apart each.
 */
using UnityEngine;

public class FigureSkatingTutorial : MonoBehaviour
{
	internal static FigureSkatingTutorial instance;
	public int numberOfTimesClicked;
	public UIButton trickButton, danceButton, leanBackButton;
	public GameObject tutorialButton1, tutorialButton2, medalContainer;
	public GameObject hand, danceHand, trickHand, scoreHand, balanceMeterHand, balanceButtonHand;
	public GameObject instructionPanel, instructionBack;
	public TextMesh instructionText, tapToContinue;
	public GameObject tutorialFader;
	internal bool tutorialJustTurnedOff;

	bool welcomePopupShown, tapAnywhereInstructionShown, timeInstructionShown, trickInstructionShown, tappingFastInstructionShown, balanceInstructionShown, balanceButtonInstructionShown, scoreInstructionShown, wallInstructionShown;
	internal bool flowerInstructionShown;

	void Awake ()
	{
		// Destroy is deferred to the end of the frame, so when the tutorial flag is 0 this
		// component is removed, yet instance is still assigned below.
		if (Game.isTutorialOn == 0)
			Destroy (gameObject);
		instance = this;
	}

	void Start ()
	{
		tutorialFader.SetActive (false);

		// The medals, trick, dance and lean-back controls are looked up by their scene object
		// names, so renaming those objects breaks this lookup.
		medalContainer = GameObject.Find ("Header").transform.FindChild ("Medals").gameObject;
		trickButton = GameObject.Find ("Toe Loop").GetComponent<UIButton> ();
		danceButton = GameObject.Find ("Arm Out").GetComponent<UIButton> ();
		leanBackButton = GameObject.Find ("Lean Back").GetComponent<UIButton> ();
		// Sets the balance meter's disBalancingSpeed to 0 while the tutorial runs.
		BalanceMeter.instance.disBalancingSpeed = 0;
		// Touches stay off until ShowTapAnywhereInstruction turns the collider back on, so
		// ScreenTouched cannot count taps made during the opening popups.
		GameUIController.instance.EnableTouchCollider (false);

		instructionText.renderer.material.color = Color.black;
		tapToContinue.renderer.material.color = Color.black;

		HideAllHands ();
		trickButton.SetControlState (UIButton.CONTROL_STATE.DISABLED);
		danceButton.SetControlState (UIButton.CONTROL_STATE.DISABLED);
		leanBackButton.SetControlState (UIButton.CONTROL_STATE.DISABLED);
		instructionBack.SetActive (false);
		instructionText.text = string.Empty;
		// A zero scale hides the panel until ShowWelcomePopup scales it up to 1.
		instructionPanel.transform.localScale = Vector3.zero;
		if (Game.isTutorialOn == 1) {
			// The welcome popup opens after 1 second and the fader turns on after 2 seconds;
			// FaderClicked ignores clicks until the welcome flag is set.
			Invoke ("ShowWelcomePopup", 1);
			Invoke ("EnableFader", 2);
		}
		DoTutorialSettings ();
	}
 
	void EnableFader ()
	{
		tutorialFader.SetActive (true);
	}
 
	void HideAllHands ()
	{
		hand.SetActive (false);
		danceHand.SetActive (false);
		trickHand.SetActive (false);
		scoreHand.SetActive (false);
		balanceMeterHand.SetActive (false);
		balanceButtonHand.SetActive (false);
	}

	void ShowWelcomePopup ()
	{
		welcomePopupShown = true;
		instructionBack.SetActive (true);
		instructionText.text = "Welcome to Figure Skating!\n This tutorial will teach you\n how to be a gold medal \nfigure skater !!";
		iTween.ScaleTo (instructionPanel, new Vector3 (1, 1, 1), 1);
		SoundFxManager.instance.tutorialPopUpChangeSound.Play ();
	}
 
	/// <summary>
	/// The first fader click after the welcome shows the time step and the second shows the
	/// tap-anywhere step; later clicks change nothing.
	/// </summary>
	internal void FaderClicked ()
	{
		if (!welcomePopupShown)
			return;
		print ("Fader Clicked");
		if (!timeInstructionShown)
			ShowTimeInstruction ();
		else if (!tapAnywhereInstructionShown)
			ShowTapAnywhereInstruction ();
	}
 
	void ShowTapAnywhereInstruction ()
	{
		tapAnywhereInstructionShown = true;
		instructionPanel.transform.localPosition = new Vector3 (0, 2.3f, 0);
		instructionText.text = "Tap anywhere on the screen \nto skate towards that spot!";
		hand.SetActive (false);
		// Turning off the fader here stops further FaderClicked calls, and the touch collider
		// enabled below starts feeding ScreenTouched.
		tutorialFader.SetActive (false);
		tapToContinue.gameObject.SetActive (false);
		iTween.PunchScale (instructionPanel, new Vector3 (0.2f, 0.2f, 0.2f), 1);
		GameUIController.instance.EnableTouchCollider (true);
		SoundFxManager.instance.tutorialPopUpChangeSound.Play ();
	}
 
	void ShowTimeInstruction ()
	{
		timeInstructionShown = true;
		instructionPanel.transform.localPosition = new Vector3 (1.1f, 0.5f, 0);
		instructionText.text = "This is the amount of time \nyou have to skate in a round.";
		hand.SetActive (true);
		iTween.PunchScale (instructionPanel, new Vector3 (0.2f, 0.2f, 0.2f), 1);
		SoundFxManager.instance.tutorialPopUpChangeSound.Play ();
	}
	 
	void ShowTrickInstruction ()
	{
		trickInstructionShown = true;
		instructionPanel.transform.localPosition = new Vector3 (0, 2.3f, 0);
		instructionText.text = "Well Done !\nNow, Tap on the trick button\n to perform a trick.";
		trickButton.SetControlState (UIButton.CONTROL_STATE.NORMAL);
		trickHand.SetActive (true);
		iTween.PunchScale (instructionPanel, new Vector3 (0.2f, 0.2f, 0.2f), 1);
		SoundFxManager.instance.tutorialPopUpChangeSound.Play ();
	}

	/// <summary>
	/// Called on every touch from the fifth touch on. Touch 5 shows the text and plays the sound;
	/// touches 6 to 8 only re-apply the text and scale; from touch 9 on, each touch moves to the
	/// trick step once currentSpeed is above 2.2. Once the trick step has run, every call returns
	/// at the top.
	/// </summary>
	void ShowTappingFastInstruction ()
	{
		if (trickInstructionShown)
			return;
		if (tappingFastInstructionShown && numberOfTimesClicked >= 9) {
			if (PlayerSpeedController.instance.currentSpeed > 2.2f)
				ShowTrickInstruction ();
			return;
		}
 
		if (!tappingFastInstructionShown)
			SoundFxManager.instance.tutorialPopUpChangeSound.Play ();
		tappingFastInstructionShown = true;
		instructionPanel.transform.localPosition = new Vector3 (0, 2.3f, 0);
		instructionText.text = "Great !\nTapping repeatedly on a spot \nwill make you skate towards \nthat spot faster.";
		hand.SetActive (false);
		iTween.ScaleTo (instructionPanel, new Vector3 (1, 1, 1), 1);
	}
 
	internal void ScreenTouched ()
	{
		numberOfTimesClicked++;
		// On the second touch the panel is hidden, so the tap-anywhere text disappears once the
		// player has tried it.
		if (numberOfTimesClicked == 2)
			instructionPanel.transform.localScale = Vector3.zero;
		if (numberOfTimesClicked >= 5)
			ShowTappingFastInstruction ();
	}

	/// <summary>
	/// Keyed to the exact value of LevelManager.stuntCount. Stunt 1 asks for another trick, stunt 2
	/// swaps the trick button for the dance button, stunt 3 asks for a longer hold, and stunt 4
	/// enables both buttons and starts the balance steps. Any other count does nothing.
	/// </summary>
	internal void TrickPerformed ()
	{
		if (LevelManager.stuntCount == 1) {
			ShowScoreInstruction ("Performing tricks gives you \npoints. Points depend on your \nspeed while doing the tricks.\nTry one more Trick !");
			danceHand.SetActive (false);
			trickHand.SetActive (true);
			scoreHand.SetActive (true);
		}
		if (LevelManager.stuntCount == 2) {
			ShowScoreInstruction ("You are Awesome !\n\nTap and Hold the Dance Button \nto skate with your arms out!");
			trickButton.SetControlState (UIButton.CONTROL_STATE.DISABLED);
			danceButton.SetControlState (UIButton.CONTROL_STATE.NORMAL);
			HideAllHands ();
			danceHand.SetActive (true);
		}
		if (LevelManager.stuntCount == 3) {
			ShowScoreInstruction ("Cool ! \nThe Longer you hold the button \n the more you will score.\n! - - Try one more time - - !");
		}
		if (LevelManager.stuntCount == 4) {
			trickButton.SetControlState (UIButton.CONTROL_STATE.NORMAL);
			danceButton.SetControlState (UIButton.CONTROL_STATE.NORMAL);
			ShowBalanceInstruction ();
		}
	}
 
	void ShowBalanceInstruction ()
	{
		balanceInstructionShown = true;
		instructionPanel.transform.localPosition = new Vector3 (0, 2.3f, 0);
		HideAllHands ();
		balanceMeterHand.SetActive (true);
		instructionText.text = "But be careful \n\nAfter performing a trick \nyou will lose balance!";
		iTween.PunchScale (instructionPanel, new Vector3 (0.2f, 0.2f, 0.2f), 1);
		// After 4 seconds the panel switches to the balance-button text, which also unlocks
		// BalanceButtonClicked.
		Invoke ("ShowBalanceButtonInstruction", 4);
		SoundFxManager.instance.tutorialPopUpChangeSound.Play ();
	}

	void ShowBalanceButtonInstruction ()
	{
		balanceButtonInstructionShown = true;
		instructionPanel.transform.localPosition = new Vector3 (0, 2.3f, 0);
		HideAllHands ();
		balanceButtonHand.SetActive (true);
		instructionText.text = "You can tap the balance \nbutton to keep from falling!";
		iTween.PunchScale (instructionPanel, new Vector3 (0.2f, 0.2f, 0.2f), 1);
		SoundFxManager.instance.tutorialPopUpChangeSound.Play ();
	}
	 
	void ShowScoreInstruction (string inst)
	{
		scoreInstructionShown = true;
		instructionPanel.transform.localPosition = new Vector3 (0, 2.3f, 0);
		instructionText.text = inst;
		iTween.PunchScale (instructionPanel, new Vector3 (0.2f, 0.2f, 0.2f), 1);
		SoundFxManager.instance.tutorialPopUpChangeSound.Play ();
	}
	 
	/// <summary>
	/// Moves on only after the balance-button step, and only when a tap has left
	/// BalanceMeter.balance above 0.9.
	/// </summary>
	internal void BalanceButtonClicked ()
	{
		if (!balanceButtonInstructionShown)
			return;
		if (BalanceMeter.balance > 0.9f)
			ShowHitWallInstruction ();
	}
	 
	void ShowHitWallInstruction ()
	{
		// The flag makes this step run once, so later balance taps do not restart the timed wall,
		// flower and finish chain.
		if (wallInstructionShown)
			return;
		wallInstructionShown = true;
		instructionPanel.transform.localPosition = new Vector3 (0, 2.3f, 0);
		HideAllHands ();
		instructionText.text = "! - - - - - Caution - - - - - !\nIf you hit a wall or \nlose your balance you \nwill fall and lose points!";
		iTween.PunchScale (instructionPanel, new Vector3 (0.2f, 0.2f, 0.2f), 1);
		SoundFxManager.instance.tutorialPopUpChangeSound.Play ();
		Invoke ("ShowFlowerInstruction", 4);
	}
 
	void ShowFlowerInstruction ()
	{
		flowerInstructionShown = true;
		instructionPanel.transform.localPosition = new Vector3 (0, 2.3f, 0);
		HideAllHands ();
		instructionText.text = "If you earn enough points \nyou will win a medal and maybe \neven flowers from your fans!\nPerform stunt/dance to see.";
		iTween.PunchScale (instructionPanel, new Vector3 (0.2f, 0.2f, 0.2f), 1);
		SoundFxManager.instance.tutorialPopUpChangeSound.Play ();
		Invoke ("TutorialFinished", 4);
	}

	/// <summary>
	/// Marks the tutorial as played and saves it, but leaves Game.isTutorialOn unchanged, unlike
	/// _FinishTutorial.
	/// </summary>
	void TutorialFinished ()
	{
		Game.figureSkatingTutorialPlayed = 1;
		tutorialJustTurnedOff = true;
		Game.SaveGameSettings ();
	}
 
	internal void FinishTutorial ()
	{
		// The 4 second delay lets the current step stay on screen before the tutorial mode is
		// switched off.
		Invoke ("_FinishTutorial", 4);
	}
 
	void _FinishTutorial ()
	{
		Game.isTutorialOn = 0;
		Game.figureSkatingTutorialPlayed = 1;
		EtceteraAndroid.showAlert ("Tutorial Mode Off", "Tutorial mode will now turn off. You May turn On Tutorial again from Home Screen or Pause Menu.", "OK");
		tutorialJustTurnedOff = true;
		Game.SaveGameSettings ();
		// On iPhone a second alert follows 1 second later; on other platforms the round restarts
		// at once.
		if (Game.isIphone ())
			Invoke ("ShowPlayOnPopup", 1);
		else
			InGameScriptRefrences.gameUIController.RestartButtonClicked ();
	}
 
	void ShowPlayOnPopup ()
	{
		NativeAlertManager.alertType = NativeAlertManager.AlertType.Tutorial;
		EtceteraAndroid.showAlert ("Tutorial Complete!", "You are now ready to get a gold medal in Figure Skating!\n\nGood Luck!", "OK");
	}

	/// <summary>
	/// Toggles tutorial mode. Turning it off marks it as played and, on iPhone, tags the alert type
	/// before showing the notice; on other platforms it saves and restarts. Turning it on restarts
	/// the round right away. Both paths then set tutorialJustTurnedOff and save.
	/// </summary>
	internal void TutorialButtonClicked ()
	{
		if (Game.isTutorialOn == 1) {
			Game.isTutorialOn = 0;
			Game.figureSkatingTutorialPlayed = 1;
			if (Game.isIphone ()) {
				NativeAlertManager.alertType = NativeAlertManager.AlertType.Tutorial;
				EtceteraAndroid.showAlert ("Tutorial Mode Off", "Tutorial mode will now turn off. You May turn On Tutorial again from Home Screen or Pause Menu.", "OK");
			} else {
				Game.SaveGameSettings ();
				InGameScriptRefrences.gameUIController.RestartButtonClicked ();
			}
		} else {
			Game.isTutorialOn = 1;
			InGameScriptRefrences.gameUIController.RestartButtonClicked ();
		}
		tutorialJustTurnedOff = true;
		Game.SaveGameSettings ();
	}
	 
	internal void ShowTurotialOnOFFInsturtion ()
	{
		instructionBack.SetActive (true);
		// Moves the panel that holds instructionText, then places the hand and rotates it by 52
		// degrees about z.
		instructionText.transform.parent.localPosition = new Vector3 (-1.5f, 1.5f, 0);
		iTween.PunchScale (instructionText.transform.parent.gameObject, new Vector3 (0.2f, 0.2f, 0.2f), 1);
		instructionText.text = "Tutorial Finished !!! \nTap Tutorial Button to \nToggle Tutorial On/Off.";
		hand.gameObject.SetActive (true);
		hand.transform.localPosition = new Vector3 (-3.18f, 2.2f, 1);
		hand.transform.localEulerAngles = new Vector3 (0, 0, 52);
	}

	void DoTutorialSettings ()
	{
	}
}
