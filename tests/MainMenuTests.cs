// The main menu's jobs from the start command: launch, skater, rink and program choice, store,
// settings, ads, the back key and kids mode; then the rules they rest on (taps blocked while the
// screen changes; locked and open items).
using System.Globalization;
using UnityEngine;
using Xunit;

public class MainMenuTests : HostTest
{
	/// <summary>
	/// Counts every object of type T that FindObjectsOfType returns, so it shows whether cards
	/// built for a list were added twice or left behind.
	/// </summary>
	static int Count<T>() => Object.FindObjectsOfType(typeof(T)).Length;

	[Fact]
	public void LaunchBringsInTitleAndButtonsInTurnBlocksTapsAndAppliesSavedAudio()
	{
		// Audio is saved as off before launch, so the first menu frames must read these keys.
		PlayerPrefs.SetInt("Sound Status", 0);
		PlayerPrefs.SetInt("Music Status", 0);
		// The buttons arrive in turn: only Tutorial at 1.2 s, then Play and More Games by 2.2 s,
		// then Shop by 2.7 s. The click on Play at 2.7 s is ignored, because taps are only let
		// through once the launch has finished.
		Play("wait 1.2", "show");
		Assert.Contains("scene: Main Menu", Shown());
		Assert.Contains("text Title: Figure Skating", Shown());
		Assert.Contains("buttons: Tutorial,", Shown());
		Play("wait 1", "show");
		Assert.Contains("buttons: Play, More Games, Tutorial,", Shown());
		Play("wait 0.5", "show");
		Assert.Contains("buttons: Play, More Games, Shop, Tutorial,", Shown());
		Play("click Play", "wait 1", "show");
		Assert.Contains("screen: Main Screen", Shown());

		Play("click Play", "wait 1.2", "show");
		Assert.Contains("screen: Player Select Screen", Shown());
		// With both statuses saved as 0, music volume and tap-sound volume are 0, and both toggle
		// buttons sit in state 1.
		Assert.Contains("music volume: 0.00", Shown());
		Assert.Equal(0, GameObject.Find("Button Tap Sound").GetComponent<AudioSource>().volume);
		Assert.Equal(1, GameObject.Find("Sound").GetComponent<UIStateToggleBtn>().StateNum);
		Assert.Equal(1, GameObject.Find("Music").GetComponent<UIStateToggleBtn>().StateNum);
		AssertNoErrors();
	}

	[Fact]
	public void PlayFillsEightSkaterCardsWithStatsScoresMedalsAndLocks()
	{
		// Index 1 is the second skater's card. medalAwarded holds three counts per skater, so
		// index 3 is skater 2's first count, shown as Bronze Count 2.
		Game.playersBestScoreFS[1] = 1234;
		Game.medalAwarded[3] = 2;
		Game.playersBestMedalsFS[5] = (int)LevelManager.Medals.Gold;
		Game.SaveGameSettings();
		ToSkaters();
		Play("show");

		Assert.Equal(8, Count<PlayerItem>());
		var stats = new[] { ("Speed", GameVariables.playersMaxSpeedDummy), ("Strength", GameVariables.playersStrengthDummy),
			("Skills", GameVariables.playerSkill), ("Form", GameVariables.playerForm) };
		// Each slider is the stat divided by one more than the table's largest value, shown with
		// two decimals. For example, a stat of 9 in a table whose largest value is 9 gives 9 / 10
		// = 0.90, so no slider reaches 1.
		for (int i = 0; i < 8; i++)
			foreach (var (name, table) in stats)
				Assert.Contains($"slider {name} {i + 1}: " + (table[i] / (GameVariables.GetMax(table) + 1)).ToString("0.00", CultureInfo.InvariantCulture), Shown());
		Assert.Contains("text Best Score 2: Best : 1234", Shown());
		Assert.Contains("text Bronze Count 2: 2", Shown());
		Assert.Contains("sprite Best Medal 6: Gold", Shown());
		// Only skaters 1 and 2 are open. Locked cards also leave out the bronze count text.
		Assert.DoesNotContain("locked Player Item(Clone) 2", Shown());
		Assert.Contains("locked Player Item(Clone) 3", Shown());
		Assert.Contains("locked Player Item(Clone) 8", Shown());
		Assert.DoesNotContain("text Bronze Count 3", Shown());
	}

	[Fact]
	public void LockedSkaterOffersItsRinkAndStaysLockedWhenTheStoreRefuses()
	{
		ToSkaters();
		// Answering No must not start a purchase, so no "productid" line is logged.
		Play("click Player Item(Clone) 3", "answer No", "wait 1");
		Assert.DoesNotContain(host.Log, l => l.StartsWith("productid"));

		// Yes starts the purchase of the product that bundles skater 3 with the Olympics rink. The
		// store refuses it, and the skater stays locked at index 2.
		Play("click Player Item(Clone) 3", "show", "answer Yes", "wait 1.5");
		Assert.Contains("alert: Confirm Purchase: Unlock current Player and Olympics Rink. [Yes] [No]", Shown());
		Assert.Contains("[store] purchase of com.selterex.skating.olympic refused: not paid", host.Log);
		Play("show");
		Assert.Contains("screen: Player Select Screen", Shown());
		Assert.Contains("locked Player Item(Clone) 3", Shown());
		Assert.Equal(0, Game.isplayerUnlocked[2]);
	}

	[Fact]
	public void OpenSkaterLeadsToTheRinksAndAnOpenRinkToTheProgramScreen()
	{
		ToSkaters();
		Play("click Player Item(Clone) 2", "wait 1.2", "show");
		Assert.Equal(1, Game.currentPlayerIndex);
		Assert.Contains("screen: Rink Select Screen", Shown());
		// Seven rink cards, with only the first open. Tapping locked rink 3 goes straight to the
		// store without an alert, and the screen stays on the rink list after the refusal.
		Assert.Equal(7, Count<RinkItem>());
		Assert.Contains("text Rink Name 7: High School Days", Shown());
		Assert.DoesNotContain("locked Rink Item(Clone) 1", Shown());
		Assert.Contains("locked Rink Item(Clone) 2", Shown());

		Play("click Rink Item(Clone) 3", "wait 1.2", "show");
		Assert.Contains("[store] purchase of com.selterex.skating.pixie refused: not paid", host.Log);
		Assert.Contains("screen: Rink Select Screen", Shown());

		// The first rink card maps to RinkType.RockLimited and names the program screen.
		Play("click Rink Item(Clone) 1", "wait 1.2", "show");
		Assert.Contains("screen: Program Selection Screen", Shown());
		Assert.Contains("text Rink Name: Rock Limited", Shown());
		Assert.Equal(RinkType.RockLimited, Game.currentRinkType);
	}

	[Theory]
	[InlineData("Short Program", 0, 30, 1)]
	[InlineData("Long Program", 1, 90, 0)]
	public void ProgramSetsTheRoundTimeAndLoadsTheGameWithTheTutorialUntilPlayed(string program, int tutorialPlayed, int seconds, int tutorial)
	{
		// The flag is saved before launch so the menu reads it. Short Program gives 30 s with the
		// tutorial on while it is unplayed, and Long Program gives 90 s with the tutorial off once
		// it has been played.
		Game.figureSkatingTutorialPlayed = tutorialPlayed;
		Game.SaveGameSettings();
		ToProgramScreen();
		Play("click " + program, "wait 1");
		Assert.Equal("Figure Skating", Application.loadedLevelName);
		Assert.Equal((seconds, tutorial), (Game.totalGameTime, Game.isTutorialOn));
	}

	[Fact]
	public void LockedFreeSkateIsOfferedAndRefusedAndEachBackReturnsToTheScreenBefore()
	{
		ToProgramScreen();
		// Locked Free Skate raises the offer. Yes leads to a refused purchase, and the menu scene
		// stays loaded.
		Play("show", "click Free Skate", "wait 0.5", "answer Yes", "wait 0.5");
		Assert.Contains("locked Free Skate", Shown());
		Assert.Contains(host.Log, l => l.StartsWith("[alert] Free Skates Mode?"));
		Assert.Contains("[store] purchase of com.selterex.skating.free refused: not paid", host.Log);
		Assert.Equal("Main Menu", Application.loadedLevelName);

		// Each Back goes one screen back. Once both lists are left, none of their cards remain.
		foreach (var screen in new[] { "Rink Select Screen", "Player Select Screen", "Main Screen" })
		{
			Play("click Back", "wait 1.2", "show");
			Assert.Contains("screen: " + screen, Shown());
		}
		Assert.Equal(0, Count<RinkItem>() + Count<PlayerItem>());
		AssertNoErrors();
	}

	[Fact]
	public void ShopListsThemesAndStuntsBoughtItemsCannotBeTappedOthersAreRefused()
	{
		// With FSTricks saved as 1, the trick pack shows as Bought in the second card.
		Game.FSTricks = 1;
		Game.SaveGameSettings();
		Play("wait 3.5", "click Shop", "wait 1.2", "show");
		Assert.Contains("screen: Store Screen", Shown());
		Assert.Contains("sprite Buy 2: Bought", Shown());
		Assert.Contains("Back, Dance Moves(Clone), Boost Jump(Clone), Better Landing(Clone), Free Skates(Clone)", Shown());

		// The taps come without waits. Only one purchase starts, the Boost Jump one, so tapping
		// the bought Skating Tricks item starts none.
		Play("click Skating Tricks(Clone)", "click Boost Jump(Clone)", "wait 1");
		Assert.Single(host.Log, l => l.StartsWith("productid"));
		Assert.Contains("[store] purchase of com.selterex.skating.jump refused: not paid", host.Log);

		Play("click Themes", "wait 0.5", "show");
		Assert.Contains("Back, Olympics Theme(Clone), Pixie Garden Theme(Clone), Princess Castle Theme(Clone), Rock 50 Theme(Clone), Salsa Dance Theme(Clone), High School Days Theme(Clone)", Shown());
		Play("click Stunts", "wait 0.5", "click Back", "wait 1.2", "show");
		Assert.Contains("screen: Main Screen", Shown());
		AssertNoErrors();
	}

	[Fact]
	public void ArrivingFromTheGameWithAnItemRequestedOpensTheStoreAndAsksForIt()
	{
		// isStarting false skips the launch sequence. Together with the shop camera position and a
		// requested item, the menu opens the store and asks for that item. The request then goes
		// back to "none" so it is not asked for again.
		Game.isStarting = false;
		UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
		StoreScreenScript.currentlyRequestedIAP = InAppController.danceMovesIAP;
		Play("wait 2.5", "show");
		Assert.Contains("screen: Store Screen", Shown());
		Assert.Contains("Dance Moves(Clone)", Shown());
		Assert.Contains("[store] purchase of com.selterex.skating.alldance refused: not paid", host.Log);
		Assert.Equal("none", StoreScreenScript.currentlyRequestedIAP);
	}

	[Fact]
	public void SettingsTogglesSetAndSaveTheVolumesAndRestoreSucceeds()
	{
		// Each toggle both sets the volume at once and saves its status. Music back on gives 0.40.
		Play("wait 3.5", "click Settings", "wait 1.2", "click Sound", "click Music", "show");
		Assert.Contains("toggle Sound: off", Shown());
		Assert.Contains("music volume: 0.00", Shown());
		Assert.Equal(0, GameObject.Find("Button Tap Sound").GetComponent<AudioSource>().volume);
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("Sound Status"), PlayerPrefs.GetInt("Music Status")));

		Play("click Music", "show");
		Assert.Contains("toggle Music: on", Shown());
		Assert.Contains("music volume: 0.40", Shown());
		Assert.Equal(1, PlayerPrefs.GetInt("Music Status"));

		Play("click Restore Purchases", "wait 1", "show");
		// The restore alert has an empty message, hence the two spaces.
		Assert.Contains("alert: Restore Successful:  [OK]", Shown());
		Play("answer OK", "click Back", "wait 1.2", "show");
		Assert.Contains("screen: Main Screen", Shown());
	}

	[Fact]
	public void ResetTakesProgressBackKeepsPurchasesAndReloadsTheMenu()
	{
		Game.playersBestScoreFS[0] = 500;
		Game.medalAwarded[0] = 3;
		Game.figureSkatingTutorialPlayed = 1;
		Game.isplayerUnlocked[5] = 1;
		Game.FSTricks = 1;
		Game.SaveGameSettings();
		// Reset reloads the menu, so 0.5 s later only Tutorial is in again, as at launch.
		Play("wait 3.5", "click Settings", "wait 1.2", "click Reset", "wait 0.5", "show");
		Assert.Contains("buttons: Tutorial,", Shown());

		ToSkaters();
		Play("show");
		// Progress (best score, medal counts, tutorial flag) goes back to 0. The bought skater 6
		// and FSTricks stay.
		Assert.Contains("text Best Score 1: Best : 0", Shown());
		Assert.Contains("text Bronze Count 1: 0", Shown());
		Assert.DoesNotContain("locked Player Item(Clone) 6", Shown());
		Assert.Equal((0, 1), (Game.figureSkatingTutorialPlayed, Game.FSTricks));
	}

	[Fact]
	public void MoreGamesAndFreeAppCallTheAdsAndGEOpensTheOtherGamesStorePage()
	{
		ToSkaters();
		// More Games is clicked twice, on two screens, giving two more-apps lines. GE opens the
		// store page of another game.
		Play("click More Games", "click Back", "wait 1.2", "click More Games", "click Free App", "click GE");
		Assert.Equal(2, host.Log.FindAll(l => l == "[ads] ChartBoost would show the more-apps page").Count);
		// AdSettings shows one interstitial a session, the launch's, and turns Free App's request away.
		Assert.Contains("showing Ad already", host.Log);
		Assert.Single(host.Log, l => l.StartsWith("[ads] ChartBoost would show an interstitial"));
		Assert.Contains("Application.OpenURL http://play.google.com/store/apps/details?id=com.selterexandroid.gym", host.Log);
	}

	[Fact]
	public void BackKeyAsksToQuitCancelKeepsRunningAndQuitEnds()
	{
		// The hardware back key raises the quit alert. Cancel keeps the host running, and Quit
		// sets host.Quit.
		Play("wait 3.5", "back", "show", "answer Cancel", "wait 0.5");
		Assert.Contains("alert: Quit Game!!: Are you sure? [Quit] [Cancel]", Shown());
		Assert.False(host.Quit);
		Play("back", "answer Quit");
		Assert.True(host.Quit);
	}

	[Theory]
	[InlineData(0, "Off")]
	[InlineData(1, "On")]
	public void KidsModePunchesAndTogglesOnlyWhenOffered(int kidsMode, string shown)
	{
		// The value is set before launch. A tap on Kids Mode briefly scales the indicator, and
		// after a second it is back to one. The indicator shows the same state that was set, and
		// isKidsModeOn follows it.
		Game.kidsMode = kidsMode;
		ToSkaters();
		var indicator = GameObject.Find("Kids Mode Indicator").transform;
		Play("click Kids Mode", "wait 0.1");
		Assert.NotEqual(Vector3.one, indicator.localScale);
		Play("wait 1", "show");
		Assert.Equal(Vector3.one, indicator.localScale);
		Assert.Contains("sprite Kids Mode Indicator: " + shown, Shown());
		Assert.Equal(kidsMode == 1, Game.isKidsModeOn);
	}

	[Fact]
	public void TapsDuringAScreenChangeAreIgnored()
	{
		ToSkaters();
		// The second tap lands inside the 1.2 s screen change and is ignored, so there are 7 rink
		// cards, not 14. In the same way, Back during the next change is ignored and the program
		// screen stays.
		Play("click Player Item(Clone) 2", "click Player Item(Clone) 2", "wait 1.2");
		Assert.Equal(7, Count<RinkItem>());
		Play("click Rink Item(Clone) 1", "click Rink Item(Clone) 1", "click Back", "wait 1.2", "show");
		Assert.Contains("screen: Program Selection Screen", Shown());
		AssertNoErrors();
	}

	[Fact]
	public void BoughtSkaterRinkAndFreeSkateAreOpen()
	{
		// Saved unlocks for skater 5, the Olympics rink and free skate open all three with no
		// alert. Free skate uses 99999 as its round time.
		Game.isplayerUnlocked[4] = 1;
		Game.isOlympicsRinkUnlocked = 1;
		Game.isFreeSkatesUnlocked = 1;
		Game.SaveGameSettings();
		ToProgramScreen(skater: 5, rink: 2);
		Play("show", "click Free Skate", "wait 1");
		Assert.Contains("text Rink Name: Olympics", Shown());
		Assert.DoesNotContain("locked", Shown());
		Assert.Equal((4, RinkType.Olympics, 99999), (Game.currentPlayerIndex, Game.currentRinkType, Game.totalGameTime));
		Assert.Equal("Figure Skating", Application.loadedLevelName);
		Assert.DoesNotContain(host.Log, l => l.StartsWith("[alert]"));
	}

	[Fact]
	public void PaidSkaterIsRestoredAtLaunchWithItsRink()
	{
		// The store holds the Olympics bundle before launch. The launch's restore unlocks skater
		// index 2 and the Olympics rink from it.
		BillingStore.MarkBoughtForTest(InAppController.olympicRinkIAP);
		ToSkaters();
		Play("show");
		Assert.DoesNotContain("locked Player Item(Clone) 3", Shown());
		Assert.Equal((1, 1), (Game.isplayerUnlocked[2], Game.isOlympicsRinkUnlocked));
		Play("click Player Item(Clone) 3", "wait 1.2", "show");
		Assert.Contains("screen: Rink Select Screen", Shown());
		Assert.DoesNotContain("locked Rink Item(Clone) 2", Shown());
	}

	[Fact]
	public void UnlockAllOpensTheFilledStoreAndItsBackLeavesOneSkaterList()
	{
		ToSkaters();
		// Going back from the store and pressing Play again must rebuild the list once, giving 8
		// cards, not 16.
		Play("click Unlock All", "wait 1.2", "show");
		Assert.Contains("screen: Store Screen", Shown());
		Assert.Contains("Free Skates(Clone)", Shown());
		Play("click Back", "wait 1.2", "click Play", "wait 1.2");
		Assert.Equal(8, Count<PlayerItem>());
		AssertNoErrors();
	}
}
