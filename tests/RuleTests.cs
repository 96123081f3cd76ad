/*
 * Drives the game through the Play helpers and checks the rules the jobs rest on: per-mission
 * clocks, time-up failure, when damage counts, which actions block which, how saved progress is
 * kept, the last mission's Next button, briefing skips and mission six's step gating. Every test
 * begins with Start or Mission, which deletes the tests' PlayerPrefs file and starts a new run.
 * Tests also read and set the static MainGameInfo fields, so they run one at a time.
 */
using GlobalInfo;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests
{
	[Theory]
	[InlineData(1, "01:29")]
	[InlineData(2, "01:59")]
	[InlineData(3, "02:29")]
	[InlineData(4, "02:59")]
	[InlineData(5, "03:29")]
	[InlineData(6, "03:59")]
	public void EachMissionHasItsTimeLimit(int mission, string clock)
	{
		Mission(mission);
		Do("wait 0.5");
		// The labels fit a limit of 60 + 30·n seconds shown without its fraction: for mission 1,
		// 90 − 0.5 = 89.5 shows as 01:29.
		Assert.Equal(clock, Get<UILabel>("clockLabel").text);
	}

	[Fact]
	public void TimeUpFailsMissionZeroAfterSixtySeconds()
	{
		Mission(0);
		Do("wait 50");
		Assert.Equal("00:09", Get<UILabel>("clockLabel").text);
		// The time-up label stays hidden until the clock reaches zero.
		Assert.False(On("timeUpLabel"));
		Do("wait 10.1");
		Assert.Equal("00:00", Get<UILabel>("clockLabel").text);
		// At zero, time-up shows before the failed label, and the fail panel follows about five
		// seconds later without killing the player.
		Assert.True(On("timeUpLabel") && !On("levelFailedLabel"));
		Do("wait 5.1");
		Assert.True(On("levelFailPanel"));
		Assert.False(Player.GetBool("IsDead"));
	}

	[Fact]
	public void DamageCountsOnlyWhileStandingAndNotPausedAndAGrenadeCostsTen()
	{
		Mission(1);
		Do("tap OnStandAction", "wait 1");
		Assert.Equal(100f, MainGameInfo.healthVal);
		Do("aim 0 30", "fire", "wait 0.2", "release", "wait 0.3");
		// Health drops only after the player stands and shoots.
		Assert.True(MainGameInfo.healthVal < 100);
		Do("tap OnStandAction");
		float health = MainGameInfo.healthVal;
		Do("wait 1");
		// Crouched, the player takes no damage.
		Assert.Equal(health, MainGameInfo.healthVal);
		Do("tap OnStandAction", "tap OnPause");
		health = MainGameInfo.healthVal;
		// RequireReceiver makes SendMessage throw if no handler exists, so unchanged health means
		// the pause blocked the hit.
		GameObject.Find("Player").SendMessage("OnDamage", SendMessageOptions.RequireReceiver);
		Assert.Equal(health, MainGameInfo.healthVal);
		Do("tap OnResume");
		health = MainGameInfo.healthVal;
		GameObject.Find("Player").SendMessage("OnGrenadeAttacked", SendMessageOptions.RequireReceiver);
		Assert.Equal(health - 10, MainGameInfo.healthVal);
		GameObject.Find("Player").SendMessage("OnDamage", SendMessageOptions.RequireReceiver);
		// A grenade costs 10 and a plain hit 0.25, so health ends 10.25 lower.
		Assert.Equal(health - 10.25f, MainGameInfo.healthVal);
	}

	[Fact]
	public void MovingReloadingThrowingAndStandingBlockWhatTheyBlock()
	{
		Mission(4);
		Do("tap OnMoveAction", "tap OnStandAction", "tap OnGeneradeThrowing", "tap ReloadPressed");
		// While walking, taps to stand, throw or reload are ignored.
		Assert.False(MainGameInfo.standFlag || MainGameInfo.throwingGrenade || MainGameInfo.isReloadingflag);

		Mission(4);
		Do("tap OnStandAction", "aim 0 30", "fire", "wait 0.3", "release", "tap ReloadPressed");
		// Reloading is refused while standing.
		Assert.False(MainGameInfo.isReloadingflag);
		// A crouched reload starts, and standing, walking and throwing are refused while it runs.
		Do("tap OnStandAction", "tap ReloadPressed", "tap OnStandAction", "tap OnMoveAction", "tap OnGeneradeThrowing");
		Assert.True(MainGameInfo.isReloadingflag);
		Assert.False(MainGameInfo.standFlag || MainGameInfo.isMoving || MainGameInfo.throwingGrenade);

		Do("wait 1", "tap OnGeneradeThrowing", "tap OnGeneradeThrowing", "tap OnStandAction");
		Assert.True(MainGameInfo.throwingGrenade && MainGameInfo.standFlag);
		Do("wait 2");
		// Two throw taps give a single grenade, counted as its clone or its explosion.
		Assert.Equal(1, Count("Grenade(Clone)") + Count("explosion(Clone)"));
	}

	[Fact]
	public void ClearedMissionsKeepTheHighestLevelClampedToSixAndItLastsToTheNextRun()
	{
		Start(savedLevel: 5);
		Clear(1);
		// A saved 5 is kept after clearing mission 1.
		Assert.Equal((5, 5), (MainGameInfo.maxLevelIndex, PlayerPrefs.GetInt("MaxLevelIndex")));

		Start(savedLevel: 9);
		Clear(1);
		// A saved 9 is clamped to 6 in memory, but the stored value stays 9.
		Assert.Equal((6, 9), (MainGameInfo.maxLevelIndex, PlayerPrefs.GetInt("MaxLevelIndex")));

		Start();
		Clear(2);
		MainGameInfo.maxLevelIndex = 0;
		Host.Start();
		// Clearing mission 2 saves 3, which the next Host.Start reads back.
		Assert.Equal(3, MainGameInfo.maxLevelIndex);
	}

	[Fact]
	public void NextDoesNothingAfterTheLastMission()
	{
		Mission(6);
		// Next on the last mission starts nothing, leaves the mission at 6 and saves no progress.
		Assert.DoesNotContain("Mission", Do("tap OnNext", "wait 0.1"));
		Assert.Equal(6, MainGameInfo.currentMission);
		Assert.Equal(0, PlayerPrefs.GetInt("MaxLevelIndex"));
	}

	[Fact]
	public void SkippedBriefingStartsAtOnceAndStaysSkipped()
	{
		Start();
		Do("mission 2", "wait 1", "tap OnSkipBriefing");
		Assert.False(MainGameInfo.pauseFlag || On("logo_Panel") || On("mission_Briefings1"));
		Assert.True(On("mainPanel") && On("TouchController"));
		Do("tap OnStandAction", "fire", "wait 2", "release", "wait 5");
		Assert.True(On("levelClearLabel"));
		// Once the level is clear, the HUD and touch controls are hidden.
		Assert.False(On("mainPanel") || On("TouchController"));
	}

	[Fact]
	public void MissionSixHidesGoAndTheNextStopUntilTheStepsEnemiesAreDown()
	{
		MissionSixFirstStop();
		Shoot(() => MainGameInfo.checkingAIFlag[1]);
		Walk();
		Shoot(() => MainGameInfo.checkingAIFlag[2]);
		Walk();
		Do("wait 0.1");
		Assert.Equal(2, MainGameInfo.currentStepIndex);
		Assert.False(On("walk_UI") || On("Trigger3"));
		Shoot(() => MainGameInfo.checkingAIFlag[3]);
		// The go button and the next trigger come back only after that step's enemies are down.
		Assert.True(On("walk_UI") && On("Trigger3"));
	}
}
