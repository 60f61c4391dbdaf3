using UnityEngine;




public class MainMenuAndroidScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
