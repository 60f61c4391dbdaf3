/*
 * A mouse down on the fader's collider is forwarded as FaderClicked on the tutorial. The static
 * isTouched flag makes a mouse up count only after a matching down.
 */
using UnityEngine;

public class TutorialFader : MonoBehaviour
{
	public static bool isTouched = false;

	void Start ()
	{
	
	}

	void OnMouseDown ()
	{
		isTouched = true;
		// Passes an empty Touch so that mouse input goes through the same overload.
		OnMouseDown (new Touch ());
	}

	internal void OnMouseDown (Touch touch)
	{
		FigureSkatingTutorial.instance.FaderClicked ();
	}

	void OnMouseUp ()
	{
		if (!isTouched)
			return;
		// Clearing the flag first means a repeated mouse up without a new down is ignored.
		isTouched = false;
		OnMouseUp (new Touch ());
	}

	internal void OnMouseUp (Touch touch)
	{
	}
}
