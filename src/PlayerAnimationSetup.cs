/*
 * Configures looping and frame rate for the player's PackedSprite animations, looked up by name.
 * SetAttributes fetches the named animation and sets its loop cycles, its reverse-looping flag and
 * its frame rate.
 */
using UnityEngine;

public class PlayerAnimationSetup : MonoBehaviour {


	private PackedSprite myPackedSprite;
	
	void Start1 () {
		myPackedSprite = GetComponent<PackedSprite>();
		
		SetAttributes("Skate Left", 0,false,10.0f);
		SetAttributes("Skate Right", 0,false,10.0f);
		
		SetAttributes("Skate Back", 0,true,4.0f);
		SetAttributes("Skate Front", 0,true,4.0f);
		
		
		SetAttributes("Crash Land",0, false,20.0f);
		SetAttributes("Arm Out",0,false,30.0f);
		SetAttributes("Arm Out Front", 0,false,30.0f);
		SetAttributes("Arm Out Back", 0, false,30.0f);
		SetAttributes("Leg Up",0,false,8f);
		
		// Only this spin gets -1 loop cycles; every other animation here gets 0.
		SetAttributes("Spin With Arm Out", -1,false,8.0f);
		
		SetAttributes("Lean Back",0,false,8.0f);
		SetAttributes("Side Way Lean Back",0,false,10.0f);
		SetAttributes("Split Leg Jump",0,true,5.0f);
	}
	
	

	void SetAttributes(string stuntName, int loopCycle,bool loopReverse, float frameRate){
		myPackedSprite.GetAnim(stuntName).loopCycles = loopCycle;
		myPackedSprite.GetAnim(stuntName).loopReverse = loopReverse;
		myPackedSprite.GetAnim(stuntName).framerate = frameRate;
	}
}
