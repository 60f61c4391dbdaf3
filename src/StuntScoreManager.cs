/*
 * While a held move keeps currentPoint nonzero and time is not up, adds speed-based stunt points
 * every 0.1 seconds and drains balance.
 */
using UnityEngine;

public class StuntScoreManager : MonoBehaviour
{
	internal static int currentlyAddedPoint = 0;
	internal static int currentPoint = 0;
 
	void Start ()
	{
		currentPoint = 0;
		currentlyAddedPoint = 0;
		InvokeRepeating ("AddScore", 0, 0.1f);
	}

	void AddScore ()
	{
		if (LevelManager.isTimeUp)
			return;
		// currentlyAddedPoint is cleared between holds, so it holds the total for the current hold
		// only.
		if (currentPoint == 0) {
			currentlyAddedPoint = 0;
			return;
		}
		// 10 × speed^1.4, truncated. Speed 2 gives 10 × 2.639 = 26, which is added; speed 1 gives
		// 10, which is below the 18 cutoff and is skipped.
		int pointsToBeAdded = (int)(10 * Mathf.Pow (PlayerSpeedController.instance.currentSpeed, 1.4f));
		if (pointsToBeAdded > 18) {
			InGameScriptRefrences.levelManager.AddStuntPoints (pointsToBeAdded);
			currentlyAddedPoint += pointsToBeAdded;
		}
		// Without perfect balance, balance falls by 0.005 per tick, or 0.05 per second of holding,
		// even on ticks that add no points.
		if (Game.FSPerfectBalance == 0)
			BalanceMeter.balance -= 0.005f;
	}
}
