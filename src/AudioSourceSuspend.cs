/*
 * Declares a per-source record of an audio source, its playback time and playing flag.
 */
using UnityEngine;

public class AudioSourceSuspend : MonoBehaviour
{
	private AudioSourceInfo[] sourcesToBeResumed;

	private class AudioSourceInfo
	{
		public AudioSource audioSource;
		public float time;
		public bool wasPlaying;
	}

	void Start ()
	{
	}
}
