using UnityEngine;

public class PlayerKidModeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
