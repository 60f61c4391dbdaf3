/*
 * Holds the movement tuning read by PlayerSpeedController, the per-round static flags shared
 * across the scene, and crash handling. Static fields are reset in Awake and Start because statics
 * outlive a scene reload. BalanceMeter calls PlayerHasCrashed when balance hits 0; it charges a
 * fault, takes a try and disables touch. With tries left, GetUp restores the player after 2 s;
 * otherwise the level restarts after 2 s.
 */
using UnityEngine;

public class FigureSkatingGameController : MonoBehaviour {
    internal static FigureSkatingGameController instance;
    public GameObject touchIndicatorPrefab;

    public static bool canDoTricks = true;
    public float speedBoostAmount = 1;
    public float acceleration = 0.5f;
    public float deceleration = 1.5f;
    public float directionChangingSpeed = 2;
    public float speedToStop = 0.5f;
    public float maxSpeed = 4;
    public float maxBoundaryImpactForce = 2.5f;

    public static float instability = 0.2f;

    PlayerScript playerScript;
    StuntScript stuntScript;
    PackedSprite playerImage;
    Rigidbody playerRigidBody;
    PlayerSpeedController playerSpeedController;
    public BalanceMeter balanceMeter;
    public FigureSkatingGUI figureSkatingGUI;

    bool hasCrashed;
    Vector3 playerInitialPos;

    /// <summary>
    /// Rink bounds taken from the two corner objects; PlayerSpeedController clamps the player and
    /// detects edges against them.
    /// </summary>
    internal Vector2 leftTopCornerPos;
    internal Vector2 rightBottomCornerPos;
    internal int timeLeft;
    public static int numberOfTriesLeft = 3;
    public static bool isPlayerCrashed;
    public static bool isAdvanceTrickAvailable = true;
    public static bool shouldUpdateTime;

    void Awake()
    {
        instance = this;
        isPlayerCrashed = false;
        // Tutorial rounds always get 90 seconds.
        timeLeft = Game.totalGameTime;
        if (Game.isTutorialOn == 1) {
            timeLeft = 90;
        }
    }

    void Start () {
        leftTopCornerPos = GameObject.Find("Corner Top Left").transform.position;
        rightBottomCornerPos = GameObject.Find("Corner Right Bottom").transform.position;

		numberOfTriesLeft = 3;
        isAdvanceTrickAvailable = true;
        shouldUpdateTime = false;
        canDoTricks = true;
		
        playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
        playerRigidBody = playerScript.rigidbody;
		playerImage = PlayerScript.instance.playerImage;
        	
        playerInitialPos = playerScript.transform.position;
        stuntScript = playerScript.GetComponent<StuntScript>();
        playerSpeedController = playerScript.GetComponent<PlayerSpeedController>();
        // Replaces the inspector maxSpeed with a per-player value from GameVariables.
        maxSpeed = GameVariables.playersMaxSpeed[Game.currentPlayerIndex];
    }

    internal void PlayerHasCrashed() {

        LevelManager.noOfFaults++;
        InGameScriptRefrences.levelManager.AddStuntPoints(-GameVariables.faultPoint);
        GameUIController.instance.ShowScorePopup(-GameVariables.faultPoint);
		
		// This parent is the container that BalanceMeter tilts, so the sway is cleared on a crash.
		playerImage.transform.parent.localEulerAngles = new Vector3 (0f, 0f, 0f);
		
        numberOfTriesLeft --;
        InGameScriptRefrences.gameUIController.EnableTouchCollider(false);

        PressReleaseButton.isTouched = false;
        // isPlayerCrashed stops balance drain, movement and the HUD's balance pulse until _GetUp
        // clears it.
        isPlayerCrashed = true;
        StuntScoreManager.currentPoint = 0;

        playerImage.PlayAnim("Crash Land");
        SoundFxManager.instance.fallSound1.Play();

        if (numberOfTriesLeft == 0) {
            // On the last try, a player without Perfect Balance has a 1 in 4 chance of seeing an
            // offer, one second before the restart.
            if(Random.value < 0.25f && Game.FSPerfectBalance == 0){
                Invoke("ShowPerfectBalancePopUp", 1.0f);
            }
            Invoke("RestartGame", 2f);
        } else {
            GetUp(2f);
        }
    }
    
    void ShowPerfectBalancePopUp(){
        SalesScript.alertType = SalesScript.AlertType.PerfectBalance;
        EtceteraAndroid.showAlert("Better Balance?","Do you want to buy Perfect Balance and never fall down again?","Yes","No");   
    }

    void RestartGame() {
        InGameScriptRefrences.gameUIController.RestartButtonClicked();
    }

    internal void GetUp(float delay) {

		SoundFxManager.instance.spinSound.Stop();
        SoundFxManager.instance.stuntskateSound.Stop();
        Invoke("_GetUp",delay);
    }

    void _GetUp(){
        // Refilling balance to 1 here stops the drain, which resumes once the crash flag clears,
        // from crashing the player again at once.
        BalanceMeter.balance = 1;
        BalanceMeter.lastBalance = 1;
        InGameScriptRefrences.gameUIController.EnableTouchCollider(true);
        isPlayerCrashed = false;
        playerScript.isDoingTricks = false;
        playerImage.RevertToStatic();
    }

}
