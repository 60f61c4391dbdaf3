// Scene 2, "Figure Skating", the rink scenes loaded into it and the podium. The rink lies around
// (0, 0) under the main camera; the HUD, the tutorial and the popups lie around (-40, 40) under the
// GUI camera, nearer the camera the later they come. Placeholder art only.
using System.Linq;
using UnityEngine;
using static Build;

static partial class Scenes
{
	/// <summary>
	/// Clip names of each skater's image sprite; SkaterPrefab looks several up by name, and First
	/// throws if "Spin With Arms Out" is absent.
	/// </summary>
	static readonly string[] moves = { "Skate Left", "Skate Right", "Skate Back", "Skate Front", "Crash Land", "Arm Out", "Arm Out Front",
		"Arm Out Back", "Leg Up", "Lean Back", "Side Way Lean Back", "Spin With Arms Out", "Split Leg Jump", "Toe Loop", "Lutz",
		"Salchows", "Axel", "Camel Spin", "Upright Spin" };
	/// <summary>
	/// Clip names shared by the HUD's round title and the finish popup's round sprite.
	/// </summary>
	static readonly string[] rounds = { "Round 1", "Round 2", "Round 3" };

	/// <summary>
	/// Builds the whole game scene; order matters wherever a later step reads what an earlier one
	/// made, as with Fill before the loop flags below.
	/// </summary>
	static void FigureSkatingGame()
	{
		var uiManager = Add<UIManager>("UIManager");
		// The main camera shows the rink at depth 0; the GUI camera gets depth 1, so the host's
		// screen lookups try it first.
		var mainCamera = Camera("Main Camera", null, 0, 0.5f, 3, 0);
		mainCamera.tag = "MainCamera";
		var follow = mainCamera.gameObject.AddComponent<CameraFollowScript>();
		(follow.followSpeed, follow.minX, follow.maxX, follow.minY, follow.maxY) = (3, -2, 2, -1.5f, 1.5f);
		mainCamera.gameObject.AddComponent<ZoomCameraScript>().zoomSpeed = 1;
		mainCamera.gameObject.AddComponent<MainCameraScript>();
		// The GUI camera's holder sits at (-40, 40), so the camera ends up at (-40, 40, -10),
		// facing the HUD and popups.
		var guiCamera = Camera("GUI Camera", Obj("GUI Camera Object", null, -40, 40).transform, 0, 0, 3.2f, 1);
		guiCamera.gameObject.AddComponent<GUICameraScript>();
		uiManager.uiCameras = new[] { guiCamera };

		// the script object
		var scripts = Obj("Game Scripts");
		var level = scripts.AddComponent<LevelManager>();
		var gameUI = scripts.AddComponent<GameUIController>();
		var controller = scripts.AddComponent<FigureSkatingGameController>();
		scripts.AddComponent<InGameScriptRefrences>();
		var sounds = scripts.AddComponent<SoundFxManager>();
		var particles = scripts.AddComponent<ParticleManager>();
		scripts.AddComponent<StuntScoreManager>();
		scripts.AddComponent<NativeAlertManager>();
		scripts.AddComponent<SalesScript>();
		scripts.AddComponent<GameUIManager>();
		scripts.AddComponent<InGameAndroidScript>();
		var audio = scripts.AddComponent<AudioSettings>();
		scripts.AddComponent<FrameCalculator>();
		scripts.AddComponent<GamePrefabs>().GUISparkParticle = Engine.Prefab(() => Obj("GUI Spark"));
		// One prefab per skater index; each factory keeps its own i from Select, so prefab 2
		// builds "Skater 2".
		level.playerPrefabs = Enumerable.Range(0, Game.totalNumberOfPlayers).Select(i => Engine.Prefab(() => SkaterPrefab(i))).ToArray();
		level.tutorialPrefab = Engine.Prefab(() => Obj("Tutorial Overlay"));
		// Fill creates the sound sources left unset, so it must run before the loop flags are set
		// on two of them.
		Fill(sounds);
		sounds.spinSound.loop = sounds.stuntskateSound.loop = true;
		particles.rosePrefab = Engine.Prefab(() =>
		{
			var rose = Sprite("Rose", null, 0, 0, "0", "1", "2");
			rose.gameObject.AddComponent<ParticleScript>();
			return rose.gameObject;
		});
		particles.greenStarPrefab = Engine.Prefab(() => Obj("Green Star"));
		particles.yellowStarPrefab = Engine.Prefab(() => Obj("Yellow Star"));
		particles.pinkStarPrefab = Engine.Prefab(() => Obj("Pink Star"));

		// the rink
		var touch = Add<TouchScript>("Touch Script", null, 0, 0, -5);
		// The touch catcher lies at z = -5, between the main camera and the rink, and its 30 by 20
		// box reaches far past the boundaries.
		Box(touch.gameObject, 30, 20, 1);
		Obj("Corner Top Left", null, 4, 2.5f);
		Obj("Corner Right Bottom", null, -4, -2.5f);
		// Four trigger boxes frame the rink: top and bottom 12 wide at y = 3 and -3, the sides 8
		// tall at x = 4.5 and -4.5.
		Boundary("Boundary Top", 0, 3, 12, 1.5f);
		Boundary("Boundary Bottom", 0, -3, 12, 1.5f);
		Boundary("Boundary Left", 4.5f, 0, 1.5f, 8);
		Boundary("Boundary Right", -4.5f, 0, 1.5f, 8);

		// the HUD
		var hud = Obj("HUD", null, -40, 40, 5).transform;
		// The fader is a child of the GUI camera at local z = 10, so it moves with the camera and
		// lies 10 in front of it.
		gameUI.faderPanel = Panel("Fader", guiCamera.transform, 0, 0, 10);
		gameUI.pauseScreenPopupPrefab = Engine.Prefab(PausePopupPrefab);
		gameUI.gameFinishPopupPrefab = Engine.Prefab(FinishPopupPrefab);
		gameUI.roundPackedSprite = Sprite("Round Title", hud, 0, 1, rounds);
		gameUI.roundTitleAudio = Sound("Round Title Sound", hud);
		gameUI.scoreItemPrefab = Engine.Prefab(() =>
		{
			var item = Add<ScorePopupItem>("Score Text Item");
			item.myTextMesh = item.gameObject.AddComponent<TextMesh>();
			return item.gameObject;
		});
		controller.touchIndicatorPrefab = Engine.Prefab(() => Add<TouchIndicator>("Touch Indicator").gameObject);
		// Calls PauseButtonClicked on the GameUIController.
		Button("Pause", hud, 4.3f, 2.8f, gameUI, null, 0.8f);
		// Places the Sound toggle at x = 1.6 and Music at x = 3.2.
		Toggles(audio, hud, 2.4f, 2.8f);

		var gui = Add<FigureSkatingGUI>("Figure Skating GUI", hud);
		controller.figureSkatingGUI = gui;
		gui.gameController = controller;
		gui.scoreLabel = Text("Score Label", hud, -1.8f, 2.8f, "Score");
		gui.scoreText = Text("Score", hud, -1, 2.8f);
		// One TextMesh is both the GUI's and the GameUIController's time text, nested in a "Clock"
		// holder.
		gui.timeText = gameUI.timeText = Text("Time", Obj("Clock", hud, 0.4f, 2.8f).transform, 0, 0);
		var lives = Obj("Lives", hud, -3.4f, 2.8f).transform;
		// Three life sprites 0.4 apart at local x = 0, 0.4 and 0.8, each with the clips "Life" and
		// "Lost".
		gui.lifes = Enumerable.Range(0, 3).Select(i => Sprite("Life", lives, 0.4f * i, 0, "Life", "Lost")).ToArray();
		gui.pointClickSound = Sound("Point Click", hud);
		Button("Unlock Stunts", hud, -4, 2.1f, gui, "UnlockStuntsButtonClicked");

		var medals = Add<ScreenMedals>("Medals", Obj("Header", hud, 0, 2.2f).transform);
		medals.medalImages = new PackedSprite[3];
		medals.ribbonImages = new PackedSprite[3];
		// Slots at x = -1, 0 and 1; the out arguments write straight into the arrays made just
		// above.
		for (int i = 0; i < 3; i++) MedalSlot(medals.transform, i - 1, 0, out medals.medalImages[i], out medals.ribbonImages[i]);

		var balance = Add<BalanceMeter>("Balance Meter", hud, -4.3f, 0.4f);
		controller.balanceMeter = balance;
		balance.gameController = controller;
		balance.slider = Add<UISlider>("Balance Slider", balance.transform, 0, 0.4f);
		balance.balanceMeterText = Text("Balance Meter Text", balance.transform, 0, 0.8f, "Balance");
		// Calls BalanceButtonClicked on the BalanceMeter, while the GUI keeps the button's object.
		gui.balanceButton = Button("Balance", hud, -4.3f, -0.8f, balance, null, 0.8f, 0.8f).gameObject;
		gui.balanceText = Text("Balance Text", hud, -4.3f, -1.3f, "Tap to balance");

		var stunts = Add<StuntButtonsScript>("Stunt Buttons", hud);
		// Six tap buttons at x = -3, -1.8, ..., 3, each calling its name without spaces plus
		// ButtonClicked on StuntButtonsScript, e.g. SplitJumpButtonClicked.
		var taps = new[] { "Toe Loop", "Split Jump", "Lutz", "Salchows", "Axel", "Camel Spin" }
			.Select((n, i) => Button(n, hud, -3 + 1.2f * i, -2, stunts)).ToArray();
		// The hold buttons pass "" so they get no default method and no target script;
		// PressReleaseButton is added to each instead.
		var holds = new[] { "Arm Out", "Lean Back", "Leg Up", "Side Way Lean Back", "Spin With Arms Out", "Upright Spin" }
			.Select((n, i) => Button(n, hud, -3 + 1.2f * i, -2.7f, null, "")).ToArray();
		foreach (var hold in holds) hold.gameObject.AddComponent<PressReleaseButton>();
		// Toe Loop stays out of tricksButtons, leaving five; Arm Out and Lean Back stay out of
		// danceButtons, leaving four.
		stunts.tricksButtons = taps.Skip(1).ToArray();
		stunts.danceButtons = holds.Skip(2).ToArray();
		// Each lock covers exactly the buttons its list holds: Tricks Lock, 6 wide at x = 0.6,
		// spans -2.4 to 3.6, the edges of the taps from -1.8 to 3; Dance Lock, 4.8 wide at x =
		// 1.2, spans -1.2 to 3.6 over the holds from -0.6 to 3.
		stunts.tricksLockButtons = new[] { Button("Tricks Lock", hud, 0.6f, -2, stunts, "UnlockTricksButtonClicked", 6).gameObject };
		stunts.danceLockButtons = new[] { Button("Dance Lock", hud, 1.2f, -2.7f, stunts, "UnlockDanceButtonClicked", 4.8f).gameObject };
		// Moving the locks 0.5 toward the camera puts them in front of the buttons they cover.
		foreach (var lockButton in stunts.tricksLockButtons.Concat(stunts.danceLockButtons)) lockButton.transform.localPosition += new Vector3(0, 0, -0.5f);
		stunts.tricksText = Text("Tricks Text", hud, -3, -1.6f, "Tap for a trick");
		stunts.danceText = Text("Dance Text", hud, -2.4f, -3.1f, "Hold to dance");

		// the tutorial, in front of the HUD
		var tutorial = Add<FigureSkatingTutorial>("Tutorial", null, -40, 40, 0.5f);
		// The tutorial root at (-40, 40, 0.5) lies in front of the HUD at z = 5; the GUI and the
		// balance meter share it.
		gui.tutorial = balance.tutorial = tutorial;
		tutorial.instructionPanel = Obj("Instruction Panel", tutorial.transform, 0, 0.5f);
		tutorial.instructionText = Text("Instruction", tutorial.instructionPanel.transform, 0, 0);
		tutorial.tapToContinue = Text("Tap To Continue", tutorial.instructionPanel.transform, 0, -1, "Tap to continue");
		tutorial.tutorialFader = Obj("Tutorial Fader", tutorial.transform);
		tutorial.tutorialFader.AddComponent<TutorialFader>();
		// The fader's box is 6.4 high, twice the GUI camera's orthographic size of 3.2, so it
		// spans the camera's full height.
		Box(tutorial.tutorialFader, 9.6f, 6.4f);
		// Fill only touches fields still unset after the assignments above.
		Fill(tutorial);
	}

	/// <summary>
	/// A trigger box, 2 deep, at world position (x, y).
	/// </summary>
	static void Boundary(string name, float x, float y, float width, float height) => Box(Obj(name, null, x, y), width, height, 2).isTrigger = true;

	/// <summary>
	/// Both sprites share a holder named after the slot; for the default name the ribbon is
	/// "Ribbon", otherwise, e.g. for "Empty Medal", it is "Empty Medal Ribbon".
	/// </summary>
	static void MedalSlot(Transform parent, float x, float y, out PackedSprite medal, out PackedSprite ribbon, string name = "Medal")
	{
		var holder = Obj(name + " Slot", parent, x, y).transform;
		medal = Sprite(name, holder, 0, 0, medalClips);
		ribbon = Sprite(name == "Medal" ? "Ribbon" : name + " Ribbon", holder, 0, -0.3f, "Ribbon", "No Ribbon");
	}

	static GameObject SkaterPrefab(int index)
	{
		var skater = Obj("Skater " + index);
		// A Rigidbody and a 0.5 by 0.5 box give the skater a physical body.
		skater.AddComponent<Rigidbody>();
		Box(skater, 0.5f, 0.5f, 1);
		var player = skater.AddComponent<PlayerScript>();
		var speed = skater.AddComponent<PlayerSpeedController>();
		skater.AddComponent<StuntScript>();
		var jump = player.jumpScript = skater.AddComponent<PlayerJumpScript>();
		// The image hangs under an "Empty" child 0.6 above the skater, with one clip per entry of
		// moves.
		var image = Sprite("Image", Obj("Empty", skater.transform, 0, 0.6f).transform, 0, 0, moves);
		// Every clip gets framerate 12 first; the lines below then change frame counts of single
		// clips by name.
		foreach (var clip in image.animations) clip.framerate = 12;
		image.animations.First(a => a.name == "Spin With Arms Out").frameCount = 8;
		image.GetAnim("Split Leg Jump").loopReverse = true;
		foreach (var name in new[] { "Toe Loop", "Lutz", "Salchows", "Axel", "Camel Spin" }) image.GetAnim(name).frameCount = 12;
		jump.imageTransform = image.transform;
		// One snow emitter is shared by the speed controller and the jump script.
		speed.snowParticles = jump.snowParticles = Add<ParticleEmitter>("Snow", skater.transform);
		// The label counts from 1: index 0 shows "Skater 1".
		Text("Skater Name", skater.transform, 0, -0.3f, "Skater " + (index + 1));
		return skater;
	}

	/// <summary>The pause popup: its panel lies 10 to the left of where GameUIController puts it, in view of the GUI camera.</summary>
	static GameObject PausePopupPrefab()
	{
		var popup = Obj("Pause Popup");
		var pause = Add<PauseScreenScript>("Pause Screen Script", popup.transform);
		pause.myPanel = Panel("Pause Panel", popup.transform, -10, 0);
		var panel = pause.myPanel.transform;
		// Sits just under the Tutorial button at (-2.5, -2).
		pause.tutorialIndicator = Sprite("Tutorial Indicator", panel, -2.5f, -2.6f, "Off", "On");
		// Each button calls its name without spaces plus ButtonClicked on PauseScreenScript, e.g.
		// MainMenuButtonClicked.
		Button("Continue", panel, 0, 1, pause);
		Button("Restart", panel, 0, 0.3f, pause);
		Button("Main Menu", panel, 0, -0.4f, pause);
		Button("Store", panel, 0, -1.1f, pause);
		Button("Tutorial", panel, -2.5f, -2, pause);
		Button("More Games", panel, 0, -2, pause);
		Button("Free App", panel, 2.5f, -2, pause);
		return popup;
	}

	/// <summary>The finish popup: its script moves the popup to (-40, 47), so its panel lies 7 lower, in view of the GUI camera.</summary>
	static GameObject FinishPopupPrefab()
	{
		var popup = Obj("Game Finish Popup");
		var finish = Add<GameFinishPopupScript>("Game Finish Script", popup.transform);
		finish.myUIPanel = Panel("Finish Panel", popup.transform, 0, -7);
		var panel = finish.myUIPanel.transform;
		finish.roundText = Sprite("Round", panel, 0, 2.6f, rounds);
		finish.highScoreText = Text("High Score", panel, 0, 2.1f);
		finish.stuntCount = Text("Stunts", panel, -1.5f, 1.4f);
		finish.stuntPoints = Text("Stunt Points", panel, 1.5f, 1.4f);
		finish.faultCount = Text("Faults", panel, -1.5f, 0.8f);
		finish.faultPoints = Text("Fault Points", panel, 1.5f, 0.8f);
		finish.totalScoreText = Text("Total", panel, 0, 0.2f);
		finish.medalImages = new PackedSprite[3];
		finish.ribbonImages = new PackedSprite[3];
		finish.medalImagesPlaceHolder = new PackedSprite[3];
		finish.ribbonImagesPlaceHolder = new PackedSprite[3];
		// Placeholder and real slots share x = -1.2, 0 and 1.2; each real holder then moves 0.1
		// toward the camera so the real medal draws over its placeholder.
		for (int i = 0; i < 3; i++)
		{
			MedalSlot(panel, 1.2f * (i - 1), -0.6f, out finish.medalImagesPlaceHolder[i], out finish.ribbonImagesPlaceHolder[i], "Empty Medal");
			MedalSlot(panel, 1.2f * (i - 1), -0.6f, out finish.medalImages[i], out finish.ribbonImages[i]);
			finish.medalImages[i].transform.parent.localPosition += new Vector3(0, 0, -0.1f);
		}
		// Next Round and Podium share one spot at (0, -1.6).
		finish.nextRoundButton = Button("Next Round", panel, 0, -1.6f, finish).gameObject;
		finish.podiumButton = Button("Podium", panel, 0, -1.6f, finish).gameObject;
		// Puts the ways on at x = -3.6, -2.2, -0.8, 0.6 and 2.
		WaysOn(panel, -3.6f, finish);
		Fill(finish);
		return popup;
	}

	/// <summary>A rink, loaded into the game scene: the arena and its audience.</summary>
	static void Rink(RinkType rink)
	{
		// The arena is a text showing the rink's enum name, pushed back to z = 10 and tagged
		// "Arena".
		var arena = Text("Arena", null, 0, 0, rink.ToString());
		arena.transform.localPosition = new Vector3(0, 0, 10);
		arena.gameObject.tag = "Arena";
		var audience = Add<Audiences>("Audience", null, 0, 3.4f, 9);
		// Six crowd sprites 1.2 apart, from x = -3 to 3, in front of the arena at z = 9.
		for (int i = 0; i < 6; i++) Sprite("Crowd", audience.transform, -3 + 1.2f * i, 0, "0", "1");
	}

	/// <summary>Loaded into the game scene after the third round, where MoveCameraToPodium looks; its buttons are the finish popup's ways on.</summary>
	static void Podium()
	{
		// At (-49, 40) the podium lies 9 to the left of the GUI camera's home at (-40, 40).
		var podium = Obj("Podium", null, -49, 40).transform;
		Text("Podium Sign", podium, 0, 1, "Podium");
		// Its buttons target the finish popup's script, so an object named "Game Finish Script"
		// must exist when the podium loads; if Find returns null, GetComponent throws.
		WaysOn(podium, -2.8f, GameObject.Find("Game Finish Script").GetComponent<GameFinishPopupScript>());
	}

	/// <summary>The finish popup's row of ways on after a round, left to right from x.</summary>
	static void WaysOn(Transform parent, float x, GameFinishPopupScript finish)
	{
		string[] buttons = { "Restart", "Main Menu", "Store", "More Games", "Free App" };
		// Buttons 1.4 apart on the row y = -2.5, each calling its name without spaces plus
		// ButtonClicked on the popup script, e.g. MoreGamesButtonClicked.
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i], parent, x + 1.4f * i, -2.5f, finish);
	}
}
