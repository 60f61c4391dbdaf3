/*
 * A rose picks one of animations 0 to 2, gets a random scale, flies to a point near the player
 * over 2 seconds, and is destroyed after 4 to 7 seconds.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour
{
	public enum ParticleType
	{
		Rose
	}
 
	public ParticleType particleType;
 
	void Start ()
	{
		if (particleType == ParticleType.Rose) {
			GetComponent<PackedSprite> ().PlayAnim (Random.Range (0, 3));
			transform.localScale *= Random.Range (0.6f, 1.0f);
			// Setting this iTween default is global, so later tweens that give no ease type also
			// use easeOutExpo.
			iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
			Vector3 pos = PlayerScript.instance.transform.position + new Vector3 (Random.Range (0, 1.0f), Random.Range (0, 1.0f), -0.5f);
			iTween.MoveTo (gameObject, pos, 2);
			Destroy (gameObject, Random.Range (4, 8));
		}
	}
}
