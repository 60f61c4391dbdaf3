/*
 * Moves the player around the rink in response to taps. OnScreenClick aims targetDirection at the
 * tap and raises targetSpeed. Each frame, Update eases currentSpeed toward targetSpeed and
 * currentDirection toward targetDirection, moves the player, and clamps the position to a rink
 * that narrows toward the top. After a tap, targetSpeed is held for 0.5 s through justPressed and
 * then decays toward 0. CheckForTurn runs every 0.1 s, snaps slow movement to a stop and, once
 * time is up, finishes the level when the player has stopped.
 */
using UnityEngine;

public class PlayerSpeedController : MonoBehaviour {
    internal static PlayerSpeedController instance;
    PlayerScript playerScript;
    Transform myTransform;
    internal PackedSprite playerImage;
    internal Vector2 currentDirection = Vector2.zero;
    internal Vector2 targetDirection = Vector2.zero;
    float targetSpeed;
    public float currentSpeed;

    public ParticleEmitter snowParticles;

    internal bool justPressed;
    int counter = 0;
    void Start() {
        instance = this;
        myTransform = transform;
        playerScript = GetComponent<PlayerScript>();
        currentSpeed = 0;
        targetSpeed = 0;

        InvokeRepeating("CheckForTurn", 0, 0.1f);
        playerImage = PlayerScript.instance.playerImage;
    }

    void CheckForTurn() {
        if (LevelManager.isTimeUp) {
            // Raising the stop threshold to 1.2 after time is up makes the player stop sooner, so
            // the level can finish.
            FigureSkatingGameController.instance.speedToStop = 1.2f;
        }
        if (currentSpeed < FigureSkatingGameController.instance.speedToStop) {
            currentSpeed = 0;
            // Direction shrinks tenfold rather than being zeroed. The idle sprite is skipped while
            // crashed, so the crash animation keeps playing.
            currentDirection /= 10;
            targetDirection = Vector3.zero;
            if (!FigureSkatingGameController.isPlayerCrashed) {
                playerImage.RevertToStatic();
            }
            if (LevelManager.isTimeUp) {
                // The level finishes only once the player has stopped, and the repeat is cancelled
                // so this runs once.
                InGameScriptRefrences.levelManager.GameIsFinished();
                CancelInvoke("CheckForTurn");
            }
        }
    }
    void UpdateRunningAnimation() {
        if(Time.timeScale == 0)
        {
            return;
        }
        float animationSpeed = Mathf.Max(5F, currentSpeed * 12);
        playerImage.animations[0].framerate = animationSpeed;
        int animPos = playerImage.GetCurAnim().GetCurPosition();
        playerImage.PlayAnim(0, animPos);
    }
    void Update() {

        // While crashed the player is held still and the snow particles get zero energy.
        if (FigureSkatingGameController.isPlayerCrashed) {
            snowParticles.maxEnergy =0;
            currentSpeed = 0;
            currentDirection /= 10;
            targetDirection = Vector3.zero;
            return;
        }

        // Lerping by acceleration*deltaTime closes a fixed fraction of the gap each frame: with
        // 0.5 at 60 fps, about 0.8% per frame.
        currentSpeed = Mathf.Lerp(currentSpeed, targetSpeed, FigureSkatingGameController.instance.acceleration * Time.deltaTime);
        if (!justPressed) {
            if(Game.gameState == Game.GameState.Finish){
                // Once the game is finished, deceleration 25 makes targetSpeed fall about 42% per
                // frame at 60 fps, instead of 2.5% at 1.5.
                FigureSkatingGameController.instance.deceleration = 25;
            }
            targetSpeed = Mathf.Lerp(targetSpeed, 0, FigureSkatingGameController.instance.deceleration * Time.deltaTime);
        }

        currentDirection = Vector2.Lerp(currentDirection, targetDirection, FigureSkatingGameController.instance.directionChangingSpeed * Time.deltaTime);
        myTransform.Translate(currentDirection * currentSpeed * Time.deltaTime);

        float x;
        // The horizontal limits start 0.25 inside the corner x positions.
        float minX = FigureSkatingGameController.instance.rightBottomCornerPos.x + 0.25f;
        float maxX = FigureSkatingGameController.instance.leftTopCornerPos.x - 0.25f;

     
            // Above y=0 the allowed x range narrows with height. Below it y is negative, so minX
            // drops and maxX rises, widening the range. At y=3.5, minX rises by 0.5 and maxX falls
            // by about 0.26; at y=-3.5, each side widens by 0.3.
            if (myTransform.position.y > 0) {
                minX += (myTransform.position.y / 3.5f) * 0.5f;
                maxX -= (myTransform.position.y / 3.0f) * 0.22f;
            } else {
                minX += (myTransform.position.y / 3.5f) * 0.3f;
                maxX -= (myTransform.position.y / 3.5f) * 0.3f;
            }


        x = Mathf.Clamp(myTransform.position.x, minX, maxX);
        // y is clamped between the two corners, and z is forced to 0.
        float y = Mathf.Clamp(myTransform.position.y, FigureSkatingGameController.instance.rightBottomCornerPos.y, FigureSkatingGameController.instance.leftTopCornerPos.y);

        myTransform.position = new Vector3(x, y, 0);

        // Particle energy follows speed, so at speed 4 it is 2.
        snowParticles.maxEnergy = currentSpeed * 0.5f;
    }

    internal void PlayerCollidedWithBoundary() {
        float playerX = myTransform.position.x;
        float playerY = myTransform.position.y;

        // Only the first edge matched is handled. The axis heading into that edge is zeroed in
        // both the current and the target direction, so the player slides along the edge instead
        // of pushing into it.
        if (Mathf.Abs(playerY - FigureSkatingGameController.instance.leftTopCornerPos.y) < 0.1f && targetDirection.y > 0) {
            currentDirection = new Vector2(currentDirection.x, 0);
            targetDirection = new Vector2(targetDirection.x, 0);
        } else if (Mathf.Abs(playerY - FigureSkatingGameController.instance.rightBottomCornerPos.y) < 0.1f && targetDirection.y < 0) {
            currentDirection = new Vector2(currentDirection.x, 0);
            targetDirection = new Vector2(targetDirection.x, 0);
        } else if (Mathf.Abs(playerX - FigureSkatingGameController.instance.rightBottomCornerPos.x) < 0.1f && targetDirection.x < 0) {
            currentDirection = new Vector2(0, currentDirection.y);
            targetDirection = new Vector2(0, targetDirection.y);
        } else if (Mathf.Abs(playerX - FigureSkatingGameController.instance.leftTopCornerPos.x) < 0.1f && targetDirection.x > 0) {
            currentDirection = new Vector2(0, currentDirection.y);
            targetDirection = new Vector2(0, targetDirection.y);
        }
    }
    internal void OnScreenClick(Vector2 clickPos) {
        // The tutorial hears every tap, including taps ignored below while crashed or doing
        // tricks.
        if (Game.isTutorialOn == 1) {
            FigureSkatingTutorial.instance.ScreenTouched();
        }

        if (FigureSkatingGameController.isPlayerCrashed || playerScript.isDoingTricks) {
            return;
        }

        Instantiate(FigureSkatingGameController.instance.touchIndicatorPrefab, clickPos, Quaternion.identity);
        targetSpeed += FigureSkatingGameController.instance.speedBoostAmount;
        currentSpeed += FigureSkatingGameController.instance.speedBoostAmount*0.5f;
        targetSpeed = Mathf.Clamp(targetSpeed, 0, FigureSkatingGameController.instance.maxSpeed);
        // A tap leaves currentSpeed at 2 or more: from rest with boost 1, targetSpeed becomes 1
        // and currentSpeed becomes 0.5, which clamps to 2.
        currentSpeed = Mathf.Clamp(currentSpeed, 2, FigureSkatingGameController.instance.maxSpeed);
        // The aim is taken from a point 1.15 above the player's transform.
        targetDirection = (clickPos - (Vector2)transform.position - new Vector2(0, 1.15f)).normalized;
        iTween.PunchScale(playerImage.gameObject, new Vector3(0.1f, 0.1f, 0), 0.5f);

        CheckForSkateAnimation();
        SoundFxManager.instance.skatingSound.Play();

        // The sprite faces the tap by flipping 180 degrees on Y when the tap is not to the
        // player's left.
        if (clickPos.x < myTransform.position.x) {
            PlayerScript.instance.playerImage.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        } else {
            PlayerScript.instance.playerImage.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        }
        justPressed = true;
        // Cancelling first restarts the 0.5 s hold on each tap, so rapid taps keep targetSpeed
        // from decaying.
        CancelInvoke("ToggleJustPressed");
        Invoke("ToggleJustPressed", 0.5f);
    }

    internal void CheckForSkateAnimation() {
        // A mostly vertical aim (|x| under 0.5) picks Skate Back when heading up and Skate Front
        // otherwise.
        if (Mathf.Abs(targetDirection.x) < 0.5f) {
            if (targetDirection.y > 0) {
                playerImage.PlayAnim("Skate Back");
            } else {
                playerImage.PlayAnim("Skate Front");
            }
        } else if (counter % 2 == 0) {
            if ( GetCurrentAnimationName () != "Skate Left"  &&  GetCurrentAnimationName() != "Skate Right" ) {
                playerImage.PlayAnim("Skate Left");
                counter++;
            }

        } else {
            if ( GetCurrentAnimationName () != "Skate Left" && GetCurrentAnimationName () != "Skate Right" ) {
                playerImage.PlayAnim("Skate Right");
                counter++;
            }
        }
    }

    string GetCurrentAnimationName() {
        // Returns "none" when nothing is animating, so the side-skate checks then allow a new
        // animation.
        string animName = "none";	
        if(playerImage.IsAnimating()) {
            animName = playerImage.GetCurAnim().name;
        }
        return animName;
    }
    
    internal string GetArmOutAnimationName(){
        // Uses the same thresholds as CheckForSkateAnimation, so the arm-out pose matches the
        // skate direction.
        if (Mathf.Abs(targetDirection.x) < 0.5f) {
            if (targetDirection.y > 0) {
                return "Arm Out Back";
            } else {
                return "Arm Out Front";
            }
        }
        return "Arm Out";
    }
    
    void ToggleJustPressed() {
        justPressed = false;
    }
}
