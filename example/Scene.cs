// The engine's part of the game scene, as an editor would have saved it: objects, components, field
// values, blank placeholder art and the animation clips with their events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scene is built from small helpers: Obj creates and parents objects, Rend, Anim and Clip
/// attach placeholder art and animations, Prefab registers templates with Host, and Button stores
/// each click action in Buttons under the button's object name.
/// </summary>
public static class GameScene
{
	static readonly string[] s_Sounds = { "Turning", "Swing1", "Swing2", "Swing3", "Hit", "GetItem", "ShowDailyReward", "btn_click", "YX002" };
	static readonly string[] s_Voices = { "Jump", "Cheer1", "Cheer2", "Cheer3", "BeAttack", "Death" };
	static readonly string[] s_VoiceHeads = { "Hero1_", "Hero2_", "Dancer_", "Magician_" };
	static readonly string[] s_DailyPics = { "Pic_Gold_01", "Pic_Gold_02", "Pic_Gold_03", "Pic_Gold_04", "Pic_Item_01_DoubleCoins", "Pic_Item_02_DoubleSoul", "Pic_Item_03_Dash" };
	static readonly string[] s_DailyNumbers = { "1", "300", "500", "800", "1000" };

	/// <summary>What each button of the scene calls when it is clicked.</summary>
	public static readonly Dictionary<string, Action> Buttons = new Dictionary<string, Action>();

	/// <summary>Builds every object of the scene; Host.Load wakes them.</summary>
	public static void Build()
	{
		// Every panel is a child of this object, so the loop below can walk them through its
		// transform.
		GameObject panels = Obj("UIPanelManager");
		UIPanelManager panelManager = panels.AddComponent<UIPanelManager>();
		foreach (string name in new[] { "InitPanel", "GamePanel", "DeathPanel", "DailyLoginPluginPanel" })
			Obj(name, panels).AddComponent<UIPanel>();
		// The lambda reads GameUIController.m_pIns only when the button is clicked, after
		// Host.Load has woken the controller and set that field.
		UIButton play = Button("PlayButton", GameObject.Find("InitPanel"), () => GameUIController.m_pIns.StartGame());
		play.gameObject.AddComponent<PlayBackAnimController>().m_Color = play;
		Anim(play.gameObject, Clip("PlayBackAnim", 1f, WrapMode.Loop));
		Button("ReviveButton", GameObject.Find("DeathPanel"), () => GameUIController.m_pIns.Revive());
		Button("PlayAgainButton", GameObject.Find("DeathPanel"), () => GameUIController.m_pIns.StartGame());
		Button("PauseButton", GameObject.Find("GamePanel"), () => GameUIController.m_pIns.PauseGame());
		// Only InitPanel is on screen at first.
		foreach (Transform panel in panels.transform)
			if (panel.name != "InitPanel") panel.gameObject.SetActiveRecursively(false);

		// Each HUD text is a child of GameUI and is wired into the controller field that updates
		// it.
		GameObject ui = Obj("GameUI");
		GameUIController game = ui.AddComponent<GameUIController>();
		game.m_PanelManager = panelManager;
		game.m_DistanceText = Text("Distance", ui);
		game.m_CoinText = Text("Coins", ui);
		game.m_HPText = Text("HP", ui);
		game.m_HPShopText = Text("ShopHP", ui);
		game.m_AttackText = Text("Attack", ui);
		game.m_SoulText = Text("Soul", ui);
		game.m_FeverText = Text("Fever", ui);
		game.m_MoneyText = Text("Money", ui);
		game.m_TipText = Text("Tip", ui);

		Obj("Input").AddComponent<TouchScreenInput>();
		Obj("MonsterManager").AddComponent<MonsterManager>();
		Obj("SceneBuilder").AddComponent<SceneBuilder>();

		GameObject sound = Obj("Sound");
		sound.AddComponent<AudioSource>();
		// Clip names are the nine sounds followed by every voice head joined with every voice, for
		// example "Hero1_Jump" and "Magician_Death": 9 + 4 × 6 = 33 clips.
		sound.AddComponent<SoundController>().m_Clips = s_Sounds.Concat(s_VoiceHeads.SelectMany(h => s_Voices.Select(v => h + v)))
			.Select(n => new AudioClip { name = n }).ToArray();

		GameObject tutorial = Obj("Tutorial");
		TutorialManager tips = tutorial.AddComponent<TutorialManager>();
		tips.m_TipLeft = Tip("TipLeft", tutorial, "Swipe left");
		tips.m_TipRight = Tip("TipRight", tutorial, "Swipe right");
		tips.m_TipUp = Tip("TipUp", tutorial, "Swipe up");

		GameObject slot = Obj("SlotMachine");
		// The spin count text starts at "0" rather than empty.
		slot.AddComponent<UI_SlotMachine>().m_SpinText = Text("Spins", slot, "0");

		BuildHero();
		BuildPrefabs();
		BuildWorld();
		BuildDailyLogin(panelManager);
	}

	static void BuildHero()
	{
		GameObject hero = Obj("Hero");
		// The hero carries the "Player" tag and starts at Common.START_POS.
		hero.tag = "Player";
		hero.transform.position = Common.START_POS;
		hero.AddComponent<CharacterController>();
		RoleLogic logic = hero.AddComponent<RoleLogic>();
		logic.m_RolePosObj = Obj("RolePos", hero);
		string[] models = { "MaleHero", "GirlHero", "DancerHero", "MageHero" };
		Type[] trails = { typeof(WeaponTrailControl), typeof(GirlWeaponTrailControl), typeof(DancerTrailControl), typeof(MagicianTrailControl) };
		GameObject[] objs = new GameObject[4];
		Renderer[] renderers = new Renderer[4];
		logic.m_RoleAnimEvents = new RoleAnimEvent[4];
		// The models, trail component types, renderers and animation event arrays share index i,
		// so each trail type lands under its own model.
		for (int i = 0; i < 4; i++)
		{
			objs[i] = Obj(models[i], hero);
			logic.m_RoleAnimEvents[i] = objs[i].AddComponent<RoleAnimEvent>();
			// Each hero model gets two placeholder materials.
			renderers[i] = Rend(objs[i], 2);
			// The attack clips come from AttackClip; hurt loops and fires
			// _event_hurt_animation_End at 0.5 seconds.
			Anim(objs[i], Clip("run", 0.8f, WrapMode.Loop), Clip("jump", 0.9f, WrapMode.Once),
				AttackClip("attack1"), AttackClip("attack2"), AttackClip("attack3"),
				Clip("hurt", 0.5f, WrapMode.Loop, 0.5f, "_event_hurt_animation_End"));
			GameObject trail = Obj("Trail", objs[i]);
			Rend(trail);
			trail.AddComponent(trails[i]);
		}
		logic.MaleHeroModel = objs[0]; logic.GirlHeroModel = objs[1]; logic.DancerHeroModel = objs[2]; logic.MageHeroModel = objs[3];
		logic.MaleHeroRenderer = renderers[0]; logic.GirlHeroRenderer = renderers[1]; logic.DancerHeroRenderer = renderers[2]; logic.MageHeroRenderer = renderers[3];
		// Four laser effects, Laser0 to Laser3, sit under the hero.
		logic.m_LaserEffect = Enumerable.Range(0, 4).Select(i => Effect("Laser" + i, hero)).ToArray();
		// Placeholder laser effects, hidden until a magnet shows one.
		foreach (GameObject laser in logic.m_LaserEffect) laser.renderer.enabled = false;
		hero.AddComponent<RoleControl>();

		GameObject speed = Obj("SpeedManager");
		SpeedManager sm = speed.AddComponent<SpeedManager>();
		sm.m_RageTexArray = new[] { new Texture { name = "Rage0" }, new Texture { name = "Rage1" } };
		// The normal arrays are sized two to match the two rage textures and the two rage effects,
		// with default entries.
		sm.m_NormalTexArray = new Texture[2];
		sm.m_NormalShaderArray = new Shader[2];
		sm.m_NormalColorArray = new Color[2];
		sm.m_RageEffectList = new[] { Effect("RageFire", hero), Effect("RageWind", hero) };

		GameObject death = Obj("Death");
		death.AddComponent<DeathLogic>();
		GameObject deathModel = Obj("DeathModel", death);
		// The Death model's hurt clip plays once instead of looping, with the same end event at
		// 0.5 seconds.
		Anim(deathModel, Clip("run", 0.8f, WrapMode.Loop), Clip("hurt", 0.5f, WrapMode.Once, 0.5f, "_event_hurt_animation_End"));
		deathModel.AddComponent<RoleAnimEvent>().m_IsDeathModel = true;
		death.AddComponent<DeathControl>();
	}

	static void BuildPrefabs()
	{
		GameObject prefabs = Obj("Prefabs");
		PrefabInterface pi = prefabs.AddComponent<PrefabInterface>();
		// Monster prefabs are listed Skeleton first, then Bat.
		pi.m_MonsterArray = new[] { Monster("Skeleton", MonsterControl.MonsterType.Skeleton), Monster("Bat", MonsterControl.MonsterType.Bet) };
		// PlayEffectOneShot indexes this list: 0 is Lightning, 1 is Dust.
		pi.m_EffectList = new[] { Prefab(Effect("Lightning", null)), Prefab(Effect("Dust", null)) };
		// One effect prefab per EFFECT_TYPE name in declared order, so EffectFactory's (int)type
		// lookup finds the matching effect, from EFFECT_BLOOD at 0 to EFFECT_MAGICIAN_HOLY at 4.
		prefabs.AddComponent<EffectFactory>().m_EffectArray = Enum.GetNames(typeof(EFFECT_TYPE)).Select(n => Prefab(Effect(n, null))).ToArray();
	}

	static GameObject Monster(string name, MonsterControl.MonsterType type)
	{
		// A monster is root, then FlyRoot with the fly clip, then Model with the renderer,
		// animations and MonsterControl.
		GameObject root = Obj(name);
		GameObject fly = Obj("FlyRoot", root);
		Anim(fly, Clip("fly", 1f, WrapMode.Once));
		GameObject model = Obj("Model", fly);
		// The model faces back along the road, towards the hero.
		model.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
		Rend(model, 1);
		// The attack clip deals damage at 0.5 seconds and reports its end at 1 second.
		Anim(model, Clip("idle", 1f, WrapMode.Loop), Clip("attack", 1f, WrapMode.Once, 0.5f, "_event_Attack_Damage", 1f, "_event_AttackEnd"),
			Clip("die", 1f, WrapMode.Once));
		model.AddComponent<MonsterControl>().m_monsterType = type;
		// Only the root is registered as a prefab; its children come with it.
		return Prefab(root);
	}

	static void BuildWorld()
	{
		GameObject cam = Obj("MainCamera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraFocus>();
		GameObject uiCam = Obj("UICamera");
		uiCam.AddComponent<Camera>();
		uiCam.AddComponent<CameraUIControl>();
		GameObject testCam = Obj("TestCamera");
		// The test camera starts with its Camera disabled and its object inactive.
		testCam.AddComponent<Camera>().enabled = false;
		testCam.AddComponent<CameraMove>();
		testCam.transform.position = new Vector3(0, 2, -10);
		testCam.active = false;

		Rend(Obj("Shadow")).gameObject.AddComponent<Shadow>();
		Obj("SkyDoom").AddComponent<SkyDoom>();
		Obj("Lighting").AddComponent<LightingBuild>().Camera = cam;

		GameObject water = Obj("Water");
		WaterBuild wb = water.AddComponent<WaterBuild>();
		wb.m_WaterMat = new Material(Shader.Find("Water"));
		wb.m_GridObjSerilizationArray = new GameObject[9];
		// The nine tiles form a 3 × 3 grid with 120 units between centres: i % 3 - 1 gives x of
		// -1, 0, 1 and 1 - i / 3 gives z rows of 1, 0, -1, so i = 0 is at (-120, -3, 120), i = 4
		// at (0, -3, 0) and i = 8 at (120, -3, -120).
		for (int i = 0; i < 9; i++)
		{
			GameObject tile = Obj("WaterTile" + i, water);
			tile.transform.position = new Vector3((i % 3 - 1) * 120, -3, (1 - i / 3) * 120);
			// Every tile shares the single water material held by WaterBuild.
			Rend(tile).materials = new[] { wb.m_WaterMat };
			wb.m_GridObjSerilizationArray[i] = tile;
		}

		GameObject start = Obj("StartArea");
		SceneStartObj so = start.AddComponent<SceneStartObj>();
		so.m_StartObj = Obj("StartObj", start);
		so.m_StartRoad = new[] { Obj("StartRoad0", start), Obj("StartRoad1", start) };
		so.m_StartRoadSceneObj = Obj("StartRoadSceneObj", start);
		so.m_StartFirstObj = Rend(Obj("StartFirstObj", start)).gameObject;
		GameObject door = Obj("Door", so.m_StartObj);
		so.m_DoorAnim = Anim(door, Clip("DoorBreak", 1f, WrapMode.Once));
		so.m_DoorArray = new[] { Obj("DoorLeft", door), Obj("DoorRight", door) };
		// The door halves stand 1.5 units either side of the door's centre.
		so.m_DoorArray[0].transform.localPosition = new Vector3(-1.5f, 0, 0);
		so.m_DoorArray[1].transform.localPosition = new Vector3(1.5f, 0, 0);
		// Setting the world position after Obj zeroed the local one puts the door 3 units along z
		// from the start position, whatever StartObj's own position.
		door.transform.position = Common.START_POS + new Vector3(0, 0, 3);
	}

	static void BuildDailyLogin(UIPanelManager panelManager)
	{
		Obj("DailyTime").AddComponent<DailyTime>();
		Obj("UIController").AddComponent<UIController>();
		GameObject obj = Obj("DailyLogin");
		DailyLoginPlugin plugin = obj.AddComponent<DailyLoginPlugin>();
		plugin.m_pPanelUIManager = panelManager;
		// Both daily login panels are root objects, not children of UIPanelManager.
		GameObject panel = plugin.m_dailyLoginPanelObj = Obj("DailyLoginPanel");
		GameObject sure = plugin.dailyLoginMakeSurePanelObj = Obj("DailyLoginMakeSurePanel");
		Button("ClaimButton", panel, () => DailyLoginPlugin.m_pIns.Invoke_DailyExchange());
		Button("SureButton", sure, () => DailyLoginPlugin.m_pIns.Invoke_DailyExchangeMakeSureBtn());
		// Objs numbers from 1, so these are DayBackground1 to DayBackground5.
		plugin.currentDayBackground = Objs("DayBackground", 5, panel);
		plugin.flowerNormalMakeSure = Objs("FlowerNormal", 5, panel);
		plugin.flowerGrayMakeSure = Objs("FlowerGray", 5, panel);
		// Nine locks, unlike the five-entry day groups.
		plugin.m_DailyLocks = Objs("Lock", 9, panel);
		plugin.m_dayLightObjArray = Objs("DayLight", 5, panel);
		plugin.m_dayDarkObjArray = Objs("DayDark", 5, panel);
		plugin.guangQuanMakeSure = Objs("Ring", 3, sure);
		plugin.itemBackgroundMakeSure = Objs("ItemBackground", 3, sure);
		// Each picture object is named with an "Exchange" suffix, shows its plain name as text and
		// starts inactive.
		plugin.m_allPicObj = s_DailyPics.Select(n => { GameObject pic = Obj(n + "Exchange"); Text(pic, n); pic.active = false; return pic; }).ToArray();
		// Number prefabs are named by the number itself and show it with an "x" in front, for
		// example "x300".
		plugin.m_exchangedNumberPicObj = s_DailyNumbers.Select(n => { GameObject pic = Obj(n); Text(pic, "x" + n); return Prefab(pic); }).ToArray();
	}

	static UIButton Button(string name, GameObject panel, Action click)
	{
		// Assigning by key means a later button with the same name replaces the earlier action.
		Buttons[name] = click;
		return Obj(name, panel).AddComponent<UIButton>();
	}

	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			// Zeroing the local position puts a child at its parent's origin; an object without a
			// parent stays at its default position.
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	static GameObject[] Objs(string name, int count, GameObject parent)
	{
		// Names run from name + 1 to name + count.
		return Enumerable.Range(1, count).Select(i => Obj(name + i, parent)).ToArray();
	}

	static GameObject Prefab(GameObject go)
	{
		// The same object is returned so a call can register and keep using it in one expression.
		Host.Prefab(go);
		return go;
	}

	static GameObject Effect(string name, GameObject parent)
	{
		return Rend(Obj(name, parent)).gameObject;
	}

	static GameObject Tip(string name, GameObject parent, string text)
	{
		GameObject tip = Obj(name, parent);
		Text(tip, text);
		tip.active = false;
		return tip;
	}

	static TextMesh Text(string name, GameObject parent, string text = "")
	{
		// Without a text argument the mesh starts empty.
		return Text(Obj(name, parent), text);
	}

	static TextMesh Text(GameObject go, string text)
	{
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static Renderer Rend(GameObject go, int materials = 0)
	{
		Renderer r = go.AddComponent<Renderer>();
		// Each material is a new Diffuse material whose texture is named after the object and its
		// index, so a hero model with two materials gets "MaleHero0" and "MaleHero1".
		r.materials = Enumerable.Range(0, materials).Select(i => new Material(Shader.Find("Diffuse")) { mainTexture = new Texture { name = go.name + i } }).ToArray();
		return r;
	}

	static AnimationClip Clip(string name, float length, WrapMode mode, params object[] events)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length, wrapMode = mode };
		// Events arrive as pairs, a time and then a function name; AttackClip passes three such
		// pairs.
		for (int i = 0; i < events.Length; i += 2)
			clip.AddEvent(new AnimationEvent { time = Convert.ToSingle(events[i]), functionName = (string)events[i + 1] });
		return clip;
	}

	static AnimationClip AttackClip(string name)
	{
		// Every attack lasts 0.5 seconds: the attack starts at 0.1, ends at 0.3, and the animation
		// end fires at 0.5.
		return Clip(name, 0.5f, WrapMode.Once, 0.1f, "_event_Attack_Start", 0.3f, "_event_Attack_End", 0.5f, "_event_Animation_End");
	}

	static Animation Anim(GameObject go, params AnimationClip[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		// Each clip is stored under its own name, so scripts can play it by that name, as
		// DeathControl does with "run".
		foreach (AnimationClip clip in clips) anim.AddClip(clip, clip.name);
		return anim;
	}
}
