// The scene the game's scripts expect, built as the editor would have saved it: every object that
// src/ looks up by name (GameObject.Find, Transform.Find / FindChild), the components src/ reads from
// it, the project's scripts on their objects and the references and values set in the inspector.
// Objects that src/ does not name get the name of the field that refers to them (sL, bos, exS ...)
// or of their component (PauseButton, FenshuLan, SwitchProduct, JiNeng0..9).
// Everything starts active, as the scripts find their objects by name in Awake / Start and hide
// them themselves (MenuControl.IniMenu, SceneControl.Start, daxia.Start, SwitchProduct).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
	static readonly List<UITweener> tweens = new List<UITweener>();

	static GameObject O(string name, GameObject parent, params Type[] types)
	{
		GameObject g = new GameObject(name);
		Attach(g, parent);
		foreach (Type t in types)
		{
			Component c = g.AddComponent(t);
			if (c is UITweener) tweens.Add((UITweener)c);
		}
		if (!made.ContainsKey(name)) made[name] = g;
		return g;
	}

	static void Attach(GameObject g, GameObject parent)
	{
		if (parent == null) return;
		g.transform.parent = parent.transform;
		g.transform.localPosition = Vector3.zero;
		g.transform.localRotation = Quaternion.identity;
	}

	static void Many(GameObject parent, string names, params Type[] types)
	{
		foreach (string n in names.Split(' ')) O(n, parent, types);
	}

	static GameObject G(string name) { return made[name]; }
	static T C<T>(string name) where T : Component { return made[name].GetComponent<T>(); }

	// A prefab's part: an object kept out of the scene, copied by Instantiate.
	static GameObject Part(string name, GameObject parent)
	{
		GameObject g = (GameObject)Activator.CreateInstance(typeof(GameObject), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { name, false }, null);
		Attach(g, parent);
		return g;
	}

	// Sets a field or property, private ones too, as the inspector does.
	static void Set(object target, string field, object value)
	{
		MemberInfo m = Host.Member(target.GetType(), field);
		if (m is FieldInfo) ((FieldInfo)m).SetValue(target, value);
		else if (m is PropertyInfo) ((PropertyInfo)m).SetValue(target, value);
		else throw new ArgumentException("no field " + target.GetType().Name + "." + field);
	}

	public static void Build()
	{
		made.Clear(); tweens.Clear();
		Type L = typeof(UILabel), S = typeof(UISprite), TP = typeof(TweenPosition), TS = typeof(TweenScale), TT = typeof(TweenTransform);

		// The world: main runs forward carrying the hero, the knife, the camera rig and Follow,
		// so that its BroadcastMessage (StartG, PauseG, ResumeG) reaches them.
		GameObject main = O("main", null, typeof(SceneControl));
		GameObject hero = O("daxia_main", main, typeof(daxia), typeof(Rigidbody));
		hero.layer = 8;
		GameObject xxx = O("xxx", hero, typeof(Animation));
		Many(xxx, "daxia_m main_head JiqiDh jianguang");
		GameObject blade = O("blade", xxx, typeof(Collider), typeof(MeleeWeaponTrail));
		blade.layer = 10;
		for (int i = 1; i <= 12; i++) O("jian" + i, blade).layer = 10;
		((GameObject)Resources.Load("daoguang")).tag = "dao";   // the slash a hurt hero drops (daxia.Hurt)
		// The road pieces a run lays are tagged "road", by which GameEnd clears them.
		foreach (string p in ("dixia_road1 dixia_road2 dixia_road3 dixia_road4 dixia_road5 dixia_road6 dixia_proad1 dixia_proad4 tianRoad1 tianRoad2 "
			+ "tianProad2 tianProad3 tianProad4 men qiao1 qiao2 qiao3 boss_road1 boss_road2 sui_road/sui_road1 sui_road/sui_road2 sui_road/sui_road3 "
			+ "sui_road/sui_road4 sui_road/sui_road5 sui_road/sui_proad1 sui_road/suiroad_bagua sui_road/suiroad_liekai sui_road/suiroad_liekai2 "
			+ "sui_road/binroad1 sui_road/binroad2 sui_road/binroad3 sui_road/binproad1 sui_road/binproad2 sui_road/binproad3 sui_road/binqiao "
			+ "sui_road/binqiao1 sui_road/binqiao3").Split(' '))
			((GameObject)Resources.Load(p)).tag = "road";
		Many(hero, "fangxiang target");
		O("wudi", hero, typeof(Collider));
		O("Knife", main, typeof(knife));
		GameObject cams = O("Cameras", main);
		GameObject cam = O("GameCamera", cams, typeof(Camera), typeof(BlurEffect), typeof(GrayscaleEffect), typeof(GlowEffect), typeof(CC_RadialBlur));
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0f, 8.64515f, -12.47436f);
		cam.transform.localEulerAngles = new Vector3(24.5f, 0f, 0f);
		foreach (Behaviour b in new Behaviour[] { cam.GetComponent<BlurEffect>(), cam.GetComponent<GrayscaleEffect>(), cam.GetComponent<GlowEffect>(), cam.GetComponent<CC_RadialBlur>() }) b.enabled = false;
		Many(cams, "JiHun SuiBack BinBack DiBack TianBack");
		O("Follow", main, typeof(follow));

		// Sound sources, each found by its name or referenced by the field it is named after.
		Many(O("Sounds", null), "bgm1 bgm2 baohes bossBos1 bossBos2 bossBos3 bossDies bossMenus1 bossMenus2 bossTurns burns dies "
			+ "eatgolds eatybs effectEnds eyeopens g1deads gattacks guaizafeis heals hitta hunshis jias jiqi_l1s jiqi_l2s jiqiquxiaos "
			+ "jiqizhan1s jiqizhan2s jumps nomanas pojias remps shoujis switch_cjs wudis wuxianmos xiaguns "
			+ "exS bos cais shans jiqizhongs jiqiwans hitem", typeof(AudioSource));

		GameObject mcObj = O("MenuControl", null, typeof(MenuControl));
		O("wuqiList", O("WuqiCamera", null, typeof(Camera)));

		// The NGUI interface: title screen, menu with its store panels, dialogs, battle HUD, results.
		GameObject ui = O("UI", null);
		Many(ui, "PlayB MenuB bottom Logo heixian");
		Many(ui, "LogoBackG mopian longl longr", TP);
		O("xxx_eye", O("xxxGroup", ui, TP));

		GameObject menu = O("MainMenu", ui, TT, typeof(MainMenu));
		Many(menu, "goldNumL hunshiNumL", L);
		O("HomeBackB", menu);
		Many(O("HomeM", menu), "StartRun bgmBf bgmBt yinxiaoBf yinxiaoBt jcBf jcBt");
		GameObject store = O("StoreM", menu);
		foreach (string p in new[] { "sword", "armor", "xue", "mo" })
		{
			O("L1", O(p + "Levels", store, typeof(Levels)), typeof(UISlider));
			O(p + "Pri", store, L);
			Many(store, p + "Add " + p + "Max");
		}
		Many(store, "HeroLvl jianL1 jianL2 xueL1 xueL2 qiL1 qiL2 renL1 renL2", L);
		int[] lockLevel = { 5, 5, 10, 10, 15, 15, 20, 25, 30, 40 };   // SceneControl's JnUnlockLevel
		for (int i = 0; i < 10; i++)
		{
			GameObject jn = O("JiNeng" + i, store, typeof(JiNeng));
			Many(jn, "JnLock JnInfo JnStar");
			O("JnPri", O("JnButton", jn), L);
			JiNeng c = jn.GetComponent<JiNeng>();
			c.JnType = i;
			c.LockLevel = lockLevel[i];
			c.JnPrice = 1000 * lockLevel[i];
		}
		Many(O("GetGoldsM", menu), "GetGbackB1 GetGbackB2");
		Many(O("StatM", menu), "highDisL highScoreL totalDisL totalTimesL xg1TjL xg2TjL xg3TjL zg1TjL dg1TjL dg2TjL boss1TjL", L);
		GameObject wuqi = O("wuqiM", menu);
		GameObject info = O("JianInfo", wuqi);
		int[] price = { 0, 2000, 3000, 5000, 8000, 12000, 20000, 30000, 50000, 80000, 100000, 150000 };
		for (int i = 0; i < 12; i++)
		{
			GameObject j = O("J" + (i + 1) + "info", info, typeof(JianInfo));
			j.transform.localPosition = new Vector3(600f * i, 0f, 0f);
			O("priceL", O("BuyInfo", j), L);
			Many(j, "jianIntro UnlockInfo ZbInfo YZbInfo");
			JianInfo c = j.GetComponent<JianInfo>();
			c.JianType = i;
			c.JianPrice = price[i];
		}
		O("SwitchProduct", wuqi, typeof(SwitchProduct));
		Many(wuqi, "leftB rightB JianLocker");

		GameObject box = O("MessageBox", ui);
		Many(box, "messageL1 messageL2 messageL3 messageL4 messageL5", L);
		O("MessageButton", box);
		Many(ui, "ConfirmM1 ConfirmM2 ConfirmM3");

		GameObject hud = O("ZhandouUI", ui);
		O("PauseButton", hud, typeof(PauseButton));
		Many(hud, "bloodBar manaBar", typeof(Bar));
		GameObject fs = O("FenshuLan", hud, typeof(FenshuLan));
		O("backT", fs, S).transform.localPosition = new Vector3(-380f, 290f, 0f);
		O("sL", fs, L);
		Many(hud, "gL LvL", L);
		O("shanOb", hud, S);
		Many(ui, "hongPinS noManaS", S);
		GameObject combo = O("ComboUI", ui);
		O("ComboB", combo, S);
		O("comboL", combo, L);
		Many(ui, "baojiL shanbiL", L, TP);
		O("disHintL", ui, L, TS);
		Many(O("ResM", ui), "ResTL UseHunshiL", L);
		O("ResumeM", ui, TT);
		O("ResumeTL", ui, L);
		GameObject end = O("GameEndM", ui, TT);
		Many(end, "DisL_E ScoreL_E GoldsL_E KillCountL_E ExpL_E GELvL", L);
		O("ExpBar", end, typeof(Bar));
		GameObject unlock = O("newUnlockL", end);
		for (int i = 1; i <= 8; i++) O("unlock_" + i, unlock, S, TP, TS);
		O("newHighscore", end, TP, TS);
		O("GameEndButtons", end);
		O("BossBloodBar", O("BossInfo", ui), typeof(Bar));
		O("moveDisL", ui, L);

		// The tutorial's prefab (SceneControl instantiates Resources "Tips", then finds tipL1..7).
		GameObject tips = (GameObject)Resources.Load("Tips");
		for (int i = 1; i <= 7; i++)
		{
			GameObject tip = Part("tipL" + i, tips);
			tip.AddComponent<UILabel>();
			if (i < 7) Part("TipButton", tip).AddComponent<TipButton>();
		}

		// Inspector references and values.
		SceneControl sc = main.GetComponent<SceneControl>();
		MenuControl mc = mcObj.GetComponent<MenuControl>();
		daxia dx = hero.GetComponent<daxia>();
		knife kf = C<knife>("Knife");
		Set(sc, "cameraM", cams);
		Set(sc, "exS", C<AudioSource>("exS"));
		Set(sc, "Mc", mcObj);
		Set(sc, "_mc", mc);
		Set(sc, "_dx", dx);
		Set(sc, "_ge", C<GrayscaleEffect>("GameCamera"));
		Set(sc, "_tw", blade.GetComponent<MeleeWeaponTrail>());
		Set(sc, "_glow", C<GlowEffect>("GameCamera"));
		sc.ini_speed = 12f;

		Set(dx, "_sc", sc);
		Set(dx, "_mc", mc);
		Set(dx, "_kf", kf);
		Set(dx, "_bladeCl", blade.GetComponent<Collider>());
		Set(dx, "cameraT", cams.transform);
		Set(dx, "FollowT", G("Follow").transform);
		Set(dx, "shanOb", G("shanOb"));
		foreach (string n in new[] { "gL", "sL", "comboL" }) Set(dx, n, C<UILabel>(n));
		foreach (string n in new[] { "hongPinS", "noManaS" }) Set(dx, n, C<UISprite>(n));
		foreach (string n in new[] { "bloodBar", "manaBar" }) Set(dx, n, C<Bar>(n));
		foreach (string n in new[] { "bos", "cais", "shans", "jiqizhongs", "jiqiwans" }) Set(dx, n, C<AudioSource>(n));
		foreach (string n in new[] { "dg_red", "dg_yellow", "dg_blue" }) Set(dx, n, new Texture { name = n });
		Set(dx, "dg_material", new Material { name = "dg_material" });
		dx.speed = 2f;

		Set(kf, "_daxia", dx);
		Set(kf, "_sc", sc);
		kf.hitem = C<AudioSource>("hitem");
		Set(mc, "StartRun", G("StartRun"));
		Set(menu.GetComponent<MainMenu>(), "_mc", mc);
		PauseButton pause = C<PauseButton>("PauseButton");
		Set(pause, "_dx", dx);
		Set(pause, "mainG", main);
		FenshuLan lan = fs.GetComponent<FenshuLan>();
		Set(lan, "backT", G("backT"));
		Set(lan, "textT", C<UILabel>("sL"));
		lan.ini_x = -380f;
		lan.min_x = -580f;
		lan.max_x = -370f;

		// NGUI tweens: wait until played; three report their end as the scene wires them.
		foreach (UITweener t in tweens) { t.duration = 0.3f; t.enabled = false; }
		Receiver(C<TweenScale>("disHintL"), main, "DisHintEnd");
		Receiver(C<TweenPosition>("baojiL"), hero, "CloseBaoji");
		Receiver(C<TweenPosition>("shanbiL"), hero, "CloseShanbi");
		// The menus slide in from above to the interface's root (the other way they go by iTween).
		GameObject up = O("TweenFrom", ui);
		up.transform.localPosition = new Vector3(0f, 960f, 0f);
		foreach (string n in new[] { "MainMenu", "ResumeM", "GameEndM" })
		{
			TweenTransform t = C<TweenTransform>(n);
			t.from = up.transform;
			t.to = ui.transform;
		}
		TweenScale hint = C<TweenScale>("disHintL");
		hint.from = Vector3.zero;
		hint.to = new Vector3(1f, 1f, 1f);
	}

	static void Receiver(UITweener t, GameObject receiver, string method)
	{
		t.eventReceiver = receiver;
		t.callWhenFinished = method;
	}
}
