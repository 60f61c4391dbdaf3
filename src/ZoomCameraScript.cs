/*
 * Zooms the orthographic camera out as the player speeds up, easing each frame toward a size set
 * by speed. Once the game finishes it eases to size 6, and in the Start state it holds still.
 */
using UnityEngine;

public class ZoomCameraScript : MonoBehaviour {

	private Camera myCamera;
	public float zoomSpeed;
	public float zoomFactor = 1;
	private PlayerSpeedController playerSpeedController;
	
	private PlayerScript playerScript;
	private Transform playerTransform;
	
	void Start () {
		myCamera = camera;
		playerSpeedController = GameObject.Find("Player").GetComponent<PlayerSpeedController>();
		
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
		playerTransform = playerScript.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(Game.gameState == Game.GameState.Finish){
			myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize,6,Time.deltaTime*1);
			return;
		}
		if(Game.gameState == Game.GameState.Start){
			return;
		}
		
		float tmpSpeed = Mathf.Min(5,playerSpeedController.currentSpeed);
		// Speed is capped at 5, so the size ranges from 3 to 3+zoomFactor. For example, speed 2.5
		// with zoomFactor 1 gives 3.5.
		float targetZoom = 3+(tmpSpeed/5)*zoomFactor;
		myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize,targetZoom,zoomSpeed*Time.deltaTime);
	}
}
