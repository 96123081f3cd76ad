/*
 * Points the helicopter at target on Start and flies it there in world space at 200 units per
 * second. Within 5 units it switches to a descent that slowly turns it toward rotTaret and sinks
 * it along its own down axis. Its propellers spin every frame. Within 12 units of landingPos it
 * tells ActionCamera to look at humanLookPos, sends DestroyAction to its parent and activates
 * exhibitionHeli.
 */
using UnityEngine;

public class GunshipBehaviour : MonoBehaviour {
	public Transform rotTaret;
	public GameObject exhibitionHeli;
	public Transform target;
	public Transform humanLookPos,landingPos;
	public Transform[] propellers;

	private bool moveFlag = false,rotateFlag = false;
	bool bflag;
	
	// Use this for initialization
	void Start () {
		this.transform.LookAt(target.position);
	}
	
	// Update is called once per frame
	void Update () {
		if(!moveFlag){
			this.transform.Translate(this.transform.forward*200.0f*Time.deltaTime,Space.World);
		}
		// Once moveFlag is set, nothing clears it, so forward flight stops for good.
		if(Vector3.Distance(this.transform.position,target.position) <5.0f)
			moveFlag = true;

		foreach(Transform icePro in propellers)
			icePro.RotateAroundLocal(Vector3.up,Time.deltaTime*500.0f);

		// bflag latches on the landing check, so the handoff messages go out once and the descent
		// block stops running after that.
		if(!bflag){
			if(Vector3.Distance(landingPos.position,this.transform.position)<12.0f){
				bflag = true;
			GameObject.Find("ActionCamera").SendMessage("SetParam",humanLookPos,SendMessageOptions.DontRequireReceiver);

			this.transform.parent.gameObject.SendMessage("DestroyAction",SendMessageOptions.DontRequireReceiver);
			exhibitionHeli.SetActive(true);
			}

			if(moveFlag){
				
				this.transform.rotation = Quaternion.Slerp(this.transform.rotation,Quaternion.LookRotation(rotTaret.position- 
			                                                                                           this.transform.position),Time.deltaTime*0.2f);
				this.transform.Translate(-this.transform.up*Time.deltaTime*15.0f,Space.World);

				// Moves rotTaret down at the same 15 units per second, so the point the ship turns
				// toward sinks along with it.
				rotTaret.Translate(-rotTaret.up*Time.deltaTime*15.0f,Space.World);
			}
		}


	}
}
