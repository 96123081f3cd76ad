using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks its object with this component.
/// </summary>
public class FloorBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
