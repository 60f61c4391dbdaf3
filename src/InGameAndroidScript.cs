using UnityEngine;

public class InGameAndroidScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
