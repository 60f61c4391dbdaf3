/*
 * Keeps its game object alive across scene loads once Start runs.
 */
using UnityEngine;

public class DoNotDistroy : MonoBehaviour
{
	void Start ()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update ()
	{

	}
}
