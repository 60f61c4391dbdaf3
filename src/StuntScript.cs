/*
 * Plays the player's trick animations on the shared sprite and returns it to free fall afterwards.
 * Each trick method starts its animation and schedules PlayFreeFallAnimation after that
 * animation's duration. It cancels any pending call first, so only the latest trick's timer fires.
 * The flip variants also reset the sprite's rotation and spin it a full turn on Z in two iTween
 * steps: to 180 degrees, then to 360 from the oncomplete callback, taking 2×tuckRotationTime in
 * all.
 */
using UnityEngine;
using System.Collections;

public class StuntScript : MonoBehaviour {
 PackedSprite playerImage;

    public iTween.EaseType tuckRotationEaseType;
    /// <summary>
    /// Time for each half of a flip, shared by all four flip kinds.
    /// </summary>
    public float tuckRotationTime =0.5f;
	void Start () {
        // Relies on PlayerScript.instance already holding the sprite when this Start runs.
        playerImage = PlayerScript.instance.playerImage;
	}
	/// <summary>
	/// Reads the duration from the named animation on the sprite and logs it, so the free-fall
	/// timer matches the animation's configured length.
	/// </summary>
	float GetAnimationDuration(string animName){
        print(playerImage.GetAnim(animName).GetDuration());
        return playerImage.GetAnim(animName).GetDuration();
    }
    
    internal void PlayTrampolineJumpAnimation(){
        playerImage.PlayAnim("Jump Trampoline");
    }
    internal void PlayFreeFallAnimation(){
		// Skipped once the game is no longer Playing, so a delayed call after the round ends
		// leaves the current animation in place.
		if(Game.gameState == Game.GameState.Playing){
        	playerImage.PlayAnim("Free Fall");
		}
    }

    internal void PlayRotateAnimation(){
        playerImage.PlayAnim("Rotate");
        // Cancelling first means a trick started mid-trick replaces the earlier free-fall timer,
        // instead of that timer cutting the new animation short.
        CancelInvoke("PlayFreeFallAnimation");
        Invoke("PlayFreeFallAnimation",GetAnimationDuration("Rotate"));
    }
    internal void PlayTuckAnimation(){
        playerImage.PlayAnim("Tuck");
        CancelInvoke("PlayFreeFallAnimation");
        Invoke("PlayFreeFallAnimation",GetAnimationDuration("Tuck"));
    }
    internal void PlayTuckFlipAnimation(){
        // Rotation is zeroed first so the spin always starts from 0; this also clears the Y facing
        // flip set by PlayerSpeedController.
        playerImage.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        playerImage.PlayAnim("Tuck");
        CancelInvoke("PlayFreeFallAnimation");
        Invoke("PlayFreeFallAnimation",GetAnimationDuration("Tuck"));
        Hashtable ht = new Hashtable();
        ht.Add("rotation", new Vector3(0f,0f,180f));
        ht.Add("z", 1f);
        ht.Add("time", tuckRotationTime);
        ht.Add("easetype",tuckRotationEaseType.ToString());
        // The callback is sent to this object, where HalfRotatedTuck starts the second half.
        ht.Add("oncomplete","HalfRotatedTuck");
        ht.Add("oncompletetarget",gameObject);
        iTween.RotateTo(playerImage.gameObject, ht);
    }
    /// <summary>
    /// Second half, from 180 to 360, with no further callback.
    /// </summary>
    void HalfRotatedTuck(){
        Hashtable ht = new Hashtable();
        ht.Add("rotation", new Vector3(0f,0f,360f));
        ht.Add("z", 1f);
        ht.Add("time", tuckRotationTime);
        ht.Add("easetype",tuckRotationEaseType.ToString());
        iTween.RotateTo(playerImage.gameObject, ht);
    }

    internal void PlayTwistAnimation(){
        playerImage.PlayAnim("Twist");
        CancelInvoke("PlayFreeFallAnimation");
        Invoke("PlayFreeFallAnimation",GetAnimationDuration("Twist"));
    }
    /// <summary>
    /// Same two-step flip as the tuck flip, using Twist and HalfRotatedTwist.
    /// </summary>
    internal void PlayTwistFlipAnimation(){
        playerImage.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        playerImage.PlayAnim("Twist");
        CancelInvoke("PlayFreeFallAnimation");
        Invoke("PlayFreeFallAnimation",GetAnimationDuration("Twist"));
        Hashtable ht = new Hashtable();
        ht.Add("rotation", new Vector3(0f,0f,180f));
        ht.Add("z", 0.7f);
        ht.Add("time", tuckRotationTime);
        ht.Add("easetype",tuckRotationEaseType.ToString());
        ht.Add("oncomplete","HalfRotatedTwist");
        ht.Add("oncompletetarget",gameObject);
        iTween.RotateTo(playerImage.gameObject, ht);
    }
    void HalfRotatedTwist(){
        Hashtable ht = new Hashtable();
        ht.Add("rotation", new Vector3(0f,0f,360f));
        ht.Add("z", 0.7f);
        ht.Add("time", tuckRotationTime);
        ht.Add("easetype",tuckRotationEaseType.ToString());
        iTween.RotateTo(playerImage.gameObject, ht);
    }


    internal void PlayStretchAnimation(){
        playerImage.PlayAnim("Stretch");
        CancelInvoke("PlayFreeFallAnimation");
        Invoke("PlayFreeFallAnimation",GetAnimationDuration("Stretch"));
    }
    /// <summary>
    /// Same two-step flip, using Stretch and HalfRotatedStretch.
    /// </summary>
    internal void PlayStretchFlipAnimation(){
        playerImage.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        playerImage.PlayAnim("Stretch");
        CancelInvoke("PlayFreeFallAnimation");
        Invoke("PlayFreeFallAnimation",GetAnimationDuration("Stretch"));
        Hashtable ht = new Hashtable();
        ht.Add("rotation", new Vector3(0f,0f,180f));
        ht.Add("z", 1f);
        ht.Add("time", tuckRotationTime);
        ht.Add("easetype",tuckRotationEaseType.ToString());
        ht.Add("oncomplete","HalfRotatedStretch");
        ht.Add("oncompletetarget",gameObject);
        iTween.RotateTo(playerImage.gameObject, ht);
    }
    void HalfRotatedStretch(){
        Hashtable ht = new Hashtable();
        ht.Add("rotation", new Vector3(0f,0f,360f));
        ht.Add("z", 1f);
        ht.Add("time", tuckRotationTime);
        ht.Add("easetype",tuckRotationEaseType.ToString());
        iTween.RotateTo(playerImage.gameObject, ht);
    }

      internal void PlayWideLegAnimation(){
        playerImage.PlayAnim("Wide Leg");
        CancelInvoke("PlayFreeFallAnimation");
        Invoke("PlayFreeFallAnimation",GetAnimationDuration("Wide Leg"));
    }
    /// <summary>
    /// Same two-step flip, using Wide Leg; HalfRotatedWideLeg finishes the turn.
    /// </summary>
    internal void PlayWideLegFlipAnimation(){
        playerImage.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        playerImage.PlayAnim("Wide Leg");
        CancelInvoke("PlayFreeFallAnimation");
        Invoke("PlayFreeFallAnimation",GetAnimationDuration("Wide Leg"));
        Hashtable ht = new Hashtable();
        ht.Add("rotation", new Vector3(0f,0f,180f));
        ht.Add("z", 1f);
        ht.Add("time", tuckRotationTime);
        ht.Add("easetype",tuckRotationEaseType.ToString());
        ht.Add("oncomplete","HalfRotatedWideLeg");
        ht.Add("oncompletetarget",gameObject);
        iTween.RotateTo(playerImage.gameObject, ht);
    }
    void HalfRotatedWideLeg(){
        Hashtable ht = new Hashtable();
        ht.Add("rotation", new Vector3(0f,0f,360f));
        ht.Add("z", 1f);
        ht.Add("time", tuckRotationTime);
        ht.Add("easetype",tuckRotationEaseType.ToString());
        iTween.RotateTo(playerImage.gameObject, ht);
    }

}
