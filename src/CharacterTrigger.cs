/*
 * Acts as a one-shot checkpoint volume: when an object tagged MainPlayer enters, it halts the
 * character, switches itself off and, per the current mission and its trigger_Index, records the
 * step and shows the next button. It reads currentMission from GlobalInfo.MainGameInfo and writes
 * step and flag values back there.
 */
using UnityEngine;

public class CharacterTrigger : MonoBehaviour {
    private Animator animator;
    public Transform mainCharacter;
    public GameObject gameManager;
    public GameObject bezierLine;
    public GameObject melee_But;
    public GameObject go_But;
    public GameObject throw_But;
    public GameObject ai_melee;
    public GameObject stand_But;
    /// <summary>
    /// Step this volume stands for; -1 unless set in the Inspector. It is copied into
    /// currentStepIndex and picks which buttons appear, e.g. 0 shows melee_But.
    /// </summary>
    public int trigger_Index = -1;


    void Start () {
        animator = mainCharacter.GetComponent<Animator>();
    }
	
	void Update () {
		
	}

    void OnTriggerEnter (Collider col)
    {
        if (col.gameObject.CompareTag("MainPlayer"))
        {
            switch (GlobalInfo.MainGameInfo.currentMission)
            {
                case 0:
                    // Resets animation playback to normal speed before the character is told to
                    // stop.
                    animator.speed = 1f;
                    mainCharacter.SendMessage("StopMoving", SendMessageOptions.DontRequireReceiver);
                    GlobalInfo.MainGameInfo.currentStepIndex = this.trigger_Index;
                    // Disabling the volume stops it firing again; the rest of this call still
                    // runs.
                    this.gameObject.SetActive(false);
                    if (this.trigger_Index == 0)
                    {
                        melee_But.SetActive(true);
                    } else 
                        stand_But.SetActive(true);
                    break;

                // Mission 3 only halts the character, with no step or button change.
                case 3:
                    animator.speed = 1f;
                    mainCharacter.SendMessage("StopMoving", SendMessageOptions.DontRequireReceiver);
                    this.gameObject.SetActive(false);
                    break;
                case 6:
                    animator.speed = 1f;
                    mainCharacter.SendMessage("StopMoving", SendMessageOptions.DontRequireReceiver);
                    GlobalInfo.MainGameInfo.currentStepIndex = this.trigger_Index;
                    this.gameObject.SetActive(false);
                    if (this.trigger_Index == 7)
                    {
                        GlobalInfo.MainGameInfo.readySecondFloor = true;
                    }
                    if (this.trigger_Index == 0)
                    {
                        melee_But.SetActive(true);
                        go_But.SetActive(false);
                    } 
                    if (this.trigger_Index == 4)
                    {
                        // Flag slot 5 is set and isMeleeAttacking cleared before gameManager
                        // receives OnMeleeAttack.
                        GlobalInfo.MainGameInfo.checkingAIFlag[5] = true;
                        GlobalInfo.MainGameInfo.isMeleeAttacking = false;

                        melee_But.SetActive(true);
                        gameManager.SendMessage("OnMeleeAttack", SendMessageOptions.DontRequireReceiver);
                        go_But.SetActive(false);

                        Camera.main.GetComponent<AmplifyMotionEffect>().enabled = true;
                    }
                    if (this.trigger_Index == 5)
                    {
                        stand_But.SetActive(true);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
