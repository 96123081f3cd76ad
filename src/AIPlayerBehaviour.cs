using UnityEngine;

/// <summary>
/// An enemy soldier (tag AIPlayer) under aiMembers of its mission. A bullet (OnHit) lowers its
/// health and a grenade (OnGrenadeAttacked) ends it. At no health it leaves the mission, and the
/// last one standing of its step sets that step's checkingAIFlag. Once its aware flag is set, and
/// while the game isn't paused, it fires at the player at a steady rate.
/// </summary>
public class AIPlayerBehaviour : MonoBehaviour {
	public float health = 100.0f;
	public float hitDamage = 25.0f;
	/// <summary>
	/// Index into checkingAIFlag that this enemy's step sets; -1 means no step.
	/// </summary>
	public int stepIndex = -1;
	/// <summary>
	/// 1: aiFirstAware_Flag (the first shot), 2: aiSecondAware_Flag (mission 6's stab),
	/// 3: aiThirdAware_Flag (mission 6's second floor).
	/// </summary>
	public int awareIndex = 1;
	public float fireInterval = 0.2f;
	float fireDelta;

	void Update () {
		if(GlobalInfo.MainGameInfo.pauseFlag || !IsAware()) return;
		fireDelta += Time.deltaTime;
		if(fireDelta > fireInterval)
		{
			fireDelta = 0;
			GameObject.FindWithTag("MainPlayer").SendMessage("OnDamage",SendMessageOptions.DontRequireReceiver);
		}
	}

	bool IsAware () {
		switch(awareIndex)
		{
		case 2:
			return GlobalInfo.MainGameInfo.aiSecondAware_Flag;
		case 3:
			return GlobalInfo.MainGameInfo.aiThirdAware_Flag;
		default :
			return GlobalInfo.MainGameInfo.aiFirstAware_Flag;
		}
	}

	void OnHit () {
		Damage(hitDamage);
	}

	void OnGrenadeAttacked () {
		Damage(health);
	}

	void Damage (float val) {
		if(health <= 0) return;
		health -= val;
		if(health > 0) return;
		bool lastOfStep = stepIndex >= 0;
		foreach(Transform g in transform.parent)
		{
			AIPlayerBehaviour ai = g.GetComponent<AIPlayerBehaviour>();
			if(ai != null && ai != this && ai.stepIndex == stepIndex && ai.health > 0) lastOfStep = false;
		}
		if(lastOfStep) GlobalInfo.MainGameInfo.checkingAIFlag[stepIndex] = true;
		Destroy(gameObject);
	}
}
