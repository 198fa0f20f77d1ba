// Jobs M2-M11 (menu and store) driven through the host as a player would, then the rules they rest on.
using System.IO;
using Xunit;
using static Game;

/// <summary>
/// Each test builds its own host through Menu or Game.Start, so prefs and scene state never carry
/// over between cases; the assembly-level switch in the launch tests keeps them from running in
/// parallel.
/// </summary>
public class MenuTests
{
	// A first start, the given prefs set, the menu opened (and the given screen after it).
	static Host Menu(string setup = "", string open = "")
	{
		// Game.Start already ran 61 frames on a fresh prefs file, so first-run defaults (golds
		// 500, reborn 2) are saved before setup overrides them.
		Host h = Game.Start();
		// Setup runs before the menu opens, so screens read the overridden prefs when they first
		// draw; the 15 frames let the menu finish opening before the optional screen command.
		h.Do(setup + "\nsend MenuControl OpenMainMenu\nframes 15\n" + open);
		return h;
	}

	/// <summary>
	/// Returns everything after the first " value=" in the show output, so it suits only objects
	/// whose report ends with a value field.
	/// </summary>
	static string Value(Host h, string obj) { string s = h.Do("show " + obj); return s.Substring(s.IndexOf(" value=") + 7); }
	static string Pref(Host h, string key) { string s = h.Do("prefs " + key); return s.Substring(s.IndexOf('=') + 1); }

	[Fact] // M2
	public void MenuScreensShowTheirPanels()
	{
		// The gold label shows the golds pref directly here because extra_golds is unset.
		Host h = Menu("prefs highDis 321\nprefs golds 700\nprefs reborn 3");
		Assert.True(Active(h, "HomeM") && Active(h, "HomeBackB"));
		Assert.False(Active(h, "PlayB") || Active(h, "bottom"));
		Assert.Equal("700", Text(h, "goldNumL"));
		Assert.Equal("3", Text(h, "hunshiNumL"));
		h.Do("send MenuControl OpenStats");
		Assert.True(Active(h, "StatM") && !Active(h, "HomeM"));
		Assert.Equal("321", Text(h, "highDisL"));
		h.Do("send MenuControl StatsBack\nsend MenuControl OpenWuqi");
		Assert.True(Active(h, "wuqiM") && !Active(h, "HomeM") && !Active(h, "StatM"));
		// The sword screen is drawn by its own camera, raised to depth 4 while open; the guide
		// dialog drops it to 0 (see the sword purchase test).
		Assert.Equal("depth=4", h.Do("get WuqiCamera Camera depth"));
		h.Do("send MenuControl WuqiBack\nsend MenuControl OpenStore");
		Assert.True(Active(h, "StoreM") && !Active(h, "wuqiM"));
		h.Do("send MenuControl StoreBack");
		Assert.True(Active(h, "HomeM") && !Active(h, "StoreM"));
		Assert.Contains("[java] GetCurPoints()", h.Do("send MenuControl GetGolds"));
		Assert.True(Active(h, "GetGoldsM") && Active(h, "GetGbackB1") && !Active(h, "GetGbackB2") && !Active(h, "HomeM"));
		h.Do("send MenuControl GetGoldsBack\nsend MenuControl ShowConfirm1\nsend MenuControl ShowConfirm2");
		Assert.True(Active(h, "HomeM") && !Active(h, "GetGoldsM") && Active(h, "ConfirmM1") && Active(h, "ConfirmM2"));
		// With 700 golds, BuyH1 opens no confirm dialog, which is why both confirms stay closed.
		h.Do("send MenuControl CloseConfirm1\nsend MenuControl CloseConfirm2\nsend MenuControl BuyH1");
		Assert.False(Active(h, "ConfirmM1") || Active(h, "ConfirmM2"));
		// ShowMessage (two arguments) is reached through the store: short of gold → guide → GetMoreGold.
		h.Do("send MenuControl GetMoreGold");
		Assert.True(Active(h, "MessageBox") && Active(h, "messageL1") && !Active(h, "MessageButton"));
		h.Do("send MenuControl CloseMess");
		Assert.False(Active(h, "MessageBox"));
		// HomeBack with HomeBackB visible leaves the menu for the play screen, hiding the banner.
		// With OpenMainMenu2 below, HomeBackB is hidden and HomeBack quits instead.
		Assert.Contains("hideBanner(True)", h.Do("send MenuControl HomeBack\nframes 20"));
		Assert.False(Active(h, "MainMenu"));
		Assert.True(Active(h, "PlayB") && Active(h, "bottom"));
		// GetGolds2 opens the gold screen from outside the menu, showing back button 2 rather than
		// 1.
		h.Do("send MenuControl GetGolds2\nframes 15");
		Assert.True(Active(h, "MainMenu") && Active(h, "GetGoldsM") && Active(h, "GetGbackB2") && !Active(h, "HomeM"));
		h.Do("send MenuControl CloseStore\nframes 20");
		Assert.False(Active(h, "MainMenu"));
		h.Do("send MenuControl OpenMainMenu2\nframes 15");
		Assert.True(Active(h, "HomeM") && !Active(h, "HomeBackB"));
		Assert.Contains("[quit]", h.Do("send MenuControl HomeBack"));
	}

	[Fact] // M3
	public void SettingsFlipButtonsSceneAndPrefsTogether()
	{
		Host h = Menu();
		Assert.True(Active(h, "bgmBt") && Active(h, "yinxiaoBt") && Active(h, "jcBt"));
		// Each switch flips its on/off button pair, the scene and the saved pref. The tutorial
		// switch is inverted: off gives isFirst False but isFirstRun=1.
		h.Do("send MenuControl SwitchBgm\nsend MenuControl SwitchYinxiao\nsend MenuControl SwitchJc");
		Assert.True(Active(h, "bgmBf") && !Active(h, "bgmBt") && Active(h, "yinxiaoBf") && Active(h, "jcBf") && !Active(h, "jcBt"));
		Assert.Equal("mute=True\nmute=True\nisYinxiaoOn=False\nisFirst=False",
			h.Do("get bgm1 AudioSource mute\nget bgm2 AudioSource mute\nget main SceneControl isYinxiaoOn\nget main SceneControl isFirst"));
		Assert.Equal("bgm=0\nyinxiao=0\nisFirstRun=1", h.Do("prefs bgm\nprefs yinxiao\nprefs isFirstRun"));
		h.Do("send MenuControl SwitchBgm\nsend MenuControl SwitchYinxiao\nsend MenuControl SwitchJc");
		Assert.True(Active(h, "bgmBt") && Active(h, "yinxiaoBt") && Active(h, "jcBt"));
		Assert.Equal("mute=False\nisYinxiaoOn=True\nisFirst=True",
			h.Do("get bgm1 AudioSource mute\nget main SceneControl isYinxiaoOn\nget main SceneControl isFirst"));
		Assert.Equal("bgm=1\nyinxiao=1\nisFirstRun=0", h.Do("prefs bgm\nprefs yinxiao\nprefs isFirstRun"));
	}

	[Fact] // M4
	public void UpgradePaysSavesAndRedraws()
	{
		Host h = Menu("prefs golds 2500", "send MenuControl OpenStore");
		Assert.Equal("500", Text(h, "armorPri"));
		// Each of the three first upgrades costs 500: 2500 - 3 × 500 = 1000.
		h.Do("send MenuControl ArmorUp\nsend MenuControl XueUp\nsend MenuControl MoUp");
		Assert.Equal("1000", Text(h, "goldNumL"));
		Assert.Equal("renLevel=1\nxueLevel=1\nmoLevel=1", h.Do("prefs renLevel\nprefs xueLevel\nprefs moLevel"));
		Assert.Equal("1500", Text(h, "armorPri"));
		// Level bars fill in fifths: one level gives 0.2, and level 5 gives 1.
		Assert.Equal("0.2", Value(h, "armorLevels/L1"));
		Assert.Equal("0.2", Value(h, "moLevels/L1"));
		Assert.Equal("+10", Text(h, "renL2"));   // 5 × renLevel + 5 for sword 0
		Assert.Equal("+50", Text(h, "xueL2"));
		Assert.Equal("+25", Text(h, "qiL2"));
		h.Do("send MenuControl SwordUp");
		// The first sword upgrade costs 500 as well: 1000 → 500.
		Assert.Equal("500", Text(h, "goldNumL"));
		Assert.Equal("+15", Text(h, "jianL2"));
		Assert.Equal("jianLevel=1", h.Do("prefs jianLevel"));
		// The next sword price is 1500, above the 500 held, so the guide dialog opens and neither
		// level nor gold changes.
		h.Do("send MenuControl SwordUp");
		Assert.True(Active(h, "ConfirmM3"));
		Assert.Equal("jianLevel=1\ngolds=500", h.Do("prefs jianLevel\nprefs golds"));
		h.Do("send MenuControl CloseStoreGuide");
		Assert.False(Active(h, "ConfirmM3"));
		// GetMoreGold from the guide closes it and the store, then opens the gold screen with back
		// button 1.
		h.Do("send MenuControl SwordUp\nsend MenuControl GetMoreGold");
		Assert.True(!Active(h, "ConfirmM3") && !Active(h, "StoreM") && Active(h, "GetGoldsM") && Active(h, "GetGbackB1"));
	}

	[Fact] // M5
	public void RebornStonesCostGold()
	{
		// Three stone packs spend exactly 135000 for 480 stones on top of the 2 saved at first
		// start.
		Host h = Menu("prefs golds 135000", "send MenuControl OpenStore");
		h.Do("send MenuControl BuyH1\nsend MenuControl BuyH2\nsend MenuControl BuyH3");
		Assert.Equal("golds=0\nreborn=482", h.Do("prefs golds\nprefs reborn"));
		Assert.Equal("482", Text(h, "hunshiNumL"));
		Assert.True(Active(h, "messageL5") && Active(h, "MessageButton"));
		// With golds now 0, BuyH1 can only show the guide, leaving reborn unchanged.
		h.Do("send MenuControl CloseMess\nsend MenuControl BuyH1");
		Assert.True(Active(h, "ConfirmM3"));
		Assert.Equal("reborn=482", h.Do("prefs reborn"));
	}

	[Fact] // M6
	public void GoldAndTheOfferWall()
	{
		// The gold label is golds + extra_golds: 300 + 1200 = 1500.
		Host h = Menu("prefs golds 300\nprefs extra_golds 1200", "send MenuControl OpenStore");
		Assert.Equal("1500", Text(h, "goldNumL"));
		// A 500 sword upgrade takes the 300 golds first, then 200 from extra_golds, and reports
		// that 200 to the offer-wall service.
		Assert.Contains("[java] SpendPoints(200)", h.Do("send MenuControl SwordUp"));
		Assert.Equal("golds=0\nextra_golds=1000", h.Do("prefs golds\nprefs extra_golds"));
		// These callbacks replace extra_golds with the reported total rather than adding to it;
		// golds is 0, so the label equals the total.
		h.Do("send MenuControl GetWanpuPoints 1200");
		Assert.Equal("1200", Text(h, "goldNumL"));
		h.Do("send MenuControl DMTotalPoint 900");
		Assert.Equal("900", Text(h, "goldNumL"));
		Assert.Contains("[java] ShowOffers()", h.Do("send MenuControl ShowOffer"));
		// After ShowOffer only one of the two 150 responses is counted: 900 + 150 = 1050.
		h.Do("send MenuControl EarnedPointsResponse 150\nsend MenuControl EarnedPointsResponse 150");
		Assert.Equal("1050", Text(h, "goldNumL"));
		// Both spend-success callbacks clear the pending spend amount.
		h.Do("prefs waitForSpend 40\nsend MenuControl SpendSucceed ok");
		Assert.Equal("waitForSpend=0", h.Do("prefs waitForSpend"));
		h.Do("prefs waitForSpend 40\nsend MenuControl HandleSpendTapPointsSucceeded 40");
		Assert.Equal("waitForSpend=0", h.Do("prefs waitForSpend"));
		h.Do("prefs showAd 1\nsend MenuControl HandleGetFullScreenAdSucceeded");
		Assert.Equal("showAd=0", h.Do("prefs showAd"));
		// A non-numeric total logs an error and leaves extra_golds at 1050.
		Assert.Contains("[error]", h.Do("send MenuControl GetWanpuPoints lots"));
		Assert.Equal("extra_golds=1050", h.Do("prefs extra_golds"));
	}

	[Fact] // M7
	public void RatingAndSharing()
	{
		Host h = Menu("prefs isRated 0\nprefs rateCount 3\nprefs golds 10000");
		// After NeverRate then RateLater, isRated is 1 and rateCount is reset from 3 to 0.
		h.Do("send MenuControl NeverRate x\nsend MenuControl RateLater x");
		Assert.Equal("isRated=1\nrateCount=0", h.Do("prefs isRated\nprefs rateCount"));
		Assert.Contains("[java] Share1()", h.Do("send MenuControl Share1"));
		// With 10000 golds a stone pack succeeds and shows the MessageBox, whose Share2 fires only
		// after a delay.
		h.Do("send MenuControl OpenStore\nsend MenuControl BuyH1");
		Assert.True(Active(h, "MessageBox"));
		// Share2 has not reached the platform within 58 frames but has by 61, and the MessageBox
		// is closed then.
		Assert.DoesNotContain("Share2()", h.Do("send MenuControl Share2\nframes 58"));
		Assert.Contains("[java] Share2()", h.Do("frames 3"));
		Assert.False(Active(h, "MessageBox"));
	}

	[Fact] // M8
	public void SkillIsBoughtWithGold()
	{
		// Hero level n needs 250 × (n-1)² exp (see HeroLevelSteps), so 4000 exp is level 5, enough
		// for skill 0.
		Host h = Menu("prefs exp 4000\nprefs golds 6000", "send MenuControl OpenStore");
		Assert.True(Active(h, "JiNeng0/JnButton") && !Active(h, "JiNeng0/JnLock") && !Active(h, "JiNeng0/JnStar"));
		Assert.Equal("5000", Text(h, "JiNeng0/JnButton/JnPri"));
		// Skill 0 costs 5000: 6000 → 1000, and its star replaces the buy button.
		h.Do("send JiNeng0 BuyJn");
		Assert.True(Active(h, "JiNeng0/JnStar") && !Active(h, "JiNeng0/JnButton"));
		Assert.Equal("jn_doublejump=1\ngolds=1000", h.Do("prefs jn_doublejump\nprefs golds"));
		// Skill 1 is out of reach on 1000 golds, so the guide opens and jn_1000s stays 0.
		h.Do("send JiNeng1 BuyJn");
		Assert.True(Active(h, "ConfirmM3"));
		Assert.Equal("jn_1000s=0", h.Do("prefs jn_1000s"));
	}

	[Fact] // M9
	public void SwordIsBoughtAndEquipped()
	{
		// jian2_j and jian3_j unlock swords 2 and 3 for sale; sword 1 starts equipped.
		Host h = Menu("prefs jian2_j 1\nprefs jian3_j 1\nprefs golds 2500", "send MenuControl OpenWuqi\nframes 1");
		Assert.True(Active(h, "J2info/BuyInfo") && Active(h, "J1info/YZbInfo"));
		Assert.Equal("2000", Text(h, "J2info/BuyInfo/priceL"));
		// Sword 2 costs 2000: 2500 → 500.
		h.Do("send J2info BuyJian");
		Assert.True(Active(h, "J2info/ZbInfo") && !Active(h, "J2info/BuyInfo"));
		Assert.Equal("jian2=1\ngolds=500", h.Do("prefs jian2\nprefs golds"));
		h.Do("send J2info ZbJian");
		// jianType is zero-based: equipping J2 saves 1, and J1 drops back to the owned state.
		Assert.Equal("jianType=1", h.Do("prefs jianType"));
		Assert.True(Active(h, "J2info/YZbInfo") && Active(h, "J1info/ZbInfo") && !Active(h, "J1info/YZbInfo"));
		h.Do("send J3info BuyJian");
		Assert.True(Active(h, "ConfirmM3"));
		// Opening the guide drops the sword camera to depth 0; closing it restores 4.
		Assert.Equal("depth=0\njian3=0", h.Do("get WuqiCamera Camera depth\nprefs jian3"));
		h.Do("send MenuControl CloseStoreGuide");
		Assert.Equal("depth=4", h.Do("get WuqiCamera Camera depth"));
	}

	[Fact] // M10
	public void CarouselDragsSnapsAndSteps()
	{
		Host h = Menu("", "send MenuControl OpenWuqi\nframes 1");
		Assert.True(!Active(h, "leftB") && Active(h, "rightB") && !Active(h, "JianLocker"));
		// A drag moves wuqiList by 0.0015 per pixel: -400 × 0.0015 = -0.6.
		Assert.Contains("pos=(-0.6, 0, 0)", h.Do("press SwitchProduct\ndrag SwitchProduct -400 0\nshow wuqiList"));
		// On release, -0.6 snaps to slot 1 (-1), and the info strip sits 600 per slot (-600); slot
		// 1 shows leftB and, for a locked sword, JianLocker.
		h.Do("release SwitchProduct\nframes 5");
		Assert.Contains("pos=(-1, 0, 0)", h.Do("show wuqiList"));
		Assert.Contains("pos=(-600, 0, 0)", h.Do("show JianInfo"));
		Assert.True(Active(h, "leftB") && Active(h, "JianLocker"));
		// Each step moves one slot: -600 → -1200; two steps left return to slot 0, hiding leftB.
		h.Do("send SwitchProduct MoveRight\nframes 10");
		Assert.Contains("pos=(-1200, 0, 0)", h.Do("show JianInfo"));
		h.Do("send SwitchProduct MoveLeft\nframes 10\nsend SwitchProduct MoveLeft\nframes 10");
		Assert.Contains("pos=(0, 0, 0)", h.Do("show JianInfo"));
		Assert.True(!Active(h, "leftB") && !Active(h, "JianLocker"));
	}

	[Fact] // M11
	public void HeroStatsFollowExpGearAndSword()
	{
		Host h = Menu("prefs exp 1000\nprefs jianType 5\nprefs jianLevel 2\nprefs xueLevel 3\nprefs moLevel 4\nprefs renLevel 1",
			"send MenuControl OpenStore");
		Assert.Equal("3", Text(h, "HeroLvl"));
		// At exp 1000 (hero level 3) with these levels and sword type 5, the labels read as base
		// then bonus for sword, blood, qi and armor.
		Assert.Equal("44 +55 140 +210 130 +250 2 +20", string.Join(" ", Text(h, "jianL1"), Text(h, "jianL2"), Text(h, "xueL1"),
			Text(h, "xueL2"), Text(h, "qiL1"), Text(h, "qiL2"), Text(h, "renL1"), Text(h, "renL2")));
	}

	// Rules

	[Fact]
	public void PriceStepsThenMaxAtLevelFive()
	{
		Host h = Menu("prefs golds 40000", "send MenuControl OpenStore");
		string prices = "";
		// Prices 500 + 1500 + 5000 + 10000 + 15000 = 32000, leaving 40000 - 32000 = 8000.
		for (int i = 0; i < 5; i++) { prices += Text(h, "swordPri") + " "; h.Do("send MenuControl SwordUp"); }
		Assert.Equal("500 1500 5000 10000 15000 ", prices);
		Assert.Equal("jianLevel=5\ngolds=8000", h.Do("prefs jianLevel\nprefs golds"));
		Assert.Equal("1", Value(h, "swordLevels/L1"));
		Assert.True(Active(h, "swordMax") && !Active(h, "swordAdd"));
		// At level 5 the price label is empty and swordMax replaces swordAdd; a further SwordUp
		// spends nothing.
		Assert.Equal("", Text(h, "swordPri"));
		h.Do("send MenuControl SwordUp");
		Assert.Equal("jianLevel=5\ngolds=8000", h.Do("prefs jianLevel\nprefs golds"));
		// Saved level 5 on the other lines: the store opens on Max.
		h = Menu("prefs renLevel 5\nprefs xueLevel 5\nprefs moLevel 5\nprefs golds 40000", "send MenuControl OpenStore");
		Assert.True(Active(h, "armorMax") && Active(h, "xueMax") && Active(h, "moMax") && !Active(h, "armorAdd") && !Active(h, "xueAdd") && !Active(h, "moAdd"));
		Assert.Equal("1 1", Value(h, "xueLevels/L1") + " " + Value(h, "moLevels/L1"));
		h.Do("send MenuControl ArmorUp\nsend MenuControl XueUp\nsend MenuControl MoUp");
		Assert.Equal("golds=40000\nrenLevel=5", h.Do("prefs golds\nprefs renLevel"));
	}

	[Fact]
	public void ShortOfGoldCountsBothPurses()
	{
		// 200 + 299 = 499 is short of the 500 price, so nothing is spent; 200 + 300 = 500 is
		// enough and empties both purses.
		Host h = Menu("prefs golds 200\nprefs extra_golds 299", "send MenuControl OpenStore");
		h.Do("send MenuControl XueUp");
		Assert.True(Active(h, "ConfirmM3"));
		Assert.Equal("golds=200\nextra_golds=299\nxueLevel=0", h.Do("prefs golds\nprefs extra_golds\nprefs xueLevel"));
		h.Do("send MenuControl CloseStoreGuide\nprefs extra_golds 300\nsend MenuControl XueUp");
		Assert.False(Active(h, "ConfirmM3"));
		Assert.Equal("golds=0\nextra_golds=0\nxueLevel=1", h.Do("prefs golds\nprefs extra_golds\nprefs xueLevel"));
	}

	[Fact]
	public void SpendingTakesGoldsFirstAndReportsThePendingAmount()
	{
		string prefs = Game.NewPrefs();
		Host h = Game.Start(prefs);
		// The fresh prefs file is read back to check the pending-spend key written at first start.
		Assert.DoesNotContain("watForSpend", File.ReadAllText(prefs));   // the first start saves the key its readers use
		Assert.Contains("waitForSpend=0", File.ReadAllText(prefs));
		h.Do("prefs golds 800\nprefs extra_golds 100\nsend MenuControl OpenMainMenu\nframes 15\nsend MenuControl OpenStore");
		// A 500 cost covered by golds alone (800 → 300) makes no offer-wall call.
		Assert.DoesNotContain("SpendPoints", h.Do("send MenuControl MoUp"));
		Assert.Equal("golds=300\nextra_golds=100", h.Do("prefs golds\nprefs extra_golds"));
		h.Do("prefs waitForSpend 70\nprefs extra_golds 1300");
		// The next MoUp costs 1500: golds pay 300, extra_golds pay 1200 (1300 → 100), and the
		// report adds the 70 already pending.
		Assert.Contains("[java] SpendPoints(1270)", h.Do("send MenuControl MoUp"));   // 70 pending + 1500 - 300
		Assert.Equal("golds=0\nextra_golds=100", h.Do("prefs golds\nprefs extra_golds"));
	}

	[Fact]
	public void OfferTotalClearsTheFlagAndTextIsRejected()
	{
		// The total arrives during setup, before any offer is shown, so the later earned response
		// is ignored.
		Host h = Menu("prefs extra_golds 1000\nsend MenuControl GetWanpuPoints 1000");
		h.Do("send MenuControl EarnedPointsResponse 150");
		Assert.Equal("extra_golds=1000", h.Do("prefs extra_golds"));   // no offer shown since the total
		h.Do("send MenuControl ShowOffer");
		foreach (string m in new[] { "EarnedPointsResponse", "GetWanpuPoints", "DMTotalPoint" })
			Assert.Contains("[error]", h.Do("send MenuControl " + m + " 12a"));
		// Malformed amounts are rejected by all three callbacks; ShowOffer leaves isGetGold at 1.
		Assert.Equal("extra_golds=1000\nisGetGold=1", h.Do("prefs extra_golds\nprefs isGetGold"));
		Assert.Equal("1500", Text(h, "goldNumL"));   // golds 500 + extra_golds
	}

	[Fact]
	public void HeroLevelSteps()
	{
		Host h = Menu("", "send MenuControl OpenStore");
		string levels = "";
		foreach (int exp in new[] { 0, 249, 250, 999, 1000, 2249, 2250 })
		{
			// Closing and reopening the store redraws the hero level from the changed exp.
			h.Do("prefs exp " + exp + "\nsend MenuControl StoreBack\nsend MenuControl OpenStore");
			levels += Text(h, "HeroLvl") + " ";
		}
		// Thresholds 250, 1000 and 2250 are 250 × 1², 2², 3²: 249 is still level 1, 2250 is level
		// 4.
		Assert.Equal("1 1 2 2 3 3 4 ", levels);
	}

	[Fact]
	public void SwordTypeBonuses()
	{
		// type: jianL1 jianL2 xueL2 qiL2 renL2 at hero level 3, no upgrades (a zero bonus leaves the label as it was)
		string[] want = { "0:44 +5   +5", "2:44 +10 +40 +20 +10", "4:44 +20  +40 ", "9:44 +180 +200 +120 +30",
			"10:44 +160 +300 +150 +40", "11:59 +200 +500 +300 +50", "12:44 +5  +5 +5" };
		foreach (string w in want)
		{
			// Each entry starts with its sword type before the colon; each type gets a fresh host
			// at exp 1000.
			string type = w.Substring(0, w.IndexOf(':'));
			Host h = Menu("prefs exp 1000\nprefs jianType " + type, "send MenuControl OpenStore");
			Assert.Equal(w, type + ":" + string.Join(" ", Text(h, "jianL1"), Text(h, "jianL2"), Text(h, "xueL2"), Text(h, "qiL2"), Text(h, "renL2")));
		}
	}

	[Fact]
	public void CarouselSnapsAtBothEnds()
	{
		// jian12_j unlocks the last slot so dragging to it shows no lock.
		Host h = Menu("prefs jian12_j 1", "send MenuControl OpenWuqi\nframes 1");
		// Dragged past slot 0: clamped, released on 0.
		h.Do("press SwitchProduct\ndrag SwitchProduct 300 0\nrelease SwitchProduct\nframes 5");
		Assert.Contains("pos=(0, 0, 0)", h.Do("show wuqiList"));
		Assert.False(Active(h, "leftB"));
		// Dragged 0.195 (tenths digit under 4): back to 0.
		h.Do("press SwitchProduct\ndrag SwitchProduct -130 0\nrelease SwitchProduct\nframes 5");
		Assert.Contains("pos=(0, 0, 0)", h.Do("show wuqiList"));
		// Dragged past the last slot: clamped at -11, rightB hidden, released on 11, its sword unlocked.
		Assert.Contains("pos=(-11, 0, 0)", h.Do("press SwitchProduct\ndrag SwitchProduct -9000 0\nshow wuqiList"));
		Assert.False(Active(h, "rightB"));
		h.Do("release SwitchProduct\nframes 5");
		Assert.Contains("pos=(-6600, 0, 0)", h.Do("show JianInfo"));
		Assert.False(Active(h, "JianLocker"));
		// Back toward 0 by 0.15 (tenths digit 8): stays on 11; by 0.3 (digit 7): slot 10, rightB back.
		h.Do("press SwitchProduct\ndrag SwitchProduct 100 0\nrelease SwitchProduct\nframes 5");
		Assert.Contains("pos=(-11, 0, 0)", h.Do("show wuqiList"));
		h.Do("press SwitchProduct\ndrag SwitchProduct 200 0\nrelease SwitchProduct\nframes 5");
		Assert.Contains("pos=(-10, 0, 0)", h.Do("show wuqiList"));
		Assert.True(Active(h, "rightB") && Active(h, "JianLocker"));
	}

	[Fact]
	public void SwordPanelStatesAndTheTwelfthSword()
	{
		// jian3 owned with jianType 2 makes J3 the equipped sword.
		Host h = Menu("prefs jian2_j 1\nprefs jian3_j 1\nprefs jian3 1\nprefs jianType 2");
		// Owning swords 1 to 11 sets jian12_j when the sword screen opens, but the panels already
		// drawn still show J12 locked until reopened.
		for (int i = 1; i <= 11; i++) h.Do("prefs jian" + i + " 1");
		h.Do("send MenuControl OpenWuqi\nframes 1");
		Assert.True(Active(h, "J1info/ZbInfo") && !Active(h, "J1info/YZbInfo"));                          // owned
		Assert.True(Active(h, "J3info/YZbInfo") && Active(h, "J3info/jianIntro") && !Active(h, "J3info/ZbInfo")); // equipped
		Assert.True(Active(h, "J4info/UnlockInfo") && !Active(h, "J4info/jianIntro") && !Active(h, "J4info/ZbInfo")); // locked
		Assert.True(Active(h, "J12info/UnlockInfo"));
		Assert.Equal("jian12_j=1", h.Do("prefs jian12_j"));   // the other eleven are owned
		h.Do("send MenuControl WuqiBack\nsend MenuControl OpenWuqi");
		Assert.True(Active(h, "J12info/BuyInfo") && Active(h, "J12info/jianIntro") && !Active(h, "J12info/UnlockInfo")); // for sale
		// Ten owned: the twelfth stays locked.
		h = Menu("prefs jian2_j 1");
		for (int i = 1; i <= 10; i++) h.Do("prefs jian" + i + " 1");
		h.Do("send MenuControl OpenWuqi\nframes 1");
		Assert.Equal("jian12_j=0", h.Do("prefs jian12_j"));
		Assert.True(Active(h, "J2info/ZbInfo") && !Active(h, "J2info/BuyInfo"));
	}

	[Fact]
	public void SkillLockedBelowItsLevel()
	{
		// 3999 exp is hero level 4, one short of skill 0's level 5, so it shows only the lock.
		Host h = Menu("prefs exp 3999\nprefs golds 50000\nprefs jn_bo 1", "send MenuControl OpenStore");
		Assert.True(Active(h, "JiNeng0/JnLock") && !Active(h, "JiNeng0/JnInfo") && !Active(h, "JiNeng0/JnButton") && !Active(h, "JiNeng0/JnStar"));
		h.Do("send MenuControl StoreBack\nprefs exp 4000\nsend MenuControl OpenStore");
		Assert.True(!Active(h, "JiNeng0/JnLock") && Active(h, "JiNeng0/JnInfo") && Active(h, "JiNeng0/JnButton"));
		Assert.True(Active(h, "JiNeng2/JnLock") && !Active(h, "JiNeng2/JnStar"));   // level 10 skill, owned, still locked at 5
		// 20250 = 250 × 9² is level 10, so the owned skill 2 shows its star and skill 3 becomes
		// buyable.
		h.Do("send MenuControl StoreBack\nprefs exp 20250\nsend MenuControl OpenStore");
		Assert.True(Active(h, "JiNeng2/JnStar") && !Active(h, "JiNeng2/JnButton") && Active(h, "JiNeng3/JnButton"));
	}
}
