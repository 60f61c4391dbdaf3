/*
 * Shows a score as floating text. The text starts at zero scale, grows 0.1 seconds after
 * BringItForward, then shrinks and destroys itself about 1.1 seconds later. Negative scores are
 * drawn in red.
 */
using UnityEngine;

public class ScorePopupItem : MonoBehaviour {
    public TextMesh myTextMesh;
    public Color textColor;
    private int score;
    private float delay = .1f;
    // Use this for initialization
    void Start() {
        myTextMesh.renderer.material.color = textColor;
        transform.localScale = Vector3.zero;
    }
    internal void BringItForward(int _score) {
        score = _score;
        myTextMesh.text = score.ToString();
        Invoke("ZoomIn", delay);
    }
    void ZoomIn() {
        if (score < 0)
            myTextMesh.renderer.material.color = Color.red;
        // The target scale follows the camera's orthographic size; a size of 6 gives a scale of 2
        // in x and y.
        float ratio = Camera.main.orthographicSize / 3;
        iTween.ScaleTo(gameObject, new Vector3(ratio, ratio, 1), .5f);
        Invoke("ZoomOut", 1f);
    }
    void ZoomOut() {
        // The item leaves its parent before shrinking, and the 0.5 second destroy lets the 0.4
        // second shrink finish.
        transform.parent = null;
        iTween.ScaleTo(gameObject, new Vector3(0, 0, 0), .4f);
        Destroy(gameObject, .5f);
    }
}
