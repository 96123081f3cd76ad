using UnityEngine;

/// <summary>
/// Third-person camera on the main camera. While the game isn't paused it turns by the touch drag
/// that EventHandler stores every frame (yaw by scr_Hor_Speed, pitch by scr_Ver_Speed), and it
/// keeps its place behind the character as the character walks. EventHandler switches it off for
/// mission 6's final action.
/// </summary>
public class ThirdPersonCamera : MonoBehaviour {
	public Transform target;
	Vector3 lastTargetPos;

	void Start () {
		lastTargetPos = target.position;
	}

	void LateUpdate () {
		// Follows the character by as much as it moved.
		transform.position += target.position - lastTargetPos;
		lastTargetPos = target.position;
		if(GlobalInfo.MainGameInfo.pauseFlag) return;
		// Turns by the drag: yaw about world up, pitch about its own right.
		transform.rotation = Quaternion.AngleAxis(GlobalInfo.MainGameInfo.scr_Hor_Speed, Vector3.up) * transform.rotation
			* Quaternion.AngleAxis(-GlobalInfo.MainGameInfo.scr_Ver_Speed, Vector3.right);
	}
}
