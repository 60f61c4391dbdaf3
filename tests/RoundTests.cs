// The game scene's jobs, played through the menu with typed commands, and the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : HostTest
{
	/// <summary>
	/// Shortcuts to the singletons the asserts read. Clip is null when no animation is playing.
	/// </summary>
	static PlayerSpeedController Skater => PlayerSpeedController.instance;
	static FigureSkatingGameController Controller => FigureSkatingGameController.instance;
	static string Clip => PlayerScript.instance.playerImage.GetCurAnim()?.name;

	static void TutorialPlayed()
	{
		// Saved so that the menu starts rounds with the tutorial off.
		Game.figureSkatingTutorialPlayed = 1;
		Game.SaveGameSettings();
	}

	/// <summary>A round with the tutorial already played, as a returning player has it.</summary>
	void Round(string program = "Short Program", int skater = 1, int rink = 1)
	{
		TutorialPlayed();
		StartRound(program, skater, rink);
	}

	/// <summary>
	/// Three quick taps build speed, as more taps give more speed than one.
	/// </summary>
	void SkateFast() => Play("tap 0.6 0.55", "tap 0.4 0.55", "tap 0.6 0.55");

	/// <summary>Runs the clock out and lets the skater stop.</summary>
	void EndRound(float wait = 8)
	{
		// Leaves one second on the clock. The wait covers the run-out plus the time the skater
		// takes to stop, since the round only ends once speed reaches 0.
		Controller.timeLeft = 1;
		Play("wait " + wait);
	}

	[Fact]
	public void RoundStartsWithTheChosenSkaterAndRinkAndTheFirstTapStartsTheClock()
	{
		// The Olympics rink is unlocked in memory before launch, so rink 2 can be picked. Long
		// Program shows 1:30.
		Game.isOlympicsRinkUnlocked = 1;
		Round("Long Program", 2, 2);
		Assert.Equal("Skater 2", GameObject.Find("Player").transform.FindChild("Skater Name").GetComponent<TextMesh>().text);
		Assert.Equal("Olympics", Text("Arena"));
		Assert.NotEqual(Vector3.zero, GameObject.Find("Round Title").transform.localScale);
		// The clock stays at 1:30 until the first tap. Two seconds after it, the clock reads 1:28
		// and the round title has shrunk to zero.
		Play("wait 2");
		Assert.Equal(("1:30", Game.GameState.Start), (Text("Time"), Game.gameState));

		Play("tap 0.6 0.55", "wait 2");
		Assert.Equal(("1:28", Game.GameState.Playing), (Text("Time"), Game.gameState));
		Assert.Equal(Vector3.zero, GameObject.Find("Round Title").transform.localScale);
	}

	[Fact]
	public void TapsSteerTheSkaterFasterWithinTheRinkAndTheCameraFollowsAndZooms()
	{
		Round();
		// A tap right of centre moves the skater to positive x. Without more taps, speed falls
		// over the next second.
		Play("tap 0.6 0.55", "wait 0.3");
		float one = Skater.currentSpeed;
		Assert.True(Skater.transform.position.x > 0);
		Play("wait 1");
		Assert.True(Skater.currentSpeed < one);

		// More taps give more speed than one and zoom the camera out beyond 3.2.
		Play("tap 0.6 0.55", "tap 0.6 0.55", "tap 0.6 0.55", "wait 0.3");
		Assert.True(Skater.currentSpeed > one);
		Assert.True(Camera.main.orthographicSize > 3.2f);
		Play("wait 4");
		var at = Skater.transform.position;
		Assert.InRange(at.x, 3, 4);
		Assert.InRange(at.y, -2.5f, 2.5f);
		Assert.True(Camera.main.transform.position.x > 1);

		var follow = Camera.main.GetComponent<CameraFollowScript>();
		// The follow bounds come from the arena's scale: at scale 2, x runs from -4 to 4 and y
		// from -3 to 3, that is 2 and 1.5 per unit of scale.
		GameObject.FindGameObjectWithTag("Arena").transform.localScale = new Vector3(2, 2, 1);
		follow.SendMessage("_Start");
		Assert.Equal((-4f, 4f, -3f, 3f), (follow.minX, follow.maxX, follow.minY, follow.maxY));
	}

	[Fact]
	public void ATrickCostsBalanceAndItsLandingScoresWithAPopup()
	{
		Round();
		SkateFast();
		// A trick takes balance from 1 down to between 0.8 and 0.9. Over 36 frames of about 1/30
		// s, the jump's image rises to between 0.45 and 0.6.
		Play("click Toe Loop");
		Assert.Equal("Toe Loop", Clip);
		Assert.InRange(BalanceMeter.balance, 0.8f, 0.9f);
		float peak = 0;
		for (int frame = 0; frame < 36; frame++)
		{
			Play("wait 0.033");
			peak = Mathf.Max(peak, PlayerScript.instance.jumpScript.imageTransform.localPosition.y);
		}
		Assert.InRange(peak, 0.45f, 0.6f);
		int points = (int)LevelManager.stuntScore;
		Assert.True(points > 0);
		Assert.Equal(points.ToString(), Text("Score Text Item(Clone)"));
		// The popup shows the points at once. The score text reaches them after its 1.5 s scroll.
		Play("wait 1.5");
		Assert.Equal(points.ToString(), Text("Score"));
	}

	[Fact]
	public void TrickPointsGrowWithSpeedAndBigOnesBringRosesStarsAndTheCrowd()
	{
		Round();
		Play("tap 0.6 0.55");
		// Calls the landing handler directly to set the speed exactly. Speed 2 scores 282, and
		// speed 4 adds 3200, over eleven times as much for twice the speed. Only the bigger
		// landing brings roses, stars and a crowd sound.
		Skater.currentSpeed = 2;
		PlayerScript.instance.OnAnimationComplete(true);
		Assert.Equal(282, LevelManager.stuntScore);
		Assert.Null(GameObject.Find("Rose(Clone)"));

		Skater.currentSpeed = 4;
		PlayerScript.instance.OnAnimationComplete(true);
		Assert.Equal(282 + 3200, LevelManager.stuntScore);
		Assert.NotNull(GameObject.Find("Rose(Clone)"));
		Assert.NotNull(GameObject.Find("Pink Star(Clone)"));
		Assert.Contains(SoundFxManager.instance.crowdHappySounds, s => s.isPlaying);
	}

	[Fact]
	public void HoldingADanceMoveScoresWhileHeldAndShowsTheSumOnRelease()
	{
		Round();
		SkateFast();
		// A held move scores over 100 in one second and plays its loop sound. Release shows the
		// sum in the popup, and the score does not change after that.
		Play("press Arm Out", "wait 1");
		int held = (int)LevelManager.stuntScore;
		Assert.True(held > 100);
		Assert.True(SoundFxManager.instance.stuntskateSound.isPlaying);
		Play("release Arm Out");
		Assert.Equal(held.ToString(), Text("Score Text Item(Clone)"));
		Play("wait 0.5");
		Assert.Equal(held, (int)LevelManager.stuntScore);
	}

	[Fact]
	public void BalanceDrainsWhileSkatingTheSkaterWobblesBelowPointSixAndTheButtonRaisesIt()
	{
		Round();
		// Four seconds after one tap, the skater has nearly stopped and balance has drained below
		// 0.6, and the body is tilted. Each Balance click adds 0.02.
		Play("tap 0.6 0.55", "wait 4");
		float low = BalanceMeter.balance;
		Assert.InRange(low, 0.01f, 0.6f);
		Assert.True(Skater.currentSpeed < 0.1f);
		var body = GameObject.Find("Player").transform.FindChild("Empty");
		Assert.NotEqual(0f, body.localEulerAngles.z);
		Play("click Balance");
		Assert.Equal(low + 0.02f, BalanceMeter.balance, 4);

		BalanceMeter.instance.JumpPressedWhileInstable();
		Play("tap 0.6 0.55", "wait 1");
		Assert.InRange(BalanceMeter.balance, 0.5f, 0.9f);
	}

	[Fact]
	public void HittingAWallHardCostsFiftyPointsAndALifeAndTheSkaterGetsUp()
	{
		Round();
		// Four taps near the right edge drive the skater into the wall. That costs 50 points and
		// one of three tries, and the third life icon turns to Lost.
		Play("tap 0.9 0.55", "tap 0.9 0.55", "tap 0.9 0.55", "tap 0.9 0.55", "wait 2");
		Assert.Contains("Crash coz of Boundary Collision", host.Log);
		Assert.Equal((-50, 2), ((int)LevelManager.stuntScore, FigureSkatingGameController.numberOfTriesLeft));
		Assert.Equal("Crash Land", Clip);
		Assert.Equal("Lost", GameObject.Find("Lives").transform.GetChild(2).GetComponent<PackedSprite>().GetCurAnim().name);
		// After two more seconds the skater is up and taps are taken again.
		Play("wait 2");
		Assert.False(FigureSkatingGameController.isPlayerCrashed);
		Assert.True(GameUIController.instance.touchCollider.enabled);
	}

	[Fact]
	public void LosingAllBalanceIsAFall()
	{
		Round();
		Play("tap 0.6 0.55");
		// Balance forced down to 0.03 counts as a fall within half a second. After the get-up,
		// balance is back at 1.
		BalanceMeter.balance = 0.03f;
		Play("wait 0.5");
		Assert.Contains("Crash coz of Balance", host.Log);
		Assert.Equal(2, FigureSkatingGameController.numberOfTriesLeft);
		Play("wait 2");
		Assert.Equal(1f, BalanceMeter.balance);
	}

	[Fact]
	public void TheThirdFallRestartsFromTheFirstRoundAndPerfectBalanceGoesToTheStore()
	{
		LevelManager.currentRoundIndex = 0;
		Round();
		Assert.Equal(1, LevelManager.currentRoundIndex);
		Play("tap 0.6 0.55");
		Controller.PlayerHasCrashed();
		Play("wait 2.2");
		Controller.PlayerHasCrashed();
		Play("wait 2.2");
		// Picks the first seed whose first NextDouble is under 0.25. With it, the third crash
		// brings up the Better Balance? offer.
		UnityEngine.Random.seed = Enumerable.Range(0, 100).First(s => new System.Random(s).NextDouble() < 0.25);
		Controller.PlayerHasCrashed();
		Play("wait 1.2");
		Assert.Equal("Better Balance?", EtceteraAndroid.openAlert.title);
		Play("wait 1.5");
		// After the third fall the round index goes back to 0, the tries back to 3, and the clock
		// back to 0:30.
		Assert.Equal((0, 3, "0:30"), (LevelManager.currentRoundIndex, FigureSkatingGameController.numberOfTriesLeft, Text("Time")));

		Play("answer Yes", "wait 3");
		// Yes takes the GUI camera to y 20, the store, and tries the balance purchase.
		Assert.Equal(new Vector3(0, 20, -10), MainMenuCameraMovement.GUICameraTransform.position);
		Assert.Contains("[store] purchase of com.selterex.skating.balance refused: not paid", host.Log);
	}

	[Fact]
	public void TheClockCountsDownAndAtZeroTheRoundEndsWithScoreMedalAndBests()
	{
		Round();
		SkateFast();
		Play("click Toe Loop", "wait 1.5");
		// With 12 s set, three seconds later the clock shows 0:09 in red.
		Controller.timeLeft = 12;
		Play("wait 3");
		Assert.Equal("0:09", Text("Time"));
		Assert.Equal(Color.red, GameObject.Find("Time").GetComponent<Renderer>().material.color);
		// At zero, time is up and taps are blocked. The round gives bronze, and the score becomes
		// skater 1's best and the saved high score.
		Play("wait 9");
		Assert.True(LevelManager.isTimeUp);
		Assert.False(GameUIController.instance.touchCollider.enabled);
		int score = (int)LevelManager.stuntScore;
		Assert.Equal(LevelManager.Medals.Bronze, LevelManager.medalsAwarded[0]);
		Assert.Equal((score, score), (Game.playersBestScoreFS[0], Game.highScore));
		Assert.Equal(score, PlayerPrefs.GetInt("High Score"));
	}

	[Fact]
	public void TheRoundEndsOnlyOnceTheSkaterHasStopped()
	{
		Round();
		SkateFast();
		Play("tap 0.4 0.55");
		// At time-up the skater is still moving faster than 1.2, so no total is logged yet. Once
		// speed is 0, the total is logged exactly once.
		Controller.timeLeft = 1;
		Play("wait 1.2");
		Assert.True(LevelManager.isTimeUp && Skater.currentSpeed > 1.2f);
		Assert.DoesNotContain(host.Log, l => l.StartsWith(" totalScore"));
		Play("wait 5");
		Assert.Equal(0f, Skater.currentSpeed);
		Assert.Single(host.Log, l => l.StartsWith(" totalScore"));
	}

	[Theory]
	[InlineData("Short Program", 100, LevelManager.Medals.Bronze)]
	[InlineData("Short Program", 4600, LevelManager.Medals.Silver)]
	[InlineData("Short Program", 6100, LevelManager.Medals.Gold)]
	[InlineData("Long Program", 6100, LevelManager.Medals.Bronze)]
	[InlineData("Long Program", 9100, LevelManager.Medals.Silver)]
	[InlineData("Long Program", 12100, LevelManager.Medals.Gold)]
	public void MedalsFollowTheProgramsThresholds(string program, int score, LevelManager.Medals medal)
	{
		Round(program);
		// Sets the score and calls the finish directly. Short Program gives silver from 4600 and
		// gold from 6100, and Long Program gives bronze at 6100, silver from 9100 and gold from
		// 12100.
		LevelManager.stuntScore = score;
		InGameScriptRefrences.levelManager.GameIsFinished();
		Assert.Equal(medal, LevelManager.medalsAwarded[0]);
	}

	[Fact]
	public void ACrashOutInTheLastRoundFinishesTheProgramWithNoMedalForThatRound()
	{
		// The round here is the last one, index 2. Running out of tries gives no medal for it, but
		// the program total of 600 still enters the saved top six.
		LevelManager.currentRoundIndex = 1;
		Round();
		LevelManager.stuntScore = 600;
		InGameScriptRefrences.levelManager.GameIsOver();
		Assert.Equal(LevelManager.Medals.None, LevelManager.medalsAwarded[2]);
		Game.LoadGameSettings();
		Assert.Equal(600, Game.topSixScoreFS[0]);
	}

	[Fact]
	public void TheTopSixStayInOrderWithTheirSkatersAndMedals()
	{
		// The first six ints are scores and the next six are skater numbers, kept in step. The
		// medals are three per entry.
		Game.topSixScoreFS = new[] { 900, 700, 500, 300, 100, 50, 1, 2, 3, 4, 5, 6 };
		Game.topSixMedalsFS = Enumerable.Range(0, 18).ToArray();
		Game.SaveGameSettings();
		LevelManager.currentRoundIndex = 1;
		Round(skater: 2);
		LevelManager.medalsAwarded = new[] { LevelManager.Medals.Gold, LevelManager.Medals.Silver, LevelManager.Medals.None };
		LevelManager.stuntScore = 600;
		InGameScriptRefrences.levelManager.GameIsFinished();

		Game.LoadGameSettings();
		// 600 goes in third, so the skater number 1 goes in third among the numbers, and the
		// lowest entry (50, skater 6) drops out. The new entry's three medals go in at positions 6
		// to 8, and the later triples shift down, losing the last.
		Assert.Equal(new[] { 900, 700, 600, 500, 300, 100, 1, 2, 1, 3, 4, 5 }, Game.topSixScoreFS);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 2, 1, 0, 6, 7, 8, 9, 10, 11, 12, 13, 14 }, Game.topSixMedalsFS);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(5000)]
	public void TheFinishPopupCountsTheRoundUpAndLeadsToTheNextRound(int earlierBest)
	{
		Game.playersBestScoreFS[2] = earlierBest;
		Round();
		SkateFast();
		Play("click Toe Loop", "wait 1.5");
		int points = (int)LevelManager.stuntScore;
		// One crash adds a fault of -50. The popup then lists the one stunt, the one fault, points
		// minus 50 as the total, and the higher of the total and earlierBest as the high score.
		Controller.PlayerHasCrashed();
		EndRound(14);
		Assert.Equal(new[] { "1", points.ToString(), "1", "-50", (points - 50).ToString(), Mathf.Max(earlierBest, points - 50).ToString() },
			new[] { "Stunts", "Stunt Points", "Faults", "Fault Points", "Total", "High Score" }.Select(Text));
		Assert.Equal("Bronze", GameUIController.instance.gameFinishPopupScript.medalImages[0].GetCurAnim().name);
		Assert.Null(GameObject.Find("Podium"));
		Play("click More Games");
		Assert.Contains("[ads] ChartBoost would show the more-apps page", host.Log);

		// Next Round moves the round index to 1, and the title shows Round 2.
		Play("click Next Round", "wait 1");
		Assert.Equal((1, "Round 2"), (LevelManager.currentRoundIndex, GameObject.Find("Round Title").GetComponent<PackedSprite>().GetCurAnim().name));
	}

	[Fact]
	public void AShortProgramOfThreeRoundsEndsOnThePodiumAndIsKeptForTheNextStart()
	{
		Round(skater: 2);
		// Three rounds with a trick each. The first two end with Next Round and the last with
		// Podium, which moves the GUI camera to (-49, 40, 0).
		for (int round = 0; round < 3; round++)
		{
			SkateFast();
			Play("click Toe Loop", "wait 1.5");
			EndRound(12);
			Play(round < 2 ? "click Next Round" : "click Podium", "wait 2");
		}
		Assert.Equal(new Vector3(-49, 40, 0), GameObject.Find("GUI Camera Object").transform.position);
		Play("show");
		Assert.Contains("text Podium Sign: Podium", Shown());
		Assert.Contains("Restart, Main Menu, Store, More Games, Free App", Shown());
		// The program total heads the top six. The second skater's card shows it as the best, and
		// the three medals land in that skater's three count slots, indexes 3 to 5.
		int total = (int)LevelManager.totalScore;
		Assert.Equal(total, Game.topSixScoreFS[0]);
		void SkaterCardHoldsTheRounds()
		{
			Assert.Equal("Best : " + total, GameObject.FindObjectsOfType(typeof(PlayerItem)).Cast<PlayerItem>().Single(p => p.playerIndex == 1).bestScore.text);
			Assert.Equal(3, Game.medalAwarded[3] + Game.medalAwarded[4] + Game.medalAwarded[5]);
		}

		Play("click Main Menu", "wait 4", "click Play", "wait 1.2");
		SkaterCardHoldsTheRounds();
		// Restart resets the static fields and reuses the same prefs file, so the card's values
		// must come from what was saved.
		Restart();
		Play("wait 3.5", "click Play", "wait 1.2");
		SkaterCardHoldsTheRounds();
	}

	[Fact]
	public void BoughtFreeSkateHasNoClockAndShowsTheLivesInItsPlace()
	{
		// With free skate bought, the round time is 99999, there is no clock text, and the lives
		// are moved to where the clock was.
		BillingStore.MarkBoughtForTest(InAppController.freeSkatesIAP);
		TutorialPlayed();
		ToProgramScreen();
		Play("show");
		Assert.DoesNotContain("locked Free Skate", Shown());
		Play("click Free Skate", "wait 2", "tap 0.6 0.55", "wait 3", "show");
		Assert.Equal(99999, Controller.timeLeft);
		Assert.DoesNotContain("text Time", Shown());
		Assert.Equal(new Vector3(-43.35f, 42.05f, 5.1f), GameObject.Find("Lives").transform.position);
	}

	[Fact]
	public void PauseStopsTimeAndContinueResumesTheRoundAndItsLoops()
	{
		Round();
		SkateFast();
		// The back key pauses: time scale 0 and the held move's loop sound stopped, and the clock
		// does not move during a 2 s wait.
		Play("press Arm Out", "wait 0.1", "back");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(SoundFxManager.instance.stuntskateSound.isPlaying);
		string clock = Text("Time");
		Play("wait 2");
		Assert.Equal(clock, Text("Time"));

		// Continue restores time scale 1, the loop sound and the skater's animation, and the clock
		// runs again.
		Play("click Continue");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(SoundFxManager.instance.stuntskateSound.isPlaying);
		Assert.True(PlayerScript.instance.playerImage.IsAnimating());
		Play("release Arm Out", "wait 2");
		Assert.NotEqual(clock, Text("Time"));
	}

	[Theory]
	[InlineData("Restart", "Figure Skating", 0, 0)]
	[InlineData("Tutorial", "Figure Skating", 1, 0)]
	[InlineData("Main Menu", "Main Menu", 0, 0)]
	[InlineData("Store", "Main Menu", 0, 20)]
	public void PauseMenuButtonsLeaveOrRestartTheRound(string button, string scene, int tutorial, float screenY)
	{
		LevelManager.currentRoundIndex = 0;
		Round();
		// Restart and Tutorial reload the round at index 0, with Tutorial turning the tutorial on.
		// Main Menu and Store load the menu, and Store puts the GUI camera at y 20.
		Play("tap 0.6 0.55", "click Pause", "click " + button, "wait 1.5");
		Assert.Equal((scene, tutorial), (Application.loadedLevelName, Game.isTutorialOn));
		if (scene == "Figure Skating") Assert.Equal(0, LevelManager.currentRoundIndex);
		else Assert.Equal(screenY, MainMenuCameraMovement.GUICameraTransform.position.y);
	}

	[Fact]
	public void LockedStuntsAskToUnlockAndTheStoreRefuses()
	{
		Round();
		SkateFast();
		// Without the trick packs, Leg Up does not start and Lutz does nothing but raise the
		// unlock offer. Unlock Stunts then leads to the menu and a refused purchase.
		Play("press Leg Up", "release Leg Up", "click Lutz");
		Assert.DoesNotContain("Leg Up", host.Log);
		Assert.False(PlayerScript.instance.isDoingTricks);
		Assert.Equal("Unlock All Tricks!", EtceteraAndroid.openAlert.title);
		Play("answer Close", "click Unlock Stunts");
		Assert.Equal("Unlock All Stunts", EtceteraAndroid.openAlert.title);
		Play("answer OK", "wait 3");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.Contains("[store] purchase of com.selterex.skating.alltricks refused: not paid", host.Log);
	}

	[Fact]
	public void BoughtTricksAndDanceMovesAreUnlocked()
	{
		// With both packs bought, no button is disabled and Lutz plays its clip.
		Game.FSTricks = Game.FSDanceMoves = 1;
		Round();
		Play("show");
		Assert.DoesNotContain("disabled", Shown());
		SkateFast();
		Play("click Lutz");
		Assert.Equal("Lutz", Clip);
	}

	[Fact]
	public void TheGameSoundsFollowTheSavedSettings()
	{
		// Both audio statuses are saved as 0 before launch, so the round starts with sound and
		// music off. Turning both back on gives volumes of 1 and 0.4.
		PlayerPrefs.SetInt("Sound Status", 0);
		PlayerPrefs.SetInt("Music Status", 0);
		Round();
		Play("show");
		Assert.Contains("toggle Sound: off", Shown());
		Assert.Contains("music volume: 0.00", Shown());
		Assert.Equal(0f, SoundFxManager.instance.spinSound.volume);
		Play("click Sound", "click Music");
		Assert.Equal((1f, 0.4f), (SoundFxManager.instance.spinSound.volume, GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().volume));
	}
}
