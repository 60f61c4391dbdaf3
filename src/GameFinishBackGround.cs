using UnityEngine;

public class GameFinishBackGround : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Reparents under the object named "Game Finish Screen", which must exist by the time
		// Start runs.
		transform.parent = GameObject.Find("Game Finish Screen").transform;
		
	}
	
}
