/*
 * After 0.1 seconds, shows the medal earned in each finished round and hides the slots for rounds
 * not yet played.
 */
using UnityEngine;

public class ScreenMedals : MonoBehaviour {

	public PackedSprite[] medalImages, ribbonImages;

	void Start () {
		Invoke("ShowGUIMedals", 0.1f);
	}

	void ShowGUIMedals ()
	{
		int i;
		// Rounds below currentRoundIndex are shown: Bronze, Silver and Gold play frames 0, 1 and
		// 2, and None plays frame 3 with ribbon frame 1.
		for(i=0; i<LevelManager.currentRoundIndex; i++) {
			if (LevelManager.medalsAwarded[i] == LevelManager.Medals.Bronze) {
				medalImages[i].PlayAnim(0);
			}
			if (LevelManager.medalsAwarded[i] == LevelManager.Medals.Silver) {
				medalImages[i].PlayAnim(1);
			}
			if (LevelManager.medalsAwarded[i] == LevelManager.Medals.Gold) {
				medalImages[i].PlayAnim(2);
			}
			if (LevelManager.medalsAwarded[i] == LevelManager.Medals.None) {
				medalImages[i].PlayAnim(3);
				ribbonImages[i].PlayAnim(1);
			}
			medalImages[i].transform.parent.localScale = new Vector3(0.3f,0.3f,0.3f);
			print("Index : " +i);
		}
		// Carries on from the first unplayed round and shrinks each remaining slot's parent to
		// zero scale.
		for(; i<medalImages.Length; i++) {
			medalImages[i].transform.parent.localScale = Vector3.zero;
		}
	}
}
