/*
 * Keeps game-wide state in static fields that any script can read or write without an instance.
 * The values stay in place across scene loads until code resets them, and LoadingBehaviour resets
 * most of them before it loads the next scene.
 */
using UnityEngine;

namespace GlobalInfo
{
	public static class MainGameInfo {
		
		//Animation / Movement Control variables
		public static float inputMagnitude;
		public static float verticalSpeed;
		public static float horizontalSpeed ;
		public static Vector3 target_Pos;
		public static bool levelCleared;
		
		public static bool isMoving = false;
		public static bool isMeleeAttacking = false;
		public static bool standFlag = false;
		
		public static float scr_Ver_Speed = 0.0f;
		public static float scr_Hor_Speed = 0.0f;
		
		public static bool shotPeriod = false;
		
		//For Shooting
		public static float vertical_Angle =0.0f;
		public static float horizontal_Angle = 0.0f;

		public static bool aiFirstAware_Flag = false;
		public static bool aiSecondAware_Flag = false;
		public static bool aiThirdAware_Flag = false;
		
		public static bool isReloadingflag = false;
		public static bool auto_Reloadingflag = false;

		/// <summary>
		/// Starts at -1, and LoadingBehaviour sets it back to -1 each time it runs.
		/// </summary>
		public static int currentStepIndex = -1;
		public static int maxLevelIndex = 0;

		/// <summary>
		/// LoadingBehaviour reads this to set AudioListener.volume to 1 or 0.
		/// </summary>
		public static bool soundFlag = true;
		public static bool musicFlag = true;

		public static bool throwingGrenade = false;

		/// <summary>
		/// LoadingBehaviour does not reset currentMission, score, maxLevelIndex, the sound or music
		/// flags or pauseFlag, so their values carry over into the next load.
		/// </summary>
		public static int currentMission = 0;
		public static float score = 0;
		public static float healthVal = 100.0f;
		public static float time = 0;

		public static bool pauseFlag = false;

		/// <summary>
		/// Both arrays keep a fixed length of 8, and LoadingBehaviour clears them element by
		/// element rather than replacing them.
		/// </summary>
		public static bool[] checkingAIFlag = new bool[8];
		public static bool[] checkingTriggerFlag = new bool[8];

		public static bool readySecondFloor = false;

		public static float currentBulletNumber = 30.0f;

		public static bool lastMelee= false;
	}
}
