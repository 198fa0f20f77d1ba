// Jobs G4-G11: the hero (daxia) and the knife in a started run, driven by touches, tilt, keys and
// the messages the world sends the hero; then the rules those jobs rest on.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game;

public class HeroTests
{
	const string Tap = "touch began 480 320\ntouch ended 480 320";       // straight above the hero
	const string Up = "touch began 480 320\ntouch moved 480 400";
	const string Down = "touch began 480 320\ntouch moved 480 200";

	// G1 on fresh prefs: a normal run (or the tutorial), with the prefs given set before the start.
	static Host Run(string prefs = "", bool tutorial = false)
	{
		return Game.Run(string.Join("\n", prefs.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(p => "prefs " + p.Replace('=', ' '))), 120, tutorial);
	}

	static string Length(Host h, string bar, string first = "") { return Regex.Match(h.Do(first + "\nshow " + bar), "length=(\\S+)").Groups[1].Value; }
	static string Alpha(Host h, string sprite) { return Regex.Match(h.Do("show " + sprite), "alpha=(\\S+)").Groups[1].Value; }
	static float Score(Host h) { return float.Parse(h.Do("get daxia_main daxia score").Substring(6), System.Globalization.CultureInfo.InvariantCulture); }

	// G4
	[Fact]
	public void TapAttacksWithTheKnifeAndCostsMana()
	{
		Host h = Run();
		string seen = h.Do(Tap);
		Assert.Contains("[anim] xxx attack_tb", seen);
		Assert.Contains("[spawn] daoguang", seen);
		Assert.Contains("[sound] hitem", seen);
		Assert.Equal("0.958", Length(h, "manaBar"));   // 120 - 5
	}

	// G5
	[Fact]
	public void SwipeUpJumpsAndDoubleJumpsWithTheSkill()
	{
		Host h = Run("jn_doublejump=1");
		string seen = h.Do(Up + "\nframes 1");
		Assert.Contains("[anim] xxx jumpup", seen);
		Assert.Contains("[sound] jumps", seen);
		Assert.Equal("velocity=(0, 12, 0)", h.Do("get daxia_main Rigidbody velocity"));
		seen = h.Do("frames 6\n" + Up + "\nframes 1");
		Assert.Contains("[anim] xxx doublejump", seen);
		Assert.Contains("[spawn] djumpground", seen);
		Assert.Equal("velocity=(0, 9.8, 0)", h.Do("get daxia_main Rigidbody velocity"));
		Assert.Contains("[anim] xxx jumpdown queued", h.Do("frames 30"));
	}

	// G6
	[Fact]
	public void SwipeDownDodgesAndInTheJumpWindowFiresBo()
	{
		Host h = Run("jn_bo=1");
		h.Do("spawn sp1 ci2\nspawn sp2 ci2\nframes 1");   // spikes that hurt a hero who is not dodging
		string seen = h.Do(Down);
		Assert.Contains("[anim] xxx shan", seen);
		Assert.Contains("[sound] xiaguns", seen);
		Assert.DoesNotContain("bandao", h.Do("frames 8\nenter sp1 daxia_main"));
		Assert.Contains("[anim] xxx bandao", h.Do("frames 2\nenter sp2 daxia_main"));

		seen = h.Do("frames 20\n" + Up + "\nframes 7\n" + Down);
		Assert.Contains("[anim] xxx bo", seen);
		Assert.Contains("[sound] shans", seen);
		Assert.DoesNotContain("[anim] xxx shan", seen);
		Assert.Equal("0.667", Length(h, "manaBar"));   // 120 - 40
		seen = h.Do("frames 80");
		Assert.Contains("[spawn] bullet 11", seen);
		Assert.Contains("[sound] bos", seen);
	}

	// G7
	[Fact]
	public void HoldChargesInThreeLevelsAndReleaseStrikes()
	{
		Host h = Run("jn_jiqi=1");
		string seen = h.Do("touch began 480 320\ntouch stationary 480 320 7");
		Assert.Contains("[anim] xxx jiqi", seen);
		Assert.Contains("[sound] jiqizhongs", seen);
		Assert.Equal("0.667", Length(h, "manaBar"));
		seen = h.Do("touch stationary 480 320 18");
		Assert.Contains("[sound] jiqi_l1s", seen);
		Assert.DoesNotContain("jiqi_l2s", seen);
		seen = h.Do("touch stationary 480 320 18");
		Assert.Contains("[sound] jiqi_l2s", seen);
		Assert.Contains("[sound] jiqiwans", seen);
		seen = h.Do("touch ended 480 320");
		Assert.Contains("[anim] xxx jiqizhan", seen);
		Assert.Contains("[spawn] jiqiBo2", seen);
		Assert.Contains("[sound] jiqizhan2s", seen);
		Assert.DoesNotContain("attack_", seen);
	}

	// G8
	[Fact]
	public void TiltSteersHeroCameraAndFollowAndEditorKeysAndMouseWork()
	{
		Host h = Run();
		string seen = h.Do("tilt 0.5\nframes 30\ntilt 0\nshow daxia_main\nshow Cameras\nshow Follow");
		Assert.Matches("daxia_main active=True pos=\\(2, 3.2, ", seen);
		Assert.Matches("Cameras active=True pos=\\(2, 0.5, ", seen);
		Assert.Matches("Follow active=True pos=\\(2, 0.5, ", seen);
		seen = h.Do("platform WindowsEditor\nkey left 15\nshow daxia_main\nshow Follow");
		Assert.Matches("daxia_main active=True pos=\\(0, 3.2, ", seen);
		Assert.Matches("Follow active=True pos=\\(0, 0.5, ", seen);
		Assert.Contains("[anim] xxx attack_rl", h.Do("mouse down 100 320\nmouse up 100 320"));
		Assert.Contains("[anim] xxx jumpup", h.Do("frames 20\nkey up"));
	}

	// G9
	[Fact]
	public void HurtHealAndDeath()
	{
		Host h = Run();
		string seen = h.Do("send daxia_main Hurt 40");
		Assert.Contains("[anim] xxx bandao", seen);
		Assert.Contains("[sound] daxia_main", seen);
		Assert.Equal("0.7", Length(h, "bloodBar"));    // 120 - 40/1.1
		Assert.Equal("0.2", Alpha(h, "hongPinS"));
		h.Do("send daxia_main Hurt 40");               // still invincible for 0.4 s
		Assert.Equal("0.7", Length(h, "bloodBar"));
		h.Do("frames 18");
		Assert.Equal("0", Alpha(h, "hongPinS"));
		Assert.Contains("blade active=True", h.Do("show blade"));   // the sword stays in hand
		seen = h.Do("send daxia_main EatBlood 30\nsend daxia_main EatMana 30");
		Assert.Contains("[spawn] heal", seen);
		Assert.Contains("[sound] heals", seen);
		Assert.Contains("[sound] remps", seen);
		Assert.Equal("0.95", Length(h, "bloodBar"));
		h.Do("send daxia_main EatBlood 500");
		Assert.Equal("1", Length(h, "bloodBar"));
		seen = h.Do("send daxia_main Hurt 500");
		Assert.Contains("[anim] xxx die", seen);
		Assert.Contains("[sound] dies", seen);
		Assert.Equal("0", Length(h, "bloodBar"));
		Assert.Equal("1", Alpha(h, "hongPinS"));
	}

	// G10
	[Fact]
	public void GoldScoreComboAndLabels()
	{
		Host h = Run();
		h.Do("send daxia_main AddGolds 100");
		Assert.Equal("100", Text(h, "gL"));
		h.Do("send daxia_main AddCombo\nsend daxia_main AddCombo");
		Assert.Contains("ComboUI active=False", h.Do("show ComboUI"));
		float before = Score(h);
		h.Do("send daxia_main AddCombo");
		Assert.Contains("ComboUI active=True", h.Do("show ComboUI"));
		Assert.Equal("3", Text(h, "comboL"));
		Assert.Equal(before + 60, Score(h), 2);
		h.Do("send daxia_main AddScore 5000\nframes 9");
		Assert.True(int.Parse(Text(h, "sL")) > 5000);
		h.Do("send daxia_main ComboZero");
		Assert.Contains("ComboUI active=False", h.Do("show ComboUI"));
		h.Do("send daxia_main Baoji 123.7");
		Assert.Contains("baojiL active=True pos=(0, 0, 0) text=123!", h.Do("show baojiL"));
		Assert.Contains("baojiL active=False", h.Do("frames 12\nshow baojiL"));
		Assert.Contains("shanbiL active=True", h.Do("send daxia_main Shanbi\nshow shanbiL"));
		Assert.Contains("shanbiL active=False", h.Do("frames 12\nshow shanbiL"));
	}

	// G11
	[Fact]
	public void ChongCiFullManaAndWudi()
	{
		Host h = Run();
		string seen = h.Do("send daxia_main ChongCi 5\nget wudi Collider enabled");
		Assert.Contains("[spawn] wudifire", seen);
		Assert.Contains("[sound] wudis", seen);
		Assert.Contains("enabled=True", seen);
		h.Do("frames 290\nsend daxia_main Hurt 40");
		Assert.Equal("1", Length(h, "bloodBar"));
		seen = h.Do("frames 20\nget wudi Collider enabled");
		Assert.Contains("[spawn] wudiEnd", seen);
		Assert.Contains("[sound] effectEnds", seen);
		Assert.Contains("enabled=False", seen);

		seen = h.Do("send daxia_main FullMana 5\n" + Tap + "\n" + Tap + "\nsend daxia_main BaoGuang");
		Assert.Contains("[spawn] fullmanaFire", seen);
		Assert.Contains("[sound] wuxianmos", seen);
		Assert.Equal(2, Regex.Matches(seen, "\\[sound\\] hitem").Count);
		Assert.Equal(2, Regex.Matches(seen, "\\[spawn\\] baoguang").Count);
		Assert.Equal("1", Length(h, "manaBar"));
		Assert.Contains("[spawn] fullmanaEnd", h.Do("frames 300"));

		h.Do("send daxia_main SetWudiOn\nsend daxia_main Hurt 40");
		Assert.Equal("1", Length(h, "bloodBar"));
		h.Do("send daxia_main SetWudiOff\nsend daxia_main Hurt 40");
		Assert.Equal("0.7", Length(h, "bloodBar"));
	}

	// Rules: the tap's angle from the hero picks the stroke; its cost is 5 x haomoLv, none under FullMana.
	[Fact]
	public void TapAngleChoosesTheStrokeAndManaCostFollowsTheSword()
	{
		Host h = Run();
		Assert.Contains("[anim] xxx attack_rl", h.Do("touch began 100 320\ntouch ended 100 320"));
		Assert.Contains("[anim] xxx attack_lr", h.Do("touch began 900 320\ntouch ended 900 320"));
		Assert.Contains("[anim] xxx attack_tb", h.Do("touch began 482 320\ntouch ended 482 320"));
		h = Run("jianType=5");                         // haomoLv 0.8: 4 of 270
		h.Do(Tap);
		Assert.Equal("0.985", Length(h, "manaBar"));
	}

	[Fact]
	public void WithoutManaATapShowsTheHintInsteadOfAttacking()
	{
		Host h = Run();
		string seen = h.Do(string.Join("\n", Enumerable.Repeat(Tap, 26)));
		Assert.Equal(24, Regex.Matches(seen, "attack_tb").Count);
		Assert.Contains("[sound] nomanas", seen);
		Assert.Equal("0.8", Alpha(h, "noManaS"));
		h.Do("frames 46");
		Assert.Equal("0", Alpha(h, "noManaS"));
		seen = h.Do("send daxia_main FullMana 5\n" + Tap);
		Assert.Contains("attack_tb", seen);
		Assert.DoesNotContain("nomanas", seen);
	}

	// The second swipe counts 0.2-0.6 s after a jump: up needs jn_doublejump, down jn_bo and 40 mana.
	[Fact]
	public void DoubleJumpAndBoOnlyInTheWindowWithTheSkill()
	{
		Host h = Run();
		string seen = h.Do(Up + "\nframes 5\n" + Up + "\nframes 3\n" + Down + "\nframes 30");
		Assert.DoesNotContain("doublejump", seen);
		Assert.DoesNotContain("xxx bo", seen);
		Assert.DoesNotContain("xxx shan", seen);
		Assert.Contains("jumpdown", seen);

		h = Run("jn_doublejump=1");
		seen = h.Do(Up + "\nframes 24\n" + Up + "\nframes 5");  // too late: a plain jump once the cooldown is over
		Assert.DoesNotContain("doublejump", seen);
		Assert.Equal(2, Regex.Matches(seen, "xxx jumpup").Count);

		h = Run("jn_bo=1");
		h.Do(string.Join("\n", Enumerable.Repeat(Tap, 18)));
		seen = h.Do("frames 30\n" + Up + "\nframes 7\n" + Down + "\nframes 80");
		Assert.Contains("[sound] nomanas", seen);
		Assert.DoesNotContain("xxx bo", seen);
		Assert.DoesNotContain("bullet 11", seen);
	}

	// Charge level by the hold's length (0.2 / 0.8 / 1.4 s); a swipe cancels it; no skill: a plain tap.
	[Fact]
	public void ChargeLevelByHoldTimeAndASwipeCancelsIt()
	{
		Host h = Run("jn_jiqi=1");
		string seen = h.Do("touch began 480 320\ntouch stationary 480 320 10\ntouch ended 480 320");
		Assert.Contains("[spawn] jiqiBo0", seen);
		Assert.Contains("[sound] jiqizhan1s", seen);
		seen = h.Do("frames 30\ntouch began 480 320\ntouch stationary 480 320 30\ntouch ended 480 320");
		Assert.Contains("[spawn] jiqiBo1", seen);
		Assert.Contains("[sound] jiqizhan2s", seen);
		seen = h.Do("frames 30\ntouch began 480 320\ntouch stationary 480 320 10\ntouch moved 480 200\ntouch ended 480 200");
		Assert.Contains("[sound] jiqiquxiaos", seen);
		Assert.Contains("[anim] xxx shan", seen);
		Assert.DoesNotContain("jiqiBo", seen);
		Assert.DoesNotContain("jiqizhan", seen);

		h = Run();
		seen = h.Do("touch began 480 320\ntouch stationary 480 320 30\ntouch ended 480 320");
		Assert.DoesNotContain("jiqi", seen);
		Assert.Contains("attack_tb", seen);
	}

	// Damage n / (1 + 0.02 ren); with jn_shanbi a roll of 0-2 of 0-10 dodges.
	[Fact]
	public void HurtIsReducedByRenAndDodgedWithShanbi()
	{
		Host h = Run("renLevel=5");                    // ren 30: 40 / 1.6 = 25
		h.Do("send daxia_main Hurt 40");
		Assert.Equal("0.792", Length(h, "bloodBar"));
		h = Run("jn_shanbi=1");
		UnityEngine.Random.seed = 1;                   // rolls 2
		Assert.Contains("shanbiL active=True", h.Do("send daxia_main Hurt 40\nshow shanbiL"));
		Assert.Equal("1", Length(h, "bloodBar"));
		h.Do("frames 12");
		UnityEngine.Random.seed = 2;                   // rolls 8
		h.Do("send daxia_main Hurt 40");
		Assert.Equal("0.7", Length(h, "bloodBar"));
		Assert.Contains("shanbiL active=False", h.Do("show shanbiL"));
	}

	[Fact]
	public void BloodAtZeroKillsButTheTutorialRefills()
	{
		Host h = Run();
		Assert.Contains("[anim] xxx die", h.Do("send daxia_main Hurt 500"));
		Assert.DoesNotContain("bandao", h.Do("frames 15\nsend daxia_main Hurt 10"));
		Assert.Contains("ResM active=True", h.Do("frames 30\nshow ResM"));
		h = Run(tutorial: true);
		string seen = h.Do("send daxia_main Hurt 500");
		Assert.DoesNotContain("die", seen);
		Assert.Equal("1", Length(h, "bloodBar"));
		Assert.Equal("1", Alpha(h, "hongPinS"));
		Assert.Contains("[anim] xxx bandao", h.Do("send daxia_main Hurt 10"));   // alive: the next blow lands
	}

	[Fact]
	public void ComboBonusIsTwentyAHitUpTo800()
	{
		Host h = Run();
		h.Do(string.Join("\n", Enumerable.Repeat("send daxia_main AddCombo", 39)));
		float s = Score(h);
		h.Do("send daxia_main AddCombo");
		Assert.Equal(s + 800, Score(h), 2);
		h.Do("send daxia_main AddCombo");
		Assert.Equal(s + 1600, Score(h), 2);
		Assert.Equal("41", Text(h, "comboL"));
	}

	// Each sword's bonus holds in its run only: the next run with another sword starts plain.
	[Fact]
	public void SwordTypesGiveTheirBonusesForTheirRunOnly()
	{
		Host h = Run("jianType=10");                   // goldJia and expJia 1.3
		h.Do("send daxia_main AddGolds 100\nsend daxia_main AddExp 10");
		Assert.Equal("130", Text(h, "gL"));
		h.Do("send daxia_main Hurt 1000\nframes 122");
		Assert.Equal("13", Text(h, "ExpL_E"));
		string next = "send main ToMenu\nframes 60\nsend MenuControl StartGame\nframes 90";
		h.Do("prefs jianType 0\nsend main ResetGame\nframes 10\nsend daxia_main AddGolds 100\nsend daxia_main Hurt 40\nsend daxia_main AddExp 10");
		Assert.Equal("100", Text(h, "gL"));
		Assert.Equal("0.7", Length(h, "bloodBar"));    // no xixue heal
		h.Do("prefs jianType 4\n" + next + "\nsend daxia_main Hurt 40\nsend daxia_main AddExp 10");
		Assert.Equal("0.675", Length(h, "bloodBar"));    // 120 - 40 + 1 (3 % of attack)
		h.Do("prefs jianType 9\n" + next + "\nsend daxia_main Hurt 40\nsend daxia_main AddCombo\nsend daxia_main AddCombo\nsend daxia_main AddCombo");
		Assert.Equal("0.941", Length(h, "bloodBar"));   // 2 x combo 3 back
	}

	// ChongCi guards for bsTime, 20 s with jn_wudi (10 s without: G11), and 0.2 s more.
	[Fact]
	public void ChongCiGuardsTwiceAsLongWithJnWudi()
	{
		Host h = Run("jn_wudi=1");
		h.Do("send daxia_main ChongCi 5\nframes 590\nsend daxia_main Hurt 40");
		Assert.Equal("1", Length(h, "bloodBar"));
		h.Do("frames 20\nsend daxia_main Hurt 40");
		Assert.Equal("0.7", Length(h, "bloodBar"));
	}

	// Regeneration each second: mana 1 % (2 % with jn_huiqi), blood 0.25 % with jn_huixue.
	[Fact]
	public void RegenerationEachSecondGrowsWithTheSkills()
	{
		Host h = Run("jn_huixue=1");
		h.Do(Tap + "\nsend daxia_main Hurt 40");
		Assert.Equal("0.978 0.705", Length(h, "manaBar", "frames 60") + " " + Length(h, "bloodBar"));   // two ticks in any 60 frames: +1.2 and +0.3 of 120, twice
		h = Run("jn_huiqi=1 jn_huixue=1 exp=2250 xueLevel=5");
		h.Do(Tap + "\n" + Tap + "\nsend daxia_main Hurt 40");
		Assert.Equal("0.986 0.92", Length(h, "manaBar", "frames 60") + " " + Length(h, "bloodBar"));  // +2.7 of 135 thrice since the taps, +1 of 400 twice since the hurt
	}

	// AnimationExtensions: in slow motion the knife's clip still runs 1 s of real time, then "run".
	[Fact]
	public void SlowMotionStrokeRunsOnUnscaledTime()
	{
		Host h = Run();
		string seen = h.Do("send main StopSlow 5\nsend Knife StartSlow\nsend Knife SlowKan\nframes 29");
		Assert.Contains("[anim] xxx attack_rl", seen);
		Assert.DoesNotContain("run queued", seen);
		Assert.Contains("[anim] xxx run queued", h.Do("frames 1"));
	}
}
