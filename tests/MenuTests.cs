using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Highscores, post score, achievements, weapons, in-game menu, gift, rate, and their rules.</summary>
public class MenuTests
{
	// A player who has seen the first hints and tutorials, at that progression level.
	static TestGame Player(int iLevel)
	{
		TestGame t = new TestGame();
		t.SeenHints(iLevel);
		return t;
	}

	// Progression from the main menu to aiming at the first zombie; with progress, Yes keeps the level.
	static void PlayToAiming(TestGame t)
	{
		t.ToMainMenu();
		t.Do("click ButtonPlay");
		if (t.Player.m_iProgressionLevel > 0)
			t.Do("wait 1", "click ButtonYes");
		t.Until("Aiming");
		t.Do("wait 0.5");
	}

	// Raises the weapon at the middle of the screen and fires; the bullet flies unsteered.
	static void Fire(TestGame t)
	{
		t.Do("mouse 400 240", "wait 0.3", "down", "up");
	}

	// Resume, then the menu again as soon as its button is back, while the weapon is still being drawn.
	static void MenuDuringDraw(TestGame t)
	{
		t.Do("click ButtonResume");
		for (int i = 0; i < 75 && !t.Screen.Contains("ButtonMenu"); i++)
			t.Do("wait 0.02");
		Assert.Equal("Aiming", t.State);
		t.Do("click ButtonMenu", "wait 1");
	}

	static string PageText(GameObject page, string name)
	{
		return page.transform.Find(name).GetComponent<SpriteText>().Text;
	}

	// The rows of the score list as shown: "rank name score" (no name on local rows).
	static string[] Rows(TestGame t)
	{
		UIScrollList list = t.Game.m_HighscoresList;
		return Enumerable.Range(0, list.Count).Select(i => string.Join(" ", new[] { "Rank", "Name", "Score" }
			.Select(n => list.GetItem(i).transform.Find(n)).Where(x => x != null)
			.Select(x => x.GetComponent<SpriteText>().Text))).ToArray();
	}

	static void PostToServer(TestGame t, string szName, int iScore, int iMode)
	{
		using HttpClient client = new HttpClient();
		string url = "http://127.0.0.1:" + t.Server.Port + "/add?name=" + szName + "&score=" + iScore + "&mode=" + iMode;
		Assert.Equal("OK", client.GetStringAsync(url).Result);
	}

	// The mode list, a local list or "No score yet.", the server's list, the error text when it is down.
	[Fact]
	public void HighscoresListLocalOnlineAndServerDown()
	{
		using TestGame t = new TestGame();
		t.Player.m_LimitedAmmoScores.Add(9);
		t.Player.m_LimitedAmmoScores.Add(4);
		PostToServer(t, "Ann", 7, ZGGame.Mode_HeadShots);
		t.ToMainMenu();
		t.Do("click ButtonGameHighscores", "wait 1");
		Assert.Equal("Highscores", t.State);
		Assert.Contains("Mode11/Name: Grenade (online)", t.Screen);
		GameObject page = t.Game.m_SheetHighscores;
		t.Do("select ModeList 0", "wait 0.5");
		Assert.Equal("No score yet.", PageText(page, "Message"));
		Assert.Empty(Rows(t));
		t.Do("click ButtonBack", "wait 0.5", "select ModeList 2", "wait 0.5");
		Assert.Equal(new[] { "1) 9", "2) 4" }, Rows(t));
		t.Do("click ButtonBack", "wait 0.5", "select ModeList 1", "wait 0.5");
		Assert.Equal(new[] { "1) Ann 7" }, Rows(t));
		Assert.Equal(string.Empty, PageText(page, "Message"));
		t.Server.Stop();
		t.Do("click ButtonBack", "wait 0.5", "select ModeList 1", "wait 0.5");
		Assert.Equal("There was an error getting the scores from the server.", PageText(page, "Message"));
		Assert.Empty(Rows(t));
		t.Do("click ButtonBack", "wait 0.5");
		Assert.Contains("Mode0/Name: Headshots (local)", t.Screen);
		t.NoErrors();
	}

	// An empty or placeholder name is refused; a name posts, "Score posted!", and the online list shows it.
	[Fact]
	public void PostScoreRefusesEmptyNamePostsAndListsIt()
	{
		using TestGame t = Player(99);
		t.ToMainMenu();
		t.Do("click ButtonChallenges", "wait 1", "click ButtonHeadShots", "wait 1", "click ButtonOk");
		t.Until("Aiming");
		t.Set("m_iZombies", 3);
		// Aimed low, the shot misses and HeadShots ends.
		t.Do("mouse 400 130", "wait 0.3", "down", "up");
		t.Until("Results");
		t.Do("wait 1");
		GameObject page = t.Game.m_SheetResults;
		Assert.Equal("3 Headshots", PageText(page, "Result"));
		Assert.Equal("Enter name", PageText(page, "Name/control_text"));
		t.Do("click ButtonPostScore", "type", "click ButtonPostScore", "wait 1");
		Assert.Equal("Enter name", PageText(page, "Name/control_text"));
		Assert.Null(t.Game.m_HSController.m_www);
		Assert.Equal("Results", t.State);
		t.Do("type Al & Bo", "click ButtonPostScore");
		Assert.Equal("Posting score...", PageText(page, "Message"));
		Assert.DoesNotContain("ButtonRetry", t.Screen);
		t.Do("wait 0.5");
		Assert.Equal("Score posted!", PageText(page, "Message"));
		t.Do("wait 2");
		Assert.Equal("Highscores", t.State);
		Assert.Equal(new[] { "1) Al & Bo 3" }, Rows(t));
		t.NoErrors();
	}

	// A head kill brings the total headshots counter to 10, which completes the first tier, listed checked and saved.
	[Fact]
	public void AchievementCompletedListedAndSaved()
	{
		string dir;
		using (TestGame t = Player(1))
		{
			dir = t.SaveDir;
			t.Player.m_iTotalHeadshots = ZGAchievement.TotalHeadShots1Count - 1;
			PlayToAiming(t);
			Fire(t);
			t.Until("Searching");
			Assert.True(t.Player.m_completedAchievements[ZGAchievement.TotalHeadShots1]);
			Assert.False(t.Player.m_completedAchievements[ZGAchievement.TotalHeadShots2]);
			t.Until("Aiming");
			t.Do("wait 0.5", "click ButtonMenu", "wait 1", "click ButtonAbort", "wait 1", "click ButtonGameAchievements", "wait 1");
			Assert.Equal("Achievements", t.State);
			UIScrollList list = t.Game.m_AchievementsList;
			Assert.Equal(ZGAchievement.Max, list.Count);
			string screen = t.Screen;
			for (int i = 0; i < list.Count; i++)
				Assert.Contains("AchievementItem(Clone)/Name: " + ZGAchievement.m_Hints[i], screen);
			Assert.Contains(string.Concat(Enumerable.Range(0, list.Count).Select(i => " AchievementItem(Clone)/Checkbox=" + (i == ZGAchievement.TotalHeadShots1 ? 0 : 1))) + "\n", screen);
			t.NoErrors();
		}
		using (TestGame again = new TestGame(saveDir: dir))
		{
			Assert.True(again.Player.m_completedAchievements[ZGAchievement.TotalHeadShots1]);
			Assert.Equal(ZGAchievement.TotalHeadShots1Count, again.Player.m_iTotalHeadshots);
		}
	}

	// Rifle to bow and back with the indicator icons, the bow's bend and charge, no switch with the grenade.
	[Fact]
	public void WeaponsSwitchBendAndGrenadeStays()
	{
		using (TestGame t = Player(1))
		{
			PlayToAiming(t);
			Assert.Contains("RifleIcon=", t.Screen);
			t.Do("click ButtonSwitchWeapon");
			Assert.Equal("SwitchWeapon", t.State);
			t.Do("wait 1.5");
			Assert.Equal("Aiming", t.State);
			string screen = t.Screen;
			Assert.Contains("weapon: Bow", screen);
			Assert.Contains("BowIcon=", screen);
			Assert.DoesNotContain("RifleIcon=", screen);
			Assert.Contains("Native DoSwitchWeapon Bow (ZGBow)", t.Log);
			int iAmmo = t.Player.m_ammos;
			t.Do("mouse 400 240", "wait 0.3", "down", "wait 0.5");
			Assert.Contains("Bow=2", t.Screen);
			Assert.True(t.Game.m_Bow.GetComponent<AudioSource>().isPlaying);
			Assert.Equal(0.5f, t.Game.m_FireAreaFill.transform.localScale.x, 1);
			Assert.Equal(iAmmo, t.Player.m_ammos);
			t.Do("wait 0.6");
			Assert.Contains("Bow=3", t.Screen);
			t.Do("up");
			Assert.Equal(iAmmo - 1, t.Player.m_ammos);
			Assert.False(t.Game.m_Bow.GetComponent<AudioSource>().isPlaying);
			t.Do("wait 1");
			t.Until("Aiming");
			// Out of ammo, a bow released before full charge offers the gift and shoots nothing.
			t.Player.m_ammos = 0;
			t.Do("wait 0.5", "down", "wait 0.2", "up", "wait 1");
			Assert.Equal("Gift", t.State);
			t.Do("click ButtonClose");
			t.Until("Aiming");
			t.Do("wait 0.5", "click ButtonSwitchWeapon", "wait 1.5");
			Assert.Contains("weapon: Rifle", t.Screen);
			Assert.Contains("RifleIcon=", t.Screen);
			t.NoErrors();
		}
		using (TestGame t = Player(39))
		{
			t.ToMainMenu();
			t.Do("click ButtonChallenges", "wait 1", "click ButtonGrenade", "wait 1", "click ButtonOk");
			t.Until("Aiming");
			t.Do("wait 0.5", "click ButtonSwitchWeapon", "wait 1.5");
			Assert.Equal("Aiming", t.State);
			Assert.Contains("weapon: Grenade", t.Screen);
			Assert.Contains("GrenadeIcon=", t.Screen);
			t.Do("click ButtonMenu", "wait 1");
			MenuDuringDraw(t);
			Assert.Equal(ZGWeapon.State_Holstered, t.Game.m_Grenade.GetState());
			t.NoErrors();
		}
	}

	// The in-game menu's Achievements, Highscores and Back, an option, Resume and Abort.
	[Fact]
	public void InGameMenuResumesAbortsAndOpensSheets()
	{
		using TestGame t = Player(1);
		PlayToAiming(t);
		t.Do("click ButtonMenu", "wait 1");
		Assert.Equal("InGameMenu", t.State);
		t.Do("click ButtonAchievements", "wait 1");
		Assert.Equal("Achievements", t.State);
		t.Do("click ButtonBack", "wait 1", "click ButtonHighscores", "wait 1");
		Assert.Equal("Highscores", t.State);
		Assert.Contains("Mode0/Name: Headshots (local)", t.Screen);
		t.Do("click ButtonBack", "wait 1");
		Assert.Equal("InGameMenu", t.State);
		t.Do("click ButtonMusic", "wait 0.5");
		Assert.False(t.Player.m_bMusic);
		Assert.Contains("CheckboxMusic=1", t.Screen);
		MenuDuringDraw(t);
		Assert.Equal(ZGWeapon.State_Holstered, t.Game.m_Rifle.GetState());
		t.Do("click ButtonAbort", "wait 1");
		Assert.Equal("MainMenu", t.State);
		Assert.Contains("sheet: SheetMainMenu", t.Screen);
		t.NoErrors();
	}

	// The daily reward, Facebook and Twitter +40 once each (kept locked), the video +40, Close.
	[Fact]
	public void GiftRewardsAmmoOnceAndCloses()
	{
		string dir;
		using (TestGame t = new TestGame())
		{
			dir = t.SaveDir;
			t.ToMainMenu();
			Assert.Equal(50, t.Player.m_ammos);
			t.Do("click ButtonGift", "wait 1");
			Assert.Equal("Gift", t.State);
			t.Do("click ButtonFacebook");
			Assert.Equal(90, t.Player.m_ammos);
			t.Do("click ButtonTwitter");
			Assert.Equal(130, t.Player.m_ammos);
			t.Do("click ButtonVideo");
			Assert.Equal(170, t.Player.m_ammos);
			Assert.Contains("Native DoFacebook", t.Log);
			Assert.Contains("Native DoTwitter", t.Log);
			Assert.Contains("Native DoVideo", t.Log);
			string screen = t.Screen;
			Assert.DoesNotContain("ButtonFacebook", screen);
			Assert.DoesNotContain("ButtonVideo", screen);
			Assert.Contains("VideoNotReady", screen);
			// The next video loads a few seconds later; its message waits behind the reward messages.
			t.Do("wait 6");
			Assert.Contains("ButtonVideo", t.Screen);
			for (int i = 0; i < 30 && !t.Screen.Contains("message: You can watch video to earn ammo now!"); i++)
				t.Do("wait 0.5");
			Assert.Contains("message: You can watch video to earn ammo now!", t.Screen);
			t.Do("click ButtonVideo");
			Assert.Equal(210, t.Player.m_ammos);
			t.Do("click ButtonClose", "wait 1");
			Assert.Equal("MainMenu", t.State);
			Assert.DoesNotContain("gift panel", t.Screen);
			t.Do("click ButtonGift", "wait 1");
			screen = t.Screen;
			Assert.DoesNotContain("ButtonFacebook", screen);
			Assert.DoesNotContain("ButtonTwitter", screen);
			Assert.Contains("ButtonClose", screen);
			t.NoErrors();
		}
		using (TestGame again = new TestGame(saveDir: dir))
		{
			Assert.Equal(210, again.Player.m_ammos);
			Assert.True(again.Player.m_bLockFacebook && again.Player.m_bLockTwitter);
		}
	}

	// The rate sheet comes once, after a kill from level 3; Rate opens the store and Ignore resumes.
	[Fact]
	public void RateSheetOnceFromLevelThree()
	{
		using (TestGame t = Player(1))
		{
			PlayToAiming(t);
			Fire(t);
			t.Until("Searching");
			Assert.Equal(2, t.Player.m_iProgressionLevel);
			t.Until("Aiming");
			t.Do("wait 0.5");
			Fire(t);
			t.Until("Rate");
			Assert.Equal(3, t.Player.m_iProgressionLevel);
			t.Do("wait 1", "click ButtonIgnore", "wait 1.5");
			Assert.Equal("Searching", t.State);
			t.Until("Aiming");
			t.Do("wait 0.5");
			Fire(t);
			t.Until("Searching");
			Assert.Equal(4, t.Player.m_iProgressionLevel);
			Assert.DoesNotContain(t.Log, l => l.StartsWith("OpenURL"));
			t.NoErrors();
		}
		using (TestGame t = Player(2))
		{
			PlayToAiming(t);
			Fire(t);
			t.Until("Rate");
			t.Do("wait 1", "click ButtonRate", "wait 1.5");
			Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.sniper.zombie.assault", t.Log);
			Assert.Contains("Native DoRate", t.Log);
			Assert.Equal("Searching", t.State);
			t.NoErrors();
		}
	}

	// Rule: PostLocalScore keeps the mode's list best first (numbers, not text) and skips a run with no kill.
	[Fact]
	public void PostLocalScoreKeepsBestFirstAndSkipsZero()
	{
		using TestGame t = new TestGame();
		t.Set("m_iMode", ZGGame.Mode_Grenade);
		foreach (int iScore in new[] { 5, 12, 0, 8 })
		{
			t.Set("m_iZombies", iScore);
			t.Call("PostLocalScore");
		}
		Assert.Equal(new object[] { 12, 8, 5 }, t.Player.m_GrenadeScores.Cast<object>().ToArray());
		Assert.Empty(t.Player.m_HeadshotsScores);
		t.NoErrors();
	}

	// Rule: the server's answer is read as name~score pairs; an odd last field is dropped; no '~' means no score.
	[Fact]
	public void HighscoresParseServerAnswer()
	{
		string szBody = null;
		int iPort;
		using (TcpListener probe = new TcpListener(IPAddress.Loopback, 0))
		{
			probe.Start();
			iPort = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		using HttpListener server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
		server.Start();
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext c = server.GetContext();
					byte[] body = System.Text.Encoding.UTF8.GetBytes(szBody);
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();

		using TestGame t = new TestGame();
		t.Game.m_HSController.m_szHighscoreURL = "http://127.0.0.1:" + iPort + "/list";
		t.ToMainMenu();
		t.Do("click ButtonGameHighscores", "wait 1");
		var cases = new (string body, string[] rows, string message)[] {
			("Ann~10~Bob~5", new[] { "1) Ann 10", "2) Bob 5" }, ""),
			("Ann~10~Bob", new[] { "1) Ann 10" }, ""),
			("Ann", new string[0], "No score yet."),
		};
		foreach (var c in cases)
		{
			szBody = c.body;
			t.Do("select ModeList 3", "wait 0.5");
			Assert.Equal(c.rows, Rows(t));
			Assert.Equal(c.message, PageText(t.Game.m_SheetHighscores, "Message"));
			t.Do("click ButtonBack", "wait 0.5");
		}
		t.NoErrors();
	}

	// Rule: CheckAchievements completes every tier a counter reached, none above, compares the stored level, keeps done ones.
	[Fact]
	public void CheckAchievementsCompletesReachedTiers()
	{
		using TestGame t = new TestGame();
		ZGPlayerInfo p = t.Player;
		p.m_iTotalHeadshots = ZGAchievement.TotalHeadShots2Count;
		p.m_iBestHardcore = ZGAchievement.Hardcore1Count - 1;
		p.m_iProgressionLevel = ZGAchievement.Progression2Count - 1;
		p.m_completedAchievements[ZGAchievement.HeadShots3] = true;
		t.Call("CheckAchievements");
		bool[] done = p.m_completedAchievements;
		Assert.True(done[ZGAchievement.TotalHeadShots1] && done[ZGAchievement.TotalHeadShots2]);
		Assert.False(done[ZGAchievement.TotalHeadShots3]);
		Assert.False(done[ZGAchievement.Hardcore1]);
		Assert.True(done[ZGAchievement.Progression1]);
		Assert.False(done[ZGAchievement.Progression2]);
		Assert.True(done[ZGAchievement.HeadShots3]);
		Assert.False(done[ZGAchievement.HeadShots1]);
		Assert.Equal(4, done.Count(b => b));
		t.NoErrors();
	}
}
