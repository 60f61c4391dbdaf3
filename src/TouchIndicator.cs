/*
 * Caches its transform and sets the indicator to 0.7 scale at start.
 */
using UnityEngine;
 
public class TouchIndicator : MonoBehaviour
{
	Transform myTransform;
	public UIPanel myPanel;
 
	void Start ()
	{
		myTransform = transform;
		myTransform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
 
	}
}
