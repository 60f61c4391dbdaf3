using UnityEngine;

/// <summary>
/// A hold button named like its move ("Arm Out", "Lean Back", ...): a press starts the move and a
/// release ends it. A button whose UIButton is disabled does nothing.
/// </summary>
public class PressReleaseButton : MonoBehaviour
{
	// Set by a press and cleared by its release, or by a crash so that the release is dropped.
	public static bool isTouched = false;

	void OnMouseDown ()
	{
		OnMouseDown (new Touch ());
	}

	internal void OnMouseDown (Touch touch)
	{
		if (GetComponent<UIButton> ().controlState == UIButton.CONTROL_STATE.DISABLED)
			return;
		isTouched = true;
		StuntButtonsScript.instance.StuntButtonPressed (name);
	}

	void OnMouseUp ()
	{
		OnMouseUp (new Touch ());
	}

	internal void OnMouseUp (Touch touch)
	{
		if (!isTouched)
			return;
		isTouched = false;
		StuntButtonsScript.instance.StuntButtonReleased ();
	}
}
