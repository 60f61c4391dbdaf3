/*
 * Tracks a balance value from 0 to 1 that drains every 0.1 seconds while the player skates, and
 * crashes the player when it reaches 0. The static balance and lastBalance are shared with the HUD
 * and the game controller, which resets both to 1 after a crash. The slider shows lastBalance
 * rather than balance. Once balance is 0.6 or lower, FixedUpdate rocks the player's container with
 * a growing tilt. A balance button press raises balance and clears the tilt, while
 * JumpPressedWhileInstable refills balance to 1.
 */
using UnityEngine;

public class BalanceMeter : MonoBehaviour {
    public static BalanceMeter instance;
    PlayerScript playerScript;
    StuntScript stuntScript;
    PackedSprite playerImage;
    Transform playerContainer;
    internal bool stabalizePressed;

    
    public UISlider slider;
    public FigureSkatingTutorial tutorial;
    public FigureSkatingGameController gameController;
    public TextMesh balanceMeterText;

    public static float balance = 1f;
    public static float lastBalance = 1f;
    public float disBalancingSpeed = 0.02f;
    public float balancingSpeed = 0.02f;

    float angleZ;
    float targetAngle;
    int direction = 1;

    void Awake(){
        instance = this;
    }

    void Start () {
		
        // Each player index cuts the drain by 4% of its base: index 2 with 0.02 gives 0.02 -
        // 2*0.02*0.04 = 0.0184 per tick.
        disBalancingSpeed -= (Game.currentPlayerIndex*disBalancingSpeed*0.04f);
        // With Perfect Balance owned outside the tutorial, the meter is moved off screen and never
        // drains.
        if(Game.FSPerfectBalance == 1 && Game.isTutorialOn == 0){            
            transform.position = new Vector3(1000f,1000f,1000f);
            disBalancingSpeed = 0f;        
        }
        
        balanceMeterText.renderer.material.color = Color.gray;
        balance = 1f;
        lastBalance = 1f;
        
        playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
        playerImage = PlayerScript.instance.playerImage;
        playerContainer = playerImage.transform.parent;
        stuntScript = playerScript.GetComponent<StuntScript>();
        InvokeRepeating("UpdateSlider",0f,0.1f);
        InvokeRepeating("CheckForStabilize",0,0.1f);
    }
    
    void UpdateSlider(){
        slider.Value = lastBalance;
        
    }
    
    void FixedUpdate () {
        // Swaying only happens at balance 0.6 or lower, and not while crashed or after time is up.
        if(balance > 0.6f || FigureSkatingGameController.isPlayerCrashed || LevelManager.isTimeUp){
            return;
        }
        
        if(balance == 1f || balance == 0f){
            angleZ = 0f;
            targetAngle = 0;
        }else{
            // Direction flips each time the tilt comes within 1 degree of its target, so the
            // player rocks side to side; at balance 0.4 the target is 10*(1-0.4) = ±6 degrees.
            if(Mathf.Abs(angleZ - targetAngle) < 1f){
                direction = -direction;        
            }
            targetAngle = 10f*(1 - balance)*direction;
        }
        angleZ = Mathf.Lerp(angleZ,targetAngle,4*Time.deltaTime);
        playerContainer.localEulerAngles = new Vector3(0f,0f,angleZ);
        
    }

    internal void JumpPressedWhileInstable(){
        // lastBalance keeps the pre-jump value, so the slider shows it until the next drain tick
        // copies balance over it.
        lastBalance = balance;
        balance = 1f;
        // Restarts the drain's tick from the jump.
        CancelInvoke("CheckForStabilize");
        InvokeRepeating("CheckForStabilize",0.1f,0.1f);
    }

    void CheckForStabilize(){
        if(Game.gameState != Game.GameState.Playing){
            return;
        }
        // Standing still (speed under 0.1) does not drain; at the default 0.02 per tick, a full
        // meter empties in 50 ticks, about 5 seconds.
        if(FigureSkatingGameController.isPlayerCrashed || PlayerSpeedController.instance.currentSpeed < 0.1f ){
            return;
        }
        
        balance -= disBalancingSpeed;        
        balance = Mathf.Clamp(balance,0f,1f);
        lastBalance = balance;
        if(balance == 0){
            print("Crash coz of Balance");
            FigureSkatingGameController.instance.PlayerHasCrashed(); 
        }
    }
    
    
    void BalanceButtonClicked () {
        if(FigureSkatingGameController.isPlayerCrashed || Game.gameState != Game.GameState.Playing){
            return;
        }
        balance += balancingSpeed;
        // Zeroing both the container angle and angleZ keeps FixedUpdate's lerp from easing back to
        // the old tilt.
        playerContainer.localEulerAngles = new Vector3(0f,0f,0f);
        angleZ = 0f;
        balance = Mathf.Clamp(balance,0,1);
        lastBalance = balance;
        
        if(Game.isTutorialOn == 1){            
            FigureSkatingTutorial.instance.BalanceButtonClicked();
        }
    }
}
