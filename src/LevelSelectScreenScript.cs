/*
 * The back button moves the menu camera to the player select screen.
 */
using UnityEngine;

public class LevelSelectScreenScript : MonoBehaviour 
{
	
	void BackButtonClicked()
	{
		MainMenuCameraMovement.instance.MoveCameraTo("Player Select Screen");
	}
}
