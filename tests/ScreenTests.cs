using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Screens, native and ad calls, back key, zombie animation, message boxes,
/// confirmation, outside callbacks, flash and audio mixing, the phone, and their rules.</summary>
public class ScreenTests
{
	// Records the animation events a zombie sends, beside the game's own listener.
	class EventRecorder : DTMonoBehaviour
	{
		public readonly List<string> Events = new List<string>();
		public override void OnEvent(DTEvent _event)
		{
			Events.Add(_event is DTFlashAnimationEvent e ? e.GetEventType() : _event.GetName());
		}
	}

	// A player past the first-time hints, from the start button to aiming at the first zombie.
	static void ToAiming(TestGame t)
	{
		t.Player.m_bSeenProgressionHint = true;
		t.Player.m_bSeenNewWeapon = true;
		t.ToMainMenu();
		t.Do("click ButtonPlay");
		t.Until("Aiming");
		t.Do("wait 1");
	}

	// The zombie animations the game asks for while it runs for that many seconds.
	static HashSet<string> Anims(TestGame t, float fSeconds)
	{
		HashSet<string> anims = new HashSet<string>();
		for (float f = 0; f < fSeconds; f += 0.1f)
		{
			t.Do("wait 0.1");
			anims.Add(t.Get<string>("m_szBasicAnim"));
		}
		return anims;
	}

	static float Alpha(GameObject go)
	{
		return go.GetComponent<Renderer>().material.color.a;
	}

	static int Count(TestGame t, string line)
	{
		return t.Log.Count(l => l == line);
	}

	// The intro always loads after fade and label; the ending only once it was seen.
	[Fact]
	public void WatchIntroAndEnding()
	{
		using TestGame t = new TestGame();
		t.ToMainMenu();
		t.Do("click ButtonWatchEnding", "wait 1");
		Assert.DoesNotContain("LoadLevel Ending", t.Log);
		Assert.False(t.Game.m_BlackScreen.activeInHierarchy);
		Assert.Equal("MainMenu", t.State);

		t.Player.m_bEverSeenEnding = true;
		t.Player.SavePlayerInfo();
		t.Do("click ButtonWatchEnding", "wait 0.3");
		Assert.True(t.Game.m_BlackScreen.activeInHierarchy);
		Assert.InRange(Alpha(t.Game.m_BlackScreen), 0.01f, 0.99f);
		Assert.False(t.Game.m_LoadingLabel.activeInHierarchy);
		t.Do("wait 0.3");
		Assert.Equal("Loading...", t.Text("LoadingLabel"));
		t.Do("wait 0.3");
		Assert.Contains("LoadLevel Ending", t.Log);
		Assert.Contains("level Ending shown; loading the game scene again", t.Log);
		Assert.Equal("Start", t.State);

		t.ToMainMenu();
		t.Do("click ButtonWatchIntro", "wait 1");
		Assert.Contains("LoadLevel Intro", t.Log);
		Assert.Equal("Start", t.State);
		t.NoErrors();
	}

	// The native buttons reach the SDK, the banner follows the menus (Exit: OutsideCallbacks).
	[Fact]
	public void NativeAndAdButtons()
	{
		using TestGame t = new TestGame();
		t.ToMainMenu();
		Assert.Equal("Ad ShowBanner", t.Log.Last(l => l.Contains("Banner")));
		Assert.Contains("Ad ShowInterstitial", t.Log);
		t.Do("click ButtonMoregames", "click ButtonShare", "click ButtonGplus", "click ButtonAchievements",
			"click ButtonHighScores", "click ButtonRemoveAds");
		foreach (string call in new[] { "DoMoreGame", "DoShare", "DoGplus", "ShowAchievement", "ShowHighScores", "DoRemoveAds" })
			Assert.Contains("Native " + call, t.Log);
		Assert.Equal("MainMenu", t.State);

		t.Do("click ButtonGift", "wait 1");
		Assert.Equal("Ad HideBanner", t.Log.Last(l => l.Contains("Banner")));
		t.Do("click ButtonClose", "wait 1.5");
		Assert.Equal("MainMenu", t.State);
		Assert.Equal("Ad ShowBanner", t.Log.Last(l => l.Contains("Banner")));
		t.NoErrors();
	}

	// Back at start and main menu goes native, closes the gift sheet, leaves aiming.
	[Fact]
	public void BackKey()
	{
		using TestGame t = new TestGame();
		t.Do("back");
		Assert.Equal(1, Count(t, "Native DoBackpress"));
		t.ToMainMenu();
		t.Do("back");
		Assert.Equal(2, Count(t, "Native DoBackpress"));

		t.Do("click ButtonGift", "wait 1");
		Assert.Equal("Gift", t.State);
		t.Do("back", "wait 1.5");
		Assert.Equal("MainMenu", t.State);
		Assert.False(t.Game.m_Gift.enabled);

		t.Player.m_bSeenProgressionHint = true;
		t.Player.m_bSeenNewWeapon = true;
		t.Do("click ButtonPlay");
		t.Until("Aiming");
		t.Do("back", "wait 1.5");
		Assert.Equal("MainMenu", t.State);
		Assert.Equal(2, Count(t, "Native DoBackpress"));
		t.NoErrors();
	}

	// Idle animations chain; a body hit plays its animation and shows one decal; a head
	// kill plays the death animation with its fall-sound event and hides the blown head.
	[Fact]
	public void ZombieAnimationAndParts()
	{
		using TestGame t = new TestGame();
		ToAiming(t);
		ZGFlashAnimatorZombie zombie = t.Get<ZGFlashAnimatorZombie>("m_Zombie");
		EventRecorder recorder = new GameObject("Recorder").AddComponent<EventRecorder>();
		zombie.AddEventListener(DTFlashAnimator.Event_AnimEvent, recorder);
		HashSet<string> idles = Anims(t, 4);
		Assert.True(idles.Count >= 2 && idles.All(a => a.StartsWith("Idle_passive_")));
		Assert.True(recorder.Events.Count(e => e == "IdleAnimEnded") >= 2);
		GameObject head = zombie.transform.Find("Parts/zombie_head_angle1").gameObject;
		GameObject torsoDecals = zombie.transform.Find("Parts/zombie_lowertorso/decals").gameObject;
		Assert.True(head.activeSelf);
		Assert.DoesNotContain(torsoDecals.GetComponentsInChildren<PackedSprite>(true), s => s.gameObject.activeSelf);

		// A shot a little low hits the lower torso: its hit animation and one rifle decal, no death.
		t.Do("mouse 400 229", "wait 1", "down", "wait 0.5", "up", "wait 1.2", "down", "up", "wait 1");
		Assert.Contains("rifle_torso", Anims(t, 2));
		Assert.Equal(0, t.Player.m_iProgressionLevel);
		Assert.False(zombie.m_bDead);
		Assert.Equal(new[] { "decal1" }, torsoDecals.GetComponentsInChildren<PackedSprite>().Select(s => s.name));
		t.Until("Aiming");

		recorder.Events.Clear();
		t.Do("mouse 400 240", "wait 1", "down", "wait 0.5", "up", "wait 3");
		Assert.Equal(1, t.Player.m_iProgressionLevel);
		Assert.True(zombie.m_bDead);
		Assert.Equal(new[] { "PlayFallSound", "DeathAnimEnded" }, recorder.Events);
		Assert.True(zombie.m_HeadDamageInfo.m_iHealth <= 0);
		Assert.False(head.activeSelf);
		t.NoErrors();
	}

	// Queued messages show one at a time, popping in, holding, fading out.
	[Fact]
	public void MessageBoxes()
	{
		using TestGame t = new TestGame();
		GameObject box = t.Game.m_MessageBox;
		t.Do("click ButtonStart");
		for (int i = 0; i < 100 && !box.activeInHierarchy; i++)
			t.Do("wait 0.02");
		// The first main menu brings two messages: a video is ready, and the daily reward.
		Assert.Equal("You can watch video to earn ammo now!", box.GetComponent<SpriteText>().Text);
		Assert.Equal(1, t.Get<UnityScript.Lang.Array>("m_MessageBoxes").length);
		Assert.True(box.transform.localScale.x < 1);
		t.Do("wait 0.5");
		Assert.Equal(1, box.transform.localScale.x, 2);
		Assert.Equal(1, Alpha(box), 2);
		t.Do("wait 1.5");
		Assert.InRange(Alpha(box), 0.01f, 0.99f);
		Assert.Equal("You can watch video to earn ammo now!", box.GetComponent<SpriteText>().Text);
		t.Do("wait 1.5");
		Assert.True(box.activeInHierarchy);
		Assert.Equal("Daily Reward: Get 40 Ammo!", box.GetComponent<SpriteText>().Text);
		Assert.Equal(0, t.Get<UnityScript.Lang.Array>("m_MessageBoxes").length);
		t.Do("wait 3.5");
		Assert.False(box.activeInHierarchy);
		t.NoErrors();
	}

	// Play with progress shows the level; Back returns, Yes keeps it, No restarts at 1.
	[Fact]
	public void ConfirmationSheet()
	{
		using TestGame t = new TestGame();
		ToAiming(t);
		t.Do("back", "wait 1.5");
		t.Player.m_iProgressionLevel = 4;
		int iAmmo = t.Player.m_ammos;
		t.Do("click ButtonPlay", "wait 1");
		Assert.Equal("Confirmation", t.State);
		Assert.StartsWith("I'm currently at difficulty 5/100.", t.Text("Message"));
		t.Do("click ButtonBack", "wait 1");
		Assert.Equal("MainMenu", t.State);

		t.Do("click ButtonPlay", "wait 1", "click ButtonYes");
		t.Until("Aiming");
		Assert.Equal("5/100", t.Text("ValueA"));
		t.Do("back", "wait 1.5", "click ButtonPlay", "wait 1", "click ButtonNo");
		t.Until("Aiming");
		Assert.Equal(0, t.Player.m_iProgressionLevel);
		Assert.Equal("1/100", t.Text("ValueA"));
		Assert.Equal(iAmmo, t.Player.m_ammos);
		t.NoErrors();
	}

	// Sign-in at start, then the achievements are loaded (those reported on an earlier run) and
	// reported; Exit blacks the screen, locks input, and the quit interstitial's answer quits.
	[Fact]
	public void OutsideCallbacks()
	{
		string[] social = { "Social Authenticate", "Authenticated, checking achievements", "Social LoadAchievements",
			"Error: no achievements found", "Social ReportProgress Achievement01 100", "Successfully reported achievement progress" };
		using TestGame t = new TestGame();
		t.ToMainMenu();
		Assert.True(t.Get<bool>("m_bGameCenterSuccess"));
		Assert.Equal(social, t.Log.Where(l => social.Contains(l)));
		t.NoErrors();

		using TestGame again = new TestGame(saveDir: t.SaveDir);
		again.ToMainMenu();
		Assert.Contains("Got 1 achievements", again.Log);
		again.Do("click ButtonExit", "wait 0.1");
		Assert.Equal(1, Alpha(again.Game.m_BlackScreen));
		Assert.Equal("ButtonPlay does not answer\n", again.Host.Execute("click ButtonPlay"));
		Assert.False(again.Host.Quit);
		again.Do("wait 1");
		Assert.True(again.Host.Quit);
		Assert.DoesNotContain("TIME OUT!", again.Log);
		again.NoErrors();
	}

	// A flash fades out and hides; music ducks while a voice plays and comes back.
	[Fact]
	public void FlashAndAudioMixing()
	{
		using TestGame t = new TestGame();
		ToAiming(t);
		t.Call("DoFlash");
		Assert.True(t.Game.m_Flash.activeInHierarchy);
		t.Do("wait 0.24");
		Assert.InRange(Alpha(t.Game.m_Flash), 0.4f, 0.6f);
		t.Do("wait 0.3");
		Assert.False(t.Game.m_Flash.activeInHierarchy);

		AudioSource music = t.Game.m_MusicSoundSource;
		Assert.Equal(1, music.volume);
		t.Do("click ButtonMenu", "wait 1.5", "click ButtonAbort", "wait 0.5");
		Assert.True(t.Game.m_VoiceSoundSource.isPlaying);
		Assert.Equal(0.75f, music.volume, 3);
		t.Do("wait 0.6");
		Assert.False(t.Game.m_VoiceSoundSource.isPlaying);
		Assert.InRange(music.volume, 0.76f, 0.99f);
		t.Do("wait 0.5");
		Assert.Equal(1, music.volume);
		t.NoErrors();
	}

	// The phone: touch aim on the left, fire on the right, steer the bullet with a touch.
	[Fact]
	public void PhoneShot()
	{
		using TestGame t = new TestGame(bPhone: true);
		ToAiming(t);
		int iAmmo = t.Player.m_ammos;
		t.Do("touch 0 120 120", "wait 0.5");
		Assert.True(t.Game.m_Crosshair.activeInHierarchy);
		Assert.True(t.Game.m_FireArea.activeInHierarchy);
		t.Do("touch 1 680 120", "lift 1", "lift 0");
		Assert.Contains("Native DoShoot", t.Log);
		Assert.Equal(iAmmo - 1, t.Player.m_ammos);
		t.Do("wait 1.2");
		Assert.Equal("InfluenceTutorial", t.State);
		t.Do("touch 0 120 120", "lift 0");
		Assert.Equal("BulletCam", t.State);
		Assert.False(t.Get<bool>("m_bUsedInfluence"));
		t.Do("touch 0 600 300", "wait 0.2");
		Assert.True(t.Get<bool>("m_bUsedInfluence"));
		Assert.True(t.Game.m_InfluenceArrow.activeInHierarchy);
		t.Do("lift 0", "wait 10");
		Assert.Equal("Aiming", t.State);
		t.NoErrors();
	}

	// GetAnimFromData on a present, an empty and a missing animation.
	[Fact]
	public void AnimationData()
	{
		using TestGame t = new TestGame();
		UnityScript.Lang.Array data = (UnityScript.Lang.Array)t.Call("GetAnimFromData", "shotgun_head");
		Assert.Equal(17, data.length);
		Assert.Equal(15f, data[0]);
		Assert.Equal("PlayFallSound", data[9]);
		Assert.Equal("DeathAnimEnded", data[16]);
		// "[Idle_passive_1]" is not read inside "[Idle_passive_10]".
		Assert.Equal(19, ((UnityScript.Lang.Array)t.Call("GetAnimFromData", "Idle_passive_1")).length);
		Assert.Null(t.Call("GetAnimFromData", "Idle_passive_7"));
		t.Set("m_szAnimContainerData", t.Get<string>("m_szAnimContainerData") + "[Empty][End]");
		Assert.Null(t.Call("GetAnimFromData", "Empty"));
		t.NoErrors();
	}

	// Body-part targets are drawn without putting back, then the head; a new game refills;
	// the idle animations come each once per round, the hat refilling itself when empty.
	[Fact]
	public void BodyPartTargetsDrawnWithoutPuttingBack()
	{
		using TestGame t = new TestGame();
		t.Set("m_iMode", ZGGame.Mode_BodyParts);
		t.Call("StartGameMode");
		List<int> drawn = new List<int>();
		for (int i = 0; i < 6; i++)
		{
			t.Call("GoToNextBodyPart");
			drawn.Add(t.Get<int>("m_iTarget"));
		}
		int[] parts = { ZGGame.Target_Torso, ZGGame.Target_LeftArm, ZGGame.Target_RightArm, ZGGame.Target_LeftLeg, ZGGame.Target_RightLeg };
		Assert.Equal(parts.OrderBy(x => x), drawn.Take(5).OrderBy(x => x));
		Assert.Equal(ZGGame.Target_Head, drawn[5]);
		Assert.Equal("Target: Head", t.Game.m_BodyPartLabel.Text);
		t.Call("StartGameMode");
		t.Call("GoToNextBodyPart");
		Assert.NotEqual(ZGGame.Target_Head, t.Get<int>("m_iTarget"));

		ZGFlashAnimatorZombie zombie = t.Game.m_ZombiePrefabs[0].GetComponent<ZGFlashAnimatorZombie>();
		List<string> idles = new List<string>();
		for (int i = 0; i < 32; i++)
		{
			t.Call("PlayIdleAnimation", zombie);
			idles.Add(t.Get<string>("m_szBasicAnim"));
		}
		// Some were drawn before; after those, every round of eight holds each animation once.
		Assert.Contains(Enumerable.Range(0, 8), o => idles.Take(o).Distinct().Count() == o &&
			Enumerable.Range(0, 3).All(j => idles.Skip(o + 8 * j).Take(8).Distinct().Count() == 8));
		t.NoErrors();
	}
}
