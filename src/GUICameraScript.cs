/*
 * Turns screen touches into button input. Each frame every touch is raycast from this camera.
 * Presses and releases go to a PressReleaseButton on the hit object, and drags are sent as an
 * OnMouseDrag message.
 */
using UnityEngine;

public class GUICameraScript : MonoBehaviour {

	private Camera myCamera;


	// Use this for initialization
	void Start () {
		// This is the Camera on this same object, and every ray below starts from it.
		myCamera = camera;
	}
	
	// Update is called once per frame
	void Update () {
		foreach (Touch touch in Input.touches) {
			
			Ray ray = myCamera.ScreenPointToRay (touch.position);
			RaycastHit hit;
		
					
			if (touch.phase == TouchPhase.Began) {
				if (Physics.Raycast(ray,out hit)) {	
					if (hit.transform.gameObject.GetComponent<PressReleaseButton>() != null) {
						hit.transform.gameObject.GetComponent<PressReleaseButton>().OnMouseDown(touch);
					}
				}
			}
			else if (touch.phase == TouchPhase.Moved) {
				if (Physics.Raycast(ray,out hit)) {	
					// Any object under a moving finger gets the message, and objects without an
					// OnMouseDrag handler are skipped without error.
					hit.transform.gameObject.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
				}
			} else if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended) {
				
				
				// The release goes to whatever lies under the finger now, which may not be the
				// object that was pressed. Stationary touches match no branch and send nothing.
				if (Physics.Raycast(ray,out hit)) {	
					if (hit.transform.gameObject.GetComponent<PressReleaseButton>()!=null) {
						hit.transform.gameObject.GetComponent<PressReleaseButton>().OnMouseUp(touch);
					}
				}
			}	
		}		
	}	
}
