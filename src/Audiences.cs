/*
 * Every 2 seconds, starting 2 seconds in, two randomly picked child sprites each play animation 0
 * or 1; the same sprite can be picked twice.
 */
using UnityEngine;

public class Audiences : MonoBehaviour {

    public PackedSprite[] sprites;

	void Start () {
        sprites = transform.GetComponentsInChildren<PackedSprite>();
        InvokeRepeating("Animate",2,2);
	}
	
    void Animate(){
        sprites[UnityEngine.Random.Range(0,sprites.Length)].PlayAnim(UnityEngine.Random.Range(0,2));
        sprites[UnityEngine.Random.Range(0,sprites.Length)].PlayAnim(Random.Range(0,2));
        
    }

}
