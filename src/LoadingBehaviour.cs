/*
 * Sets the global volume from soundFlag and resets the per-run fields of MainGameInfo to their
 * starting values. It then loads build scene 3, so the scripts in that scene start from a clean
 * state.
 */
using UnityEngine;
using GlobalInfo;

public class LoadingBehaviour : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		//Loading Initialized First Values
		if(MainGameInfo.soundFlag)
			AudioListener.volume = 1.0f;
		else
			AudioListener.volume = 0.0f;
	

		// Clears the existing arrays in place, which keeps their length of 8.
		for(int i =0;i< MainGameInfo.checkingAIFlag.Length;i++){
			MainGameInfo.checkingAIFlag[i] = false;
		}

		MainGameInfo.aiFirstAware_Flag = false;
		MainGameInfo.aiSecondAware_Flag = false;

		MainGameInfo.time=0;
		MainGameInfo.aiThirdAware_Flag = false;
		MainGameInfo.auto_Reloadingflag = false;
		for(int i=0;i<MainGameInfo.checkingTriggerFlag.Length;i++){
			MainGameInfo.checkingTriggerFlag[i] = false;
		}
		// These match the declared defaults in MainGameInfo: 30 bullets, step index -1 and health
		// 100.
		MainGameInfo.currentBulletNumber = 30.0f;
		MainGameInfo.currentStepIndex = -1;
		MainGameInfo.healthVal = 100.0f;
		MainGameInfo.horizontal_Angle = 0.0f;
		MainGameInfo.vertical_Angle = 0.0f;
		MainGameInfo.verticalSpeed = 0;
		MainGameInfo.horizontalSpeed = 0;
		MainGameInfo.inputMagnitude = 0;
		MainGameInfo.standFlag = false;
		MainGameInfo.lastMelee = false;

		MainGameInfo.readySecondFloor = false;
		MainGameInfo.isReloadingflag = false;
		
		
		MainGameInfo.isMoving = false;
		MainGameInfo.standFlag = false;
		
		
		MainGameInfo.shotPeriod= false;
		MainGameInfo.isMeleeAttacking = false;
		MainGameInfo.levelCleared = false;
		
		
		MainGameInfo.auto_Reloadingflag = false;

		// This runs after every reset above, so the next scene reads the reset values and not
		// values left over from an earlier run.
		Application.LoadLevel(3);
	}
	
	// Update is called once per frame
	void Update () 
	{
	



	}
}
