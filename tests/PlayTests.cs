using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Start, options, progression, new game, challenges and their rules, results.
/// </summary>
public class PlayTests
{
	// Every message box the game has shown while the test waited.
	readonly List<string> m_Messages = new List<string>();

	// A player who has seen every hint, tutorial and the rate sheet, at that level, in a world with no gravity and
	// no wind, so a shot flies where it is aimed.
	static TestGame Ready(int iLevel)
	{
		TestGame t = new TestGame();
		t.SeenHints(iLevel);
		t.Player.m_bSeenRate = true;
		foreach (GameplayParams g in t.Game.m_GameplayParams)
			g.m_fGravity = g.m_fMinWindStrength = g.m_fMaxWindStrength = 0;
		t.Game.m_GameplayParamsGrenade.m_fMaxWindStrength = 0;
		return t;
	}

	// A new game on the same save folder; the player in memory is wiped first, so only the file counts.
	static TestGame Reopen(TestGame t)
	{
		t.Dispose();
		foreach (FieldInfo f in typeof(ZGPlayerInfo).GetFields(BindingFlags.Public | BindingFlags.Instance))
			f.SetValue(t.Player, f.GetValue(new ZGPlayerInfo()));
		return new TestGame(saveDir: t.SaveDir);
	}

	void Run(TestGame t, float fSeconds)
	{
		for (float s = 0; s < fSeconds; s += 0.1f)
		{
			t.Do("wait 0.1");
			string text = t.Game.m_MessageBox.activeInHierarchy ? t.Game.m_MessageBox.GetComponent<SpriteText>().Text : null;
			if (text != null && (m_Messages.Count == 0 || m_Messages[m_Messages.Count - 1] != text))
				m_Messages.Add(text);
		}
	}

	void WaitFor(TestGame t, params string[] states)
	{
		for (float s = 0; !states.Contains(t.State); s += 0.1f)
		{
			Assert.True(s < 30, "never reached " + states[0] + ", still " + t.State);
			Run(t, 0.1f);
		}
	}

	static void Shoot(TestGame t, float x, float y, float fHold = 0.3f)
	{
		t.Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", x, y), "wait 0.3", "down",
			 "wait " + fHold.ToString(CultureInfo.InvariantCulture), "up");
	}

	// Aims dx, dy metres off the zombie's head (straight flight: the aim impulse is a fifth of the
	// forward one over a 200 pixel range) and fires.
	static void ShootAt(TestGame t, float dx, float dy)
	{
		float d = t.Get<float>("m_fSpawnDistance");
		Shoot(t, 400 + dx / d * 1000, 240 + dy / d * 1000);
	}

	// Screen offsets of the target parts: the target "Left Arm" is the arm on the player's left,
	// the zombie's right arm.
	static readonly float[][] s_Parts = { new[] { 0f, 0 }, new[] { 0f, -0.475f }, new[] { -0.35f, -0.475f },
										  new[] { 0.35f, -0.475f }, new[] { -0.12f, -1.3f }, new[] { 0.12f, -1.3f } };

	// One shot when the game aims, then waits for the next aim or the results. H head, T torso,
	// G ground, P the targeted part, W an arm that is not the target. A grenade charged c leaves
	// at 20 + 40c m/s (the scene's 1000-3000 impulse) and bursts 0.5 s later: H times it to burst
	// at the zombie, G throws it short at the ground.
	void Fire(TestGame t, char kind)
	{
		WaitFor(t, "Aiming");
		if (t.Get<ZGWeapon>("m_Weapon") == t.Game.m_Grenade)
			Shoot(t, 400, kind == 'H' ? 240 : 140, kind == 'H' ? (t.Get<float>("m_fSpawnDistance") * 2 - 20) / 40 - 0.06f : 0);
		else
		{
			int iTarget = t.Get<int>("m_iTarget");
			float[] at = kind == 'H' ? s_Parts[0] : kind == 'T' ? s_Parts[1] : kind == 'G' ? new[] { 0f, -3 }
				: kind == 'P' ? s_Parts[iTarget] : s_Parts[iTarget == ZGGame.Target_RightArm ? 2 : 3];
			ShootAt(t, at[0], at[1]);
		}
		WaitFor(t, "Aiming", "Results");
	}

	static void StartMode(TestGame t, string szMode)
	{
		t.ToMainMenu();
		t.Do("click ButtonChallenges", "wait 1", "click Button" + szMode, "wait 1", "click ButtonOk");
	}

	// The scene loads the saved player, the start button brings the main menu.
	[Fact]
	public void Start_LoadsThePlayerAndOpensTheMainMenu()
	{
		TestGame t = new TestGame();
		t.Player.m_iProgressionLevel = 7;
		t.Player.m_bMusic = false;
		t.Call("SavePlayerInfo");
		t = Reopen(t);
		Assert.Equal("Start", t.State);
		Assert.Equal(7, t.Player.m_iProgressionLevel);
		Assert.Equal(0, t.Game.m_MusicSoundSource.volume);
		Assert.Contains("sheet: none", t.Screen);
		Assert.Contains("ButtonStart", t.Screen);
		t.Do("click ButtonStart", "wait 1");
		Assert.Equal("MainMenu", t.State);
		Assert.Contains("sheet: SheetMainMenu", t.Screen);
		Assert.DoesNotContain("ButtonStart", t.Screen);
		Assert.Contains("CheckboxMusic=1 CheckboxSounds=0 CheckboxVoices=0", t.Screen);
		Assert.Contains("Native OnMainMenu", t.Log);
		t.NoErrors();
		t.Dispose();
	}

	// Music, Sounds, Voices on both menus toggle, save, set the volumes and the checkboxes.
	[Fact]
	public void Options_ToggleSaveAndSetVolumes()
	{
		TestGame t = new TestGame();
		t.ToMainMenu();
		t.Do("click ButtonMusic", "click ButtonSounds", "click ButtonVoices", "wait 0.5");
		Assert.Contains("CheckboxMusic=1 CheckboxSounds=1 CheckboxVoices=1", t.Screen);
		Assert.Equal(new float[] { 0, 0, 0 }, new[] { t.Game.m_MusicSoundSource.volume, t.Game.m_SFXSoundSource.volume, t.Game.m_VoiceSoundSource.volume });
		t.NoErrors();
		t = Reopen(t);
		Assert.False(t.Player.m_bMusic || t.Player.m_bSound || t.Player.m_bVoice);
		t.Player.m_bSeenProgressionHint = t.Player.m_bSeenNewWeapon = true;
		t.ToMainMenu();
		t.Do("click ButtonPlay");
		WaitFor(t, "Aiming");
		t.Do("wait 0.5", "click ButtonMenu", "wait 1.5");
		Assert.Contains("sheet: SheetInGameMenu", t.Screen);
		t.Do("click ButtonSounds", "wait 0.2");
		Assert.Contains("CheckboxMusic=1 CheckboxSounds=0 CheckboxVoices=1", t.Screen);
		Assert.Equal(1, t.Game.m_SFXSoundSource.volume);
		Assert.Equal(0, t.Game.m_VoiceSoundSource.volume);
		t.NoErrors();
		Assert.True(Reopen(t).Player.m_bSound);
	}

	// Hints, search, aim, fire (one ammo), head kill (level +1, +1 ammo, saved, next zombie),
	// a miss back to aiming, the gift sheet at 0 ammo.
	[Fact]
	public void Progression_PlayedThroughRealShots()
	{
		TestGame t = new TestGame();
		t.ToMainMenu();
		int iAmmo = t.Player.m_ammos;
		t.Do("click ButtonPlay", "wait 1");
		Assert.Equal("Hint", t.State);
		Assert.StartsWith("100 difficulty levels.", t.Text("Hint"));
		t.Do("click ButtonOk", "wait 1");
		Assert.Equal("NewWeaponHint", t.State);
		t.Do("click ButtonOk");
		WaitFor(t, "Aiming");
		Assert.Contains("Level\n1/100", m_Messages);
		Assert.Matches("^[0-9]+m$", t.Text("Distance"));
		Assert.Equal("1/100", t.Text("ValueA"));
		Shoot(t, 400, 240);
		Assert.Equal(iAmmo - 1, t.Player.m_ammos);
		WaitFor(t, "InfluenceTutorial");
		t.Do("key w", "release w");
		WaitFor(t, "Aiming");
		Assert.Equal(1, t.Player.m_iProgressionLevel);
		Assert.Equal(iAmmo, t.Player.m_ammos);
		Assert.Contains("Get 1 Ammmo!", m_Messages);
		Assert.Contains("Level\n2/100", m_Messages);
		Assert.Equal("2/100", t.Text("ValueA"));
		ShootAt(t, 0, -3);
		WaitFor(t, "Aiming");
		Assert.Equal(1, t.Player.m_iProgressionLevel);
		Assert.Equal(iAmmo - 1, t.Player.m_ammos);
		t.Player.m_ammos = 0;
		Shoot(t, 400, 240);
		WaitFor(t, "Gift");
		Assert.Contains("Native DoShoot", t.Log);
		t.NoErrors();
		t = Reopen(t);
		Assert.Equal(1, t.Player.m_iProgressionLevel);
		t.Dispose();
	}

	// IsModeDone in progression: the kill that reaches the last level plays the ending, saved as seen.
	[Fact]
	public void Progression_LastLevelKillShowsTheEnding()
	{
		TestGame t = Ready(99);
		t.ToMainMenu();
		t.Do("click ButtonPlay", "wait 1", "click ButtonYes");
		WaitFor(t, "Aiming");
		ShootAt(t, 0, 0);
		for (int i = 0; i < 100 && !t.Log.Any(l => l.StartsWith("level Ending")); i++)
			t.Do("wait 0.1");
		Assert.Contains("level Ending shown; loading the game scene again", t.Log);
		t.NoErrors();
		t = Reopen(t);
		Assert.Equal(100, t.Player.m_iProgressionLevel);
		Assert.True(t.Player.m_bSeenEnding && t.Player.m_bEverSeenEnding);
		t.Dispose();
	}

	// A new game goes back to level 1 with 10 ammo and the share locks cleared.
	[Fact]
	public void NewGame_RestartsAtLevelOne()
	{
		using TestGame t = Ready(30);
		t.Player.m_bLockFacebook = t.Player.m_bLockTwitter = true;
		t.ToMainMenu();
		t.Do("click ButtonNewgame");
		WaitFor(t, "Aiming");
		Assert.Equal(0, t.Player.m_iProgressionLevel);
		Assert.False(t.Player.m_bLockFacebook || t.Player.m_bLockTwitter);
		Assert.Equal("1/100", t.Text("ValueA"));
		Assert.Equal("10", t.Text("ValueB"));
		Assert.Contains("Native DoNewGame", t.Log);
		t.NoErrors();
	}

	// The locks follow the level; a locked mode does nothing, an unlocked one shows its
	// hint, then starts.
	[Fact]
	public void ChallengesMenu_LocksHintAndStart()
	{
		using TestGame t = Ready(30);
		t.ToMainMenu();
		t.Do("click ButtonChallenges", "wait 1");
		Transform sheet = t.Game.m_SheetChallengesMenu.transform;
		string[] locks = { "LimitedAmmoLock", "BodyPartsLock", "GrenadeLock", "InfluenceLock", "HardcoreLock", "HeadshotsLock" };
		Assert.Equal(new[] { false, false, true, true, true, true }, locks.Select(l => sheet.Find(l).gameObject.activeSelf));
		t.Do("click ButtonGrenade", "wait 1");
		Assert.Equal("ChallengesMenu", t.State);
		t.Do("click ButtonLimitedAmmo", "wait 1");
		Assert.Equal("Hint", t.State);
		Assert.StartsWith("5 bullets.\n2 bullets per headshot.\n3 bullets per one-shot headshot.", t.Text("Hint"));
		t.Do("click ButtonOk");
		WaitFor(t, "Aiming");
		Assert.Equal(ZGGame.Mode_LimitedAmmo, t.Get<int>("m_iMode"));
		Assert.Equal("5", t.Text("ValueA"));
		t.NoErrors();
	}

	// Challenges and the scoring rules: each challenge played to its end; the bullets (grenades) left
	// after every shot and the result show each mode's costs, rewards and end.
	[Theory]
	[InlineData("HeadShots", "HT", "-1 -1", "1 Headshot")]
	[InlineData("LimitedAmmo", "HGHGGGGGGG", "7 6 7 6 5 4 3 2 1 0", "2 Headshots")]
	[InlineData("BodyParts", "WPGG", "2 2 1 0", "1 Hit")]
	[InlineData("Influence", "HGGG", "3 2 1 0", "1 Headshot")]
	[InlineData("Hardcore", "THGG", "2 2 1 0", "1 Headshot")]
	[InlineData("Grenade", "HGHGGG", "4 3 3 2 1 0", "2 Kills")]
	public void Challenge_PlayedToItsEnd(string szMode, string shots, string bullets, string szResult)
	{
		using TestGame t = Ready(99);
		StartMode(t, szMode);
		List<int> left = new List<int>();
		foreach (char shot in shots)
		{
			Assert.NotEqual("Results", t.State);
			Fire(t, shot);
			left.Add(t.Get<int>("m_iBullets"));
		}
		Assert.Equal(bullets, string.Join(" ", left));
		Assert.Equal("Results", t.State);
		Assert.Equal(szResult, t.Text("Result"));
		t.NoErrors();
	}

	// The result, the local scores best first, "New Local High Score!" only past the best;
	// Retry, Achievements, Highscores, Abort.
	[Fact]
	public void Results_ScoresAndButtons()
	{
		TestGame t = Ready(99);
		StartMode(t, "HeadShots");
		Fire(t, 'H');
		Fire(t, 'T');
		Assert.Equal("1 Headshot", t.Text("Result"));
		Assert.Contains("New Local High Score!", m_Messages);
		m_Messages.Clear();
		t.Do("wait 1", "click ButtonRetry");
		Fire(t, 'H');
		Assert.DoesNotContain("New Local High Score!", m_Messages);
		Fire(t, 'H');
		Fire(t, 'T');
		Assert.Contains("New Local High Score!", m_Messages);
		Assert.Equal("2 Headshots", t.Text("Result"));
		Assert.Equal("2,1", string.Join(",", t.Player.m_HeadshotsScores.Cast<object>()));
		t.Do("wait 1", "click ButtonAchievements", "wait 1");
		Assert.Equal("Achievements", t.State);
		t.Do("click ButtonBack", "wait 1");
		Assert.Equal("Results", t.State);
		t.Do("click ButtonHighscores", "wait 1");
		Assert.Equal("Highscores", t.State);
		t.Do("click ButtonBack", "wait 1");
		Assert.Equal("Results", t.State);
		t.Do("click ButtonAbort", "wait 1");
		Assert.Equal("MainMenu", t.State);
		t.NoErrors();
		t = Reopen(t);
		Assert.Equal("2,1", string.Join(",", t.Player.m_HeadshotsScores.Cast<object>()));
		t.Dispose();
	}

	// IsGameModeUnlocked: each mode opens at its own shown level (stored + 1); progression never.
	[Fact]
	public void Rules_ModesUnlockAtTheirLevels()
	{
		using TestGame t = new TestGame();
		int[,] levels = { { ZGGame.Mode_LimitedAmmo, 10 }, { ZGGame.Mode_BodyParts, 25 }, { ZGGame.Mode_Grenade, 40 },
						  { ZGGame.Mode_Influence, 50 }, { ZGGame.Mode_Hardcore, 75 }, { ZGGame.Mode_HeadShots, 100 } };
		for (int i = 0; i < levels.GetLength(0); i++)
		{
			t.Player.m_iProgressionLevel = levels[i, 1] - 2;
			Assert.False((bool)t.Call("IsGameModeUnlocked", levels[i, 0]), "mode " + levels[i, 0]);
			t.Player.m_iProgressionLevel = levels[i, 1] - 1;
			Assert.True((bool)t.Call("IsGameModeUnlocked", levels[i, 0]), "mode " + levels[i, 0]);
		}
		Assert.False((bool)t.Call("IsGameModeUnlocked", ZGGame.Mode_Progression));
		t.NoErrors();
	}

	// IsModeDone: progression at the last level until the ending is seen, the counted modes at 0
	// bullets, HeadShots on a shot that does not kill.
	[Fact]
	public void Rules_WhenEachModeIsDone()
	{
		using TestGame t = new TestGame();
		Func<int, bool> done = iMode => { t.Set("m_iMode", iMode); return (bool)t.Call("IsModeDone"); };
		t.Player.m_iProgressionLevel = 99;
		Assert.False(done(ZGGame.Mode_Progression));
		t.Player.m_iProgressionLevel = 100;
		Assert.True(done(ZGGame.Mode_Progression));
		t.Player.m_bSeenEnding = true;
		Assert.False(done(ZGGame.Mode_Progression));
		foreach (int iMode in new[] { ZGGame.Mode_LimitedAmmo, ZGGame.Mode_Influence, ZGGame.Mode_BodyParts, ZGGame.Mode_Hardcore, ZGGame.Mode_Grenade })
		{
			t.Set("m_iBullets", 1);
			Assert.False(done(iMode), "mode " + iMode);
			t.Set("m_iBullets", 0);
			Assert.True(done(iMode), "mode " + iMode);
		}
		t.Set("m_bZombieKilled", true);
		Assert.False(done(ZGGame.Mode_HeadShots));
		t.Set("m_bZombieKilled", false);
		t.Set("m_iBullets", -1);
		Assert.True(done(ZGGame.Mode_HeadShots));
		t.NoErrors();
	}

	// The message boxes waiting to be shown, joined by |.
	static string Queued(TestGame t)
	{
		return string.Join("|", t.Get<UnityScript.Lang.Array>("m_MessageBoxes").Cast<ZGMessageBoxInfo>().Select(m => m.m_szMessage));
	}

	// TryIncrementBodyPartHit: the target counts (score, row, best, total); another part only breaks
	// the row. Then real shots at each limb count for the mirrored target.
	[Fact]
	public void Rules_BodyPartHitsAndMirroredSides()
	{
		using TestGame t = Ready(99);
		StartMode(t, "BodyParts");
		WaitFor(t, "Aiming");
		t.Set("m_iTarget", ZGGame.Target_Torso);
		t.Call("TryIncrementBodyPartHit", ZGGame.Target_Torso);
		t.Call("TryIncrementBodyPartHit", ZGGame.Target_Torso);
		t.Call("TryIncrementBodyPartHit", ZGGame.Target_Head);
		Assert.EndsWith("1 Hit!|New Local High Score!|2 Hits!", Queued(t));
		Assert.Equal(new[] { 2, 0, 2, 2, 2 }, new[] { t.Get<int>("m_iZombies"), t.Get<int>("m_iZombiesInARow"), t.Player.m_iBestBodyParts,
			t.Player.m_iBestBodyPartsInARow, t.Player.m_iTotalBodyParts });
		int[] limbs = { ZGGame.Target_LeftArm, ZGGame.Target_RightArm, ZGGame.Target_LeftLeg, ZGGame.Target_RightLeg };
		for (int i = 0; i < limbs.Length; i++)
		{
			WaitFor(t, "Aiming");
			t.Set("m_iTarget", limbs[i]);
			Fire(t, 'P');
			Assert.Equal(3 + i, t.Get<int>("m_iZombies"));
		}
		ZGFlashAnimatorZombie zombie = t.Get<ZGFlashAnimatorZombie>("m_Zombie");
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { zombie.m_RightArmDamageInfo.m_iRifleShots, zombie.m_LeftArmDamageInfo.m_iRifleShots,
			zombie.m_RightLegDamageInfo.m_iRifleShots, zombie.m_LeftLegDamageInfo.m_iRifleShots });
		Assert.Equal(3, t.Get<int>("m_iBullets"));
		// A head shot kills but is no body-part hit when the head is not the target.
		WaitFor(t, "Aiming");
		t.Set("m_iTarget", ZGGame.Target_Torso);
		Fire(t, 'H');
		Assert.Equal(6, t.Get<int>("m_iZombies"));
		t.NoErrors();
	}

	// DealGrenadeDamage: under the close distance a kill (2 grenades back without a miss before,
	// else 1), under the far one the arm on the grenade's side, beyond it (or at NaN) a miss.
	[Fact]
	public void Rules_GrenadeDamageBands()
	{
		using TestGame t = Ready(99);
		StartMode(t, "Grenade");
		WaitFor(t, "Aiming");
		ZGFlashAnimatorZombie zombie = t.Get<ZGFlashAnimatorZombie>("m_Zombie");
		Action<float> blast = fRight =>
		{
			t.Game.m_GrenadeProjectile.transform.position = zombie.transform.position + zombie.transform.right * fRight + new Vector3(0, 1, 0);
			t.Call("DealGrenadeDamage");
		};
		blast(-3.5f);
		Assert.EndsWith("1 Kill!\n2 Grenades Added!", Queued(t));
		Assert.Equal(new[] { 0, 0, 0, 1, 5, 1 }, new[] { zombie.m_HeadDamageInfo.m_iHealth, zombie.m_LeftArmDamageInfo.m_iHealth,
			zombie.m_RightArmDamageInfo.m_iHealth, t.Get<int>("m_iZombies"), t.Get<int>("m_iBullets"), t.Get<int>("m_iZombiesInARow") });
		zombie.m_LeftArmDamageInfo.m_iHealth = zombie.m_RightArmDamageInfo.m_iHealth = zombie.m_HeadDamageInfo.m_iHealth = 1;
		blast(-4.5f);
		blast(8.5f);
		Assert.Equal(new[] { 1, 0, 1, 1, 5, 0 }, new[] { zombie.m_HeadDamageInfo.m_iHealth, zombie.m_LeftArmDamageInfo.m_iHealth,
			zombie.m_RightArmDamageInfo.m_iHealth, t.Get<int>("m_iZombies"), t.Get<int>("m_iBullets"), t.Get<int>("m_iZombiesInARow") });
		Assert.True(t.Get<bool>("m_bMissedAShot"));
		blast(7.5f);
		Assert.Equal(0, zombie.m_RightArmDamageInfo.m_iHealth);
		blast(3.5f);
		Assert.EndsWith("2 Kills!\n1 Grenade Added!", Queued(t));
		Assert.Equal(new[] { 0, 2, 6 }, new[] { zombie.m_HeadDamageInfo.m_iHealth, t.Get<int>("m_iZombies"), t.Get<int>("m_iBullets") });
		// A NaN distance falls through every band to the miss branch.
		zombie.m_HeadDamageInfo.m_iHealth = 1;
		t.Game.m_GrenadeProjectile.transform.position = new Vector3(float.NaN, 0, 0);
		t.Call("DealGrenadeDamage");
		Assert.Equal(new[] { 1, 2 }, new[] { zombie.m_HeadDamageInfo.m_iHealth, t.Get<int>("m_iZombies") });
		t.NoErrors();
	}
}
