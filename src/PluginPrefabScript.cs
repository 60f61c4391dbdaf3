/*
 * Stays alive across scene loads, sets the Android API type to Android on Awake, then loads the
 * Main Menu scene from Start.
 */
using UnityEngine;

public class PluginPrefabScript : MonoBehaviour
{
	public enum AndroidAPIType{Amazon, Android, Utest};
	public static AndroidAPIType AndroidApi;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		AndroidApi = AndroidAPIType.Android;
	}
	
	void Start ()
	{
		Application.LoadLevel("Main Menu");
	}
}
