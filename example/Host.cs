// The example host's part of the engine: it loads scene 0 and turns typed commands into what a
// player does (the title screen's mission buttons, HUD taps, the fire zone, drags) and what the
// phone's ad SDK does, and prints what a player would look at.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GlobalInfo;
using UnityEngine;

public static class Host
{
	public const string Commands = "mission N | wait S | tap NAME | fire | release | aim DX DY | ad EVENT [TEXT] | list | show NAME | info | quit";

	/// <summary>Loads the splash, which loads the menu.</summary>
	public static void Start()
	{
		Engine.sceneBuilder = index =>
		{
			Console.WriteLine("[scene " + index + "]");
			Scenes.Build(index);
		};
		Engine.LoadScene(0);
		Engine.Step();
		Engine.Step();
	}

	/// <summary>Runs one command line; false for quit.</summary>
	public static bool Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = string.Join(" ", w.Skip(1));
		TouchController touch = GameObject.Find("TouchController")?.GetComponent<TouchController>();
		switch (w.FirstOrDefault())
		{
			case null:
				break;
			case "mission" when int.TryParse(rest, out int mission) && mission >= 0 && mission <= 6:
				MainGameInfo.currentMission = mission;
				Application.LoadLevel(2);
				for (int i = 0; i < 3; i++) Engine.Step();
				break;
			case "wait":
				Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "tap" when GameObject.Find("GameManager") is GameObject manager:
				manager.SendMessage(rest, SendMessageOptions.RequireReceiver);
				Engine.Step();
				break;
			case "fire" or "release" or "aim" when touch == null:
				Console.WriteLine("the touch controller is off");
				break;
			case "fire":
				touch.PressButton("Fire1");
				Engine.Step();
				break;
			case "release":
				touch.ReleaseButton("Fire1");
				Engine.Step();
				break;
			case "aim" when w.Length == 3:
				touch.SetAxis("Mouse X", float.Parse(w[1], CultureInfo.InvariantCulture));
				touch.SetAxis("Mouse Y", float.Parse(w[2], CultureInfo.InvariantCulture));
				Engine.Step();
				break;
			case "ad" when w.Length > 1:
				if (!AdmobAdAgent.Raise(w[1], string.Join(" ", w.Skip(2)))) Console.WriteLine("no such event: " + w[1]);
				break;
			case "list":
				Console.WriteLine(string.Join(", ", UnityEngine.Object.FindObjectsOfType<GameObject>().Select(go => go.name)));
				break;
			case "show" when GameObject.Find(rest) is GameObject shown:
				Show(shown);
				break;
			case "info":
				foreach (FieldInfo field in typeof(MainGameInfo).GetFields()) Console.WriteLine(field.Name + " = " + Text(field.GetValue(null)));
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("not here: " + line + "\n" + Commands);
				break;
		}
		return true;
	}

	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + " (" + go.tag + ") at " + go.transform.position + ", forward " + go.transform.forward);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (off)" : "") + (c is Animator ? " " + c : ""));
			foreach (FieldInfo field in c.GetType().GetFields().Where(f => f.DeclaringType != typeof(UnityEngine.Object))) Console.WriteLine("    " + field.Name + " = " + Text(field.GetValue(c)));
		}
	}

	static string Text(object value) => value is Array items ? "[" + string.Join(", ", items.Cast<object>().Select(Text)) + "]" : value?.ToString() ?? "null";
}
