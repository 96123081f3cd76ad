using System;
using System.IO;
using System.Linq;
using GlobalInfo;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example host as a player does, with a PlayerPrefs file of the tests' own.</summary>
static class Play
{
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "shooter-tests-PlayerPrefs.txt");

	/// <summary>A new run from the splash, with only the given progress saved.</summary>
	public static void Start(int savedLevel = -1)
	{
		PlayerPrefs.filePath = prefs;
		File.Delete(prefs);
		if (savedLevel >= 0) PlayerPrefs.SetInt("MaxLevelIndex", savedLevel);
		Host.Start();
	}

	/// <summary>Mission n from a new run, past its intro or its skipped briefing.</summary>
	public static void Mission(int n)
	{
		Start();
		Do("mission " + n, n == 0 ? "wait 6" : "tap OnSkipBriefing");
	}

	/// <summary>Runs the commands and returns what they logged.</summary>
	public static string Do(params string[] commands)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			foreach (string command in commands) Host.Do(command);
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>Runs frames until the condition holds (at most max seconds); the seconds it took.</summary>
	public static float Until(Func<bool> condition, float max = 30)
	{
		int frames = 0;
		for (; !condition() && frames < max * 60; frames++) Engine.Step();
		Assert.True(condition(), "still waiting after " + max + " s");
		return frames / 60f;
	}

	/// <summary>Stands, holds fire until the condition holds, releases and crouches again.</summary>
	public static void Shoot(Func<bool> condition)
	{
		Do("tap OnStandAction", "fire");
		Until(condition, 5);
		Do("release");
		Until(() => !MainGameInfo.auto_Reloadingflag, 3);
		if (MainGameInfo.standFlag) Do("tap OnStandAction");
	}

	/// <summary>From the menu, mission n with its briefing skipped, every enemy shot and the clear panel up.</summary>
	public static void Clear(int n) => Do("mission " + n, "tap OnSkipBriefing", "tap OnStandAction", "fire", "wait 2", "release", "wait 3.6");

	/// <summary>Mission 6 walked to its first stop, its wall broken through and the stand button back.</summary>
	public static void MissionSixFirstStop()
	{
		Mission(6);
		Walk();
		Do("tap OnMeleeAttack", "wait 4.5");
	}

	/// <summary>Taps the go button and waits for the walk to stop.</summary>
	public static void Walk()
	{
		Do("tap OnMoveAction");
		Until(() => !MainGameInfo.isMoving, 10);
	}

	public static bool On(string name) => GameObject.Find(name) != null;
	public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	public static Animator Player => Get<Animator>("Player");
	public static int Count(string name) => UnityEngine.Object.FindObjectsOfType<GameObject>().Count(go => go.name == name);
	public static int Enemies(int mission) => GameObject.Find("aiMembers" + mission).transform.childCount;
}
