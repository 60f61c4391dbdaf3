/*
 * Smoothly follows the player inside the arena. _Start runs 0.2 s after Start: it finds the arena
 * and the player and scales the clamp limits by the arena's size. Then each frame LateUpdate eases
 * the camera toward the clamped player position, or toward a fixed centre point once the game
 * finishes.
 */
using UnityEngine;

public class CameraFollowScript : MonoBehaviour {

	
	public Transform arena;
	private Camera myCamera;
	private Transform myTransform;
	public Transform targetTransform;
	public float followSpeed;
	
	public float minX;
	public float maxX;
	
	public float minY;
	public float maxY;
	
	private PlayerScript playerScript;
	private PlayerSpeedController playerSpeedController;
	
	private Vector3 targetPos;
	private float xPos;
	private float yPos;
	
	private float playerOffSet;

	// Use this for initialization
	void Start () {
		// The lookup is delayed so the arena and "Player" objects can be found. Until _Start has
		// run, LateUpdate returns early because myTransform is null.
		Invoke("_Start",0.2f);
	}
	
	void _Start () {
		
		arena = GameObject.FindGameObjectWithTag("Arena").transform;
		
		myCamera = camera;
		myTransform = transform;
		
		
		targetTransform = GameObject.Find("Player").transform;
		playerScript = targetTransform.GetComponent<PlayerScript>();
		playerSpeedController = playerScript.GetComponent<PlayerSpeedController>();
		
		
		// Limits are given in arena units and converted here, e.g. maxX 2 with an arena x scale of
		// 5 becomes 10. This runs once, so running _Start again would scale them twice.
		minX = minX*arena.transform.localScale.x;
		maxX = maxX*arena.transform.localScale.x;
		
		minY = minY*arena.transform.localScale.y;
		maxY = maxY*arena.transform.localScale.y;
	}
	
	void Update1 () {
	}
	
	void LateUpdate () {
		if(myTransform==null || targetTransform == null){
			return;
		}
		
		xPos = targetTransform.position.x-playerOffSet;
		// The camera aims 0.5 units above the player.
		yPos = targetTransform.position.y+0.5f;
		
		xPos = Mathf.Clamp(targetTransform.position.x,minX,maxX);
		yPos = Mathf.Clamp(yPos,minY,maxY);
		
		if(Game.gameState == Game.GameState.Finish){
			targetPos = new Vector3(0,0.5f,myTransform.position.z);
			// Lerp with Time.deltaTime*2 moves a fraction of the remaining distance each frame, so
			// the camera slows as it nears the target.
			myTransform.position = Vector3.Lerp(myTransform.position, targetPos,Time.deltaTime*2);	
		}
		else{
			targetPos = new Vector3(xPos,yPos,myTransform.position.z);
			myTransform.position = Vector3.Lerp(myTransform.position, targetPos, Time.deltaTime*followSpeed);	
		}
	}
	
	
}
