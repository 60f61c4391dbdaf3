// The tutorial of the game scene, played with typed commands from a new player's first round:
// its steps in order, and the rules that hold it to that order.
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : HostTest
{
	/// <summary>Rink taps on both sides of the skater: it speeds up and stays clear of the walls.</summary>
	static string[] Skate(int pairs) => Enumerable.Range(0, pairs).SelectMany(_ => new[] { "tap 0.7 0.6", "wait 0.5", "tap 0.3 0.6", "wait 0.5" }).ToArray();

	/// <summary>Each step: the commands that bring it, the start of the instruction then shown, and
	/// which of Toe Loop (T) and Arm Out (A) are disabled.</summary>
	static readonly (string[] commands, string shows, string disabled)[] steps =
	{
		(new[] { "wait 3" }, "Welcome to Figure Skating!", "TA"),
		(new[] { "tap 0.5 0.5" }, "This is the amount of time", "TA"),
		(new[] { "tap 0.5 0.5", "wait 1" }, "Tap anywhere on the screen", "TA"),
		// the 2nd rink tap hides the panel, the 5th shows the hint, the 9th (at a speed of about 3.8) the trick step
		(new[] { "tap 0.3 0.6", "wait 0.3", "tap 0.7 0.6", "wait 0.3" }, "", "TA"),
		(new[] { "tap 0.3 0.6", "wait 0.3", "tap 0.7 0.6", "wait 0.3", "tap 0.3 0.6", "wait 0.3" }, "Great !", "TA"),
		(new[] { "tap 0.7 0.6", "wait 0.3", "tap 0.3 0.6", "wait 0.3", "tap 0.7 0.6", "wait 0.9", "tap 0.3 0.6" }, "Well Done !", "A"),
		// each move right after a tap that turns the skater round, so that it stays on the rink
		(new[] { "click Toe Loop", "wait 1.1" }, "Performing tricks gives you", "A"),
		(new[] { "tap 0.7 0.6", "wait 0.8", "tap 0.3 0.6", "click Toe Loop", "wait 1.1" }, "You are Awesome !", "T"),
		(new[] { "tap 0.7 0.6", "press Arm Out", "wait 0.6", "release Arm Out", "wait 0.3" }, "Cool !", "T"),
		(new[] { "tap 0.3 0.6", "press Arm Out", "wait 0.6", "release Arm Out", "wait 0.3" }, "But be careful", ""),
		(Skate(4), "You can tap the balance", ""),
	};

	/// <summary>The visible instruction, as `show` prints it, or "" when none is.</summary>
	string Instruction()
	{
		Play("show");
		var line = Shown().Split('\n').FirstOrDefault(l => l.StartsWith("text Instruction: "));
		return line == null ? "" : line.Substring("text Instruction: ".Length);
	}

	/// <summary>From launch, a new player's first Short Program, through the first `count` steps.</summary>
	void PlaySteps(int count)
	{
		ToProgramScreen();
		Play("click Short Program");
		foreach (var (commands, shows, disabled) in steps.Take(count))
		{
			Play(commands);
			string instruction = Instruction();
			Assert.True(shows == "" ? instruction == "" : instruction.StartsWith(shows), shows + " / " + instruction);
			Assert.Equal(disabled.Contains('T'), Shown().Contains("disabled Toe Loop"));
			Assert.Equal(disabled.Contains('A'), Shown().Contains("disabled Arm Out"));
		}
	}

	[Fact]
	public void WalkFromTheWelcomePopupToTutorialModeOffAndANormalRound()
	{
		PlaySteps(steps.Length);
		Assert.Equal(1, Game.isTutorialOn);

		// a Balance tap that leaves balance above 0.9 brings the wall step
		for (int i = 0; i < 9; i++) Play("click Balance", "click Balance", i % 2 == 0 ? "tap 0.7 0.6" : "tap 0.3 0.6");
		Assert.True(BalanceMeter.balance <= 0.9f);
		Assert.StartsWith("You can tap the balance", Instruction());
		Play("click Balance");
		Assert.True(BalanceMeter.balance > 0.9f);
		Assert.StartsWith("! - - - - - Caution", Instruction());
		Play(Skate(4));
		Assert.StartsWith("If you earn enough points", Instruction());
		Assert.Equal(0, PlayerPrefs.GetInt("Figure Skating Tutorial Played"));
		Play(Skate(5));
		Assert.Equal(1, PlayerPrefs.GetInt("Figure Skating Tutorial Played"));
		Assert.Equal(1, Game.isTutorialOn);

		// a stunt worth over 500 points ends it
		float score = LevelManager.stuntScore;
		Play("tap 0.7 0.6", "click Toe Loop", "wait 1.1");
		Assert.True(LevelManager.stuntScore - score > 500);
		Assert.Equal((5, 0), (LevelManager.stuntCount, LevelManager.noOfFaults));
		Play(Skate(3));
		Assert.DoesNotContain(host.Log, l => l.StartsWith("[alert] Tutorial Mode Off"));
		Play(Skate(1));
		Assert.Contains(host.Log, l => l.StartsWith("[alert] Tutorial Mode Off"));
		Assert.Equal(0, Game.isTutorialOn);
		Play("wait 1.5");
		Assert.Equal("", Instruction());
		Assert.Contains("sprite Round Title: Round 1", Shown());
		Assert.Equal("0:30", Text("Time"));
		Play("tap 0.3 0.6");
		Assert.Equal((Game.GameState.Playing, 0), (Game.gameState, LevelManager.stuntCount));
		AssertNoErrors();
	}

	[Fact]
	public void TapsBeforeTheWelcomePopupAreIgnored()
	{
		ToProgramScreen();
		Play("click Short Program", "wait 0.8", "tap 0.5 0.5", "tap 0.5 0.3");
		Assert.Equal("", Instruction());
		Play("wait 2.2");
		Assert.StartsWith("Welcome to Figure Skating!", Instruction());
		Play("tap 0.5 0.5");
		Assert.StartsWith("This is the amount of time", Instruction());
		Assert.Equal(Game.GameState.Start, Game.gameState);
	}

	[Fact]
	public void ABalanceTapThatLeavesBalanceAtOrBelow09DoesNotMoveOn()
	{
		PlaySteps(steps.Length);
		Play("click Balance");
		Assert.InRange(BalanceMeter.balance, 0.5f, 0.9f);
		Play("wait 5");
		Assert.StartsWith("You can tap the balance", Instruction());
	}

	[Fact]
	public void AButtonNotYetReachedDoesNothing()
	{
		PlaySteps(3);
		Play("tap 0.3 0.6", "click Toe Loop", "press Arm Out", "wait 0.6", "release Arm Out", "click Balance", "wait 1");
		Assert.True(PlayerSpeedController.instance.currentSpeed > 1);
		Assert.Equal(0, LevelManager.stuntCount);
		Assert.DoesNotContain("Ticking", host.Log);
		Assert.StartsWith("Tap anywhere on the screen", Instruction());
	}

	[Fact]
	public void ThePauseMenusTutorialButtonTurnsItOffAndRestartsIntoANormalRound()
	{
		PlaySteps(3);
		Play("tap 0.3 0.6", "click Pause", "wait 0.5", "click Tutorial", "wait 2");
		Assert.Equal((0, 1), (Game.isTutorialOn, PlayerPrefs.GetInt("Figure Skating Tutorial Played")));
		Assert.Equal("", Instruction());
		Assert.Contains("sprite Round Title: Round 1", Shown());
		Assert.Equal("0:30", Text("Time"));
	}
}
