/*
 * Every frame, turns each raw touch into input for scene objects by raycasting it from this
 * camera. Press and release phases reach a SwipeDetector only on an object named "InputScript".
 * Move phases send OnMouseDrag to whatever the ray hits. ShakeCamera gives a short vertical shake
 * through iTween.
 */
using UnityEngine;

public class MainCameraScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    internal void ShakeCamera() {
        iTween.ShakePosition(gameObject, new Vector3(0f, .5f, 0f), .2f);
    }

    // Update is called once per frame
    void Update() {
        RaycastHit hit;
        foreach (Touch touch in Input.touches) {
            // The ray is built once per touch and reused for whichever phase that touch is in.
            Ray touchRay = camera.ScreenPointToRay(touch.position);
            if (touch.phase == TouchPhase.Began) {
                //Just to get the name of the object in touch
                if (Physics.Raycast(touchRay, out hit)) {
                    // The match is by object name, and the object found must carry a SwipeDetector
                    // for the call to succeed.
                    if (hit.transform.gameObject.name == "InputScript")
                        hit.transform.gameObject.GetComponent<SwipeDetector>().OnMouseDown(touch);
                }
            }

            if (touch.phase == TouchPhase.Moved) {
                if (Physics.Raycast(touchRay, out hit)) {
                    // With DontRequireReceiver, a hit object that has no OnMouseDrag handler
                    // ignores the message.
                    hit.transform.gameObject.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
                }
            }

            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                if (Physics.Raycast(touchRay, out hit)) {
                    if (hit.transform.gameObject.name == "InputScript")
                        hit.transform.gameObject.GetComponent<SwipeDetector>().OnMouseUp(touch);
                }
            }
        }
    }
}
