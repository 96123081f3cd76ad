/*
 * Drives the player character in the missions by reading and writing the shared state in
 * GlobalInfo.MainGameInfo and turning it into Animator parameters, sounds, UI toggles and bullet
 * raycasts. Start caches the Animator, collider and audio source and sets the per-mission pose and
 * damage, so it must run before any command method. The command methods mostly change shared flags
 * and start timed coroutines. Update polls those flags each frame to fire bullets at a fixed
 * interval and to start automatic reloading when the magazine is empty. Flags such as
 * throwingGrenade and the reload flags act as locks that other commands check before doing
 * anything.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Player behavior for different missions.
/// </summary>
public class PlayerBehaviour : MonoBehaviour 
{
    #region Private Properties
    private Animator animator;
    /// <summary>
    /// Seconds since the last fired bullet. Starting at 0.5, above the 0.125 interval used in
    /// Update, lets the very first frame of the first burst fire at once.
    /// </summary>
    private float shot_Delta_Time = 0.5f;
    private float walk_Rot_Angle;
    private float grenade_Time;
    /// <summary>
    /// True while the BloodAction hit feedback runs. Further hits within that second still cost
    /// health but do not restart the effect.
    /// </summary>
    private bool isBloodAction;
    private CapsuleCollider collider;
    private AudioSource audioSource;
    /// <summary>
    /// Per-mission damage for each counted hit, chosen in Start. OnDamage and OnGrenadeAttacked
    /// reset decVal to this value after each hit.
    /// </summary>
    private float minVal = 0.2f;
    #endregion

    #region Public Properties
    public float health = 100;
    /// <summary>
    /// Damage of the next counted hit. It keeps this inspector value until the first counted hit,
    /// after which it becomes minVal.
    /// </summary>
    public float decVal = 0.5f;
    /// <summary>
    /// Waypoints for mission 6 movement. OnMove reads the entry after currentStepIndex, so the
    /// array needs at least currentStepIndex + 2 items.
    /// </summary>
    public Transform[] waypoints;
    public Transform[] waypoint_4;
    public Transform aimPos;
    public Transform secondPos;
    public Transform grenade_pos;
    public Transform muzzleFlash;
    public Transform lookatPos;
    public Transform camPos;
    public Transform muzzleBullet;
    public Transform shotPos;
    public GameObject generade;
    public GameObject bulletPrefab;
    public GameObject m16shell;
    public GameObject walk_UI;
    public GameObject stand_UI;
    public GameObject hand_UI;
    public GameObject mainPanel;
    public GameObject firePanel;
    public GameObject aimPanel;
    public GameObject levelFailPanel;
    public GameObject terrainImpactParticle;
    public GameObject boxImpactParticle;
    public GameObject drumImpactParticle;
    public GameObject drumFlame;
    public GameObject gun;
    public GameObject m16_exhibition;
    public UISprite normalAimSprite;
    public UISprite aimSprite;
    public UISprite reloadingSprite;
    public AudioClip shotClip;
    public AudioClip walkClip;
    public AudioClip reloading;
    public AudioClip bulletHit;
    public AudioClip deathClip;
    public AudioClip crouchClip;
    public AudioClip melee;
    public UISprite bloodSprite;
    public UISprite noiseSprite;
    #endregion
	
    #region Unity Methods
    /// <summary>
    /// Use this for initialization.
    /// </summary>
	void Start ()
    {
        this.animator = this.GetComponent<Animator>();
        this.collider = this.GetComponent<CapsuleCollider>();
        this.audioSource = this.GetComponent<AudioSource>();

        // Mission 3 starts without the rifle; OnHand and OnPickup enable it later.
        if(GlobalInfo.MainGameInfo.currentMission == 3)
        {
            this.gun.SetActive(false);
        }

        if(GlobalInfo.MainGameInfo.currentMission == 6)
        {
            this.animator.SetBool("IsCrouch", true);
            this.animator.SetBool("IsProne", true);
        }

        // Harder missions take more damage per hit, from 0.2 in mission 0 up to 0.45 in mission 6.
        // Any other mission keeps the field initializer of 0.2.
        switch (GlobalInfo.MainGameInfo.currentMission)
        {
            case 0:
                this.minVal = 0.2f;
                break;

            case 1:
                this.minVal = 0.25f;
                break;

            case 2:
                this.minVal = 0.3f;
                break;

            case 3:
                this.minVal = 0.35f;
                break;

            case 4:
                this.minVal = 0.4f;
                break;

            case 5:
                this.minVal = 0.4f;
                break;

            case 6:
                this.minVal = 0.45f;
                break;
        }
	}

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    void Update()
    {
        // While paused nothing below runs, including bullet timing, so a held trigger resumes
        // where it stopped.
        if(GlobalInfo.MainGameInfo.pauseFlag)
        {
            return;
        }

        //if standing, determine the aiming orientation.
        if(GlobalInfo.MainGameInfo.standFlag)
        {
            this.animator.SetFloat("HorAimAngle", GlobalInfo.MainGameInfo.horizontal_Angle);
            this.animator.SetFloat("VerAimAngle", GlobalInfo.MainGameInfo.vertical_Angle);
        }

        if (GlobalInfo.MainGameInfo.auto_Reloadingflag)
        {
            // Fills the reload ring by one unit per second. AutoReloading resets it to 0 after its
            // first second, and one more second passes before the refill, so it reaches about 1 as
            // the magazine is restored.
            this.reloadingSprite.fillAmount += Time.deltaTime;
        }

        //if current Bullet number is 0, reloading...
        if (GlobalInfo.MainGameInfo.currentBulletNumber <= 0 && !GlobalInfo.MainGameInfo.auto_Reloadingflag)
        {
            //set the flag and start coroutine for auto-reloading
            GlobalInfo.MainGameInfo.auto_Reloadingflag = true;
            // The auto_Reloadingflag check above makes this start once per empty magazine instead
            // of on every frame until the coroutine refills it.
            StartCoroutine(AutoReloading());

            //set all parameters for shotting
            this.animator.SetBool("IsShoot", false);
            // Ends the burst so no bullet is counted while reloading; the player must press fire
            // again afterwards.
            GlobalInfo.MainGameInfo.shotPeriod = false;
            this.muzzleFlash.gameObject.SetActive(false);
        }

        //if in shotting period, Bullet number become decreasing and the shot sound is played.
        if (GlobalInfo.MainGameInfo.shotPeriod)
        {
            this.shot_Delta_Time += Time.deltaTime;

            // One bullet per interval above 0.125 s, so at most about eight per second. A full
            // magazine of 30 lasts close to four seconds of held fire.
            if (this.shot_Delta_Time > 0.125f)
            {
                GlobalInfo.MainGameInfo.currentBulletNumber--;

                // Keeps the count in 0..30, the magazine size that both reload coroutines restore.
                GlobalInfo.MainGameInfo.currentBulletNumber = Mathf.Clamp(GlobalInfo.MainGameInfo.currentBulletNumber, 0, 30);
                
                //cast a ray from the screen center and send the message to detect damage if AIPlayer is hit by bullet.
                RaycastHit hitInfo;
                // Bullets travel along the camera ray through the screen centre, where the
                // crosshair is, not from the gun muzzle.
                Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));

                if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity))
                {
                    if (hitInfo.collider.CompareTag("AIPlayer"))
                    {
                        // Damage to the enemy is left to its OnHit receiver. DontRequireReceiver
                        // avoids an error if the hit object has none.
                        hitInfo.collider.gameObject.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
                    }
                    else if ((hitInfo.collider.CompareTag("Terrain")))
                    {
                        GameObject impact = (GameObject)Instantiate(this.terrainImpactParticle, hitInfo.point, Quaternion.identity);
                    }
                    else if (hitInfo.collider.CompareTag("Box"))
                    {
                        GameObject impact = (GameObject)Instantiate(this.boxImpactParticle, hitInfo.point, Quaternion.identity);
                    }
                    else if (hitInfo.collider.CompareTag("Drum"))
                    {
                        GameObject impact = (GameObject)Instantiate(this.drumImpactParticle, hitInfo.point, Quaternion.identity);
                        GameObject flame = (GameObject)Instantiate(this.drumFlame, hitInfo.point, Quaternion.identity);

                        // With the drum's collider disabled, later raycasts pass through it, so a
                        // drum produces its impact and flame only once.
                        hitInfo.collider.enabled = false;
                    }
                }
                
                // The timer resets only after a bullet is fired. Time beyond the 0.125 s interval
                // is dropped rather than carried over.
                this.shot_Delta_Time = 0;
                this.audioSource.PlayOneShot(this.shotClip);
            }
        }
    }
    #endregion

    #region Coroutine Methods
    /// <summary>
    /// Automatic reloading.
    /// </summary>
    /// <returns>The reloading.</returns>
    IEnumerator AutoReloading()
    {
        // Auto reload first forces the crouched pose and the wide 60-degree view. The one-second
        // wait gives the crouch animation time before the reload starts.
        GlobalInfo.MainGameInfo.standFlag = false;
        Camera.main.fieldOfView = 60;
        this.animator.SetBool("IsCrouch", true);
        yield return new WaitForSeconds(1.0f);

        this.aimSprite.gameObject.SetActive(false);
        this.reloadingSprite.gameObject.SetActive(true);
        this.reloadingSprite.fillAmount = 0;
        this.normalAimSprite.gameObject.SetActive(true);
        this.audioSource.PlayOneShot(this.reloading);
        this.animator.SetBool("IsReload", true);
        yield return new WaitForSeconds(1);

        // Two seconds in total after the magazine ran empty. Clearing the flag lets Update detect
        // an empty magazine again and unblocks OnMove, OnStand and OnGenerade.
        GlobalInfo.MainGameInfo.currentBulletNumber = 30;
        this.animator.SetBool("IsReload", false);
        GlobalInfo.MainGameInfo.auto_Reloadingflag = false;
        this.aimSprite.gameObject.SetActive(true);
        this.reloadingSprite.gameObject.SetActive(false);
        this.normalAimSprite.gameObject.SetActive(false);
    }
    #endregion

    #region Command Methods
    /// <summary>
    /// Moves the player.
    /// </summary>
    void OnMove()
    {
        // No movement while either reload or a grenade throw is in progress.
        if(GlobalInfo.MainGameInfo.isReloadingflag || GlobalInfo.MainGameInfo.auto_Reloadingflag || GlobalInfo.MainGameInfo.throwingGrenade)
        {
            return;
        }

        // With currentStepIndex at -1 no waypoint is targeted, and only the stored movement values
        // below are pushed to the Animator.
        if(GlobalInfo.MainGameInfo.currentStepIndex != -1)
        {
            this.audioSource.clip = this.walkClip;
            this.audioSource.Play();
            this.animator.speed = 2.5f;
            this.animator.SetBool("IsCrouch", true);

            Vector3 tempVector = Vector3.zero;
            // Mission 6 aims at the next waypoint and mission 3 at the current one. In any other
            // mission tempVector stays zero, Atan2(0, 0) is 0, and no turn is applied.
            switch(GlobalInfo.MainGameInfo.currentMission)
            {
                case 3:
                    tempVector = this.transform.InverseTransformPoint(this.waypoint_4[GlobalInfo.MainGameInfo.currentStepIndex].position);
                    break;
                case 6:
                    tempVector = this.transform.InverseTransformPoint(this.waypoints[GlobalInfo.MainGameInfo.currentStepIndex + 1].position);
                    break;
                default:
                break;
            }

            // With the target in local space, this gives the yaw from the forward axis: a point
            // straight ahead gives 0, one directly to the right 90, and one to the left -90.
            this.walk_Rot_Angle = Mathf.Atan2(tempVector.x, tempVector.z) * Mathf.Rad2Deg;
            GlobalInfo.MainGameInfo.inputMagnitude = 0.6f;
            GlobalInfo.MainGameInfo.verticalSpeed = 1;

            // Within 20 degrees either side no turning is applied. Otherwise horizontalSpeed is 90
            // divided by the angle: 45 gives 2, 90 gives 1, and -60 gives -1.5.
            if (Mathf.Abs(this.walk_Rot_Angle) < 20)
            {
                GlobalInfo.MainGameInfo.horizontalSpeed = 0;
            }
            else
            {
                GlobalInfo.MainGameInfo.horizontalSpeed = 90 / this.walk_Rot_Angle;
            }

        }

        //Play animation to move the player.
        this.animator.SetFloat("InputMagnitude", GlobalInfo.MainGameInfo.inputMagnitude);
        this.animator.SetFloat("Vertical", GlobalInfo.MainGameInfo.verticalSpeed);
        this.animator.SetFloat("Horizontal", GlobalInfo.MainGameInfo.horizontalSpeed);
    }

    /// <summary>
    /// Attack as close gesture asset.
    /// </summary>
    void MeleeAttack()
    {
        // Only missions 3 and 6 have a melee action. Both clear crouch and prone first, so the
        // attack plays from a standing pose.
        switch(GlobalInfo.MainGameInfo.currentMission)
        {
            case 3:
                this.animator.SetBool("IsCrouch", false);
                this.animator.SetBool("IsProne", false);
                StartCoroutine(OnKick());
                break;

            case 6:
                this.animator.SetBool("IsCrouch", false);
                this.animator.SetBool("IsProne", false);
                StartCoroutine(MeleeRet());
                break;

            default:
                break;
        }
    }

    void OnHand()
    {
        this.hand_UI.SetActive(false);
        this.animator.SetBool("IsPickup", true);
        StartCoroutine(OnPickup());
    }

    /// <summary>
    /// Over 1.5 s the rifle appears and the display model is hidden, the player crouches, standFlag
    /// is cleared, and then the stand and walk controls return.
    /// </summary>
    IEnumerator OnPickup()
    {
        yield return new WaitForSeconds(0.5f);

        this.gun.SetActive(true);
        this.animator.SetBool("IsPickup", false);
        this.m16_exhibition.SetActive(false);

        this.animator.SetBool("IsCrouch", true);

        yield return new WaitForSeconds(0.5f);

        GlobalInfo.MainGameInfo.standFlag = false;

        yield return new WaitForSeconds(0.5f);

        this.stand_UI.SetActive(true);
        this.walk_UI.SetActive(true);
    }

    /// <summary>
    /// After 2.5 s the kick plays for 1.5 s. Then the pickup button and the display rifle return,
    /// and isMeleeAttacking is cleared, which OnReload checks.
    /// </summary>
    IEnumerator OnKick()
    {
        yield return new WaitForSeconds(2.5f);
        this.animator.SetBool("IsKick", true);
        yield return new WaitForSeconds(1.5f);
        this.hand_UI.SetActive(true);
        this.m16_exhibition.SetActive(true);
        GlobalInfo.MainGameInfo.isMeleeAttacking = false;
        this.animator.SetBool("IsKick", false);
    }

    /// <summary>
    /// Stops the moving.
    /// </summary>
    void StopMoving()
    {
        this.audioSource.clip = null;
        GlobalInfo.MainGameInfo.isMoving = false;

        GlobalInfo.MainGameInfo.inputMagnitude = 0;
        GlobalInfo.MainGameInfo.verticalSpeed = 0;
        GlobalInfo.MainGameInfo.horizontalSpeed = 0;

        this.animator.SetFloat("InputMagnitude", GlobalInfo.MainGameInfo.inputMagnitude);
        this.animator.SetFloat("Vertical", GlobalInfo.MainGameInfo.verticalSpeed);
        this.animator.SetFloat("Horizontal", GlobalInfo.MainGameInfo.horizontalSpeed);
    }

    /// <summary>
    /// Determines whether player is standing or crouching
    /// </summary>
    void OnStand()
    {
        if(GlobalInfo.MainGameInfo.isMoving || GlobalInfo.MainGameInfo.isReloadingflag || GlobalInfo.MainGameInfo.auto_Reloadingflag || GlobalInfo.MainGameInfo.throwingGrenade)
        {
            return;
        }

        this.audioSource.PlayOneShot(this.crouchClip);
        // The pose follows the shared standFlag, which this method reads but does not change. When
        // it is set the player stands with a zoomed 30-degree view; when it is clear the player
        // crouches with 60.
        if (GlobalInfo.MainGameInfo.standFlag)
        {
            Camera.main.fieldOfView = 30;
            this.animator.SetBool("IsCrouch", false);
        }
        else
        {
            Camera.main.fieldOfView = 60;
            this.animator.SetBool("IsCrouch", true);
        }
    }

    /// <summary>
    /// Runs if the shot button is pressed.
    /// </summary>
    void OnShotPressed()
    {
        // Firing cannot start on an empty magazine; the auto reload in Update refills it.
        if(GlobalInfo.MainGameInfo.currentBulletNumber <= 0)
        {
            return;
        }

        GlobalInfo.MainGameInfo.shotPeriod = true;
        if (! GlobalInfo.MainGameInfo.aiFirstAware_Flag)
        {
            GlobalInfo.MainGameInfo.aiFirstAware_Flag = true;
        }
        this.animator.SetBool("IsShoot", true);
        this.muzzleFlash.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs if the shot button is released.
    /// </summary>
    void OnShotReleased()
    {
        // shot_Delta_Time is left as it is, so the next press continues from the time accumulated
        // in this burst.
        GlobalInfo.MainGameInfo.shotPeriod = false;
        this.animator.SetBool("IsShoot", false);
        this.muzzleFlash.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs if the player throw the grenade.
    /// </summary>
    void OnGenerade()
    {
        // throwingGrenade is set right after this check, so a second throw is refused until
        // RetGrenade clears it. OnMove and OnStand also refuse while it is set.
        if (GlobalInfo.MainGameInfo.throwingGrenade || GlobalInfo.MainGameInfo.pauseFlag || GlobalInfo.MainGameInfo.isMoving || GlobalInfo.MainGameInfo.auto_Reloadingflag || GlobalInfo.MainGameInfo.isReloadingflag)
        {
            return;
        }

        GlobalInfo.MainGameInfo.throwingGrenade = true;
        
        GlobalInfo.MainGameInfo.shotPeriod = false;
        GlobalInfo.MainGameInfo.standFlag = true;
        this.muzzleFlash.gameObject.SetActive(false);

        Camera.main.fieldOfView = 60;

        // From a crouch the player first stands for one second in CrouchGrenade; from standing the
        // throw starts at once. Either way the grenade spawns 0.5 s after IsGrenade is set.
        if (this.animator.GetBool("IsCrouch"))
        {
            this.animator.SetBool("IsCrouch", false);
            StartCoroutine(CrouchGrenade());
        }
        else
        {
            this.animator.SetBool("IsGrenade", true);
            this.grenade_Time = 0.5f;
            StartCoroutine(RetGrenade());
        }
    }

    IEnumerator CrouchGrenade()
    {
        yield return new WaitForSeconds(1);
        this.animator.SetBool("IsGrenade", true);
        this.grenade_Time = 0.5f;
        StartCoroutine(RetGrenade());
    }

    /// <summary>
    /// Hides the three control panels for a 7-second sequence. SecondFloor then restores them and
    /// moves the player to secondPos.
    /// </summary>
    void OnSecondFloor()
    {
        this.mainPanel.SetActive(false);
        this.firePanel.SetActive(false);
        this.aimPanel.SetActive(false);
        Camera.main.transform.rotation = new Quaternion(0, Mathf.PI, 0, 0);
        this.camPos.localRotation = Quaternion.identity;
        this.lookatPos.localRotation = Quaternion.identity;
        StartCoroutine("SecondFloor");
    }

    IEnumerator SecondFloor()
    {
        yield return new WaitForSeconds(7.0f);
        this.camPos.transform.localRotation = Quaternion.identity;
        this.lookatPos.transform.localRotation = Quaternion.identity;
        this.mainPanel.SetActive(true);
        this.firePanel.SetActive(true);
        this.aimPanel.SetActive(true);
        this.transform.position = this.secondPos.position;
        GlobalInfo.MainGameInfo.aiThirdAware_Flag = true;
    }

    /// <summary>
    /// Runs if reloading button is pressed.
    /// </summary>
    public void OnReload()
    {
        // isReloadingflag prevents a second, overlapping reload, and a running melee attack also
        // blocks reloading.
        if(GlobalInfo.MainGameInfo.isReloadingflag || GlobalInfo.MainGameInfo.isMeleeAttacking)
        {
            return;
        }

        GlobalInfo.MainGameInfo.isReloadingflag = true;
        this.audioSource.PlayOneShot(this.reloading);
        StartCoroutine(Reload());
    }

    /// <summary>
    /// Reload action coroutine.
    /// </summary>
    /// <returns>The reload.</returns>
    IEnumerator Reload()
    {
        this.animator.SetBool("IsCrouchReload", true);
        yield return new WaitForSeconds(1);
        this.animator.SetBool("IsCrouchReload", false);
        this.animator.SetBool("IsCrouch", true);
        // Refills after one second of the crouch-reload animation. The flag is cleared last, so
        // OnMove, OnStand, OnGenerade and OnReload stay blocked until then.
        GlobalInfo.MainGameInfo.currentBulletNumber = 30;
        GlobalInfo.MainGameInfo.isReloadingflag = false;
    }

    IEnumerator RetGrenade()
    {
        yield return new WaitForSeconds(this.grenade_Time);
        GameObject gb = (GameObject)Instantiate(this.generade, this.grenade_pos.position, Quaternion.identity);
        // The force has a fixed magnitude of 1000 along the direction from the player to
        // target_Pos, so throw strength does not depend on distance. The grenade prefab must carry
        // a Rigidbody.
        gb.GetComponent<Rigidbody>().AddForce((GlobalInfo.MainGameInfo.target_Pos - this.transform.position).normalized * 1000.0f);
        this.animator.SetBool("IsGrenade", false);
        GlobalInfo.MainGameInfo.throwingGrenade = false;
    }

    IEnumerator MeleeRet()
    {
        // Step 4 is the slow-motion finishing stab: the main panel is hidden and the stab starts
        // after 2 s.
        if(GlobalInfo.MainGameInfo.currentStepIndex == 4)
        {
            // one-stab-at-the-throat asset
            this.mainPanel.SetActive(false);
            yield return new WaitForSeconds(2.0f);
            this.animator.SetBool("IsMelee", true);
        }
        else
        {
            yield return new WaitForSeconds(1.2f);
            this.animator.SetBool("IsMelee", true);
            yield return new WaitForSeconds(0.5f);
        }

        if(GlobalInfo.MainGameInfo.currentStepIndex == 4)
        {
            Camera.main.GetComponent<AmplifyMotionEffect>().enabled = true;

            // WaitForSeconds counts scaled time, so at timeScale 0.2 the one-second wait below
            // lasts about five real seconds. Other steps take 1.2 + 0.5 + 2 = 3.7 s before the
            // reset.
            Time.timeScale = 0.2f;
            this.audioSource.PlayOneShot(this.melee);
            yield return new WaitForSeconds(1);
        }
        else
        {
            yield return new WaitForSeconds(2);
        }
        // Both branches restore normal time and switch the camera's AmplifyMotionEffect off. The
        // main camera must have that component, since GetComponent is used without a check.
        Time.timeScale = 1;
        Camera.main.GetComponent<AmplifyMotionEffect>().enabled = false;
        this.walk_UI.SetActive(true);
        this.animator.SetBool("IsMelee", false);
        yield return new WaitForSeconds(0.2f);
        // Cleared only after the animation reset; OnReload refuses to run while it is set.
        GlobalInfo.MainGameInfo.isMeleeAttacking = false;
        this.animator.SetBool("IsCrouch", true);
        this.walk_UI.SetActive(true);
        this.stand_UI.SetActive(true);
        this.mainPanel.SetActive(true);

        if (GlobalInfo.MainGameInfo.currentStepIndex == 4)
        {
            GlobalInfo.MainGameInfo.aiSecondAware_Flag = true;
            GlobalInfo.MainGameInfo.lastMelee = true;
        }
    }

    /// <summary>
    /// Runs if player is hit by grenade.
    /// </summary>
    public void OnGrenadeAttacked()
    {
        // Makes this one hit cost 10. Counted or not, decVal returns to minVal after it.
        this.decVal = 10f;
        OnDamage();
        this.decVal = this.minVal;
    }

    /// <summary>
    /// Raises the damage event.
    /// </summary>
    public void OnDamage()
    {
        // Hits count only while standing and not paused, so a crouching player takes no damage
        // here.
        if(GlobalInfo.MainGameInfo.standFlag && ! GlobalInfo.MainGameInfo.pauseFlag)
        {
            //decrease the health by this amount
            GlobalInfo.MainGameInfo.healthVal -= this.decVal;

            if(! this.isBloodAction)
            {
                this.isBloodAction = true;
                this.bloodSprite.gameObject.SetActive(true);
                this.noiseSprite.gameObject.SetActive(true);
                // The hit reaction is skipped during a grenade throw, leaving the throw animation
                // running.
                if(! GlobalInfo.MainGameInfo.throwingGrenade)
                {
                    this.animator.SetBool("IsHit", true);
                }
                this.audioSource.PlayOneShot(this.bulletHit);
                StartCoroutine(BloodAction());
            }

            //set the default decrease amount by bullet
            this.decVal = this.minVal;
        }
    }

    /// <summary>
    /// When OnDamage is called, SetActive flag for blood sprite and noise sprite are set as true and this coroutine fade the colors to 0 for specific duration.
    /// </summary>
    /// <returns>The action.</returns>
    IEnumerator BloodAction()
    {
        if(this.bloodSprite.GetComponent<TweenAlpha>() != null)
        {
            Destroy(this.bloodSprite.GetComponent<TweenAlpha>());
        }
        if(this.noiseSprite.GetComponent<TweenAlpha>() != null)
        {
            Destroy(this.noiseSprite.GetComponent<TweenAlpha>());
        }

        // Destroy takes effect at the end of the frame, so this wait ensures that GetComponent
        // below finds the new TweenAlpha and not the old one.
        yield return new WaitForEndOfFrame();

        // Blood fades from 0.3 to 0 alpha and noise from 0.1 to 0 over one second, matching the
        // wait before both sprites are hidden.
        this.bloodSprite.gameObject.AddComponent<TweenAlpha>();
        this.bloodSprite.gameObject.GetComponent<TweenAlpha>().from = 0.3f;
        this.bloodSprite.gameObject.GetComponent<TweenAlpha>().to = 0;
        this.bloodSprite.gameObject.GetComponent<TweenAlpha>().duration = 1.0f;
        this.noiseSprite.gameObject.AddComponent<TweenAlpha>();
        this.noiseSprite.gameObject.GetComponent<TweenAlpha>().from = 0.1f;
        this.noiseSprite.gameObject.GetComponent<TweenAlpha>().to = 0;
        this.noiseSprite.gameObject.GetComponent<TweenAlpha>().duration = 1.0f;
        yield return new WaitForSeconds(1.0f);

        this.animator.SetBool("IsHit", false);
        this.bloodSprite.gameObject.SetActive(false);
        this.noiseSprite.gameObject.SetActive(false);
        this.isBloodAction = false;
    }

    /// <summary>
    /// Runs if the player died.
    /// </summary>
	public void OnDeath()
	{
        StartCoroutine(OnDeathA());
	}

    IEnumerator OnDeathA()
    {
        // With health at or below zero the player stands, and after 1 s the death sound and
        // animation play. The fail panel appears 5 s later in every case: 6 s after a death and 5
        // s otherwise.
        if(GlobalInfo.MainGameInfo.healthVal <= 0)
        {
            GlobalInfo.MainGameInfo.standFlag = true;
            this.animator.SetBool("IsCrouch", false);
            yield return new WaitForSeconds(1);

            this.audioSource.volume = 1f;
            this.audioSource.PlayOneShot(this.deathClip);
            this.animator.SetBool("IsDead", true);
        }
        yield return new WaitForSeconds(5);
        this.levelFailPanel.SetActive(true);
    }
    #endregion
}
