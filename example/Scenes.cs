// The example host's scenes: what the Unity editor's scene files would hold, built in code for
// each build index the scripts load (0 splash, 1 menu, 2 loading, 3 the mission scene).
using System;
using System.Reflection;
using GlobalInfo;
using UnityEngine;

public static class Scenes
{
	public static void Build(int index)
	{
		switch (index)
		{
			case 0:
				new GameObject("Splash").AddComponent<SplashBehaviour>().splashImage = new Texture2D(1, 1);
				break;
			case 1:
				new GameObject("AdmobAdListener").AddComponent<AdmobAdListener>();
				GameObject gui = new GameObject("GuiScale");
				gui.AddComponent<GuiScale>();
				Make("Title", Vector3.zero, gui.transform).AddComponent<GUITexture>().pixelInset = new Rect(200, 300, 400, 100);
				GUIText text = Make("Caption", Vector3.zero, gui.transform).AddComponent<GUIText>();
				text.pixelOffset = new Vector2(400, 100);
				text.fontSize = 15;
				break;
			case 2:
				new GameObject("Loading").AddComponent<LoadingBehaviour>();
				break;
			case 3:
				Mission();
				break;
		}
	}

	/// <summary>Where mission i starts, facing +z; its enemies stand ahead of it.</summary>
	public static Vector3 Spot(int mission) => new Vector3(200 * mission, 0, 0);

	static void Mission()
	{
		int m = MainGameInfo.currentMission;
		Box("Ground", new Vector3(600, -1, 0), new Vector3(2000, 2, 2000), "Terrain");
		Box("Box", Spot(m) + new Vector3(-5, 1, 10), new Vector3(2, 2, 2), "Box");
		Box("Drum", Spot(m) + new Vector3(5, 1, 10), new Vector3(2, 2, 2), "Drum");

		GameObject player = Make("Player", Vector3.zero, null);
		player.tag = "MainPlayer";
		PlayerBehaviour pb = player.AddComponent<PlayerBehaviour>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		player.AddComponent<CapsuleCollider>();
		pb.aimPos = Make("aimPos", new Vector3(0, 1.5f, 0), player.transform).transform;
		pb.grenade_pos = Make("grenade_pos", new Vector3(0, 2, 0.5f), player.transform).transform;
		pb.secondPos = Make("secondPos", Spot(6) + new Vector3(0, 10, 50), null).transform;
		pb.generade = Make("Grenade", Vector3.zero, null);
		pb.generade.AddComponent<Rigidbody>();
		pb.generade.AddComponent<SphereCollider>().radius = 0.1f;
		pb.generade.AddComponent<GrenadeBehaviour>().explosion = (GameObject)Plain("explosion", typeof(GameObject), null);
		pb.generade.SetActive(false);

		GameObject cam = Make("Main Camera", Vector3.zero, null);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<AmplifyMotionEffect>().enabled = false;
		cam.AddComponent<ThirdPersonCamera>().target = player.transform;

		GameObject touch = new GameObject("TouchController");
		TouchController touchController = touch.AddComponent<TouchController>();
		touch.SetActive(false);

		GameObject manager = new GameObject("GameManager");
		EventHandler eh = manager.AddComponent<EventHandler>();
		eh.googleAnalytics = manager.AddComponent<GoogleAnalyticsV3>();
		eh.mainCharacter = player.transform;
		eh.myTouchController = touchController;
		eh.initPos = new GameObject[7];
		eh.aiMembers = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			eh.initPos[i] = Make("initPos" + i, Spot(i), null);
			eh.aiMembers[i] = Make("aiMembers" + i, Spot(i), null);
		}
		Enemies(eh.aiMembers);
		eh.aiPlayers = eh.aiMembers[6].transform;

		// Walk stops: mission 0 records step 1, mission 3 walks to waypoint_4[0], mission 6 walks
		// from stop to stop, each but the first switched on once its step's enemies are down.
		CharacterTrigger[] triggers = new CharacterTrigger[10];
		triggers[8] = Trigger(Spot(0) + new Vector3(0, 0, 10), 1);
		triggers[9] = Trigger(Spot(3) + new Vector3(0, 0, 10), -1);
		pb.waypoint_4 = new[] { triggers[9].transform };
		pb.waypoints = new Transform[8];
		eh.triggers = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			triggers[i] = Trigger(Spot(6) + new Vector3(0, 0, 6 + 10 * i), i);
			triggers[i].gameObject.SetActive(i == 0);
			pb.waypoints[i] = triggers[i].transform;
			eh.triggers[i] = triggers[i].gameObject;
		}

		Fill(pb);
		pb.gun.SetActive(true);
		eh.aimPos = pb.aimPos;
		eh.stand_Aim = pb.aimSprite.gameObject;
		eh.walk_Aim = pb.normalAimSprite.gameObject;
		eh.panel = pb.mainPanel;
		eh.go_UI = pb.walk_UI;
		eh.stand_UI = pb.stand_UI;
		eh.failPanel = pb.levelFailPanel;
		Fill(eh);
		eh.stand_UI.SetActive(true);
		eh.shot_UI.SetActive(true);
		foreach (CharacterTrigger trigger in triggers)
		{
			trigger.mainCharacter = player.transform;
			trigger.gameManager = manager;
			trigger.bezierLine = eh.bezierLine;
			trigger.melee_But = eh.meleeAttack_UI;
			trigger.go_But = eh.go_UI;
			trigger.throw_But = eh.grenade_UI;
			trigger.ai_melee = eh.ai_melee;
			trigger.stand_But = eh.stand_UI;
		}
		if (m == 0) Intro(eh, touch);
	}

	/// <summary>Three enemies ahead of each of missions 0 to 5; mission 6's stand ahead of its walk
	/// by step (steps 6 and 7 woken by the stab) and three more on its second floor.</summary>
	static void Enemies(GameObject[] aiMembers)
	{
		for (int m = 0; m < 6; m++)
			for (int k = 0; k < 3; k++) Enemy(aiMembers[m], new Vector3(0, 1, 20 + 2 * k), -1, 1);
		int[] steps = { 1, 2, 3, 4, 6, 7 };
		for (int k = 0; k < steps.Length; k++) Enemy(aiMembers[6], new Vector3(0, 1, 100 + 3 * k), steps[k], steps[k] < 5 ? 1 : 2);
		for (int k = 0; k < 3; k++) Enemy(aiMembers[6], new Vector3(0, 11, 30 - 3 * k), -1, 3);
		foreach (GameObject group in aiMembers) group.SetActive(false);
	}

	static void Enemy(GameObject group, Vector3 localPosition, int step, int aware)
	{
		GameObject enemy = Make("Enemy" + group.transform.childCount, group.transform.position + localPosition, group.transform);
		enemy.tag = "AIPlayer";
		enemy.AddComponent<SphereCollider>();
		AIPlayerBehaviour ai = enemy.AddComponent<AIPlayerBehaviour>();
		ai.stepIndex = step;
		ai.awareIndex = aware;
	}

	static CharacterTrigger Trigger(Vector3 position, int index)
	{
		GameObject zone = Make("Trigger" + index, position, null);
		BoxCollider box = zone.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(4, 4, 4);
		CharacterTrigger trigger = zone.AddComponent<CharacterTrigger>();
		trigger.trigger_Index = index;
		return trigger;
	}

	/// <summary>Mission 0's intro: the gunship flies in to its landing point, an action camera and a
	/// walking exhibition soldier.</summary>
	static void Intro(EventHandler eh, GameObject touch)
	{
		GameObject intro = new GameObject("Intro");
		DestroyBehaviour db = intro.AddComponent<DestroyBehaviour>();
		db.touch = touch;
		db.mainPanel = eh.panel;
		db.splash = new GameObject("splash");
		db.splash.AddComponent<UISprite>();
		db.splash.SetActive(false);
		Fill(db);
		GunshipBehaviour gunship = Make("Gunship", new Vector3(0, 30, -260), intro.transform).AddComponent<GunshipBehaviour>();
		gunship.target = Make("target", new Vector3(0, 30, 40), null).transform;
		gunship.landingPos = Make("landingPos", new Vector3(0, 0, 40), null).transform;
		gunship.rotTaret = Make("rotTaret", new Vector3(0, 0, 100), null).transform;
		gunship.humanLookPos = Make("humanLookPos", new Vector3(0, 1, 0), null).transform;
		Fill(gunship);
		Make("ActionCamera", new Vector3(0, 5, -10), null).AddComponent<Camera>();
		GameObject soldier = Make("Exhibition Soldier", new Vector3(3, 0, 5), null);
		Animator animator = soldier.AddComponent<Animator>();
		animator.SetFloat("Vertical", 1);
		animator.SetFloat("InputMagnitude", 0.3f);
		soldier.AddComponent<ExhibitionBehaviour>();
	}

	static GameObject Make(string name, Vector3 position, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.parent = parent;
		return go;
	}

	static void Box(string name, Vector3 position, Vector3 size, string tag)
	{
		GameObject go = Make(name, position, null);
		go.tag = tag;
		go.AddComponent<BoxCollider>().size = size;
	}

	/// <summary>Fills each empty public field, or array of seven, of game objects and components
	/// with plain objects of its type, named after the field.</summary>
	static void Fill(Component owner)
	{
		foreach (FieldInfo field in owner.GetType().GetFields())
		{
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			if (field.GetValue(owner) != null || !(type == typeof(GameObject) || type.IsSubclassOf(typeof(Component)))) continue;
			if (!field.FieldType.IsArray)
			{
				field.SetValue(owner, Plain(field.Name, type, owner));
				continue;
			}
			Array items = Array.CreateInstance(type, 7);
			for (int i = 0; i < 7; i++) items.SetValue(Plain(field.Name + i, type, owner), i);
			field.SetValue(owner, items);
		}
	}

	/// <summary>An inactive game object (a prefab is one too), a point on the owner, or a component
	/// on an object of its own.</summary>
	static object Plain(string name, Type type, Component owner)
	{
		GameObject go = Make(name, owner == null ? Vector3.zero : owner.transform.position, type == typeof(Transform) ? owner.transform : null);
		go.SetActive(type != typeof(GameObject));
		return type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : go.AddComponent(type);
	}
}
