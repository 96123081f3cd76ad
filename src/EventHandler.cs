using UnityEngine;
using System.Collections;

public class EventHandler : MonoBehaviour {
	// Use this for initialization
	bool finalAction;
	bool isDead;
	public GameObject[] mission_Lights;
	public GameObject[] initPos;
	public GameObject[] logo_Labels;
	public GameObject[] aiMembers;
	public Transform aimPos;
	public Transform mainCharacter;
	public TouchController myTouchController;
	
	//미션 타이틀
	public GameObject[] mission_Briefings;
	RaycastHit hitInfo;
	bool canShot;
	
	public GameObject meleeAttack_UI;
	public GameObject stand_UI;
	public GameObject go_UI;
	public GameObject grenade_UI;
	public GameObject shot_UI;
	public GameObject reload_UI;
	public GameObject walk_Aim;
	public GameObject stand_Aim;
	public GameObject logo_Panel;
	public UISprite clockSprite;
	public UISlider healthSlider;
	public UILabel clockLabel;
	public UILabel bulletLabel;
	public GameObject hole_2;
	public GameObject[] triggers;
	public GameObject bezierLine;
	public Transform aiPlayers;
	public GameObject finalBezier;
	public GameObject aiFinal;
	public GameObject panel;
	public GameObject pausePanel;
	public GameObject clearPanel;
	public GameObject failPanel;
	public GameObject levelFailedLabel;
	public GameObject levelClearLabel;
	public GameObject timeUpLabel;
	public GameObject ai_melee;
	public GameObject mountain_Terrain;
	public GoogleAnalyticsV3 googleAnalytics;
	
	Vector3 centerScreenPos = Vector3.zero;
	Vector3 targetPos = Vector3.zero;
	Vector3 temp = Vector3.zero;
	Ray myRay;
	float timeCounter;
	TouchZone fireZone;
	float timeLimit = 0;
	void Awake () {
		isDead = false;
		Application.targetFrameRate = 60;
		Time.timeScale = 1.0f;
		for(int i=0;i<GlobalInfo.MainGameInfo.checkingAIFlag.Length;i++)
		{
			GlobalInfo.MainGameInfo.checkingAIFlag[i] = false;
		}
		if(GlobalInfo.MainGameInfo.soundFlag) AudioListener.volume = 1.0f; else AudioListener.volume = 0.0f;
		//게임을 멈춘다.
		GlobalInfo.MainGameInfo.pauseFlag = true;
		// Camera starts 5 units behind and 1 unit above the mission start point. currentMission
		// must be 0 to 6 to index initPos, mission_Lights and aiMembers.
		Camera.main.transform.position = initPos[GlobalInfo.MainGameInfo.currentMission].transform.position - initPos[GlobalInfo.MainGameInfo.currentMission].transform.forward*5.0f + new Vector3(0.0f,1.0f,0.0f);
		Camera.main.transform.rotation = initPos[GlobalInfo.MainGameInfo.currentMission].transform.rotation;
		//캐릭터의 위치를 초기 위치로 변경
		mainCharacter.transform.position = initPos[GlobalInfo.MainGameInfo.currentMission].transform.position;
		mainCharacter.transform.rotation = initPos[GlobalInfo.MainGameInfo.currentMission].transform.rotation;
		//미션에 맞는 조명을 킨다.
		mission_Lights[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
		//ai를 초기화하고 활성화시킨다.
		aiMembers[GlobalInfo.MainGameInfo.currentMission].SetActive(true);
		// Time limits grow by 30 seconds per mission, from 60 for mission index 0 to 240 for index
		// 6.
		switch(GlobalInfo.MainGameInfo.currentMission)
		{
		case 0:
			timeLimit = 60.0f;
			//Mission1을 활성화 시킨다.
			canShot = true;
			GlobalInfo.MainGameInfo.currentStepIndex = 0;
			grenade_UI.SetActive(false);
			meleeAttack_UI.SetActive(false);
			go_UI.SetActive(false);
			stand_UI.SetActive(true);
			this.googleAnalytics.LogScreen("Mission 1");
			break;
		case 1:
			timeLimit = 90.0f;
			canShot = true;
			grenade_UI.SetActive(false);
			meleeAttack_UI.SetActive(false);
			go_UI.SetActive(false);
			this.googleAnalytics.LogScreen("Mission 2");
			break;
		case 2:
			timeLimit = 120.0f;
			canShot = true;
			grenade_UI.SetActive(false);
			meleeAttack_UI.SetActive(false);
			go_UI.SetActive(false);
			this.googleAnalytics.LogScreen("Mission 3");
			break;
		case 3:
			timeLimit = 150.0f;
			// Mission index 3 starts prone with shooting off; OnHand sets canShot back to true.
			canShot = false;
			mainCharacter.GetComponent<Animator>().SetBool("IsProne",true);
			GlobalInfo.MainGameInfo.currentStepIndex = 0;
			grenade_UI.SetActive(false);
			meleeAttack_UI.SetActive(true);
			go_UI.SetActive(false);
			stand_UI.SetActive(false);
			this.googleAnalytics.LogScreen("Mission 4");
			break;
		case 4:
			timeLimit = 180.0f;
			canShot = true;
			GlobalInfo.MainGameInfo.currentStepIndex = 0;
			grenade_UI.SetActive(true);
			meleeAttack_UI.SetActive(false);
			go_UI.SetActive(false);
			stand_UI.SetActive(true);
			this.googleAnalytics.LogScreen("Mission 5");
			break;
		case 5:
			timeLimit = 210.0f;
			canShot = true;
			grenade_UI.SetActive(false);
			meleeAttack_UI.SetActive(false);
			go_UI.SetActive(false);
			this.googleAnalytics.LogScreen("Mission 6");
			break;
		case 6:
			timeLimit = 240.0f;
			canShot = true;
			// Step index -1 marks the staircase before the first step; ShotPress blocks unaimed
			// shots while it holds.
			GlobalInfo.MainGameInfo.currentStepIndex = -1;
			grenade_UI.SetActive(false);
			meleeAttack_UI.SetActive(false);
			go_UI.SetActive(true);
			stand_UI.SetActive(false);
			this.googleAnalytics.LogScreen("Mission 7");
			break;
		default :
			break;
		}
		
		//Exhibition시는 Starting Action을 하지 않는다.
		if(GlobalInfo.MainGameInfo.currentMission != 0)
		{
			//starting action을 한다.
			Camera.main.GetComponent<AudioSource>().clip = null;
			StartCoroutine("StartingAction");
		}
		else
		{
			mountain_Terrain.SetActive(true);
		}

	}
	
	//게임 시작 시 미션 타이틀과 게임 규칙 설명 타이틀을 띄워준다.
	IEnumerator StartingAction()
	{
		logo_Panel.SetActive(true);
		// logo_Labels and mission_Briefings hold one entry per mission from index 1, hence the -1.
		logo_Labels[GlobalInfo.MainGameInfo.currentMission-1].SetActive(true);
		mission_Briefings[GlobalInfo.MainGameInfo.currentMission-1].SetActive(true);
		// The game stays paused for the 7 second briefing unless OnSkipBriefing stops this
		// coroutine by name.
		yield return new WaitForSeconds(7.0f);
		GlobalInfo.MainGameInfo.pauseFlag = false;
		panel.SetActive(true);
		logo_Panel.SetActive(false);
		myTouchController.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
		//게임에서 죽으면 더이상 아무것도 하지 않음
		if(GlobalInfo.MainGameInfo.healthVal <= 0.0f || GlobalInfo.MainGameInfo.time > timeLimit)
		{
			//이미 죽었으면 나가라
			if(isDead) return;
			
			panel.SetActive(false);
			isDead = true;
			//실패했으면 게임을 멈추고 실패 라벨을 띄운다.
			GlobalInfo.MainGameInfo.pauseFlag = true;
			panel.SetActive(false);
			if(GlobalInfo.MainGameInfo.time > timeLimit)
				timeUpLabel.SetActive(true);
			else
				levelFailedLabel.SetActive(true);
			
			myTouchController.gameObject.SetActive(false);
			ShotRelease();
			mainCharacter.SendMessage("OnDeath",SendMessageOptions.DontRequireReceiver);  

		}
		
		if(GlobalInfo.MainGameInfo.pauseFlag)
		{
			return;
		}

		//Game States
		GlobalInfo.MainGameInfo.scr_Ver_Speed = myTouchController.GetAxis("Mouse Y");
		GlobalInfo.MainGameInfo.scr_Hor_Speed = myTouchController.GetAxis("Mouse X");
		
		//키조작
		if(myTouchController.GetButtonDown("Fire1")) ShotPress();
		if(myTouchController.GetButtonUp("Fire1")) ShotRelease();
		
		if(GlobalInfo.MainGameInfo.currentMission == 6)
		{
			//마지막 미션의 경우 최종 bezier로 점프할 트리거 설정
			if(aiPlayers.childCount == 1 && !finalAction)
			{
				finalAction = true;
				Camera.main.GetComponent<ThirdPersonCamera>().enabled = false;
				finalBezier.SetActive(true);
				panel.SetActive(false);
				myTouchController.gameObject.SetActive(false);
				StartCoroutine(OnFinal());
			}
			if(GlobalInfo.MainGameInfo.readySecondFloor && aiPlayers.childCount == 3)
			{
				GlobalInfo.MainGameInfo.readySecondFloor = false;
				bezierLine.SetActive(true);
				go_UI.SetActive(false);
				mainCharacter.SendMessage("OnSecondFloor",SendMessageOptions.DontRequireReceiver);  
			}
			//마지막 미션의 트리거와 go버튼 제어
			if(GlobalInfo.MainGameInfo.currentStepIndex != -1 && GlobalInfo.MainGameInfo.currentStepIndex < 7)
			{
				if(GlobalInfo.MainGameInfo.checkingAIFlag[GlobalInfo.MainGameInfo.currentStepIndex +1])
				{
					//모든 적이 사살되면 go버튼이 활성화된다.
					//trigger역시 활성화된다.
					go_UI.SetActive(true);
					triggers[GlobalInfo.MainGameInfo.currentStepIndex+1].SetActive(true);	
				}
				else if(GlobalInfo.MainGameInfo.currentStepIndex > 1 && !GlobalInfo.MainGameInfo.checkingAIFlag[GlobalInfo.MainGameInfo.currentStepIndex +1])
				{
					go_UI.SetActive(false);
				}	
				
				//네번째 근접공격 구간에서만 스탠드 체크가 예외적으로 false이다.
				if(GlobalInfo.MainGameInfo.currentStepIndex == 4 && !GlobalInfo.MainGameInfo.lastMelee)
				{
					stand_UI.SetActive(false);
					go_UI.SetActive(false);
				}
			}
			else if(GlobalInfo.MainGameInfo.currentStepIndex >= 7)
			{
				go_UI.SetActive(false);
			}
		}
		else
		{
			//모든 적이 처치되면 미션 클리어함수를 호출
			if(aiMembers[GlobalInfo.MainGameInfo.currentMission].transform.childCount == 0)
			{
				ShotRelease();
				StartCoroutine(LevelClear());
			}
		}
		
		//카메라 중앙에서 가운데로 레이를 쏜 다음
		myRay = Camera.main.ScreenPointToRay(centerScreenPos);
		//일정 거리의 지점을 계산하여 타겟 포지션으로 정한다.
		targetPos = myRay.GetPoint(30.0f);
		GlobalInfo.MainGameInfo.target_Pos = targetPos;
		
		//standFlag에 따라 바뀌는 조준점의 갯수
		if(GlobalInfo.MainGameInfo.standFlag)
		{
			
			// centerScreenPos is refreshed only while standing, so the ray above uses last frame's
			// value and starts at the bottom-left corner on the first frame.
			centerScreenPos = new Vector3(Screen.width*0.5f,Screen.height*0.5f,0.0f);
			temp = new Vector3(targetPos.x,aimPos.position.y,targetPos.z);
			// Vector3.Angle is never negative, so the side is taken from aimPos.right: over 90
			// degrees means the target is on the left and the angle is negated.
			if(Vector3.Angle(aimPos.right,(temp-aimPos.position).normalized) > 90f)
			{
				GlobalInfo.MainGameInfo.horizontal_Angle = -Vector3.Angle(aimPos.forward, (temp-aimPos.position).normalized);
			}
			else
			{
				GlobalInfo.MainGameInfo.horizontal_Angle = Vector3.Angle(aimPos.forward, (temp-aimPos.position).normalized);
			}
			
			temp = new Vector3(targetPos.x,aimPos.position.y,targetPos.z);
			// Vertical angle is between the flattened and the true direction to the target,
			// negated when the target lies below aimPos.
			if(Vector3.Angle(Vector3.up,(targetPos - aimPos.position).normalized) < 90f)
			{
				GlobalInfo.MainGameInfo.vertical_Angle = Vector3.Angle((temp-aimPos.position).normalized, (targetPos - aimPos.position).normalized);
			}
			else
			{
				GlobalInfo.MainGameInfo.vertical_Angle = -Vector3.Angle((temp-aimPos.position).normalized, (targetPos - aimPos.position).normalized);
			}			
			timeCounter += Time.deltaTime;
			//optimazation으로 raycast를 0.1초당 1번 실행
			if(timeCounter > 0.1f)
			{
				//선택한 적의 플래그를 해제한다.
				foreach(Transform g in aiMembers[GlobalInfo.MainGameInfo.currentMission].transform)
				{
					g.SendMessage("OnDeselectedBody",SendMessageOptions.DontRequireReceiver);
				}
				//이 레이가 말하기를 caster로부터 방사된 반경 내 적이 존재하면, hitInfo에 적의 대략적인 위치를 담라.
				if(Physics.Raycast(myRay, out hitInfo, Mathf.Infinity))
				{	
					//만약 그 위치의 태그가 aiplayer이면 조준점 색을 바꾼다.
					if(hitInfo.collider.CompareTag("AIPlayer"))
					{
						timeCounter = 0.0f;
						//적의 선택 플래그를 설정한다.
						hitInfo.collider.gameObject.SendMessage("OnSelectedBody",SendMessageOptions.DontRequireReceiver);
						stand_Aim.GetComponent<UISprite>().color = new Color(0.7f,0.0f,0.0f,1.0f);
					}
					//비정상적으로 들어왔을 때
					else
					{
						stand_Aim.GetComponent<UISprite>().color = new Color(1.0f,1.0f,1.0f,1.0f);
					}
				}
				else
				{
					stand_Aim.GetComponent<UISprite>().color = new Color(1.0f,1.0f,1.0f,1.0f);
				}
			}
			if(!GlobalInfo.MainGameInfo.auto_Reloadingflag)
			{
				stand_Aim.SetActive(true);
				walk_Aim.SetActive(false);
			}
            
		}
		else
		{
			walk_Aim.SetActive(true);
			stand_Aim.SetActive(false);
		}
		
		if(!GlobalInfo.MainGameInfo.pauseFlag)
		{
			//시간
			GlobalInfo.MainGameInfo.time += Time.deltaTime;
			// Example: with 90 seconds left, min is 1.5 and sec is 30, shown as 01:30. Clamping at
			// 0 keeps the clock from going negative after time is up.
			float min = (timeLimit-GlobalInfo.MainGameInfo.time)/60;
			float sec = (timeLimit-GlobalInfo.MainGameInfo.time)%60;
			min = Mathf.Clamp(min,0,timeLimit);
			sec = Mathf.Clamp(sec,0,timeLimit);
			string minStr;
			string secStr;
			if(min < 10)
				minStr = "0"+Mathf.FloorToInt(min).ToString();
			else
				minStr = Mathf.FloorToInt(min).ToString();
			
			if(sec < 10)
				secStr = "0"+Mathf.FloorToInt(sec).ToString();
			else
				secStr = Mathf.FloorToInt(sec).ToString();
			clockLabel.text = minStr + ":" + secStr;
			//체력게이지
			healthSlider.value = GlobalInfo.MainGameInfo.healthVal/100.0f;
			//시간 파이
			clockSprite.fillAmount = (timeLimit-GlobalInfo.MainGameInfo.time)/timeLimit;
			//bullet number
			bulletLabel.text = Mathf.FloorToInt(GlobalInfo.MainGameInfo.currentBulletNumber).ToString() + "/ 30";
		}
		
		//재장전
		if(!GlobalInfo.MainGameInfo.standFlag && GlobalInfo.MainGameInfo.currentBulletNumber != 30)
		{
			reload_UI.SetActive(true);
		}
		else
		{
			reload_UI.SetActive(false);
		}
			
	}
	
	void LateUpdate()
	{
	}
	
	
	//2Specific==========================================================================
	//레벨을 클리어 했을 때
	IEnumerator LevelClear()
	{
		panel.SetActive(false);
		myTouchController.gameObject.SetActive(false);
		//게임이 멈추는 현상을 예방하기 위해 강제로 0.999를 넘는 값으로 고정시킨다.
		Time.timeScale = 1.0f;
		GlobalInfo.MainGameInfo.levelCleared = true;
		GlobalInfo.MainGameInfo.pauseFlag = true;
		//라벨을 켠다.
		levelClearLabel.SetActive(true);
		yield return new WaitForSeconds(3.5f);
		clearPanel.SetActive(true);
		int tpLev = GlobalInfo.MainGameInfo.currentMission;
		tpLev ++;
		// The next mission index is clamped to 6, so clearing the last mission records 6.
		tpLev = Mathf.Clamp(tpLev,0,6);
		//최고 도달 레벨이 기록
		if(tpLev > GlobalInfo.MainGameInfo.maxLevelIndex) GlobalInfo.MainGameInfo.maxLevelIndex = tpLev;
		GlobalInfo.MainGameInfo.maxLevelIndex = Mathf.Clamp(GlobalInfo.MainGameInfo.maxLevelIndex,0,6);
		//데이터 저장
		int temp = PlayerPrefs.GetInt("MaxLevelIndex");
		if(temp < GlobalInfo.MainGameInfo.maxLevelIndex)
		{
			PlayerPrefs.SetInt("MaxLevelIndex", GlobalInfo.MainGameInfo.maxLevelIndex);
		}
		
	}
	
	IEnumerator OnFinal()
	{
		//0.5초 기다린다.
		yield return new WaitForSeconds(0.5f);
		aiFinal.SendMessage("OnFinalAction",SendMessageOptions.DontRequireReceiver);	
	}
	
	
	//1Common==========================================================================
	
	//근접 전투 공격 버튼 누름
	public void OnHand()
	{
		if(GlobalInfo.MainGameInfo.pauseFlag) return;
		switch(GlobalInfo.MainGameInfo.currentMission)
		{
		case 0: 
		case 1:
		case 2:
			//근접 공격은 이 미션에서 실행되지 않음
			break;
		case 3:
			//mission 3에서 근접 공격은 적을 죽이는 데 쓰이며, hand공격의 자체가 다른 의미를 가지지 않음.
			canShot = true;
			mainCharacter.SendMessage("OnHand",SendMessageOptions.DontRequireReceiver);
			break;
		// Only mission index 3 handles this button; other missions do nothing.
		default :
			break;
		}
	}
	
	//이동 버튼을 눌렀을 때 이곳으로 리턴되고, 그 값은 globalinfo에 저장된다.
	public void OnMoveAction()
	{
		if(GlobalInfo.MainGameInfo.isMoving || GlobalInfo.MainGameInfo.isReloadingflag
			|| GlobalInfo.MainGameInfo.auto_Reloadingflag ||  GlobalInfo.MainGameInfo.pauseFlag)
		{
			return;
		}
		go_UI.SetActive(false);
		if(GlobalInfo.MainGameInfo.currentStepIndex == 2)
		{
			grenade_UI.SetActive(false);
		}
		
		GlobalInfo.MainGameInfo.standFlag = false;
		Camera.main.fieldOfView = 60f;
		GlobalInfo.MainGameInfo.isMoving = true;
		GlobalInfo.MainGameInfo.inputMagnitude = 0.3f;
		GlobalInfo.MainGameInfo.verticalSpeed = 1.0f;
		mainCharacter.SendMessage("OnMove",SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnMeleeAttack()
	{
		// Blocked while a melee attack runs, while paused, or during shotPeriod, so a second press
		// is ignored until isMeleeAttacking clears.
		if(GlobalInfo.MainGameInfo.isMeleeAttacking || GlobalInfo.MainGameInfo.pauseFlag || GlobalInfo.MainGameInfo.shotPeriod) return;
		Time.timeScale = 1.0f;
		switch(GlobalInfo.MainGameInfo.currentMission)
		{
		case 0:
		case 1:
		case 2:
			break;
		case 3:
			//3일 때는 일상 근접 버튼을 누르면 적을 죽이거나 적이 근처에 없으면 회피 동작을 한다.
			GlobalInfo.MainGameInfo.isMeleeAttacking = true;
			meleeAttack_UI.SetActive(false);
			mainCharacter.SendMessage("MeleeAttack",SendMessageOptions.DontRequireReceiver);
			break;
		case 6:
			//좁은 구간 1단계에서 적이 근접공격을 하면 회피.
			if(GlobalInfo.MainGameInfo.currentStepIndex == 4)
			{
				ai_melee.SendMessage("OnActionEnable",SendMessageOptions.DontRequireReceiver);
			}
			//3단계 발코니에 대한 예외
			if(GlobalInfo.MainGameInfo.currentStepIndex == 5)
			{
				meleeAttack_UI.SetActive(false);
				mainCharacter.SendMessage("MeleeAttack",SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				//발코니외에는 뚫림 애니메이션을 재생함
				//적이 바로 접근해오므로 일상 근접공격 버튼을 비활성화 시킨다.
				hole_2.SetActive(true);
				meleeAttack_UI.SetActive(false);
				//근접공격 중 flag설정
				GlobalInfo.MainGameInfo.isMeleeAttacking = true;
				mainCharacter.SendMessage("MeleeAttack",SendMessageOptions.DontRequireReceiver);
			}
			break;
		default :
			break;
		}
		
	}
	
	//정조준 버튼을 눌렀을 때 이곳으로 리턴되고, 그 값은 globalinfo에 저장된다.
	public void OnStandAction()
	{
		if(GlobalInfo.MainGameInfo.isMoving || GlobalInfo.MainGameInfo.isReloadingflag
			|| GlobalInfo.MainGameInfo.auto_Reloadingflag ||  GlobalInfo.MainGameInfo.pauseFlag
			|| GlobalInfo.MainGameInfo.throwingGrenade)
		{
			return;
		}
		
		GlobalInfo.MainGameInfo.standFlag = !GlobalInfo.MainGameInfo.standFlag;
		mainCharacter.SendMessage("OnStand",SendMessageOptions.DontRequireReceiver);
	}
	
	//수류탄 투척
	public void OnGeneradeThrowing()
	{
		// Unlike the other actions, grenade throwing is not blocked by pauseFlag.
		if(!GlobalInfo.MainGameInfo.isMoving && !GlobalInfo.MainGameInfo.isReloadingflag
			&& !GlobalInfo.MainGameInfo.auto_Reloadingflag)
		{
			grenade_UI.SetActive(false);
			mainCharacter.SendMessage("OnGenerade",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void ShotPress()
	{
		//만약 수류탄 투척 중이거나 근접 공격 중일 시 슈팅을 막는다.
		if(GlobalInfo.MainGameInfo.throwingGrenade || !canShot || GlobalInfo.MainGameInfo.isMeleeAttacking)
		{
			return;
		}
		//만약 마지막 챕터이고 왼쪽 오른쪽 내려가는 계단에 있을 시 사격을 막는다.
		if(GlobalInfo.MainGameInfo.currentMission == 6 && GlobalInfo.MainGameInfo.currentStepIndex == -1 && !GlobalInfo.MainGameInfo.standFlag)
		{
			return;
		}
		//플레이어가 정조준 상태이고 게임이 멈추지 않았을 때 사격한다.
		if(GlobalInfo.MainGameInfo.standFlag && !GlobalInfo.MainGameInfo.pauseFlag)
		{
			mainCharacter.SendMessage("OnShotPressed",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	IEnumerator ShotDelay()
	{
		//1.5초 기다린다.
		yield return new WaitForSeconds(1.5f);
		mainCharacter.SendMessage("OnShotPressed",SendMessageOptions.DontRequireReceiver);
	}
	
	//사격중단함수
	public void ShotRelease()
	{
		mainCharacter.SendMessage("OnShotReleased",SendMessageOptions.DontRequireReceiver);
	}
	
	//리로드 버튼을 눌렀을 때
	public void ReloadPressed()
	{
		//일상 조준일때는 재장전 못함.
		//이동중에도 재장전 못함.
		if(!GlobalInfo.MainGameInfo.standFlag && !GlobalInfo.MainGameInfo.isMoving && !GlobalInfo.MainGameInfo.isMeleeAttacking)
		{
			mainCharacter.SendMessage("OnReload",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	//pausepanel
	public void OnPause()
	{
		if(GlobalInfo.MainGameInfo.pauseFlag) return;
		myTouchController.gameObject.SetActive(false);
		ShotRelease();
		GlobalInfo.MainGameInfo.pauseFlag = true;
		//pause button이 눌렀을 때 캐릭터의 오디오를 멈춘다.
		if(mainCharacter.GetComponent<AudioSource>() != null) mainCharacter.GetComponent<AudioSource>().Stop();
		// timeScale 0 freezes WaitForSeconds coroutines and Time.deltaTime, so OnResume must set
		// it back to 1.
		Time.timeScale = 0.0f;
		myTouchController.gameObject.SetActive(false);
		panel.SetActive(false);
		pausePanel.SetActive(true);
	}
	
	//resume을 누름
	public void OnResume()
	{
		myTouchController.gameObject.SetActive(true);
		GlobalInfo.MainGameInfo.pauseFlag = false;
		myTouchController.gameObject.SetActive(true);
		Time.timeScale = 1.0f;
		//resume시 캐릭터의 오디오를 다시 재생한다.
		if(mainCharacter.GetComponent<AudioSource>() != null) mainCharacter.GetComponent<AudioSource>().Play();
		if(GlobalInfo.MainGameInfo.soundFlag) AudioListener.volume = 1.0f; else AudioListener.volume = 0.0f;
		panel.SetActive(true);
		pausePanel.SetActive(false);
	}
	//메인메뉴로 돌아감
	public void OnMainMenu()
	{
		//time scale을 복구함
		Time.timeScale = 1.0f;
		// Scene 1 is the main menu; scene 2 is the mission scene, reloaded using currentMission.
		Application.LoadLevel(1);
	}
	//다시 해봄
	public void OnReplay()
	{
		//time scale을 복구함
		Time.timeScale = 1.0f;
		Application.LoadLevel(2);
	}
	//다음 미션으로 넘어감
	public void OnNext()
	{
		//time scale을 복구함
		Time.timeScale = 1.0f;
		// After the last mission (index 6) this does nothing.
		if(GlobalInfo.MainGameInfo.currentMission != 6)
		{
			GlobalInfo.MainGameInfo.currentMission ++;
			GlobalInfo.MainGameInfo.currentMission = Mathf.Clamp(GlobalInfo.MainGameInfo.currentMission,0,6);
			int temp = PlayerPrefs.GetInt("MaxLevelIndex");
			if(temp < GlobalInfo.MainGameInfo.currentMission)
			{
				PlayerPrefs.SetInt("MaxLevelIndex", GlobalInfo.MainGameInfo.currentMission);
			}
			Application.LoadLevel(2);
		}
	}
	//진행 중 설명을 skip함
	public void OnSkipBriefing()
	{
		// Uses currentMission-1, so this must only be called when currentMission is not 0, as with
		// StartingAction.
		mission_Briefings[GlobalInfo.MainGameInfo.currentMission-1].SetActive(false);
		StopCoroutine("StartingAction");
		GlobalInfo.MainGameInfo.pauseFlag = false;
		panel.SetActive(true);
		logo_Panel.SetActive(false);
		myTouchController.gameObject.SetActive(true);
	}

	void SetTriggers()
	{

	}
	
	
}
