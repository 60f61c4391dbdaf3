/*
 * Drives the skater's tricks, landings, boundary hits and image scaling. PerformMoves checks
 * ShouldPerformTrick, plays the named animation, and triggers its sound or hop via
 * PlayStuntSounds. It also takes the instability off BalanceMeter.balance and, for a timed move,
 * schedules _OnAnimationComplete after the animation's duration. OnAnimationComplete stops the
 * stunt sounds, counts the trick, adds speed-based points and has PlayerSpeedController check for
 * a skate animation again. isDoingTricks links these steps and turns any boundary contact during a
 * trick into a crash.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the most recently awakened player.
	/// </summary>
	internal static PlayerScript instance;
	/// <summary>
	/// Static, so it is shared across instances; Start resets it to true.
	/// </summary>
	public static bool canDoTricks=true;
	
	public PlayerJumpScript jumpScript;
	
	internal bool landPressed;
	internal bool hasLandedSuccessfully;
	internal bool hasCrashed;
	internal bool isFoul;
	
	public PackedSprite playerImage;
	
	private Transform playerImageTransform;
	private Vector3 playerInitialScale;
	
	
	
	private Transform cameraTransform;
	
	internal float heightFactor;
	
	private StuntScript stuntScript;
	
	private Vector3 jumpEndPos;
	private Vector3 jumpStartPos;
	private Transform saddleTransform;
	private Transform floorTransform;
	
	private PlayerSpeedController playerSpeedController;
	private bool isPaused;
	private int currentTrickPoints;
	internal bool isDoingTricks;
	
	
	
	void Awake () {
		playerSpeedController = GetComponent<PlayerSpeedController>();
		
		playerImage = transform.FindChild("Empty").FindChild("Image").GetComponent<PackedSprite>();
		
		instance=this;
	}
	
	// Use this for initialization
	void Start () {
		canDoTricks=true;
		playerImageTransform = transform.FindChild("Empty");
		playerInitialScale = playerImageTransform.localScale;
		cameraTransform = Camera.mainCamera.transform;
		stuntScript = GetComponent<StuntScript>();
	}
	
	// Update is called once per frame
	void Update () {
		// Shrinks the image as the camera rises, using scale = 1 - (y/1.4)*0.1. For example,
		// camera y 1.4 gives 90% of the start scale, and y 0 gives full scale.
		playerImageTransform.localScale = playerInitialScale * (1 -  (cameraTransform.position.y/1.4f)*0.1f);
	}
		
	internal void DoHandJump () {

	}
	
	internal void DoNormalJump () {
		
	}
	
	internal void LandButtonPressed () {
		// Stores the player's height above the floor at the moment the button is pressed.
		LevelManager.landPressedHeight = transform.position.y - floorTransform.position.y;
		
		landPressed=true;
		transform.eulerAngles = new Vector3(0,0,-10);
		
	}
	

	
	internal void LandButtonReleased () {
		
		// After a successful landing, releasing the button keeps the tilt and the landPressed
		// state.
		if(hasLandedSuccessfully == true){
			return;
		}
		
		landPressed = false;
		transform.eulerAngles = new Vector3(0,0,0);
		
	}
	
	internal void OnAnimationComplete(bool addPoint){
		SoundFxManager.instance.spinSound.Stop();
		SoundFxManager.instance.stuntskateSound.Stop();
		isDoingTricks = false;
		
		if(FigureSkatingGameController.isPlayerCrashed){
			return;
		}
			
		// A crash skips counting and scoring. isDoingTricks is still cleared above, so tricks can
		// start again.
		LevelManager.stuntCount++;
		LevelManager.tricksPerformedInARow++;
		
		if(Game.isTutorialOn == 1){
			FigureSkatingTutorial.instance.TrickPerformed();
		}
		if(addPoint){
			// Points grow steeply with speed as 25*speed^3.5, truncated. For example, speed 1
			// gives 25, and speed 2 gives 25*11.31 = 282.
			int tmpPoint = (int)(25*Mathf.Pow(playerSpeedController.currentSpeed,3.5f));
			InGameScriptRefrences.levelManager.AddStuntPoints(tmpPoint);
			GameUIController.instance.ShowScorePopup(tmpPoint);
		}
		
		playerSpeedController.CheckForSkateAnimation();
	}
	
	/// <summary>
	/// A parameterless wrapper, so Invoke, which calls methods by name, can run OnAnimationComplete
	/// with points.
	/// </summary>
	void _OnAnimationComplete () {
		OnAnimationComplete(true);
	}
	
	internal bool ShouldPerformTrick(){
		
		if(Game.gameState != Game.GameState.Playing){
			return false;			
		}
		
		if(isDoingTricks){
			return false;
		}
		
		if(FigureSkatingGameController.isPlayerCrashed) return false;
		if(canDoTricks == false) return false;
		// Tricks need a speed of at least 1.
		if(playerSpeedController.currentSpeed < 1) return false;
		
		// A running animation blocks a new trick unless it is one of the four skating loops.
		if(playerImage.IsAnimating() && playerImage.GetCurAnim().name!="Skate Left" && 
			playerImage.GetCurAnim().name!="Skate Right" && 
			playerImage.GetCurAnim().name!="Skate Back" &&
			playerImage.GetCurAnim().name!="Skate Front" ){
			
			return false;
		}
		return true;
	}
	
	internal void PerformMoves(string moveName, float instability, bool revertToStatic){
		
		
		if(!ShouldPerformTrick()){
			print("IS ANIMATING");
			return;	
		}
		
		print("Ticking");
		isDoingTricks = true;
		playerImage.PlayAnim(moveName);
		PlayStuntSounds(moveName);
		//Only FS Logic
		if(Game.FSPerfectBalance == 1 && Game.isTutorialOn == 0){
			
		}
		else{
			// Balance is left untouched when FSPerfectBalance is 1 outside the tutorial.
			BalanceMeter.balance -= instability;
		}
		
		
		float tmpDuration = playerImage.GetAnim(moveName).GetDuration();
		// Only moves with a positive duration and revertToStatic set schedule the completion
		// callback.
		if(tmpDuration > 0 && revertToStatic){
			CancelInvoke("PlayFreeFallAnimation");
			Invoke ("_OnAnimationComplete", playerImage.GetAnim(moveName).GetDuration());
		}
	}
	
	private void PlayStuntSounds(string stuntName) {
		if(stuntName == "Arm Out"){
			SoundFxManager.instance.stuntskateSound.Play();
		}
		if(stuntName == "Leg Up"){
			SoundFxManager.instance.stuntskateSound.Play();
		}
		if(stuntName == "Lean Back"){
			SoundFxManager.instance.stuntskateSound.Play();
		}
		if(stuntName == "Side Way Lean Back"){
			SoundFxManager.instance.stuntskateSound.Play();
		}
		if(stuntName == "Spin With Arms Out"){
			SoundFxManager.instance.spinSound.Play();
		}
		
		if(stuntName == "Split Leg Jump"){
			// Jump stunts also lift the image through PlayerJumpScript, using the given speed and
			// height.
			jumpScript.Jump(0.8f,0.8f);
			SoundFxManager.instance.lutzSound.Play();
		}
		
		if(stuntName == "Toe Loop"){
			SoundFxManager.instance.spinSound.Play();
			jumpScript.Jump(1.0f,1.0f);
		}
		
		if(stuntName == "Lutz"){
			SoundFxManager.instance.lutzSound.Play();
			jumpScript.Jump(1.0f,1.0f);
		}
			
		if(stuntName == "Salchows"){
			SoundFxManager.instance.lutzSound.Play();
			jumpScript.Jump(1.0f,1.0f);
		}
		
		if(stuntName == "Axel"){
			SoundFxManager.instance.lutzSound.Play();
			jumpScript.Jump(1.0f,1.0f);
		}
		
		if(stuntName == "Camel Spin"){
			SoundFxManager.instance.spinSound.Play();
		}
		
		if(stuntName == "Upright Spin"){
			SoundFxManager.instance.spinSound.Play();
		}

	}
	
	void OnTriggerEnter (Collider other) {
		
		print(other.name);
		// Stays 0 for any collider other than the four boundaries.
		float tmpDirection = 0;
		
		if(other.name == "Boundary Top"){
			
			// Impact is the velocity component pushing into the wall, e.g. direction y 0.8 at
			// speed 3 hitting the top gives 2.4. Bottom and right flip the sign, so moving toward
			// the wall is positive.
			tmpDirection = playerSpeedController.currentDirection.y*playerSpeedController.currentSpeed;
		}
		if(other.name == "Boundary Bottom"){
			tmpDirection = -playerSpeedController.currentDirection.y*playerSpeedController.currentSpeed;
		}
		if(other.name == "Boundary Left"){
			
			tmpDirection = playerSpeedController.currentDirection.x*playerSpeedController.currentSpeed;
		}
		if(other.name == "Boundary Right"){
			tmpDirection = -playerSpeedController.currentDirection.x*playerSpeedController.currentSpeed;
		}
		
		print(tmpDirection);
		
		// Any trigger contact during a trick crashes the player, whatever the impact.
		if(isDoingTricks){
			print("Crash coz of Animating");
			FigureSkatingGameController.instance.PlayerHasCrashed();
		}
		else if(tmpDirection > FigureSkatingGameController.instance.maxBoundaryImpactForce){
			print("Crash coz of Boundary Collision");
			FigureSkatingGameController.instance.PlayerHasCrashed();
		}
		
		
		else{
			// A hit below the limit is passed to the speed controller instead of causing a crash.
			playerSpeedController.PlayerCollidedWithBoundary();
		}
	}

	
	internal void Paused () {
		// Pauses only a running animation, while Continue unpauses without checking.
		if(playerImage.IsAnimating()){
			playerImage.PauseAnim();
		}

	}
	
	internal void Continue () {
		playerImage.UnpauseAnim();
	}
	
	
	
}
