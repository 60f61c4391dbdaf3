// Scene 1, "Main Menu": the GUI camera moves between screens laid out side by side; each screen is an
// object whose position the camera takes. Placeholder art only.
using System.Linq;
using UnityEngine;
using static Build;

static partial class Scenes
{
	/// <summary>
	/// Medal clip names shared by MedalSlot and the player items' best medals.
	/// </summary>
	static readonly string[] medalClips = { "Bronze", "Silver", "Gold", "None" };

	/// <summary>
	/// Screens sit at Main (0, 0), Player Select (20, 0), Rink Select (40, 0), Program Selection
	/// (60, 0), Store (0, 20) and Settings (20, 20).
	/// </summary>
	static void MainMenu()
	{
		var uiManager = Add<UIManager>("UIManager");
		// The camera starts at (0, 0, -10), over the main screen.
		var camera = Camera("GUI Camera", null, 0, 0, 3.2f, 1);
		uiManager.uiCameras = new[] { camera };
		var cameraMovement = camera.gameObject.AddComponent<MainMenuCameraMovement>();
		cameraMovement.faderPanel = Panel("Fader", camera.transform, 0, 0, 10);
		// A root-level tap sound, handed to every control at the end of this method.
		var tap = Sound("Button Tap Sound");

		// Main Screen
		var main = Obj("Main Screen");
		var ui = main.AddComponent<UIController>();
		var effects = main.AddComponent<MainMenuEffects>();
		main.AddComponent<MainMenuAndroidScript>();
		effects.gameTitle = Text("Title", main.transform, 0, 2.2f, "Figure Skating").gameObject;
		// The same objects go to both MainMenuEffects and UIController, so Fill below leaves these
		// fields alone.
		effects.playButton = ui.playButton = Button("Play", main.transform, 0, 0.8f, ui).gameObject;
		effects.moreGamesButton = ui.moreGamesButton = Button("More Games", main.transform, 0, -0.2f, ui).gameObject;
		// The Shop button calls ShopButtonClicked and is stored as the effects' storeButton.
		effects.storeButton = ui.shopButton = Button("Shop", main.transform, 0, -1.2f, ui).gameObject;
		Button("Tutorial", main.transform, -3.5f, -2.6f, ui);
		Button("Settings", main.transform, 3.5f, -2.6f, ui);
		Button("Free App", main.transform, -3.5f, 2.6f, ui);
		// Calls GEButtonClicked on the UIController.
		Button("GE", main.transform, 3.5f, 2.6f, ui);
		Fill(effects);

		// Player Select Screen
		var players = Obj("Player Select Screen", null, 20, 0);
		var playerScreen = players.AddComponent<PlayerSelectionScreenScript>();
		// Items lie 1.1 apart in this list.
		playerScreen.playerScrollList = List("Player List", players.transform, 1.1f);
		playerScreen.playerItemPrefab = Engine.Prefab(PlayerItemPrefab);
		playerScreen.kidsModeIndicator = Sprite("Kids Mode Indicator", players.transform, -2, -2.6f, "Off", "On");
		Button("Back", players.transform, -3.8f, 2.7f, playerScreen);
		// Training Camp names its method outright; Unlock All below calls the same method.
		Button("Training Camp", players.transform, 3.6f, 2.7f, playerScreen, "TraningCampButtonClicked");
		Button("Kids Mode", players.transform, -3.6f, -2.6f, playerScreen);
		Button("More Games", players.transform, 3.6f, -2.6f, playerScreen);
		playerScreen.unlockAllButton = Button("Unlock All", players.transform, 0, -2.6f, playerScreen, "TraningCampButtonClicked").gameObject;
		// The dots are given the player list to follow.
		var dots = Add<ScrollDots>("Scroll Dots", players.transform, 0, 2.2f);
		dots.targetScrollList = playerScreen.playerScrollList;
		dots.dotsPrefab = Engine.Prefab(() => Sprite("Dot", null, 0, 0, "0", "1").gameObject);
		Fill(playerScreen);

		// Rink Select Screen
		var rinks = Obj("Rink Select Screen", null, 40, 0);
		var rinkScreen = rinks.AddComponent<RinkSelectionScreenScript>();
		rinkScreen.scrollList = List("Rink List", rinks.transform, 1.3f);
		rinkScreen.scrollListItemPrefab = Engine.Prefab(RinkItemPrefab);
		// Rinks in the order RinkType declares its values.
		rinkScreen.rinkSequence = (RinkType[])System.Enum.GetValues(typeof(RinkType));
		rinkScreen.rinkNames = new[] { "Rock Limited", "Olympics", "Pixie Gardens", "Princess Castle", "Rock 50", "Salsa Dance", "High School Days" };
		Button("Back", rinks.transform, -3.8f, 2.7f, rinkScreen);
		Button("Store", rinks.transform, 3.6f, 2.7f, rinkScreen);
		// Unlock All here calls StoreButtonClicked, the same method as the Store button.
		rinkScreen.unlockAllButton = Button("Unlock All", rinks.transform, 0, -2.6f, rinkScreen, "StoreButtonClicked").gameObject;

		// Program Selection Screen
		var programs = Obj("Program Selection Screen", null, 60, 0);
		var programScreen = programs.AddComponent<ProgramSelectionScreenScript>();
		programScreen.currentRinkName = Text("Rink Name", programs.transform, 0, 2.4f);
		programScreen.currentRinkNameGfx = Sprite("Rink Name Art", programs.transform, 0, 2);
		programScreen.shortProgramButton = Button("Short Program", programs.transform, 0, 1, programScreen).gameObject;
		programScreen.longProgramButton = Button("Long Program", programs.transform, 0, 0, programScreen).gameObject;
		programScreen.freeSkatesButton = Button("Free Skate", programs.transform, 0, -1, programScreen).gameObject;
		// A Lock child under the Free Skate button; while it is visible, the host's show command
		// lists Free Skate as locked.
		programScreen.freeSkateLock = Obj("Lock", programScreen.freeSkatesButton.transform);
		Button("Back", programs.transform, -3.8f, 2.7f, programScreen);

		// Store Screen
		var store = Obj("Store Screen", null, 0, 20);
		var storeScreen = store.AddComponent<StoreScreenScript>();
		storeScreen.itemScrollList = List("Store List", store.transform, 1.5f);
		// Themes names ThemeButtonClicked outright, as the default would be ThemesButtonClicked;
		// the store keeps the buttons' transforms.
		storeScreen.themeButton = Button("Themes", store.transform, -1.5f, 2, storeScreen, "ThemeButtonClicked").transform;
		storeScreen.stuntButton = Button("Stunts", store.transform, 1.5f, 2, storeScreen).transform;
		Button("Back", store.transform, -3.8f, 2.7f, storeScreen);
		// ThemeOlympics + i ties each name to consecutive enum values, so the list order must
		// follow the enum: "Pixie Garden Theme" gets the value one past ThemeOlympics.
		storeScreen.FSThemePrefabs = new[] { "Olympics Theme", "Pixie Garden Theme", "Princess Castle Theme", "Rock 50 Theme", "Salsa Dance Theme", "High School Days Theme" }
			.Select((n, i) => StoreItemPrefab(n, InAppType.ThemeOlympics + i)).ToArray();
		// Likewise these five take the values from FSDanceMoves on, in list order.
		storeScreen.FSOtherPrefabs = new[] { "Dance Moves", "Skating Tricks", "Boost Jump", "Better Landing", "Free Skates" }
			.Select((n, i) => StoreItemPrefab(n, InAppType.FSDanceMoves + i)).ToArray();

		// Settings Screen
		var settings = Obj("Settings Screen", null, 20, 20);
		var settingScreen = settings.AddComponent<SettingScreenScript>();
		// The Settings screen gets its own AudioSettings, with toggles at x = -0.8 and 0.8 on the
		// row y = 1.
		Toggles(settings.AddComponent<AudioSettings>(), settings.transform, 0, 1);
		// The Renderer lets the host treat the button as hidden whenever that renderer is
		// disabled.
		Button("Restore Purchases", settings.transform, 0, -0.2f, settingScreen, "RestoreAllPurchasesClicked").gameObject.AddComponent<Renderer>();
		// Reset calls ResetButtonClicked on the main screen's UIController, though the button sits
		// on the settings screen.
		Button("Reset", settings.transform, 0, -1.2f, ui);
		Button("Back", settings.transform, -3.8f, 2.7f, settingScreen);

		// Runs last so every control made above, active or not, gets the tap sound; a control
		// under several live objects is reached more than once and gets the same sound each time.
		foreach (var control in Engine.Live().SelectMany(g => g.GetComponentsInChildren<UIControl>(true))) control.soundOnClick = tap;
	}

	/// <summary>
	/// Each panel gets a Renderer, so the host's Visible check sees the panel as hidden while that
	/// renderer is disabled.
	/// </summary>
	static UIPanel Panel(string name, Transform parent, float x, float y, float z = 0)
	{
		var panel = Add<UIPanel>(name, parent, x, y, z);
		panel.gameObject.AddComponent<Renderer>();
		return panel;
	}

	static UIScrollList List(string name, Transform screen, float spacing)
	{
		// Lists sit at local x = -3.85, on the left side of their screen.
		var list = Add<UIScrollList>(name, screen, -3.85f, 0);
		list.itemSpacing = spacing;
		return list;
	}

	/// <summary>The Sound and Music toggles of an AudioSettings.</summary>
	static void Toggles(AudioSettings audio, Transform parent, float x, float y)
	{
		// The two toggles sit 0.8 either side of x.
		audio.soundButton = Button<UIStateToggleBtn>("Sound", parent, x - 0.8f, y, audio, "SoundONOFFButtonClicked");
		audio.musicButton = Button<UIStateToggleBtn>("Music", parent, x + 0.8f, y, audio, "MusicONOFFButtonClicked");
	}

	static GameObject PlayerItemPrefab()
	{
		// Made with no target, since the PlayerItem to call does not exist yet; it becomes the
		// target right after.
		var item = Button<UIListButton>("Player Item", null, 0, 0, null, "PlayerClicked", 1, 3).gameObject;
		var player = item.AddComponent<PlayerItem>();
		item.GetComponent<UIListButton>().scriptWithMethodToInvoke = player;
		player.speedSlider = Add<UISlider>("Speed", item.transform, 0, -0.6f);
		player.strengthSlider = Add<UISlider>("Strength", item.transform, 0, -0.8f);
		player.skillsSlider = Add<UISlider>("Skills", item.transform, 0, -1f);
		player.formSlider = Add<UISlider>("Form", item.transform, 0, -1.2f);
		player.lockImage = Obj("Lock", item.transform);
		player.playerImage = Sprite("Skater", item.transform, 0, 0.6f);
		player.myName = Sprite("Skater Name", item.transform, 0, 1.3f);
		// Bronze, Silver and Gold counts at x = -0.3, 0 and 0.3.
		player.medalTexts = new[] { "Bronze", "Silver", "Gold" }.Select((m, i) => Text(m + " Count", item.transform, -0.3f + 0.3f * i, -0.2f)).ToArray();
		player.bestScore = Text("Best Score", item.transform, 0, -1.4f);
		player.bestMedals = Enumerable.Range(0, 3).Select(i => Sprite("Best Medal", item.transform, -0.3f + 0.3f * i, 0.1f, medalClips)).ToArray();
		return item;
	}

	static GameObject RinkItemPrefab()
	{
		var item = Button<UIListButton>("Rink Item", null, 0, 0, null, "RinkClicked", 1.2f, 3).gameObject;
		var rink = item.AddComponent<RinkItem>();
		item.GetComponent<UIListButton>().scriptWithMethodToInvoke = rink;
		var rinkNames = System.Enum.GetNames(typeof(RinkType));
		rink.lockImage = Obj("Lock", item.transform);
		// Both art sprites carry one clip per RinkType name.
		rink.rinkImage = Sprite("Rink Art", item.transform, 0, 0.5f, rinkNames);
		rink.rinkNameGfx = Sprite("Rink Name Art", item.transform, 0, -0.8f, rinkNames);
		rink.rinkName = Text("Rink Name", item.transform, 0, -1.2f);
		// One (1, 1) size per rink.
		rink.nameGfxSize = Enumerable.Repeat(new Vector2(1, 1), Game.totalNumberOfRinks).ToArray();
		return item;
	}

	/// <summary>A store item: the button, its "StoreItemScript" child and its "Buy" icon.</summary>
	static GameObject StoreItemPrefab(string name, InAppType type) => Engine.Prefab(() =>
	{
		var item = Button<UIListButton>(name, null, 0, 0, null, "ItemClicked", 1.3f, 3);
		Sprite("Buy", item.transform, 0, -1.2f, "Buy", "Bought");
		// The button's target is this child script, which holds the item's in-app type.
		var script = Add<StoreItemScript>("StoreItemScript", item.transform);
		script.inAppType = type;
		item.scriptWithMethodToInvoke = script;
		return item.gameObject;
	});
}
