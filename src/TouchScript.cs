/*
 * Forwards a press on this object to the player's speed controller as a world point. The first
 * press while the game is in Start state also starts the round. Mouse clicks reuse the touch path
 * by clearing isTouched for just that one call.
 */
using UnityEngine;

public class TouchScript : MonoBehaviour {

    Vector2 startPos;
    PlayerScript playerScript;
    PlayerSpeedController playerSpeedController;
    Vector3 cameraMouseDownPos;

    bool isTouched = true;
    void Start() {
        playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
        playerSpeedController = playerScript.GetComponent<PlayerSpeedController>();
    }

    void OnMouseDown() {
        isTouched = false;
        OnMouseDown(new Touch());
        isTouched = true;
    }
    internal void OnMouseDown(Touch touch) {
        if (Game.gameState == Game.GameState.Start)
            InGameScriptRefrences.levelManager.StartGame();
        if (isTouched) {
            startPos = Camera.main.ScreenToWorldPoint(touch.position);
        }
        else {
            startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        cameraMouseDownPos = Camera.main.transform.position;
        // The controller receives the world point of the press, taken from the touch or from the
        // mouse.
        playerSpeedController.OnScreenClick(startPos);
    }
}
