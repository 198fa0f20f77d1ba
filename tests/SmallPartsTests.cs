// Jobs G21 (small parts: follow, FenshuLan, ShakeCamera.ShakePo, Levels, tk2dCameraResolutionOverride,
// DragTest, TriggerTest, ball, the road pieces) and G22 (the platform bridges).
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game;

/// <summary>
/// Checks small components one at a time: most tests spawn an object with a named script through
/// the Host, step a few frames, and compare positions, texts or printed lines. A few call static
/// members directly, namely ShakeCamera.ShakePo, tk2dCameraResolutionOverride.Match and the
/// platform bridge classes, then read the printed lines. Game.Start leaves the game at the menu,
/// while Game.Run gives a run already under way.
/// </summary>
public class SmallPartsTests
{
	[Fact]
	public void FollowKeepsAboveTheFloor()
	{
		Host h = Game.Start();
		// ChangeY 2 lifts Follow to y 2.6.
		Assert.Contains("Follow active=True pos=(0, 2.6, 0)", h.Do("send Follow ChangeY 2\nframes 1\nshow Follow"));
		// A lower floor leaves it where it is.
		Assert.Contains("pos=(0, 2.6, 0)", h.Do("send Follow ChangeY -1\nframes 1\nshow Follow"));
	}

	[Fact]
	public void ScorePanelSlidesLeftAsTheScoreGrows()
	{
		Host h = Game.Run();
		// The panel starts at x -400 and has moved to -420 once the score shows three digits.
		Assert.Equal("localPosition=(-400, 290, 0)", h.Do("frames 10\nget backT Transform localPosition"));
		string later = h.Do("frames 150\nshow sL\nget backT Transform localPosition");
		Assert.Matches(@"sL active=True .* text=\d{3}\n", later);
		Assert.EndsWith("localPosition=(-420, 290, 0)", later);
	}

	[Fact]
	public void HurtShakesTheCameraThenPutsItBack()
	{
		Host h = Game.Run();
		const string rest = "localPosition=(0, 8.645, -12.474)";
		Assert.Equal(rest, h.Do("get GameCamera Transform localPosition"));
		// Hurt 10 offsets the camera at once by (0.3, -0.3): 8.645 - 0.3 = 8.345. The next frame
		// swings it to (-0.27, +0.27), giving 8.915, and 8 more frames bring it back to rest.
		Assert.EndsWith("localPosition=(0.3, 8.345, -12.474)", h.Do("send daxia_main Hurt 10\nget GameCamera Transform localPosition"));
		Assert.Equal("localPosition=(-0.27, 8.915, -12.474)", h.Do("frames 1\nget GameCamera Transform localPosition"));
		Assert.Equal(rest, h.Do("frames 8\nget GameCamera Transform localPosition"));
		// A longer shake fades out in ten steps and stays still until its time is up.
		UnityEngine.GameObject cam = UnityEngine.GameObject.Find("GameCamera");
		// A one-second shake started straight on the hero's coroutine runner is back at rest after
		// 15 frames.
		UnityEngine.GameObject.Find("daxia_main").GetComponent<daxia>().StartCoroutine(ShakeCamera.ShakePo(cam, new UnityEngine.Vector3(0.3f, 0, 0), 1f));
		Assert.EndsWith(rest, h.Do("frames 15\nget GameCamera Transform localPosition"));
	}

	[Fact]
	public void LevelBarStepsByFifthsAndStopsAtFive()
	{
		Host h = Game.Start();
		h.Do("send MenuControl OpenMainMenu\nframes 15\nsend MenuControl OpenStore\nframes 15");   // the store's SetLevel calls: M4
		// Level 4.9 shows 0.8, four fifths, so the fraction is dropped; 9 is held at 1.
		Assert.Contains("value=0.8", h.Do("send swordLevels SetLevel 4.9\nshow swordLevels/L1"));
		Assert.Contains("value=1", h.Do("send swordLevels SetLevel 9\nshow swordLevels/L1"));
		Assert.Contains("value=1", h.Do("send swordLevels SetLevel -2\nshow swordLevels/L1"));
		Assert.Contains("value=0", h.Do("send swordLevels SetLevel 0\nshow swordLevels/L1"));
	}

	[Fact]
	public void ResolutionOverrideMatchesOnlyTheExactScreen()
	{
		// A plain serialisable entry: no component, nothing in src/ calls it.
		var r = new tk2dCameraResolutionOverride { width = 960, height = 640, scale = 1f };
		// Match needs both sizes exactly, so 960x641 fails and the swapped 640x960 fails too.
		Assert.True(r.Match(UnityEngine.Screen.width, UnityEngine.Screen.height));
		Assert.False(r.Match(960, 641));
		Assert.False(r.Match(640, 960));
	}

	[Fact]
	public void DragTestShowsTheDistanceAndResetsOnRelease()
	{
		Host h = Game.Start();
		h.Do("spawn Pad DragTest");
		// Drag distances add: |(3, 4)| = 5, then |(6, -8)| = 10 makes 15; release starts again
		// from 0, so a drag of 2 shows 2.
		Assert.Contains("text=5", h.Do("drag Pad 3 4\nshow moveDisL"));
		Assert.Contains("text=15", h.Do("drag Pad 6 -8\nshow moveDisL"));
		Assert.Contains("text=2", h.Do("release Pad\ndrag Pad 0 2\nshow moveDisL"));
	}

	[Fact]
	public void TriggerTestLogsCutsAndBurnsOnly()
	{
		Host h = Game.Start();
		h.Do("spawn Trig TriggerTest\nspawn Fire layer 14");
		// The blade logs a cut and a layer-14 object logs a burn; the hero logs nothing.
		Assert.Equal("[log] Trigger Cut", h.Do("enter Trig blade"));
		Assert.Equal("[log] Trigger Burn", h.Do("enter Trig Fire"));
		Assert.Equal("", h.Do("enter Trig daxia_main"));
	}

	[Fact]
	public void BallMovesWithTheArrowKeys()
	{
		Host h = Game.Start();
		h.Do("spawn Ball ball at 1 2 3");
		// Three frames of up add 0.01 to z; 30 frames left take 0.1 off x; then 15 right and 30
		// down give (0.95, 2, 2.91).
		Assert.Contains("pos=(1, 2, 3.01)", h.Do("key up 3\nshow Ball"));
		Assert.Contains("pos=(0.9, 2, 3.01)", h.Do("key left 30\nshow Ball"));
		Assert.Contains("pos=(0.95, 2, 2.91)", h.Do("key right 15\nkey down 30\nshow Ball"));
	}

	[Fact]
	public void RoadPiecesSpawnTheirPropsAndGoBehindMain()
	{
		Host h = Game.Start();
		UnityEngine.Random.seed = 1;
		string made = h.Do("spawn R2 tian_road at 0 0 20\nspawn R4/Cube\nspawn R4 tian_proad at 0 0 40\n"
			+ "spawn R5/Cube\nspawn R5 suiRoad_bagua at 0 0 60\nframes 1\nsend R5 AddBaohe\nsend R5 AddBaohe\nsend R5 AddBaohe");
		// The three pieces and three AddBaohe calls print only these two spawns, one ttianzs2 and
		// one bbaohe.
		Assert.Equal("[spawn] ttianzs2 (0, 0, 28)\n[spawn] bbaohe (0, 0.7, 61)", made);
		Assert.Contains("[spawn] goldG1", h.Do("spawn P/T roadT\nspawn P suiPRoad1 at 0 0 40\nframes 1"));
		// Only Follow leaving roadT's trigger removes the piece.
		Assert.Contains("P active=True", h.Do("exit P/T daxia_main\nframes 1\nshow P"));
		// Follow leaving roadT removes the piece, while the hero leaving it does not.
		Assert.Contains("[error] no object P", h.Do("exit P/T Follow\nframes 1\nshow P"));
		// 18 units behind main a piece removes itself.
		h.Do("spawn A road at 0 0 -17\nspawn B road at 0 0 -19\nspawn C/Cube\nspawn C proad at 0 0 -19\n"
			+ "spawn D tian_road at 0 0 -19\nspawn E suiRoad at 0 0 -19\nspawn F/Cube\nspawn F suiRoad_bagua at 0 0 -19\nframes 1");
		Assert.Contains("A active=True", h.Do("show A"));
		foreach (string n in new[] { "B", "C", "D", "E", "F" })
			Assert.Equal("[error] no object " + n, h.Do("show " + n));
	}

	[Fact]
	public void SuiRoadBoardsComeInOrderFromAlternateSides()
	{
		Host h = Game.Run();
		UnityEngine.Random.seed = 3;
		h.Do("spawn S suiRoad at 0 0 100");
		Assert.DoesNotContain("_cj1 (-5", h.Do("frames 55"));
		string boards = h.Do("frames 45");
		string[] at = Regex.Matches(boards, @"\[spawn\] (z\d_cj1) (\(.*\))").Select(m => m.Groups[2].Value).ToArray();
		// Eight boards spawn at x -5 or 5, two units apart in z except for a pair at 102, and none
		// in the first 55 frames.
		Assert.Equal(new[] { "(-5, -2, 94)", "(5, -2, 96)", "(-5, -2, 98)", "(5, -2, 100)",
			"(5, -2, 102)", "(-5, -2, 102)", "(-5, -2, 106)", "(5, -2, 108)" }, at);
		// Each board slides in to its place beside the road.
		string first = Regex.Match(boards, @"\[spawn\] (z\d_cj1)").Groups[1].Value;
		Assert.Contains("pos=(-1, 0, 94)", h.Do("show S/" + first + "(Clone)"));
		Assert.DoesNotContain("_cj1", h.Do("frames 10"));
		// suiPRoad1 raises its eight boards in one line from below.
		string line = h.Do("spawn Q suiPRoad1 at 0 0 120\nframes 100");
		// suiPRoad1's eight boards rise from y -6, all on one side at x -1 or 1, from z 114 to 128
		// in steps of 2.
		string[] q = Regex.Matches(line, @"\[spawn\] z\d_cj1 \((-?1), -6, (\d+)\)").Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value).ToArray();
		Assert.Equal(8, q.Length);
		Assert.Single(q.Select(s => s.Split(':')[0]).Distinct());
		Assert.Equal(new[] { "114", "116", "118", "120", "122", "124", "126", "128" }, q.Select(s => s.Split(':')[1]));
	}

	[Fact]
	public void IsBuShowsTheBlocksForThreeSeconds()
	{
		Host h = Game.Run();
		h.Do("spawn P1/Cube\nspawn P1 proad at 0 0 100\nspawn P2/Cube\nspawn P2 tian_proad at 0 0 100\n"
			+ "spawn P3/Cube\nspawn P3 suiRoad_bagua at 0 0 100\nframes 1");
		const string blocks = "get P1/Cube Renderer enabled\nget P2/Cube Collider enabled\nget P3/Cube Renderer enabled\nget P3/Cube Collider enabled";
		Assert.Equal("enabled=False\nenabled=False\nenabled=False\nenabled=False", h.Do(blocks));
		// ReBorn turns the blocks' renderers and colliders on for pieces already laid.
		h.Do("send main ReBorn\nframes 1");
		Assert.Equal("enabled=True\nenabled=True\nenabled=True\nenabled=True", h.Do(blocks));
		// A piece made while isBu is on shows its block at once.
		h.Do("spawn P4/Cube\nspawn P4 proad at 0 0 110\nframes 1");
		Assert.Equal("enabled=True", h.Do("get P4/Cube Collider enabled"));
		// The blocks are still on after 86 frames and off by 91.
		Assert.EndsWith("enabled=True\nenabled=True\nenabled=True\nenabled=True", h.Do("frames 85\n" + blocks));
		Assert.EndsWith("enabled=False\nenabled=False\nenabled=False\nenabled=False", h.Do("frames 5\n" + blocks));
		Assert.Equal("enabled=False", h.Do("get P4/Cube Renderer enabled"));
	}

	[Fact]
	public void EmptyPartsDoNothing()
	{
		Host h = Game.Start();
		// These scripts print nothing when spawned and stepped two frames.
		Assert.Equal("", h.Do("spawn E StoreKitEventListener shoujihun guai2pa\nframes 2"));
	}

	[Fact]
	public void BridgesReachTheActivityWithTheirJavaNames()
	{
		Host h = Game.Start();
		// The menu's calls are checked in M2, M6 and M7; Rate and ShowAd come on the second and third
		// start (M1). The rest has no caller in src/.
		int before = h.Lines.Count;
		AndroidOffers.ShowOffers(); AndroidOffers.GetPoints(); AndroidOffers.SpendPoints(7); AndroidOffers.AwardPoints(9);
		DmAdAndroid.LoadAd();
		// The iOS side is empty in this build.
		DMOffer.ShowOffer(); DMOffer.ConsumPointsWithNum(3); ShareBanding.Share("p"); ShareBanding.PlScore100();
		Assert.Equal(new[] { "[java] ShowOffers()", "[java] GetCurPoints()", "[java] SpendPoints(7)", "[java] AwardPoints(9)", "[java] LoadAd()" },
			h.Lines.Skip(before));
	}
}
