/*
 * Shows the frame rate in the top-left corner and refreshes the shown value about every half
 * second.
 */
using UnityEngine;

public class FrameCalculator : MonoBehaviour
{
	float fps = 0;
	float m_fps = 0;
	bool upd = true;
	
	void UpdateFPS()
	{
		upd = true;
		fps = m_fps;
	}
	
	void Update()
	{
		// The rate comes from the last frame alone, so a deltaTime of 0.02 gives 50.
		m_fps = 1 / Time.deltaTime;
	}
	
	void OnGUI ()
	{
		GUI.Label (new Rect(0,0,30,20), fps.ToString(), new GUIStyle());
		// upd stays false until UpdateFPS runs, so only one refresh is pending at a time even
		// though OnGUI runs several times per frame.
		if (upd)
		{
			upd = false;
			Invoke("UpdateFPS", 0.5f);
		}
	}
}
