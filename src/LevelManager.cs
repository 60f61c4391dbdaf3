/*
 * Runs one round of the figure skating game. On load it spawns the chosen player and the rink,
 * resets the per-round statics and scales the medal thresholds by game length. A round ends
 * through GameIsFinished or GameIsOver. Finishing turns stuntScore into the round score and the
 * running total, awards a medal for the current round index, and updates the personal best,
 * current medals and high score. On the last round it also counts medals, ranks the top-six table
 * and saves. Most state is static, so it carries across round reloads.
 */
using UnityEngine;


public class LevelManager : MonoBehaviour {
    public enum Medals { Bronze, Silver, Gold, None };
    public GameObject[] playerPrefabs;
    public static PackedSprite playerImage;
    public GameObject tutorialPrefab;
    static internal float stuntScore;
    static internal float totalScore = 0;
    static internal float currentRoundTotalScore = 0;
    static internal bool hasLandedSuccessfully = false;
    static internal int stuntCount = 0;
    static internal int tricksPerformedInARow = 0;
    static internal int noOfFaults = 0;
    static internal float landPressedHeight = 2;
    static internal int totalNumberOfRounds = 3;
    /// <summary>
    /// Starts at -1 so the first Awake makes it 0; it indexes medalsAwarded, which has slots 0 to 2
    /// only.
    /// </summary>
    static internal int currentRoundIndex = -1;
    /// <summary>
    /// Holds one medal per round. Cast to int for the Game arrays, Bronze is 0, Silver 1, Gold 2
    /// and None 3.
    /// </summary>
    static internal Medals[] medalsAwarded = { Medals.None, Medals.None, Medals.None };
    public static int numberOfTimesCrashedInARow = 0;
    public static bool isTimeUp = false;
    public static int previousHighScore = 0;

    void Awake() {
        if (Game.isTutorialOn == 1) {
            Instantiate(tutorialPrefab, new Vector3(-40, 40, 0.5f), Quaternion.identity);
        }
        currentRoundIndex++;
        Vector3 pos = Vector3.zero;
        GameObject playerObj = Instantiate(playerPrefabs[Game.currentPlayerIndex], pos, Quaternion.identity) as GameObject;
        playerObj.name = "Player";
        LoadRinkScene();
    }
    void LoadRinkScene() {
        // The rink scene is named by Game.currentRinkType and loads additively, so this scene
        // stays loaded.
        Application.LoadLevelAdditiveAsync(Game.currentRinkType.ToString());
    }

    /// <summary>
    /// Clears only per-round values; totalScore, currentRoundIndex and medalsAwarded persist from
    /// round to round.
    /// </summary>
    void Reset() {
        landPressedHeight = 2;
        stuntCount = 0;
        tricksPerformedInARow = 0;
        currentRoundTotalScore = 0;
        stuntScore = 0;
        noOfFaults = 0;
        hasLandedSuccessfully = false;
        isTimeUp = false;
        Game.gameState = Game.GameState.Start;
    }
    // Use this for initialization
    void Start() {
        Reset();
        GetPreivousHighScore();
        // A total game time under 40 gives ratio 1, and anything else gives 2. At ratio 2, silver
        // needs more than 9000 and gold more than 12000.
        int ratio = 1;
        if (Game.totalGameTime < 40)
            ratio = 1;
        else
            ratio = 2;
        GameVariables.scoreToGetBronze = 0 * ratio;
        GameVariables.scoreToGetSilver = 4500 * ratio;
        GameVariables.scoreToGetGold = 6000 * ratio;
        // Position thresholds are the short-program table scaled by the same ratio.
        for (int i = 0; i < GameVariables.minScoreForPositions.Length; i++) {
            GameVariables.minScoreForPositions[i] = GameVariables.minScoreForPositionsShortProgram[i] * ratio;
        }
    }
    /// <summary>
    /// Takes the highest best score across all players and raises it to totalScore if that is
    /// larger. totalScore already includes earlier rounds.
    /// </summary>
    void GetPreivousHighScore() {
        previousHighScore = 0;
        for (int i = 0; i < Game.totalNumberOfPlayers; i++) {
            if (previousHighScore < Game.playersBestScoreFS[i])
                previousHighScore = Game.playersBestScoreFS[i];
        }
        previousHighScore = Mathf.Max(previousHighScore, (int)totalScore);
    }
    internal void AddStuntPoints(int point) {
        stuntScore += point;
        FigureSkatingGUI.instance.UpdateScore();
    }
    internal void StartGame() {
        SoundFxManager.instance.startSound.Play();
        Game.gameState = Game.GameState.Playing;
        InGameScriptRefrences.gameUIController.RemoveRoundTitle();
        FigureSkatingGameController.shouldUpdateTime = true;
    }
    void AwardMedals() {
        print(" currentRoundTotalScore " + currentRoundTotalScore);
        if (currentRoundTotalScore < -1)
            return;
        print("pass >0 currentRoundTotalScore ");
        if (currentRoundTotalScore == 0) {
            medalsAwarded[currentRoundIndex] = Medals.None;
            print("Nothing Awarded");
        }
        else if (currentRoundTotalScore > GameVariables.scoreToGetGold) {
            medalsAwarded[currentRoundIndex] = Medals.Gold;
            print("Gold Awarded");
        }
        else if (currentRoundTotalScore > GameVariables.scoreToGetSilver) {
            medalsAwarded[currentRoundIndex] = Medals.Silver;
            print("Silver Awarded");
        }
        else if (currentRoundTotalScore > GameVariables.scoreToGetBronze) {
            medalsAwarded[currentRoundIndex] = Medals.Bronze;
            print("Bronze Awarded");
        }

    }
    void CalculateScore() {
        // The round score is added to the running total before the GameOver check. A crashed
        // round's stunts therefore still count toward totalScore, while its medal score is zeroed
        // below.
        currentRoundTotalScore = stuntScore;
        totalScore += currentRoundTotalScore;
        print(" totalScore " + currentRoundTotalScore);
        if (totalScore < -1)
            return;
        print("pass >0 totalScore ");
        if (Game.gameState == Game.GameState.GameOver)
            currentRoundTotalScore = 0;
        AwardMedals();
        //Update Personal Best
        if (totalScore > Game.playersBestScoreFS[Game.currentPlayerIndex]) {
            Game.playersBestScoreFS[Game.currentPlayerIndex] = (int)totalScore;
            Game.playersBestMedalsFS[Game.currentPlayerIndex * 3] = (int)medalsAwarded[0];
            Game.playersBestMedalsFS[Game.currentPlayerIndex * 3 + 1] = (int)medalsAwarded[1];
            Game.playersBestMedalsFS[Game.currentPlayerIndex * 3 + 2] = (int)medalsAwarded[2];
        }
        Game.playersCurrentMedalsFS[Game.currentPlayerIndex * 3] = (int)medalsAwarded[0];
        Game.playersCurrentMedalsFS[Game.currentPlayerIndex * 3 + 1] = (int)medalsAwarded[1];
        Game.playersCurrentMedalsFS[Game.currentPlayerIndex * 3 + 2] = (int)medalsAwarded[2];
        //Update High Score
        if (totalScore > Game.highScore) {
            //Congratulations high score breaker
            Game.highScore = (int)totalScore;
            // The high score is written to PlayerPrefs at once; the other values are only
            // persisted by Game.SaveGameSettings.
            PlayerPrefs.SetInt("High Score", Game.highScore);
        }
    }
    void UpdateTopSixScore() {
        // Slots 0 to 5 of score hold the six scores and slots 6 to 11 the matching player indexes,
        // and medal holds three medals per entry. Both new arrays are immediately replaced by the
        // Game arrays, so the sort edits those arrays in place.
        int[] score = new int[12];
        int[] medal = new int[18];
        score = Game.topSixScoreFS;
        medal = Game.topSixMedalsFS;
        // A total at least equal to sixth place overwrites sixth place, along with its player and
        // medals.
        if (score[5] > totalScore)
            return;
        score[5] = (int)totalScore;
        score[11] = Game.currentPlayerIndex;
        medal[15] = (int)medalsAwarded[0];
        medal[16] = (int)medalsAwarded[1];
        medal[17] = (int)medalsAwarded[2];
        int z, p, r, t, x;
        // This is a descending bubble sort that swaps the score, player index and three medals
        // together so each entry stays aligned. Within a pass, an entry moves up one slot at most.
        // Six passes let a new score in slot 5 climb all the way to slot 0.
        for (int i = 0; i < 6; i++) {
            for (int j = 0; j < 5; j++) {
                if (score[j] < score[j + 1]) {
                    z = score[j];
                    p = score[6 + j];
                    r = medal[j * 3];
                    t = medal[j * 3 + 1];
                    x = medal[j * 3 + 2];
                    score[j] = score[j + 1];
                    score[6 + j] = score[6 + j + 1];
                    medal[j * 3] = medal[(j + 1) * 3];
                    medal[j * 3 + 1] = medal[(j + 1) * 3 + 1];
                    medal[j * 3 + 2] = medal[(j + 1) * 3 + 2];
                    score[j + 1] = z;
                    score[6 + j + 1] = p;
                    medal[(j + 1) * 3] = r;
                    medal[(j + 1) * 3 + 1] = t;
                    medal[(j + 1) * 3 + 2] = x;
                }
            }
        }
        Game.topSixScoreFS = score;
        Game.topSixMedalsFS = medal;
    }
    void LoadSameLevel() {
        InGameScriptRefrences.gameUIController.RestartButtonClicked();
    }
    /// <summary>
    /// Scores the round first, because the last-round medal counts below read medalsAwarded as
    /// CalculateScore leaves it.
    /// </summary>
    internal void GameIsFinished() {
        CalculateScore();
        Game.gameState = Game.GameState.Finish;
        //Last Round
        if (currentRoundIndex == (totalNumberOfRounds - 1)) {
            // Game.medalAwarded keeps bronze, silver and gold counters for each player; a None
            // round adds nothing.
            for (int i = 0; i < 3; i++) {
                if (medalsAwarded[i] == Medals.Bronze)
                    Game.medalAwarded[Game.currentPlayerIndex * 3]++;
                if (medalsAwarded[i] == Medals.Silver)
                    Game.medalAwarded[Game.currentPlayerIndex * 3 + 1]++;
                if (medalsAwarded[i] == Medals.Gold)
                    Game.medalAwarded[Game.currentPlayerIndex * 3 + 2]++;
            }
            UpdateTopSixScore();
            print("Saving");
            Game.SaveGameSettings();
        }
        // The first round with the tutorial on gets the tutorial popup after 1.8 seconds; every
        // other case gets the finish popup after 2 seconds.
        if ((currentRoundIndex == 0) && (Game.isTutorialOn == 1))
            Invoke("ShowPlayOnPopup", 1.8f);
        else
            Invoke("ShowFinishPopup", 2f);
        SoundFxManager.instance.PlayLevelClearSound();
    }
    void ShowPlayOnPopup() {
        if (Game.isTutorialOn == 1) {
            Game.figureSkatingTutorialPlayed = 1;
            Game.SaveGameSettings();
            // Setting timeScale to 0 pauses time-based play while the tutorial instruction is
            // shown.
            Time.timeScale = 0;
            FigureSkatingTutorial.instance.ShowTurotialOnOFFInsturtion();
        }
    }
    void ShowFinishPopup() {
        InGameScriptRefrences.gameUIController.ShowGameFinishedPopup();
    }
    internal void GameIsOver() {
        // The count rises on every crash; nothing in this class clears it.
        numberOfTimesCrashedInARow++;
        Game.gameState = Game.GameState.GameOver;
        SoundFxManager.instance.PlayLevelFailSound();
        // On the last round, a crash still runs the full finish path, where CalculateScore sees
        // GameOver and zeroes the round score. Earlier rounds just zero their score and medal and
        // show the over popup after 2 seconds.
        if (currentRoundIndex == (totalNumberOfRounds - 1))
            GameIsFinished();
        else {
            currentRoundTotalScore = 0;
            medalsAwarded[currentRoundIndex] = Medals.None;
            Invoke("ShowOverPopup", 2f);
        }
    }
    void ShowOverPopup() {
        print("Game Over");
        if (Game.gameType == Game.GameType.FIGURE_SKATING)
            InGameScriptRefrences.gameUIController.ShowGameOverPopup();
        else
            InGameScriptRefrences.gameUIController.ShowGameOverPopup();
    }
}
