// The rules of the game's saved and session state (Game) and of ScrollTextScript.
using UnityEngine;
using Xunit;

public class GameTests : HostTest
{
	[Fact]
	public void NewPlayerStartsWithTwoSkatersAndNoMedals()
	{
		Game.LoadGameSettings();
		Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0 }, Game.isplayerUnlocked);
		Assert.All(Game.playersBestMedalsFS, m => Assert.Equal((int)LevelManager.Medals.None, m));
		Assert.All(Game.topSixMedalsFS, m => Assert.Equal((int)LevelManager.Medals.None, m));
		Assert.Equal(12, Game.topSixScoreFS.Length);
		Assert.Equal(0, Game.highScore);
		Assert.False(Game.IsAllPlayerUnlocked());
	}

	[Fact]
	public void SavedProgressComesBackButSessionValuesAreNotLoadedOver()
	{
		Game.FSTricks = 1;
		Game.isplayerUnlocked[4] = 1;
		Game.playersBestScoreFS[2] = 4321;
		Game.topSixMedalsFS[0] = (int)LevelManager.Medals.Gold;
		// The save comes before "High Score" is set by hand, so the 777 can only reach
		// Game.highScore through the load.
		Game.SaveGameSettings();
		PlayerPrefs.SetInt("High Score", 777);

		// These are cleared or set to values unlike the saved ones. The asserts then tell apart
		// what the load restores (tricks, unlocks, bests, medals) from session values it must
		// leave untouched (90, 1, 3).
		Game.FSTricks = 0;
		Game.isplayerUnlocked = new int[8];
		Game.playersBestScoreFS = new int[8];
		Game.totalGameTime = 90;
		Game.isTutorialOn = 1;
		Game.currentPlayerIndex = 3;
		Game.LoadGameSettings();

		Assert.Equal(1, Game.FSTricks);
		Assert.Equal(new[] { 1, 1, 0, 0, 1, 0, 0, 0 }, Game.isplayerUnlocked);
		Assert.Equal(4321, Game.playersBestScoreFS[2]);
		Assert.Equal((int)LevelManager.Medals.Gold, Game.topSixMedalsFS[0]);
		Assert.Equal(777, Game.highScore);
		Assert.Equal((90, 1, 3), (Game.totalGameTime, Game.isTutorialOn, Game.currentPlayerIndex));
	}

	[Fact]
	public void ResetTakesProgressBackAndKeepsPurchases()
	{
		Game.isFreeSkatesUnlocked = 1;
		Game.isplayerUnlocked[7] = 1;
		Game.figureSkatingTutorialPlayed = 1;
		Game.highScore = 900;
		Game.medalAwarded[5] = 2;
		Game.SaveGameSettings();

		// Reset is followed by a load, so the asserts see what Reset left in the prefs. Purchases
		// (free skates, skater 8) survive, while tutorial, high score and medal counts go back to
		// 0.
		Game.Reset();
		Game.LoadGameSettings();

		Assert.Equal(1, Game.isFreeSkatesUnlocked);
		Assert.Equal(1, Game.isplayerUnlocked[7]);
		Assert.Equal(0, Game.figureSkatingTutorialPlayed);
		Assert.Equal(0, Game.highScore);
		Assert.Equal(0, Game.medalAwarded[5]);
	}

	[Theory]
	[InlineData(90, "1:30")]
	[InlineData(5, "0:05")]
	[InlineData(0, "0:00")]
	public void TimeIsShownAsMinutesAndSeconds(int seconds, string shown) => Assert.Equal(shown, Game.GetFormattedTime(seconds));

	[Fact]
	public void AllSkatersUnlockedOnlyWhenEveryOneIs()
	{
		Game.isplayerUnlocked = new[] { 1, 1, 1, 1, 1, 1, 1, 0 };
		Assert.False(Game.IsAllPlayerUnlocked());
		Game.isplayerUnlocked[7] = 1;
		Assert.True(Game.IsAllPlayerUnlocked());
	}

	[Fact]
	public void ScrollEndsOnItsTargetAndANewScrollReplacesTheRunningOne()
	{
		var text = new GameObject("Score").AddComponent<TextMesh>();
		text.text = "0";
		// The 0.5 acts as a wait before counting. At 0.4 s the text is still "0", and at 1.0 s it
		// is part way, strictly between 0 and 1000, because the one-second count is still running.
		ScrollTextScript.Scroll(text, 0, 1000, 1f, 0.5f, null);
		Engine.Run(0.4f);
		Assert.Equal("0", text.text);
		Engine.Run(0.6f);
		Assert.InRange(int.Parse(text.text), 1, 999);

		// Starts a second scroll from the part-way value to 250 with no wait. One second later the
		// text ends exactly on 250, and one ScrollTextScript remains, so the new scroll took over
		// the running one.
		ScrollTextScript.Scroll(text, int.Parse(text.text), 250, 0.5f, 0, null);
		Engine.Run(1f);
		Assert.Equal("250", text.text);
		Assert.Single(text.gameObject.GetComponentsInChildren<ScrollTextScript>());
	}
}
