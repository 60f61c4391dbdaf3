/*
 * Measures a press and release on this object, from touch or mouse, in world space and prints the
 * swipe direction. Camera movement during the press is subtracted, so a moving camera does not
 * count as finger travel. A swipe needs less than maxSwipeTime seconds and more than minSwipeDist
 * world units along its main axis.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour {

	public float minSwipeDist  = 14.0f;
	public float maxSwipeTime = 0.5f;
	private float startTime;
	Vector2 startPos;
    PlayerScript playerScript;
    Vector3 cameraMouseDownPos;
    /// <summary>
    /// When true, positions come from the passed touch. The mouse handlers set it false for the
    /// press and back to true after the release.
    /// </summary>
    bool isTouched = true;
	// Use this for initialization
	void Start () {
        playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
	}
	
	void OnMouseDown () {
        isTouched = false;
        // The default Touch only fills the parameter; while isTouched is false, the mouse position
        // is read instead.
        OnMouseDown(new Touch());
	}
    internal void OnMouseDown(Touch touch){
        if (isTouched) {
            startPos = Camera.main.ScreenToWorldPoint(touch.position);
        }
        else {
            startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        cameraMouseDownPos = Camera.main.transform.position;
        print("StartPos " + startPos.ToString());
        startTime = Time.time;
    }
	void OnMouseUp() {
        OnMouseUp(new Touch());
        // Restored after the call so that the mouse release above still reads the mouse position.
        isTouched = true;
	}
    internal void OnMouseUp(Touch touch) {
        Vector3 endPos=Vector3.zero;
        Vector3 DeltaCameraPos = Camera.main.transform.position - cameraMouseDownPos;
        if (isTouched) {
            endPos = Camera.main.ScreenToWorldPoint(touch.position);
        }
        else {
            endPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        print("End Pos " + endPos.ToString());
        // If the camera moved 3 units right during the press, a release at x 10 counts as x 7.
        endPos = endPos - DeltaCameraPos;
        float swipeTime = Time.time - startTime;
        float swipeDist1 = (new Vector3(endPos.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
        float swipeDist2 = (new Vector3(0, endPos.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
        float maxOneSwipeDist=0;
        bool isHorizontal=false;
        float swipeValue=0;

        // The larger travel picks the axis, and a tie goes horizontal. For example, dx 20 and dy 5
        // make a horizontal swipe with the sign of dx.
        if (swipeDist1 >= swipeDist2) {
            maxOneSwipeDist = swipeDist1;
            swipeValue = Mathf.Sign(endPos.x - startPos.x);
            isHorizontal = true;
        }
        else {
            maxOneSwipeDist = swipeDist2;
            swipeValue = Mathf.Sign(endPos.y - startPos.y);
        }
        print(maxOneSwipeDist);
        // Traveling 20 units in 0.3 seconds counts as a swipe with the defaults, while the same
        // travel in 0.6 seconds does not.
        if ((swipeTime < maxSwipeTime) && (maxOneSwipeDist > minSwipeDist)) {
            // It's a swipe
            GetSwipeDirection(swipeValue, isHorizontal);
        }
    }
    void GetSwipeDirection(float swipeValue, bool isHorizontal) {
        if (isHorizontal) {
            if (swipeValue > 0)
                print("Right Swiped");
            else if (swipeValue < 0)
                print("Left Swiped");
        }
        else {
            if (swipeValue > 0)
                print("Up Swiped");
            else if (swipeValue < 0)
                print("Down Swiped");
        }
    }
}
