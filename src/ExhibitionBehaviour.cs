using UnityEngine;

/// <summary>
/// After 5.5 seconds the Vertical animator value is set to 0 once, stopping forward motion.
/// </summary>
public class ExhibitionBehaviour : MonoBehaviour {
	float delta;
	bool finishFlag;
	Animator animator;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!finishFlag) delta += Time.deltaTime;
		if(finishFlag)return;
		if(delta > 5.5f)
		{
			animator.SetFloat("Vertical",0.0f);
			finishFlag = true;
		}
	}
}
