/*
 * Makes the player's image hop. Jump sets a target height above the current local y and hides the
 * snow particles. Update then eases the image up, switches to easing back toward the start height
 * 3.5 times faster, and finally snaps to that height and shows the particles again. A crash
 * cancels the hop at once.
 */
using UnityEngine;

public class PlayerJumpScript : MonoBehaviour {

	public ParticleEmitter snowParticles;
	
	public Transform imageTransform;
	public float speed = 1.2f;
	public float height = 1.2f;
	
	/// <summary>
	/// While true, Update does nothing. Jump clears it, and the end of a hop or a crash sets it
	/// again.
	/// </summary>
	private bool idle = true;
	
	private bool goUp;
	/// <summary>
	/// Captured in Start as the ground height every hop returns to.
	/// </summary>
	private float initialY;
	private float targetY;
	private float currentY;
	
	// Use this for initialization
	void Start () {
		initialY = imageTransform.localPosition.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(idle){
			return;
		}
		
		if(FigureSkatingGameController.isPlayerCrashed){
			goUp = false;
			idle = true;
			imageTransform.localPosition = new Vector3(imageTransform.localPosition.x,initialY,imageTransform.position.z);
			snowParticles.renderer.enabled = true;
			return;
		}
		
		if(goUp){
			currentY = Mathf.Lerp(currentY,targetY,speed*Time.deltaTime);
			imageTransform.localPosition = new Vector3(imageTransform.localPosition.x,currentY,imageTransform.position.z);
	
			// The rise ends within 0.5 units of the peak, since Lerp only approaches its target.
			// For example, with height 1.0 the image turns back down once it is within 0.5 of the
			// peak.
			if(Mathf.Abs(targetY - currentY) < 0.5f){
				goUp = false;
				targetY = initialY;
			}
		}
		else{
			currentY = Mathf.Lerp(currentY,targetY,speed*3.5f*Time.deltaTime);
			imageTransform.localPosition = new Vector3(imageTransform.localPosition.x,currentY,imageTransform.position.z);
			
			// A tighter 0.05 threshold is used before snapping exactly to initialY.
			if(Mathf.Abs(targetY - currentY) < 0.05f){
				goUp = false;
				idle = true;
				imageTransform.localPosition = new Vector3(imageTransform.localPosition.x,initialY,imageTransform.position.z);
				snowParticles.renderer.enabled = true;
			}
		}
	}
	
	internal void Jump(float _speed,float _height){
		
		
		speed = _speed;
		height = _height;
		snowParticles.renderer.enabled = false;
		goUp = true;
		idle = false;
		currentY = imageTransform.localPosition.y;
		targetY = imageTransform.localPosition.y + height;
	}

	
}
