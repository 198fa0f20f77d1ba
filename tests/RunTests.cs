// Jobs G1, G2, G3, G12, G13, G14, G15 (a run from start to results) and the rules they rest on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game;

/// <summary>
/// Drives whole runs of the game through a Host that takes newline-separated text commands and
/// returns what the game printed, then checks that text, the UI objects that are active and the
/// saved prefs. The helpers read that output: Get takes the value after "=", Z and X pull
/// coordinates out of a "show" line, and Spawns turns "[spawn] name (x, y, z)" lines into name and
/// z pairs. Roads keeps only the names listed in Tian, Other and Boss, in spawn order. Run and
/// Results start a run with extra pref lines slipped in before StartGame. Until and EnterGate move
/// frames forward in batches until a gate spawns and the hero has passed into it.
/// </summary>
public class RunTests
{
	// A normal run: first start, the tutorial switched off on the menu, then the PlayB chain.
	static Host Run(string setup = "")
	{
		// The seed is fixed before the run starts, so the roads and monsters come out the same on
		// each call; the tests compare exact z values and counts.
		Host h = Game.Start();
		UnityEngine.Random.seed = 7;
		// `setup` sits just before "frames 15", so it must end in "\n", as in "prefs jn_3000s
		// 1\n"; prefs set there are in place before StartGame.
		h.Do("send MenuControl OpenMainMenu\nsend MenuControl SwitchJc\n" + setup + "frames 15\nsend MenuControl StartGame\nframes 40");
		return h;
	}

	static float Get(Host h, string what)
	{
		// Splits the reply at '=' and parses the second part with the invariant culture, so
		// "RunDistance=245.3" gives 245.3; a reply with no '=' throws instead.
		return float.Parse(h.Do("get " + what).Split('=')[1], CultureInfo.InvariantCulture);
	}

	static float Dist(Host h) { return Get(h, "main SceneControl RunDistance"); }

	static float Z(Host h, string obj)
	{
		string s = h.Do("show " + obj);
		// Takes the third number of "pos=(x, y, z)", up to the closing parenthesis; if nothing
		// matches, the empty group makes float.Parse throw.
		return float.Parse(Regex.Match(s, @"pos=\([^,]+, [^,]+, ([^)]+)\)").Groups[1].Value, CultureInfo.InvariantCulture);
	}


	/// <summary>
	/// The first number of the hero's position is its sideways place, which the tilt checks
	/// compare.
	/// </summary>
	static float X(Host h) { return float.Parse(Regex.Match(h.Do("show daxia_main"), @"pos=\(([^,]+),").Groups[1].Value, CultureInfo.InvariantCulture); }

	// Runs frames until the output holds `needle`; returns all that was printed.
	static string Until(Host h, string needle, int maxFrames)
	{
		string o = "";
		// Works in batches of 10 frames and keeps every batch's output, so callers can parse all
		// spawns seen on the way. The needle can appear up to 9 frames before the loop notices,
		// and maxFrames 4000 allows at most 400 batches.
		for (int f = 0; f < maxFrames && !o.Contains(needle); f += 10) o += h.Do("frames 10") + "\n";
		Assert.Contains(needle, o);
		return o;
	}

	// [spawn] lines as (name, z).
	static List<(string name, float z)> Spawns(string o)
	{
		// The name is one token with no spaces, and the third number in the parentheses is taken
		// as z; lines in any other shape are skipped.
		return Regex.Matches(o, @"\[spawn\] (\S+) \([^,]+, [^,]+, ([^)]+)\)")
			.Select(m => (m.Groups[1].Value, float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture))).ToList();
	}

	/// <summary>
	/// Road-piece names grouped as the tests expect them: Tian for the opening scene, Other for the
	/// scenes after a gate, Boss for the boss scene.
	/// </summary>
	static readonly string[] Tian = { "tianRoad1", "tianProad2", "tianProad3", "tianProad4", "qiao1", "qiao2", "qiao3" };
	static readonly string[] Other = { "dixia_road1", "dixia_road2", "dixia_road3", "dixia_road4", "dixia_road5", "dixia_road6",
		"dixia_proad1", "dixia_proad4", "sui_road1", "sui_road2", "sui_proad1", "suiroad_bagua", "suiroad_liekai", "suiroad_liekai2",
		"sui_road3", "sui_road4", "sui_road5", "binroad1", "binroad2", "binroad3", "binproad1", "binproad2", "binproad3",
		"binqiao", "binqiao1", "binqiao3" };
	static readonly string[] Boss = { "boss_road1", "boss_road2" };
	/// <summary>
	/// Uses the last occurrence of the mark, so only what came after the latest gate is looked at.
	/// </summary>
	static string After(string o, string mark) { return o.Substring(o.LastIndexOf(mark) + mark.Length); }
	static List<string> Roads(string o) { return Spawns(o).Select(s => s.name).Where(n => Tian.Concat(Other).Concat(Boss).Contains(n)).ToList(); }

	// Waits for the gate, fits it with its script (the prefab's), lets the hero reach it and enters.
	static string EnterGate(Host h, string seen = "")
	{
		// Output a caller has already collected is reused if it holds the gate; otherwise the run
		// goes on for up to 4000 frames until one spawns.
		if (!seen.Contains("[spawn] men")) seen = Until(h, "[spawn] men", 4000);
		float gate = Spawns(seen).Last(s => s.name == "men").z;
		// Gives the spawned clone and its child "t" their scripts, so that entering and leaving
		// the gate are handled.
		string o = h.Do("spawn men(Clone) men\nspawn men(Clone)/t menT");
		while (Z(h, "main") < gate) o += h.Do("frames 5");
		// Only once main's z has reached the gate's z is the hero put into the gate's trigger.
		return o + h.Do("enter men(Clone) daxia_main");
	}

	[Fact]
	public void G1_PlayBSlidesMenuAwayOpensEyeAndStartsTheHero()
	{
		// Starts by hand instead of with Run, so each stage between StartGame and the running hero
		// can be seen, with jianType 3 set before the run.
		Host h = Game.Start();
		h.Do("send MenuControl OpenMainMenu\nsend MenuControl SwitchJc\nprefs jianType 3\nframes 15");
		Assert.True(Active(h, "StartRun") && Active(h, "MainMenu"));
		// After 14 frames the menu is still up and no eye sound has played, because the slide has
		// not finished yet.
		string o = h.Do("send MenuControl StartGame\nframes 14");
		Assert.True(Active(h, "MainMenu"));
		Assert.DoesNotContain("eyeopens", o);
		o = h.Do("frames 2");                                   // the 0.5 s tween ends: MoveUp
		Assert.Contains("[sound] eyeopens", o);
		Assert.False(Active(h, "MainMenu"));
		Assert.True(Active(h, "xxx_eye"));
		Assert.False(Active(h, "ZhandouUI"));
		o = h.Do("frames 20");                                  // eye, tweens, then StartGame
		Assert.Contains("[anim] xxx run", o);
		Assert.Contains("[sound] bgm1", o);
		Assert.True(Active(h, "ZhandouUI"));
		Assert.False(Active(h, "PlayB") || Active(h, "MenuB"));
		Assert.Equal("Lv1", Text(h, "LvL"));
		Assert.True(Active(h, "jian4"));
		Assert.False(Active(h, "jian1"));
		Assert.Equal(60f, Get(h, "main SceneControl xxx_att"));  // 40 + 2*0 + jianType 3's 20
		Assert.Contains("length=1", h.Do("show bloodBar"));
		float z = Z(h, "main");
		h.Do("frames 30");
		// Thirty frames move the hero 12 m; precision 1 compares the values rounded to one decimal
		// place.
		Assert.Equal(z + 12f, Z(h, "main"), 1);
	}

	[Fact]
	public void G2_WorldRunsLaysTianRoadEvery16mAndHints250m()
	{
		Host h = Run();
		string o = h.Do("frames 600");
		// While running, main's z and RunDistance agree.
		Assert.Equal(Z(h, "main"), Dist(h), 1);
		Assert.InRange(Dist(h), 240f, 250f);
		var roads = Spawns(o).Where(s => Roads(o).Contains(s.name)).ToList();
		// 600 frames at 12 m per 30 frames come to about 240 m, which is 15 pieces of 16 m, so a
		// count of 14 to 16 is allowed.
		Assert.InRange(roads.Count, 14, 16);
		Assert.All(roads, r => Assert.Contains(r.name, Tian));
		for (int i = 1; i < roads.Count; i++) Assert.Equal(16f, roads[i].z - roads[i - 1].z);
		// The hint is still empty at about 240 m and reads "250m" 30 frames later.
		Assert.Equal("", Text(h, "disHintL"));
		h.Do("frames 30");
		Assert.Equal("250m", Text(h, "disHintL"));
	}

	[Fact]
	public void G2_SceneSwitchLaysGateAndEnterMenChangesBackground()
	{
		Host h = Run();
		string o = Until(h, "[spawn] men", 3000);
		Assert.InRange(Dist(h), 1000f, 1400f);
		o = EnterGate(h, o);
		Assert.Contains("[sound] switch_cjs", o);
		Assert.Contains("[sound] bgm1", o);
		// In the gate (menT) the tilt steers not; leaving it within 0.2 s of entering goes unheard.
		float x = X(h);
		// Leaving the gate's trigger 3 frames after entering it is ignored, so the tilt leaves X
		// where it was.
		h.Do("enter men(Clone)/t daxia_main\ntilt 1\nframes 3\nexit men(Clone)/t daxia_main\nframes 3");
		Assert.Equal(x, X(h));
		// Leaving again a few frames later counts, and the held tilt of 1 then moves the hero to a
		// larger X.
		h.Do("frames 2\nexit men(Clone)/t daxia_main\nframes 3\ntilt 0");
		Assert.True(X(h) > x);
		Assert.Contains("enabled=True", h.Do("get GameCamera GlowEffect enabled"));
		Assert.Contains("enabled=False", h.Do("get TianBack Renderer enabled"));
		Assert.Contains("enabled=True", h.Do("get SuiBack Renderer enabled\nget BinBack Renderer enabled\nget DiBack Renderer enabled"));
		// Joins the earlier output with 40 more frames and keeps only what follows the last gate,
		// so only roads from the new scene are checked.
		o = After(o + h.Do("frames 40"), "[spawn] men");
		Assert.NotEmpty(Roads(o));
		Assert.All(Roads(o), r => Assert.Contains(r, Other));
		Assert.Contains("enabled=False", h.Do("get GameCamera GlowEffect enabled"));
		Assert.Contains("no object men(Clone)", h.Do("show men(Clone)"));   // removed 8 m behind
	}

	[Fact]
	public void G2_BossSceneIntroLoadBossThenNextScene()
	{
		// jn_3000s starts the run in scene 4 (see JnSkillsStartTheRunFurther), so the next gate
		// leads into the boss scene.
		Host h = Run("prefs jn_3000s 1\n");
		string o = Until(h, "[spawn] men", 3000);
		// Boss road pieces are laid as soon as the gate spawns, before the hero enters it.
		var after = Roads(After(o + h.Do("frames 60"), "[spawn] men"));
		Assert.NotEmpty(after);
		Assert.All(after, r => Assert.Contains(r, Boss));
		float d = Dist(h);
		o = EnterGate(h, o);
		Assert.Equal(d, Dist(h));                                 // no distance in the boss scene
		Assert.False(Active(h, "BossInfo"));
		Assert.Contains("[sound] switch_cjs", o);
		// The intro runs on set frame gaps: bossMenus1 within 46 frames, bossMenus2 within 15
		// more, BossInfo by 75 more, and the boss with bgm2 only in the 37 after that.
		o = h.Do("frames 46");
		Assert.Contains("[sound] bossMenus1", o);
		Assert.Contains("[sound] bossMenus2", h.Do("frames 15"));
		o = h.Do("frames 75");
		Assert.True(Active(h, "BossInfo"));
		Assert.DoesNotContain("[spawn] boss (", o);
		o = h.Do("frames 37");
		Assert.Contains("[spawn] boss (", o);
		Assert.Contains("[sound] bgm2", o);
		// Killing the boss hides BossInfo and brings the next gate within 300 frames; distance
		// grows again, and SceneCount goes from 4 through the boss's 5 to 6.
		h.Do("send main BossKilled");
		Assert.False(Active(h, "BossInfo"));
		o = Until(h, "[spawn] men", 300) + h.Do("frames 30");
		Assert.Contains(Roads(o).Last(), Other.Concat(Tian));
		Assert.True(Dist(h) > d);
		Assert.Equal(6f, Get(h, "main SceneControl SceneCount"));
	}

	[Fact]
	public void G3_SpawnsGrowHarderWithDistanceAndKeepCooldowns()
	{
		string[] hard = { "zhongguai", "ddaguai", "ddaguai2", "cizhu2", "dici" };
		string[] items = { "chongci", "fullmana", "addBlood", "addMana", "hunshi" };
		Host h = Run();
		// 1800 frames at 12 m per 30 frames come to about 720 m, still under the 1000 m the hard
		// monsters need.
		var near = Spawns(h.Do("frames 1800")).Select(s => s.name).ToList();
		Assert.Contains("guai1", near);
		Assert.Contains("zhuangai", near);
		Assert.Empty(near.Intersect(hard.Concat(items)));         // under 1000 m; items wait 100 s
		var drop = Spawns(h.Do("frames 1500")).Where(s => items.Contains(s.name)).ToList();
		Assert.Single(drop);                                      // then one, and none for 50 s
		// The % 16 leaves how far into a 16 m road piece the item lies.
		Assert.Equal(6f, drop[0].z % 16);                         // 6 m into a road piece
		// A second run starts from 3000 m, where the hard monsters can appear.
		h = Run("prefs jn_3000s 1\n");
		var far = Spawns(h.Do("frames 1800"));
		Assert.Contains(far, s => s.name == "dici" || s.name == "cizhu2");
		var zg = far.Where(s => s.name == "zhongguai").Select(s => s.z).ToList();
		var dg = far.Where(s => s.name.StartsWith("ddaguai")).Select(s => s.z).ToList();
		Assert.NotEmpty(zg);
		Assert.NotEmpty(dg);
		// The smallest allowed gaps work out to 24 * 12 - 16 = 272 m for zhongguai and 36 * 12 -
		// 16 = 416 m for the ddaguai kinds.
		for (int i = 1; i < zg.Count; i++) Assert.True(zg[i] - zg[i - 1] >= 24 * 12 - 16);
		for (int i = 1; i < dg.Count; i++) Assert.True(dg[i] - dg[i - 1] >= 36 * 12 - 16);
		far = Spawns(h.Do("frames 1500"));                        // the boss scene (5th) drops items at a piece's start
		// Last throws if no gate spawned in these 1500 frames; items after it must sit exactly on
		// a piece boundary.
		Assert.Contains(far, s => items.Contains(s.name) && s.z > far.Last(m => m.name == "men").z && s.z % 16 == 0);
	}

	[Fact]
	public void G12_PauseButtonPausesResumeCountsDownRestartAndToMenu()
	{
		Host h = Run();
		string o = h.Do("press PauseButton\nrelease PauseButton");
		Assert.Contains("[ad] hideBanner(False)", o);
		Assert.True(Active(h, "ResumeM"));
		Assert.False(Active(h, "ZhandouUI"));
		// The two replies come back joined by a newline: blur on and bgm1 stopped while paused.
		Assert.Equal("enabled=True\nisPlaying=False", h.Do("get GameCamera BlurEffect enabled\nget bgm1 AudioSource isPlaying"));
		float z = Z(h, "main");
		h.Do("frames 30");
		Assert.Equal(z, Z(h, "main"));
		// ResumeGame starts a countdown from 3 that drops by one every 30 frames, and main does
		// not move until it ends.
		h.Do("send main ResumeGame\nframes 1");
		Assert.Equal("3", Text(h, "ResumeTL"));
		h.Do("frames 30");
		Assert.Equal("2", Text(h, "ResumeTL"));
		h.Do("frames 30");
		Assert.Equal("1", Text(h, "ResumeTL"));
		Assert.Equal(z, Z(h, "main"));
		o = h.Do("frames 31");
		Assert.Contains("[anim] xxx run", o);
		Assert.False(Active(h, "ResumeTL") || Active(h, "ResumeM"));
		Assert.True(Active(h, "ZhandouUI"));
		Assert.True(Z(h, "main") > z);
		// Restarting from the pause menu puts the hero back at 0, so 10 frames at 12 m per 30
		// frames give about 4 m.
		h.Do("frames 30\npress PauseButton\nrelease PauseButton\nsend main ReStartGame\nframes 10");
		Assert.False(Active(h, "ResumeM"));
		Assert.Equal(4f, Z(h, "main"), 1);                         // from the start again, running
		h.Do("press PauseButton\nrelease PauseButton\nsend main ToMenuConfirm");
		Assert.True(Active(h, "ConfirmM1"));
		h.Do("send main ToMenu\nframes 15");
		Assert.False(Active(h, "ConfirmM1") || Active(h, "ResumeM"));
		Assert.True(Active(h, "MainMenu") && Active(h, "StartRun"));
		// ToMenu puts main back at z 0.
		Assert.Equal(0f, Z(h, "main"));
	}

	[Fact]
	public void G13_DeathCountsDownRebornThenStoreThenResults()
	{
		Host h = Run();
		float z = Z(h, "main") + 60f;
		// Lays a proad piece with a Cube child 60 m ahead, whose Cube shows whether the blocks
		// come on after a reborn.
		h.Do($"spawn pr at 0 0 {z}\nspawn pr/Cube\nspawn pr proad\nframes 1");
		// The death animation shows within 29 frames, and the reborn panel only 2 frames after
		// that.
		Assert.Contains("[anim] xxx die", h.Do("send daxia_main Hurt 1000\nframes 29"));
		Assert.False(Active(h, "ResM"));
		h.Do("frames 2");
		Assert.True(Active(h, "ResM"));
		Assert.Equal("1", Text(h, "UseHunshiL"));
		Assert.Equal("3", Text(h, "ResTL"));
		Assert.Contains("[spawn] fuhuo", h.Do("send main ReBorn"));
		Assert.Equal("reborn=1", h.Do("prefs reborn"));
		Assert.False(Active(h, "ResM"));
		Assert.True(Active(h, "ZhandouUI"));
		// Two frames after the reborn the Cube is drawn; 95 frames later it is hidden again.
		Assert.Contains("enabled=True", h.Do("frames 2\nget pr/Cube Renderer enabled"));    // isBu
		Assert.Contains("enabled=False", h.Do("frames 95\nget pr/Cube Renderer enabled"));
		h.Do("send daxia_main Hurt 1000\nframes 31");
		// The second death in one run asks for 2 stones.
		Assert.Equal("2", Text(h, "UseHunshiL"));
		h.Do("send main ReBorn");
		Assert.True(Active(h, "ConfirmM2"));
		Assert.False(Active(h, "ResM"));
		h.Do("send main GoToStore");
		Assert.False(Active(h, "ConfirmM2"));
		Assert.True(Active(h, "GetGoldsM") && Active(h, "GetGbackB2"));
		// Coming back from the store reopens the reborn panel with its countdown restarted at 3;
		// it hands over to the results between 70 and 95 frames later.
		h.Do("send main StoreBack\nframes 20");
		Assert.False(Active(h, "MainMenu"));
		Assert.True(Active(h, "ResM"));
		Assert.Equal("3", Text(h, "ResTL"));
		h.Do("frames 70");
		Assert.False(Active(h, "GameEndM"));
		h.Do("frames 25");
		Assert.False(Active(h, "ResM"));
		Assert.True(Active(h, "GameEndM"));
		Assert.Equal("reborn=1", h.Do("prefs reborn"));
	}

	[Fact]
	public void G14_ResultsShowRunSaveRecordsLevelUpUnlockThenAgainOrMenu()
	{
		// Starts with 3900 exp and a best distance of 3500, so this run levels up and does not set
		// a new best.
		Host h = Run("prefs exp 3900\nprefs highDis 3500\n");
		// A road clone exists before the death, so its removal by GameEnd can be checked later.
		Assert.Contains("tianRoad1(Clone) active=True", h.Do("frames 300\nshow tianRoad1(Clone)"));
		h.Do("send daxia_main AddExp 300\nsend daxia_main AddGolds 40\nsend daxia_main Hurt 1000\nframes 31");
		int dist = (int)Dist(h);
		h.Do("frames 91");
		Assert.True(Active(h, "GameEndM"));
		Assert.Equal(dist.ToString(), Text(h, "DisL_E"));
		Assert.Equal("40", Text(h, "GoldsL_E"));
		Assert.Equal("1", Text(h, "KillCountL_E"));
		Assert.Equal("300", Text(h, "ExpL_E"));
		Assert.Equal("Lv4", Text(h, "GELvL"));
		Assert.Contains("length=0.943", h.Do("show ExpBar"));     // (3900-2250)/(4000-2250)
		string score = Text(h, "ScoreL_E");
		// After about 120 frames the records are already saved: exp 3900 + 300 = 4200, totalTimes
		// 1, and highDis stays at 3500 because the run is shorter.
		Assert.Equal($"exp=4200\ngolds=540\ntotalTimes=1\ntotalDis={dist}\nhighDis=3500\nhighScore={score}",
			h.Do("prefs exp\nprefs golds\nprefs totalTimes\nprefs totalDis\nprefs highDis\nprefs highScore"));
		Assert.False(Active(h, "GameEndButtons"));
		// In the next 110 frames the bar climbs to Lv5 with the jiqi_l1s sound, and only then do
		// the buttons and unlock icons show.
		string o = h.Do("frames 110");
		Assert.Contains("[sound] jiqi_l1s", o);
		Assert.Equal("Lv5", Text(h, "GELvL"));
		Assert.Equal("0", Text(h, "ExpL_E"));
		Assert.True(Active(h, "newHighscore") && Active(h, "newUnlockL") && Active(h, "GameEndButtons"));
		Assert.Contains("sprite=jn_lv5", h.Do("show unlock_1"));
		Assert.Contains("sprite=jn_lv5_b", h.Do("show unlock_2"));
		Assert.Contains("sprite=jiantubiao_2", h.Do("show unlock_3"));
		Assert.Contains("sprite=empty", h.Do("show unlock_4"));
		Assert.Equal("jn_doublejump_j=1\njn_1000s_j=1\njian2_j=1", h.Do("prefs jn_doublejump_j\nprefs jn_1000s_j\nprefs jian2_j"));
		Assert.Equal(0f, Z(h, "main"));                           // GameEnd reset the world
		Assert.Contains("no object tianRoad1(Clone)", h.Do("show tianRoad1(Clone)"));   // and cleared the road
		// ResetGame starts a fresh run, so the hero is about 4 m along after 10 frames with full
		// health.
		h.Do("send main ResetGame\nframes 10");
		Assert.False(Active(h, "GameEndM"));
		Assert.True(Active(h, "ZhandouUI"));
		Assert.Equal(4f, Z(h, "main"), 1);
		Assert.Contains("length=1", h.Do("show bloodBar"));
		h.Do("send daxia_main Hurt 1000\nframes 130\nsend main ToMenu2\nframes 15");
		Assert.False(Active(h, "GameEndM"));
		Assert.True(Active(h, "MainMenu") && Active(h, "StartRun"));
		Assert.False(Active(h, "HomeBackB"));
		// Each run that reaches the results adds one to totalTimes.
		Assert.Equal("totalTimes=2", h.Do("prefs totalTimes"));
	}

	// Waits for a tip to pause the game, then answers it with the TipButton (live after 1 s).
	static void Tip(Host h, int n, int frames = 91)
	{
		// Waits `frames` frames for the tip, then checks that 31 more frames leave main still, so
		// the game really is paused.
		h.Do("frames " + frames);
		Assert.True(Active(h, "tipL" + n));
		Assert.False(Active(h, "ZhandouUI"));
		float z = Z(h, "main");
		h.Do("frames 31");
		Assert.Equal(z, Z(h, "main"));
		h.Do("press TipButton\nrelease TipButton");
		Assert.False(Active(h, "tipL" + n));
	}

	// Tip 1 of the tutorial, dismissed; then a coin of the gold it lays is taken (FinishTip1).
	static void TakeTutorialCoin(Host h)
	{
		// The first tip comes 80 frames after StartGame, sooner than the 91 frames used for the
		// later tips.
		Tip(h, 1, 80);
		Assert.True(Active(h, "ZhandouUI"));
		// First throws if no goldG1 spawns within these 45 frames.
		var gold = Spawns(h.Do("frames 45")).First(s => s.name == "goldG1");   // AddTip1: gold to take
		// Builds a coin object with a golds script at the spawned gold's z and puts the hero into
		// it.
		h.Do($"spawn g/gold_m\nspawn g golds adg=5 at 0 1.6 {gold.z}\nframes 1\nenter g daxia_main");
	}

	[Fact]
	public void G15_TutorialTipsPauseUntilTipButtonAndTheGateEndsIt()
	{
		Host h = Game.Start();
		// Without SwitchJc the tutorial stays on, unlike in Run.
		h.Do("send MenuControl OpenMainMenu\nframes 15\nsend MenuControl StartGame");
		TakeTutorialCoin(h);
		Tip(h, 2);
		Assert.Matches(@"\[spawn\] (zhuangai|cilun3) ", h.Do("frames 45"));   // AddTip2: things to jump
		// A swipe upward of 80 pixels makes the hero jump; a downward one later dodges.
		h.Do("touch began 480 320\ntouch moved 480 400\nframes 20");   // the hero jumps: FinishTip2
		Tip(h, 3);
		Assert.Contains("[spawn] penhuo", h.Do("frames 45"));      // AddTip3: fire to dodge
		h.Do("touch began 480 320\ntouch moved 480 200");   // the hero dodges: FinishTip3
		Tip(h, 4);
		Assert.Contains("guai1 (", h.Do("frames 45"));       // AddTip4: monsters to kill
		float z = Z(h, "main") + 20;
		// Builds a guai1 with its scripts 20 m ahead and puts the blade into its "s" part, which
		// kills it.
		h.Do($"spawn a/gw4/gw4_m\nspawn a/s guai1s\nspawn a/t guai1t\nspawn a guai1 at 0 0.5 {z}\nframes 2\nenter a/s blade\nframes 12");   // a kill: FinishTip4
		Tip(h, 5);
		Assert.True(Active(h, "tipL6"));                          // 5 leads to 6, still paused
		Tip(h, 6, 0);
		Assert.True(Active(h, "ZhandouUI"));
		// During the tutorial RunDistance stays at 0 even while monsters spawn.
		Assert.Contains("[spawn] zhongguai", Until(h, "[spawn] zhongguai", 200));
		Assert.Equal(0f, Dist(h));
		Assert.Equal("isFirstRun=0", h.Do("prefs isFirstRun"));
		z = Z(h, "main") + 20;
		// Builds a zhongguai 20 m ahead, presses it to open a wound, then drags across the wound
		// three times.
		h.Do($"spawn zg/zg/gw7_m\nspawn zg/blood UISlider\nspawn zg/s\nspawn zg/taphuan\nspawn zg zhongguai at 0 0.5 {z}\nframes 5\npress zg\n"
			+ "spawn zg/xiaoshangkou(Clone)/sks/sk/shanghen\nspawn zg/xiaoshangkou(Clone) xiaoshangkou\nframes 25" + string.Concat(Enumerable.Repeat("\npress xiaoshangkou(Clone)\ndrag xiaoshangkou(Clone) 200 0\nrelease xiaoshangkou(Clone)", 3)));
		h.Do("frames 20");                                        // the zhongguai dies: FinishTip5
		Assert.Equal("isFirstRun=1", h.Do("prefs isFirstRun"));
		Assert.True(Active(h, "tipL7"));
		EnterGate(h);
		Assert.False(Active(h, "tipL7"));
		h.Do("frames 30");
		Assert.InRange(Dist(h), 13f, 15f);                        // 14 m/s since the zhongguai's slow motion
	}

	[Fact] // G15, issue 11
	public void TutorialCoinFinishesTip1WithSoundEffectsOff()
	{
		Host h = Game.Start();
		// SwitchYinxiao turns sound effects off before the run; the coin must still end Tip1.
		h.Do("send MenuControl OpenMainMenu\nsend MenuControl SwitchYinxiao\nframes 15\nsend MenuControl StartGame");
		Assert.Equal("isYinxiaoOn=False", h.Do("get main SceneControl isYinxiaoOn"));
		TakeTutorialCoin(h);
		Assert.Equal("isTip1=False", h.Do("get main SceneControl isTip1"));
		Tip(h, 2);
	}

	[Fact]
	public void JnSkillsStartTheRunFurther()
	{
		// Each tuple gives the skill prefs, the distance the run should start from, the expected
		// SceneCount and the expected starting score.
		foreach (var (keys, dist, scene, score) in new[] { ("", 0, 1, 0), ("jn_1000s", 1000, 2, 2000),
			("jn_1000s jn_3000s", 3000, 4, 6000), ("jn_1000s jn_3000s jn_10000s", 10000, 11, 20000) })
		{
			Host h = Run(string.Concat(keys.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(k => "prefs " + k + " 1\n")));
			// Forty frames after StartGame the hero has gone 2 to 4 m past the skill's starting
			// distance.
			Assert.InRange(Dist(h) - dist, 2f, 4f);
			Assert.Equal(scene, Get(h, "main SceneControl SceneCount"));
			Assert.InRange(Get(h, "daxia_main daxia score") - score, 4f, 8f);
			if (dist != 10000) continue;
			// With all three skills, a run started by ResetGame after GameEnd also begins from
			// 10000 m.
			h.Do("send daxia_main Hurt 1000\nframes 130\nsend main ResetGame\nframes 10");   // GameEnd too
			Assert.InRange(Dist(h) - dist, 3f, 5f);
		}
	}

	[Fact]
	public void SceneSwitchesEvery1000To1300mAndTheFifthSceneIsTheBoss()
	{
		Host h = Run("prefs jn_1000s 1\n");
		// jn_1000s starts the run in scene 2, so three gates in 9000 frames lead into scenes 3, 4
		// and the boss scene 5.
		string o = h.Do("frames 9000");
		var s = Spawns(o);
		var gates = s.Select((x, i) => (x, i)).Where(p => p.x.name == "men").ToList();
		Assert.Equal(3, gates.Count);                             // scenes 3, 4, then 5: the boss
		float last = 0f;
		foreach (var g in gates)
		{
			// Each gap from the previous gate, starting from z 0, must fall between 984 and 1380
			// m.
			Assert.InRange(g.x.z - last, 1000f - 16f, 1300f + 80f);
			last = g.x.z;
		}
		// Finds the first road piece spawned after gate k.
		string Next(int k) { return s.Skip(gates[k].i + 1).Select(x => x.name).First(n => Tian.Concat(Other).Concat(Boss).Contains(n)); }
		Assert.Contains(Next(0), Other);
		Assert.DoesNotContain(Next(1), Boss);
		Assert.Contains(Next(2), Boss);
		Assert.Equal(5f, Get(h, "main SceneControl SceneCount"));
	}

	// Dies after gaining `exp` (none: no AddExp) and returns once the end buttons are up.
	static Host Results(string prefs, int exp)
	{
		Host h = Run(prefs);
		// With exp 0 no AddExp is sent; 250 frames after the death are enough for the end buttons
		// to show.
		h.Do((exp > 0 ? "send daxia_main AddExp " + exp + "\n" : "") + "send daxia_main Hurt 1000\nframes 250");
		Assert.True(Active(h, "GameEndButtons"));
		return h;
	}

	[Fact]
	public void GetUnlockByLevelRecordsAndKillsOnlyWhenExpWasGained()
	{
		// Records set before each run, shared by both runs; the second run gains no exp and
		// unlocks nothing.
		string records = "prefs highDis 3000\nprefs xg1 100\nprefs xg2 99\nprefs zg1 50\nprefs boss1 1\nprefs dg1 49\nprefs dg2 100\n";
		Host h = Results(records + "prefs exp 22400\nprefs jn_doublejump_j 1\n", 100);    // to exp 22500: Lv10
		string[] sprites = { "jn_lv5_b", "jn_lv10", "jn_lv10_b", "jiantubiao_2", "jiantubiao_3", "jiantubiao_6", "jiantubiao_7", "jiantubiao_10" };
		for (int i = 0; i < 8; i++) Assert.Contains("sprite=" + sprites[i], h.Do("show unlock_" + (i + 1)));
		Assert.Equal("jn_1000s_j=1\njn_bo_j=1\njn_3000s_j=1\njn_jiqi_j=0\njian2_j=1\njian3_j=1\njian4_j=0\njian6_j=1\njian7_j=1\njian8_j=0\njian9_j=0\njian10_j=1",
			h.Do("prefs jn_1000s_j\nprefs jn_bo_j\nprefs jn_3000s_j\nprefs jn_jiqi_j\nprefs jian2_j\nprefs jian3_j\nprefs jian4_j\nprefs jian6_j\nprefs jian7_j\nprefs jian8_j\nprefs jian9_j\nprefs jian10_j"));

		h = Results(records, 0);
		Assert.False(Active(h, "newUnlockL"));
		Assert.Equal("jian2_j=0\njian10_j=0", h.Do("prefs jian2_j\nprefs jian10_j"));
	}

	[Fact]
	public void ExpBarClimbsLevelsByLvExp()
	{
		Host h = Run("prefs exp 250\n");
		// 250 + 2100 gives 2350 exp; the results start at Lv2 with an empty bar.
		string o = h.Do("send daxia_main AddExp 2100\nsend daxia_main Hurt 1000\nframes 122");
		Assert.Equal("Lv2", Text(h, "GELvL"));                   // LvExp(2) = 250: the bar starts empty
		Assert.Contains("length=0 ", h.Do("show ExpBar") + " ");
		o = h.Do("frames 60");
		// Two level-up sounds within 60 frames take Lv2 to Lv4.
		Assert.Equal(2, Regex.Matches(o, @"\[sound\] jiqi_l1s").Count);
		Assert.Equal("Lv4", Text(h, "GELvL"));                   // 2350: past 1000 and 2250
		float bar = float.Parse(Regex.Match(h.Do("show ExpBar"), @"length=(\S+)").Groups[1].Value, CultureInfo.InvariantCulture);
		// 2350 - 2250 = 100 of the 4000 - 2250 = 1750 needed, so the bar is about 0.057; the range
		// allows up to 150/1750.
		Assert.InRange(bar, 100f / 1750f, 150f / 1750f);
		Assert.Equal("exp=2350", h.Do("prefs exp"));
	}

	[Fact]
	public void RebornTakesExactlyUseHsCountStones()
	{
		// With one stone and one asked for, ReBorn revives and uses up that stone.
		Host h = Run("prefs reborn 1\n");
		h.Do("send daxia_main Hurt 1000\nframes 31");
		Assert.Equal("1", Text(h, "UseHunshiL"));
		h.Do("send main ReBorn");                                 // 1 stone, 1 asked: back
		Assert.False(Active(h, "ResM") || Active(h, "ConfirmM2"));
		Assert.Equal("reborn=0", h.Do("prefs reborn"));
		h.Do("frames 60\nsend daxia_main Hurt 1000\nframes 31\nprefs reborn 1\nsend main ReBorn");
		// With one stone and two asked, ConfirmM2 opens instead; after CancelSave, two stones are
		// enough.
		h.Do("send main CancelSave\nprefs reborn 2\nsend main ReBorn");   // 2 stones, 2 asked: back
		Assert.False(Active(h, "ResM") || Active(h, "ConfirmM2"));
		Assert.Equal("reborn=0", h.Do("prefs reborn"));
	}

	[Fact]
	public void NoDeathInTheTutorial()
	{
		Host h = Game.Start();
		h.Do("send MenuControl OpenMainMenu\nframes 15\nsend MenuControl StartGame");
		Tip(h, 1, 80);
		// Moving the hero to y -1 makes it fall and die, but the tutorial shows no result panels
		// and restores full health.
		string o = h.Do($"spawn daxia_main at 0 -1 {Z(h, "main")}\nframes 60");  // a fall
		Assert.Contains("[anim] xxx die", o);
		Assert.False(Active(h, "ResM") || Active(h, "GameEndM"));
		Assert.Contains("length=1", h.Do("show bloodBar"));
		Assert.Contains("pos=(0, 2.2,", h.Do("show daxia_main"));   // ResetG put the hero back
	}
}
