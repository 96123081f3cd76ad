/*
 * Xunit tests that play the game through the statically imported Play helpers and then check scene
 * objects, the camera, PlayerPrefs and the static fields of MainGameInfo. Each test begins with
 * Start or Mission and then issues text commands such as taps, aims, fires and timed waits.
 * MainGameInfo is static and shared between tests, so several tests first set values and then
 * expect a load to reset them. Engine.levelRequests is cumulative, so it is compared against a
 * baseline read first.
 */
using GlobalInfo;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test a job, played from the example as a player would.</summary>
public class JobTests
{
	[Fact]
	public void SplashReadsProgressAndLoadsTheMenu()
	{
		// The count is read before Start, so the check expects exactly one new level request,
		// whatever loads earlier tests made.
		int asked = Engine.levelRequests;
		Start(savedLevel: 3);
		Assert.Equal(3, MainGameInfo.maxLevelIndex);
		Assert.Equal(asked + 1, Engine.levelRequests);
		Assert.True(On("GuiScale"));
		Assert.False(On("Splash"));
	}

	[Fact]
	public void OneAdListenerLogsAndAFailedInterstitialAsksChartboost()
	{
		Start();
		Do("mission 1", "tap OnMainMenu", "wait 0.1");
		Assert.Single(Object.FindObjectsOfType<AdmobAdListener>());
		string log = Do("ad OnFailedToReceiveAdInterstitial no fill", "ad OnAdShown");
		// The expected text keeps the events in order: the failure line, then the Chartboost
		// request, then OnAdShown. Carriage returns are stripped so newline style doesn't matter.
		Assert.Equal("AdmobAdListener - OnFailedToReceiveAdInterstitial() Fired. Error: no fill\n"
			+ "Chartboost: interstitial requested at Default\nAdmobAdListener - OnAdShown() Fired.\n", log.Replace("\r", ""));
	}

	[Fact]
	public void GuiScalesFrom800x480ToTheScreen()
	{
		Start();
		Rect inset = Get<GUITexture>("Title").pixelInset;
		// The tuple compares all four inset values exactly, so any rounding in the scaling fails
		// the test.
		Assert.Equal((320f, 480f, 640f, 160f), (inset.x, inset.y, inset.width, inset.height));
		GUIText text = Get<GUIText>("Caption");
		Assert.Equal((640f, 160f, 24), (text.pixelOffset.x, text.pixelOffset.y, text.fontSize));
	}

	[Fact]
	public void LoadingResetsTheMissionStateAndLoadsTheMission()
	{
		Start();
		// These non-default values are what the assertion after loading mission 2 expects reset:
		// health 100, bullets 30, flag 4 false, step -1 and time 0.
		MainGameInfo.healthVal = 5;
		MainGameInfo.currentBulletNumber = 3;
		MainGameInfo.checkingAIFlag[4] = true;
		MainGameInfo.currentStepIndex = 5;
		MainGameInfo.time = 50;
		Do("mission 2");
		Assert.True(On("GameManager"));
		Assert.Equal((100f, 30f, false, -1, 0f), (MainGameInfo.healthVal, MainGameInfo.currentBulletNumber, MainGameInfo.checkingAIFlag[4], MainGameInfo.currentStepIndex, MainGameInfo.time));
	}

	[Fact]
	public void MissionStartsAtItsPlaceWithItsBriefing()
	{
		Start();
		Assert.Contains("GoogleAnalyticsV3: screen Mission 3", Do("mission 2"));
		// Vector3 equality is exact field by field: the camera sits 1 up and 5 back from the
		// mission spot, and the player sits exactly on it.
		Assert.Equal(Scenes.Spot(2) + new Vector3(0, 1, -5), Camera.main.transform.position);
		Assert.Equal(Scenes.Spot(2), GameObject.Find("Player").transform.position);
		Assert.True(On("mission_Lights2") && On("aiMembers2") && On("logo_Labels1") && On("mission_Briefings1"));
		Assert.False(On("aiMembers1") || On("mainPanel") || On("TouchController"));
		Assert.True(MainGameInfo.pauseFlag);
		// The briefing pause ends between 6.9 and 7.1 seconds: it still holds after 6.9 s and is
		// gone after 0.2 s more.
		Do("wait 6.9");
		Assert.True(MainGameInfo.pauseFlag);
		Do("wait 0.2");
		Assert.False(MainGameInfo.pauseFlag || On("logo_Panel"));
		Assert.True(On("mainPanel") && On("TouchController"));
	}

	/// <summary>
	/// Nothing in the test calls SetParam, so target is set only when the game invokes it on the
	/// ActionCamera object. The component is added after the mission starts, so only later calls
	/// register.
	/// </summary>
	class LookTarget : MonoBehaviour
	{
		public Transform target;

		void SetParam(Transform target) => this.target = target;
	}

	[Fact]
	public void IntroLandsTheGunshipThenStartsMissionZero()
	{
		Start();
		Do("mission 0");
		LookTarget actionCamera = GameObject.Find("ActionCamera").AddComponent<LookTarget>();
		Assert.True(On("mountain_Terrain") && MainGameInfo.pauseFlag);
		Until(() => actionCamera.target != null, 5);
		Assert.Equal("humanLookPos", actionCamera.target.name);
		Assert.True(On("exhibitionHeli") && MainGameInfo.pauseFlag);
		Until(() => !MainGameInfo.pauseFlag, 4);
		Assert.True(On("mainPanel") && On("TouchController") && On("splash"));
		Assert.False(On("Intro") || On("Gunship"));
		Do("wait 3");
		Assert.Equal(0f, Get<UISprite>("splash").color.a, 3);
		Assert.Equal(0f, Get<Animator>("Exhibition Soldier").GetFloat("Vertical"));
	}

	[Fact]
	public void HudShowsClockHealthBulletsAimAndReload()
	{
		Mission(1);
		Do("wait 10.5");
		// Mission 1's clock runs from 90 s. After 10.5 s, 79.5 s remain, which shows as 01:19 with
		// whole seconds, and the fill is 79.5/90 ≈ 0.883, checked to two decimals.
		Assert.Equal("01:19", Get<UILabel>("clockLabel").text);
		Assert.Equal(79.5f / 90f, Get<UISprite>("clockSprite").fillAmount, 2);
		Assert.Equal(1f, Get<UISlider>("healthSlider").value);
		Assert.True(On("normalAimSprite") && !On("aimSprite") && !On("reload_UI"));
		Do("tap OnStandAction", "wait 0.2");
		Assert.True(On("aimSprite") && !On("normalAimSprite"));
		Assert.Equal(0.7f, Get<UISprite>("aimSprite").color.r);
		Do("fire", "wait 0.3", "release", "wait 0.5", "tap OnStandAction");
		// At eight rounds a second, 0.3 s of fire fits rounds at 0, 0.125 and 0.25 s, which leaves
		// 27 of 30.
		Assert.Equal("27/ 30", Get<UILabel>("bulletLabel").text);
		Assert.True(Get<UISlider>("healthSlider").value < 1);
		Assert.True(On("reload_UI"));
	}

	[Fact]
	public void DragTurnsTheCameraAndTheAimFollows()
	{
		Mission(1);
		Do("tap OnStandAction", "aim 20 0", "wait 0.1");
		// A 20-unit horizontal drag should leave the camera 20 degrees from world forward, checked
		// to two decimals.
		Assert.Equal(20f, Vector3.Angle(Vector3.forward, Camera.main.transform.forward), 2);
		Assert.True(MainGameInfo.horizontal_Angle > 15);
		Do("aim -40 10", "wait 0.1");
		Assert.True(MainGameInfo.horizontal_Angle < -15);
		Assert.True(MainGameInfo.vertical_Angle > 5);
	}

	[Fact]
	public void StandAndCrouchToggleTheZoom()
	{
		Mission(1);
		Do("tap OnStandAction");
		Assert.True(MainGameInfo.standFlag);
		Assert.Equal((30f, false), (Camera.main.fieldOfView, Player.GetBool("IsCrouch")));
		Do("tap OnStandAction");
		Assert.False(MainGameInfo.standFlag);
		Assert.Equal((60f, true), (Camera.main.fieldOfView, Player.GetBool("IsCrouch")));
	}

	[Fact]
	public void ShootingFiresEightRoundsASecondAndHitsWhatItMeets()
	{
		Mission(1);
		Do("tap OnStandAction", "fire", "wait 0.5");
		Assert.True(MainGameInfo.aiFirstAware_Flag);
		Assert.Equal(2, Enemies(1));
		Do("aim -18 0", "wait 0.5");
		Assert.True(Count("boxImpactParticle(Clone)") > 0);
		Do("aim 36 0", "wait 0.5");
		Assert.Equal((1, 1), (Count("drumFlame(Clone)"), Count("drumImpactParticle(Clone)")));
		Do("aim 0 -30", "wait 0.5", "release");
		Assert.True(Count("terrainImpactParticle(Clone)") > 0);
		// Fire lasts about 2 s across four half-second waits, which is about 16 rounds at eight a
		// second. The range 15 to 17 allows one round either way for where the first and last
		// shots fall.
		Assert.InRange(30 - MainGameInfo.currentBulletNumber, 15, 17);
	}

	[Fact]
	public void EmptyMagazineReloadsItselfInTwoSecondsAndTheButtonInOne()
	{
		Mission(1);
		Do("tap OnStandAction", "aim 0 30", "fire");
		Until(() => MainGameInfo.auto_Reloadingflag, 5);
		Do("release");
		Assert.False(MainGameInfo.standFlag);
		// The returned elapsed time must be within 0.05 s of 2 s for the automatic reload. The
		// reload button below must finish within 0.05 s of 1 s.
		Assert.InRange(Until(() => !MainGameInfo.auto_Reloadingflag, 3), 1.95f, 2.05f);
		Assert.Equal(30f, MainGameInfo.currentBulletNumber);
		Do("tap OnStandAction", "fire", "wait 0.5", "release", "tap OnStandAction", "tap ReloadPressed");
		Assert.True(MainGameInfo.isReloadingflag);
		Assert.InRange(Until(() => MainGameInfo.currentBulletNumber == 30, 3), 0.95f, 1.05f);
	}

	[Fact]
	public void GrenadeFliesToTheTargetAndKillsTheEnemiesNearIt()
	{
		Mission(4);
		Do("tap OnStandAction", "wait 0.1", "tap OnGeneradeThrowing");
		Assert.False(On("grenade_UI"));
		Until(() => On("explosion(Clone)"), 3);
		Vector3 blast = GameObject.Find("explosion(Clone)").transform.position;
		// The explosion must land 10 to 19 units farther along z than mission 4's spot.
		Assert.InRange(blast.z - Scenes.Spot(4).z, 10, 19);
		Do("wait 0.1");
		Assert.Equal(0, Enemies(4));
		Assert.Equal(100f, MainGameInfo.healthVal);
		Assert.True(On("levelClearLabel"));
	}

	[Fact]
	public void ShootingEveryEnemyClearsTheMission()
	{
		Start();
		Do("mission 2", "tap OnSkipBriefing", "tap OnStandAction", "fire", "wait 2", "release");
		Assert.Equal(0, Enemies(2));
		Assert.True(On("levelClearLabel") && MainGameInfo.levelCleared);
		Assert.False(On("clearPanel"));
		// The clear panel appears only after about 3.6 s. Clearing mission 2 records 3, the next
		// mission's index, as the highest level.
		Do("wait 3.6");
		Assert.True(On("clearPanel"));
		Assert.Equal(3, PlayerPrefs.GetInt("MaxLevelIndex"));
	}

	[Fact]
	public void EnemyFireKillsAStandingPlayer()
	{
		Mission(5);
		Do("tap OnStandAction", "aim 0 30", "fire", "wait 0.2", "release", "wait 0.5");
		Assert.True(MainGameInfo.healthVal < 100);
		Assert.True(On("bloodSprite"));
		// Mission 5's enemies are given up to 30 seconds to bring health to zero.
		Until(() => MainGameInfo.healthVal <= 0, 30);
		Do("wait 0.1");
		Assert.True(On("levelFailedLabel") && !On("mainPanel") && MainGameInfo.pauseFlag);
		// The death flag follows about 1.1 s after the fail label, and the fail panel about 5 s
		// after that.
		Do("wait 1.1");
		Assert.True(Player.GetBool("IsDead"));
		Assert.False(On("levelFailPanel"));
		Do("wait 5");
		Assert.True(On("levelFailPanel"));
	}

	[Fact]
	public void GoWalksToTheStopWhichRecordsTheStep()
	{
		Mission(0);
		Do("tap OnMoveAction");
		Assert.True(MainGameInfo.isMoving);
		Until(() => !MainGameInfo.isMoving, 5);
		Assert.Equal(1, MainGameInfo.currentStepIndex);
		Assert.InRange(GameObject.Find("Player").transform.position.z, 7, 8.5f);
		Assert.False(On("Trigger1"));
		Assert.True(On("stand_UI"));
	}

	[Fact]
	public void MissionThreeKicksThenPicksUpTheRifle()
	{
		Mission(3);
		Assert.False(On("gun") || On("stand_UI"));
		Do("tap OnMeleeAttack");
		Assert.False(On("meleeAttack_UI"));
		Do("wait 4.1");
		Assert.True(On("hand_UI") && On("m16_exhibition"));
		Do("tap OnHand", "wait 1.6");
		Assert.True(On("gun") && On("walk_UI") && On("stand_UI"));
		Assert.False(On("hand_UI") || On("m16_exhibition"));
		Walk();
		Assert.InRange(GameObject.Find("Player").transform.position.z, 7, 8.5f);
		Shoot(() => Enemies(3) == 0);
	}

	[Fact]
	public void MissionSixGoesStepByStepToTheFinalAction()
	{
		MissionSixFirstStop();
		Assert.Equal(0, MainGameInfo.currentStepIndex);
		for (int step = 1; step <= 4; step++)
		{
			// The loop variable is copied so that each lambda captures its own step value rather
			// than the single shared loop counter.
			int i = step;
			Shoot(() => MainGameInfo.checkingAIFlag[i]);
			Assert.True(On("walk_UI") && On("Trigger" + step));
			Walk();
			Assert.Equal(step, MainGameInfo.currentStepIndex);
		}
		// The time scale is compared exactly to 0.2f, so it must be set to that literal value.
		Until(() => Time.timeScale == 0.2f, 3);
		Assert.True(Camera.main.GetComponent<AmplifyMotionEffect>().enabled && !On("mainPanel"));
		Until(() => MainGameInfo.lastMelee, 10);
		Assert.True(MainGameInfo.aiSecondAware_Flag);
		Walk();
		Do("tap OnMeleeAttack", "wait 4.5");
		Shoot(() => MainGameInfo.checkingAIFlag[6]);
		Walk();
		Shoot(() => MainGameInfo.checkingAIFlag[7]);
		Walk();
		Assert.Equal(7, MainGameInfo.currentStepIndex);
		Do("tap ReloadPressed");
		Assert.True(On("bezierLine") && !On("mainPanel"));
		Do("wait 7.1");
		// After 7.1 s on the bezier line, the player is expected exactly 10 up and 50 ahead of
		// mission 6's spot.
		Assert.Equal(Scenes.Spot(6) + new Vector3(0, 10, 50), GameObject.Find("Player").transform.position);
		Assert.True(MainGameInfo.aiThirdAware_Flag);
		Do("tap OnStandAction", "fire");
		Until(() => On("finalBezier"), 3);
		Assert.Equal(1, Enemies(6));
		Assert.False(Camera.main.GetComponent<ThirdPersonCamera>().enabled || On("mainPanel") || On("TouchController"));
	}

	[Fact]
	public void PauseFreezesTheGameAndResumeGoesOn()
	{
		Mission(1);
		Do("wait 1", "tap OnPause");
		// Time is read after pausing, so the 2-second wait that follows must leave it unchanged
		// while the time scale is 0.
		float time = MainGameInfo.time;
		Assert.Equal(0f, Time.timeScale);
		Assert.True(On("pausePanel") && MainGameInfo.pauseFlag);
		Assert.False(On("mainPanel") || On("TouchController"));
		Do("wait 2");
		Assert.Equal(time, MainGameInfo.time);
		Do("tap OnResume", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(On("mainPanel") && On("TouchController") && MainGameInfo.time > time);
		Assert.False(On("pausePanel"));
	}

	[Fact]
	public void NextReplayAndMainMenuLoadTheirScenes()
	{
		Start();
		Do("mission 1");
		Assert.Contains("screen Mission 3", Do("tap OnNext", "wait 0.1"));
		// Analytics names a screen one above the mission index, as the mission 2 test expects
		// "Mission 3". So Next from mission 1 loads mission 2 and raises MaxLevelIndex to 2.
		Assert.Equal((2, 2), (MainGameInfo.currentMission, PlayerPrefs.GetInt("MaxLevelIndex")));
		Assert.Contains("screen Mission 3", Do("tap OnReplay", "wait 0.1"));
		Do("tap OnMainMenu", "wait 0.1");
		Assert.True(On("GuiScale") && !On("GameManager"));
	}
}
