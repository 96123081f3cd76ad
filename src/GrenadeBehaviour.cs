using UnityEngine;

public class GrenadeBehaviour : MonoBehaviour {
	AudioSource audioSource;
	public GameObject explosion;//Handle to grenade explosion particle
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter(Collision col){

		// The explosion and the damage sphere are both centred on the first contact point.
		GameObject expl = (GameObject)GameObject.Instantiate(explosion,col.contacts[0].point,Quaternion.identity);

		//Find grenade Damagable objects respectively
		Collider[] hitColliders = Physics.OverlapSphere( col.contacts[0].point,10.0f);
		for(int i = 0; i <hitColliders.Length; i++){
			// Only tagged characters are told. A character with several colliders inside the 10
			// unit radius gets the message once per collider.
			if(hitColliders[i].CompareTag("AIPlayer") || hitColliders[i].CompareTag("MainPlayer")){
				hitColliders[i].SendMessage("OnGrenadeAttacked",SendMessageOptions.DontRequireReceiver);
			}
		}
		// Any collision detonates the grenade, so it never bounces.
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
	}
}
