using UnityEngine;

/// <summary>
/// Sits on the game scene's script object and publishes the scripts beside it for the others.
/// </summary>
public class InGameScriptRefrences : MonoBehaviour
{
	internal static GameUIController gameUIController;
	internal static LevelManager levelManager;
	internal static GamePrefabs gamePrefabs;

	void Awake()
	{
		gameUIController = GetComponent<GameUIController>();
		levelManager = GetComponent<LevelManager>();
		gamePrefabs = GetComponent<GamePrefabs>();
	}
}

/// <summary>
/// Prefabs the game scene's scripts instantiate through InGameScriptRefrences.
/// </summary>
public class GamePrefabs : MonoBehaviour
{
	public GameObject GUISparkParticle;
}
