/*
 * Spawns rose particles from the screen side nearest the player.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
	public static ParticleManager instance;
	public GameObject rosePrefab, greenStarPrefab, yellowStarPrefab, pinkStarPrefab;
	
	void Awake ()
	{
		instance = this;
	}
 
	void Start ()
	{
	
	}
	
	/// <summary>
	/// Spawns at x = -8 when the player is left of centre and at x = 8 otherwise, with y drawn from
	/// -3 to 3. The integer Random.Range excludes max, so max = 5 gives 2 to 4 roses.
	/// </summary>
	internal void ThrowRose (int max)
	{
		Vector3 positionOfSpawn;
		if (PlayerScript.instance.transform.position.x < 0)
			positionOfSpawn = new Vector3 (-8, Random.Range (-3f, 3f), 0);
		else
			positionOfSpawn = new Vector3 (8, Random.Range (-3f, 3f), 0);
		int c = Random.Range (2, max);
		for(int i=0;i<c;i++)
			Instantiate(rosePrefab,positionOfSpawn, Quaternion.identity);
	}
}
