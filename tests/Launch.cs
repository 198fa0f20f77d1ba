// Job M1 (launch) and the helper every test starts the game with: a host on a fresh prefs file.
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static string NewPrefs()
	{
		string path = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid().ToString("N") + ".txt");
		File.Delete(path);
		return path;
	}

	// A first start on fresh prefs, menu shown; the dice fixed, so that every run of a test is the same.
	public static Host Start(string prefs = null)
	{
		Host host = new Host(prefs ?? NewPrefs());
		UnityEngine.Random.seed = 1;
		host.Do("frames 61");
		return host;
	}

	// A run started as a player does (G1), a normal one unless tutorial; setup: commands before the start.
	public static Host Run(string setup = "", int frames = 60, bool tutorial = false)
	{
		Host host = new Host(NewPrefs());
		UnityEngine.Random.seed = 1;
		host.Do((tutorial ? "" : "prefs isFirstRun 1\n") + setup + "\nframes 61\nsend MenuControl OpenMainMenu\nframes 15\nsend MenuControl StartGame\nframes " + frames);
		return host;
	}

	public static bool Active(Host h, string obj) { return h.Do("show " + obj).Contains(" active=True"); }

	public static string Text(Host h, string obj) { string s = h.Do("show " + obj); return s.Substring(s.IndexOf(" text=") + 6); }
}

public class LaunchTests
{
	[Fact]
	public void ThreeStartsSaveDefaultsThenRateThenShowTheAd()
	{
		string prefs = Game.NewPrefs();
		Host first = new Host(prefs);
		string shown = first.Do("frames 59\nshow PlayB");
		Assert.Contains("[java] GetCurPoints()", first.Output);
		Assert.Contains("PlayB active=False", shown);
		Assert.Contains("PlayB active=True", first.Do("frames 2\nshow PlayB"));
		Assert.Contains("MenuB active=True", first.Do("show MenuB"));
		Assert.Equal("golds=500\nreborn=2\njian1=1\nbgm=1\nisFirstRun=0\nshowAd=0",
			first.Do("prefs golds\nprefs reborn\nprefs jian1\nprefs bgm\nprefs isFirstRun\nprefs showAd"));
		Assert.DoesNotContain("Rate()", first.Do("frames 90"));
		first.Do("prefs golds 700");

		Host second = new Host(prefs);
		Assert.DoesNotContain("[java] Rate()", second.Do("frames 55"));
		Assert.Contains("[java] Rate()", second.Do("frames 10"));
		Assert.Equal("golds=700\nisRated=1\nshowAd=1", second.Do("prefs golds\nprefs isRated\nprefs showAd"));

		Host third = new Host(prefs);
		Assert.Contains("[java] ShowAd()", third.Do("frames 1"));
		Assert.Equal("showAd=0", third.Do("prefs showAd"));
		File.Delete(prefs);
	}
}
