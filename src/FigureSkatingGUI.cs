/*
 * Drives the in-game HUD: score, remaining lives, the countdown timer and the balance button.
 * Start hides the balance controls when Perfect Balance is owned outside the tutorial, then
 * schedules UpdateLifes every 0.25 s. Unless totalGameTime is 99999, it also schedules UpdateTime
 * every second after a 2 s delay; with 99999 the timer is moved off screen and the lives are
 * reparented to this HUD. UpdateTime is the clock that ends a round: reaching 0 sets
 * LevelManager.isTimeUp and the Finish state, which the speed and balance code watch.
 */
using UnityEngine;

public class FigureSkatingGUI : MonoBehaviour {
    public FigureSkatingGameController gameController;
    PlayerScript playerScript;
    PlayerSpeedController playerSpeedController;
    public TextMesh balanceText;
    public Color textColor;
    public GameObject balanceButton;
    public static bool isAdvanceTricksAvailable;
    internal static FigureSkatingGUI instance = null;
    public TextMesh scoreText;
    public TextMesh scoreLabel;    public PackedSprite[] lifes;
    public TextMesh timeText;
    public FigureSkatingTutorial tutorial;
    public AudioSource pointClickSound;
    void Start () {
        if(Game.FSPerfectBalance == 1 && Game.isTutorialOn == 0){
            balanceButton.gameObject.SetActive(false);
            balanceText.gameObject.SetActive(false);
        }
            
        // Outside the tutorial the balance label is kept but scaled to zero, so it stays
        // invisible.
        if(Game.isTutorialOn == 0)
            balanceText.transform.localScale = Vector3.zero;
        balanceText.renderer.material.color = textColor;
        instance = this;
		isAdvanceTricksAvailable = false;

		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
        playerSpeedController = playerScript.GetComponent<PlayerSpeedController>();

        scoreText.renderer.material.color = Color.black;
        scoreText.text = "0";
        timeText.renderer.material.color = Color.black;
        // gameController.timeLeft is set in the controller's Awake, which runs before any Start,
        // so the first display is already correct.
        timeText.text = Game.GetFormattedTime(gameController.timeLeft);
        InvokeRepeating("UpdateStuntInARow",0f,0.1f);
        InvokeRepeating("UpdateLifes",0f,0.25f);
        if(Game.totalGameTime == 99999){
            lifes[0].transform.parent.parent = transform;
            lifes[0].transform.parent.localPosition = new Vector3(-3.35f,2.05f,0.1f);
            timeText.transform.parent.position = new Vector3(1000f,1000f,1000f);
        }else{    	
            InvokeRepeating("UpdateTime",2,1f);
        }    
    }
    

    void UnlockStuntsButtonClicked(){
        NativeAlertManager.alertType = NativeAlertManager.AlertType.Tricks;
        EtceteraAndroid.showAlert("Unlock All Stunts","Go To Store And Unlock All Stunts","OK","Close");
    }

    internal void UpdateLifes(){
        if(InGameScriptRefrences.gameUIController.isGoingToMainMenu){
            return;
        }
        // Clamping at 0 keeps the second loop from running on a negative count. Every sprite is
        // set to animation 1, then the first numberOfTriesLeft are set to 0: with 2 tries and 3
        // sprites, sprites 0 and 1 show 0 and sprite 2 shows 1.
        FigureSkatingGameController.numberOfTriesLeft = Mathf.Max(0,FigureSkatingGameController.numberOfTriesLeft);
        for (int i = 0; i < lifes.Length; i++)
            lifes[i].PlayAnim(1);
        for (int i = 0; i < FigureSkatingGameController.numberOfTriesLeft; i ++)
            lifes[i].PlayAnim(0);
    }

    void UpdateStuntInARow(){
    }

    internal void UpdateScore() {
        // Scrolls from the number currently shown to LevelManager.stuntScore, so scoreText must
        // always hold plain integer text, as Start's "0" does.
        ScrollTextScript.Scroll(scoreText, int.Parse(scoreText.text), (int)LevelManager.stuntScore, 1.6f, 0, pointClickSound);
    }

    void UpdateTime() {
        
        if (!FigureSkatingGameController.shouldUpdateTime) {
            return;
        }

        // Pulses the balance button harder the lower balance gets: at 0.2 the punch is
        // (0.5-0.2)*0.5 = 0.15.
        if(BalanceMeter.balance < 0.5f && !FigureSkatingGameController.isPlayerCrashed){
            float amount = (0.5f-BalanceMeter.balance)*0.5f;
            iTween.PunchScale(balanceButton,new Vector3(amount,amount,0.1f),0.5f);
        }

        // In the tutorial the clock holds at 10 seconds.
        if(Game.isTutorialOn == 1 && gameController.timeLeft <= 10){
            return;
        }

        gameController.timeLeft--;
        // Reaching 0 ends the round: touch and tricks are disabled, tries are zeroed and the state
        // becomes Finish; PlayerSpeedController then finishes the level once the player has
        // stopped.
        if (gameController.timeLeft <= 0) {
            CancelInvoke("UpdateTime");
            SoundFxManager.instance.finalBeep.Play();
			gameController.timeLeft = 0;
            timeText.text = Game.GetFormattedTime(gameController.timeLeft);
            InGameScriptRefrences.gameUIController.EnableTouchCollider(false);
            PlayerScript.canDoTricks = false;
            LevelManager.isTimeUp = true;
            FigureSkatingGameController.numberOfTriesLeft = 0;
            Game.gameState = Game.GameState.Finish;
        }

        timeText.text = Game.GetFormattedTime(gameController.timeLeft);
        // The last 5 seconds beep, including the 0 tick right after the final beep; at 6 to 10
        // seconds the text turns red and ticks.
        if (gameController.timeLeft <= 5) {
            SoundFxManager.instance.beepSound.Play();
            iTween.PunchScale(timeText.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
        } else if (gameController.timeLeft <= 10) {
            timeText.renderer.material.color = Color.red;
            SoundFxManager.instance.clockTickSound.Play();
            iTween.PunchScale(timeText.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
        }
    }


}
