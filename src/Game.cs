/*
 * Keeps the game's shared state in static fields that any script reads and writes directly, with
 * no instance of Game ever made. LoadGameSettings copies each purchase and progress value from
 * PlayerPrefs, passing 0 or the no-medal value as each key's default. SaveGameSettings writes the
 * same keys back and then calls PlayerPrefs.Save. Every per-skater array is sized from
 * totalNumberOfPlayers, and the medal arrays keep three slots for each skater.
 */
using UnityEngine;

/// <summary>
/// The session and the saved progress. Session values are set by the scripts just before a scene
/// loads, so they are never loaded from PlayerPrefs; the unlocks, purchases, scores and medals are
/// loaded by LoadGameSettings and written by SaveGameSettings.
/// </summary>
public class Game
{
	public enum GameState { Start, Playing, Finish, GameOver }
	public enum GameType { FIGURE_SKATING, TimedGame }

	/// <summary>
	/// Sizes every per-skater array; the medal arrays take three slots per skater, so 8 skaters
	/// give 24 slots.
	/// </summary>
	public const int totalNumberOfPlayers = 8;
	public const int totalNumberOfRinks = 7;
	/// <summary>
	/// Put into empty medal slots so that a slot with no medal reads as Medals.None, whatever
	/// number None is given.
	/// </summary>
	const int noMedal = (int)LevelManager.Medals.None;

	// session
	public static GameState gameState = GameState.Start;
	public static GameType gameType = GameType.FIGURE_SKATING;
	public static int currentPlayerIndex = 0;
	public static RinkType currentRinkType = RinkType.RockLimited;
	public static int totalGameTime = 30;
	public static int isTutorialOn = 0;
	public static bool isStarting = true;
	public static bool isKidsModeOn = false;
	public static int kidsMode = 1;

	// purchases
	public static int isOlympicsRinkUnlocked, isPixieGardensRinkUnlocked, isPrincessCastleRinkUnlocked;
	public static int isRock50RinkUnlocked, isSalsaDanceRinkUnlocked, isHighSchoolDaysRinkUnlocked;
	public static int FSDanceMoves, FSTricks, FSBoostJump, FSPerfectBalance, isFreeSkatesUnlocked;
	/// <summary>
	/// One entry per skater, with 1 meaning unlocked; the first two start unlocked, and
	/// LoadGameSettings keeps them that way.
	/// </summary>
	public static int[] isplayerUnlocked = { 1, 1, 0, 0, 0, 0, 0, 0 };

	// progress
	public static int figureSkatingTutorialPlayed;
	public static int highScore;
	public static int[] playersBestScoreFS = new int[totalNumberOfPlayers];
	public static int[] playersBestMedalsFS = NoMedals(totalNumberOfPlayers * 3);
	public static int[] playersCurrentMedalsFS = NoMedals(totalNumberOfPlayers * 3);
	// Bronze, silver and gold counts, three per skater.
	public static int[] medalAwarded = new int[totalNumberOfPlayers * 3];
	// Six scores, best first, then the six skaters who made them.
	public static int[] topSixScoreFS = new int[12];
	/// <summary>
	/// Three medal slots for each of the six places, so 6 × 3 = 18.
	/// </summary>
	public static int[] topSixMedalsFS = NoMedals(18);

	/// <summary>
	/// Builds an array with every slot set to noMedal; a bare new int[size] would leave each slot
	/// at 0, which need not be None.
	/// </summary>
	static int[] NoMedals(int size)
	{
		int[] medals = new int[size];
		for (int i = 0; i < size; i++)
			medals[i] = noMedal;
		return medals;
	}

	public static void LoadGameSettings()
	{
		isOlympicsRinkUnlocked = PlayerPrefs.GetInt("Olympics Rink Unlocked", 0);
		isPixieGardensRinkUnlocked = PlayerPrefs.GetInt("Pixie Gardens Rink Unlocked", 0);
		isPrincessCastleRinkUnlocked = PlayerPrefs.GetInt("Princess Castle Rink Unlocked", 0);
		isRock50RinkUnlocked = PlayerPrefs.GetInt("Rock 50 Rink Unlocked", 0);
		isSalsaDanceRinkUnlocked = PlayerPrefs.GetInt("Salsa Dance Rink Unlocked", 0);
		isHighSchoolDaysRinkUnlocked = PlayerPrefs.GetInt("High School Days Rink Unlocked", 0);
		FSDanceMoves = PlayerPrefs.GetInt("FS Dance Moves", 0);
		FSTricks = PlayerPrefs.GetInt("FS Tricks", 0);
		FSBoostJump = PlayerPrefs.GetInt("FS Boost Jump", 0);
		FSPerfectBalance = PlayerPrefs.GetInt("FS Perfect Balance", 0);
		isFreeSkatesUnlocked = PlayerPrefs.GetInt("Free Skates Unlocked", 0);
		// Loaded with 0 as the default and totalNumberOfPlayers as the length; indices 0 and 1 are
		// then forced to 1, so the two starting skaters are unlocked whatever the saved array
		// holds.
		isplayerUnlocked = PlayerPrefsX.GetIntArray("Player Unlocked", 0, totalNumberOfPlayers);
		isplayerUnlocked[0] = 1;
		isplayerUnlocked[1] = 1;

		figureSkatingTutorialPlayed = PlayerPrefs.GetInt("Figure Skating Tutorial Played", 0);
		highScore = PlayerPrefs.GetInt("High Score", 0);
		playersBestScoreFS = PlayerPrefsX.GetIntArray("Players Best Score FS", 0, totalNumberOfPlayers);
		// The medal arrays pass noMedal as their default, matching the field initializers and
		// Reset, so a first launch and a reset start from the same empty state.
		playersBestMedalsFS = PlayerPrefsX.GetIntArray("Players Best Medals FS", noMedal, totalNumberOfPlayers * 3);
		playersCurrentMedalsFS = PlayerPrefsX.GetIntArray("Players Current Medals FS", noMedal, totalNumberOfPlayers * 3);
		medalAwarded = PlayerPrefsX.GetIntArray("Medal Awarded", 0, totalNumberOfPlayers * 3);
		topSixScoreFS = PlayerPrefsX.GetIntArray("Top Six Score FS", 0, 12);
		topSixMedalsFS = PlayerPrefsX.GetIntArray("Top Six Medals FS", noMedal, 18);
	}

	public static void SaveGameSettings()
	{
		PlayerPrefs.SetInt("Olympics Rink Unlocked", isOlympicsRinkUnlocked);
		PlayerPrefs.SetInt("Pixie Gardens Rink Unlocked", isPixieGardensRinkUnlocked);
		PlayerPrefs.SetInt("Princess Castle Rink Unlocked", isPrincessCastleRinkUnlocked);
		PlayerPrefs.SetInt("Rock 50 Rink Unlocked", isRock50RinkUnlocked);
		PlayerPrefs.SetInt("Salsa Dance Rink Unlocked", isSalsaDanceRinkUnlocked);
		PlayerPrefs.SetInt("High School Days Rink Unlocked", isHighSchoolDaysRinkUnlocked);
		PlayerPrefs.SetInt("FS Dance Moves", FSDanceMoves);
		PlayerPrefs.SetInt("FS Tricks", FSTricks);
		PlayerPrefs.SetInt("FS Boost Jump", FSBoostJump);
		PlayerPrefs.SetInt("FS Perfect Balance", FSPerfectBalance);
		PlayerPrefs.SetInt("Free Skates Unlocked", isFreeSkatesUnlocked);
		// Uses the same key names that LoadGameSettings reads; renaming a key on one side only
		// would lose that value on the next load.
		PlayerPrefsX.SetIntArray("Player Unlocked", isplayerUnlocked);

		PlayerPrefs.SetInt("Figure Skating Tutorial Played", figureSkatingTutorialPlayed);
		PlayerPrefs.SetInt("High Score", highScore);
		PlayerPrefsX.SetIntArray("Players Best Score FS", playersBestScoreFS);
		PlayerPrefsX.SetIntArray("Players Best Medals FS", playersBestMedalsFS);
		PlayerPrefsX.SetIntArray("Players Current Medals FS", playersCurrentMedalsFS);
		PlayerPrefsX.SetIntArray("Medal Awarded", medalAwarded);
		PlayerPrefsX.SetIntArray("Top Six Score FS", topSixScoreFS);
		PlayerPrefsX.SetIntArray("Top Six Medals FS", topSixMedalsFS);
		// Flushes once, after all the Set calls above.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Seconds as m:ss, e.g. 90 gives "1:30".
	/// </summary>
	public static string GetFormattedTime(int seconds)
	{
		// Minutes are not capped, so 3605 gives "60:05"; the seconds are padded to two digits, so
		// 65 gives "1:05".
		return (seconds / 60) + ":" + (seconds % 60).ToString("00");
	}

	public static bool isIphone()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}

	public static bool IsAllPlayerUnlocked()
	{
		// Any value other than 1 counts as locked, and the loop stops at the first such skater; it
		// reads totalNumberOfPlayers entries, so the array must hold at least that many.
		for (int i = 0; i < totalNumberOfPlayers; i++)
		{
			if (isplayerUnlocked[i] != 1)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Takes progress back to its start and saves it; purchases, and the skaters they unlocked, stay.
	/// </summary>
	public static void Reset()
	{
		figureSkatingTutorialPlayed = 0;
		highScore = 0;
		// New arrays replace the old ones rather than being cleared, so a script that still holds
		// a reference to an old array keeps seeing the old values.
		playersBestScoreFS = new int[totalNumberOfPlayers];
		playersBestMedalsFS = NoMedals(totalNumberOfPlayers * 3);
		playersCurrentMedalsFS = NoMedals(totalNumberOfPlayers * 3);
		medalAwarded = new int[totalNumberOfPlayers * 3];
		topSixScoreFS = new int[12];
		topSixMedalsFS = NoMedals(18);
		// Saves everything, so the purchase fields, which Reset leaves alone, are written back as
		// they stand.
		SaveGameSettings();
	}
}
