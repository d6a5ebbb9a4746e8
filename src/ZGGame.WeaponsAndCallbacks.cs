/*
 * Resolves a thrown grenade against the current zombie, spawns the explosion debris, and handles
 * weapon selection, touch splitting and the menu, reward and social callbacks. DealGrenadeDamage
 * measures the grenade's horizontal distance from the zombie and picks one of three bands: a close
 * kill that updates counters and mode progress, a mid-range hit that strips one arm, or a miss.
 * The mid and miss bands reset the kill streak and set m_bMissedAShot, which the next close kill
 * in grenade mode reads to size its refill. UpdateTouches must run before GetLeftTouch or
 * GetRightTouch, since those index the lists it rebuilds. The interstitial callbacks and the outro
 * timeout each end by quitting the application.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class ZGGame : DTMonoBehaviour
{
	public virtual void DealGrenadeDamage()
	{
		// Every part is looked up and dereferenced on each call, before any band is chosen, so the
		// zombie hierarchy must contain all of these paths or the call throws even on a miss.
		GameObject head = m_Zombie.transform.Find("Parts/zombie_head_angle1").gameObject;
		GameObject upperTorso = m_Zombie.transform.Find("Parts/zombie_uppertorso").gameObject;
		GameObject lowerTorso = m_Zombie.transform.Find("Parts/zombie_lowertorso").gameObject;
		GameObject leftUpperArm = m_Zombie.transform.Find("Parts/zombie_leftupper_arm1").gameObject;
		GameObject leftLowerArm = m_Zombie.transform.Find("Parts/zombie_leftlower_arm1").gameObject;
		GameObject leftHand = m_Zombie.transform.Find("Parts/zombie_left_hand1").gameObject;
		GameObject rightUpperArm = m_Zombie.transform.Find("Parts/zombie_rightupper_arm1").gameObject;
		GameObject rightLowerArm = m_Zombie.transform.Find("Parts/zombie_rightlower_arm1").gameObject;
		GameObject rightHand = m_Zombie.transform.Find("Parts/zombie_right_hand1").gameObject;
		GameObject leftUpperLeg = m_Zombie.transform.Find("Parts/zombie_leftupper_leg").gameObject;
		GameObject leftFoot = m_Zombie.transform.Find("Parts/zombie_left_foot").gameObject;
		GameObject rightUpperLeg = m_Zombie.transform.Find("Parts/zombie_rightupper_leg").gameObject;
		GameObject rightFoot = m_Zombie.transform.Find("Parts/zombie_right_foot").gameObject;
		Vector3 position = m_GrenadeProjectile.transform.position;
		Vector3 zombiePosition = m_Zombie.transform.position;
		// Lifting the zombie point to the grenade's height makes both the distance and the side
		// test horizontal. For example, a grenade at (3, 0.5, 4) and a zombie at (0, 1, 0) give a
		// zombie point of (0, 0.5, 0) and a distance of 5.
		zombiePosition.y = position.y;
		// Projecting the offset onto the zombie's right axis gives a signed sideways offset. A
		// negative value means the left side, and exactly zero counts as the right side.
		float side = Vector3.Dot(m_Zombie.transform.right, position - zombiePosition);
		bool isLeft = side < 0f;
		float distance = (zombiePosition - position).magnitude;
		// Written as < so a NaN distance falls through every band to the miss branch rather than
		// counting as a close kill.
		if (distance < m_fGrenadeDistanceClose)
		{
			// The close band kills outright. It always zeroes head health and decals the torso and
			// upper legs. Each arm that still has health is stripped with a blood burst, so an arm
			// that is already lost gets no second effect.
			m_Zombie.m_HeadDamageInfo.m_iHealth = 0;
			SpawnAllDecals(lowerTorso);
			SpawnAllDecals(upperTorso);
			SpawnAllDecals(leftUpperLeg);
			SpawnAllDecals(rightUpperLeg);
			if (m_Zombie.m_LeftArmDamageInfo.m_iHealth > 0)
			{
				SpawnAllDecals(leftUpperArm);
				m_Zombie.m_LeftArmDamageInfo.m_iHealth = 0;
				StartCoroutine(SpawnBlood(leftLowerArm.transform, m_Zombie, 10));
			}
			if (m_Zombie.m_RightArmDamageInfo.m_iHealth > 0)
			{
				SpawnAllDecals(rightUpperArm);
				m_Zombie.m_RightArmDamageInfo.m_iHealth = 0;
				StartCoroutine(SpawnBlood(rightLowerArm.transform, m_Zombie, 10));
			}
			PlayAnimation(m_Zombie, "shotgun_head");
			StartCoroutine(SpawnBlood(head.transform, m_Zombie, 15));
			m_bZombieKilled = true;
			StopZombieVoice();
			m_Zombie.m_bDead = true;
			// The total and the streak rise only on this close kill.
			m_iZombies++;
			m_iZombiesInARow++;
			StopZombieVoice();
			if (m_iMode == Mode_Progression)
			{
				// Unlock states are captured before the progression level rises, so these flags
				// record what was unlocked before this kill.
				m_bWasLimitedAmmoUnlocked = IsGameModeUnlocked(Mode_LimitedAmmo);
				m_bWasBodyPartsUnlocked = IsGameModeUnlocked(Mode_BodyParts);
				m_bWasInfluenceUnlocked = IsGameModeUnlocked(Mode_Influence);
				m_bWasHardcoreUnlocked = IsGameModeUnlocked(Mode_Hardcore);
				m_bWasHeadshotsUnlocked = IsGameModeUnlocked(Mode_HeadShots);
				m_bWasGrenadeUnlocked = IsGameModeUnlocked(Mode_Grenade);
				// The level is clamped at NbProgressionLevels, so a kill at the cap leaves it
				// unchanged.
				m_PlayerInfo.m_iProgressionLevel = Mathf.Min(m_PlayerInfo.m_iProgressionLevel + 1, NbProgressionLevels);
				m_PlayerInfo.m_bHasPreviousSpawnParams = false;
				UpdateCountLabels();
			}
			if (m_iMode == Mode_Grenade)
			{
				// The refill depends on m_bMissedAShot. Only a run with no mid-range hit or miss
				// earns GrenadesPerKillPlus.
				int grenadesAdded = (!m_bMissedAShot) ? GrenadesPerKillPlus : GrenadesPerKill;
				m_iBullets += grenadesAdded;
				UpdateCountLabels();
				// With m_iZombies at 3 and 2 grenades added, the box reads "3 Kills!" and then "2
				// Grenades Added!" on a new line. With zero added, the second line is left out.
				string message = string.Concat(m_iZombies, " Kill", (m_iZombies <= 1) ? "!" : "s!");
				if (grenadesAdded > 0)
				{
					message += "\n" + grenadesAdded + " Grenade";
					message += ((grenadesAdded > 1) ? "s" : string.Empty);
					message += " Added!";
				}
				ShowMessageBox(message);
				// The best grenade record only ever grows, keeping the larger of the stored value
				// and the current kill count.
				m_PlayerInfo.m_iBestGrenade = Mathf.Max(m_PlayerInfo.m_iBestGrenade, m_iZombies);
			}
		}
		else if (distance < m_fGrenadeDistanceFar)
		{
			// The mid band always decals the torso. Only the arm on the grenade's side is
			// stripped, together with that side's upper-leg decal, and only if that arm still has
			// health. The animation plays either way, and the hit counts as a miss for the streak
			// and the refill.
			SpawnAllDecals(lowerTorso);
			SpawnAllDecals(upperTorso);
			if (isLeft)
			{
				if (m_Zombie.m_LeftArmDamageInfo.m_iHealth > 0)
				{
					SpawnAllDecals(leftUpperArm);
					SpawnAllDecals(leftUpperLeg);
					StartCoroutine(SpawnBlood(leftLowerArm.transform, m_Zombie, 10));
					m_Zombie.m_LeftArmDamageInfo.m_iHealth = 0;
				}
			}
			else if (m_Zombie.m_RightArmDamageInfo.m_iHealth > 0)
			{
				SpawnAllDecals(rightUpperArm);
				SpawnAllDecals(rightUpperLeg);
				StartCoroutine(SpawnBlood(rightLowerArm.transform, m_Zombie, 10));
				m_Zombie.m_RightArmDamageInfo.m_iHealth = 0;
			}
			PlayAnimation(m_Zombie, "rifle_leftarm");
			m_iZombiesInARow = 0;
			m_bMissedAShot = true;
		}
		else
		{
			m_iZombiesInARow = 0;
			m_bMissedAShot = true;
		}
	}

	public virtual IEnumerator SpawnExplosionDirt()
	{
		// A container is placed at the grenade's position, turned about Y by the negated
		// m_fSpawnAngle, and filled with twenty rocks chosen through Maths.RandomInt over the
		// prefab array.
		Transform container = UnityEngine.Object.Instantiate(m_EffectContainer);
		container.position = m_GrenadeProjectile.transform.position;
		Quaternion rotation = container.rotation;
		// Quaternion is a struct, so the angles are set on a copy and written back.
		rotation.eulerAngles = new Vector3(0f, (0f - m_fSpawnAngle), 0f);
		container.rotation = rotation;
		for (int i = 0; i < 20; i++)
		{
			Transform rock = UnityEngine.Object.Instantiate(m_ExplosionRockPrefabs[Maths.RandomInt(m_ExplosionRockPrefabs.Length)]);
			rock.parent = container;
			rock.localPosition = Vector3.zero;
		}
		// Destroying the container after four seconds also removes every rock parented to it.
		yield return new WaitForSeconds(4f);
		UnityEngine.Object.Destroy(container.gameObject);
	}

	public virtual void SetWeapon(ZGWeapon weapon)
	{
		m_Weapon = weapon;
	}

	public virtual void UpdateWeaponIndicator()
	{
		GameObject rifleIcon = m_WeaponIndicator.transform.Find("RifleIcon").gameObject;
		GameObject bowIcon = m_WeaponIndicator.transform.Find("BowIcon").gameObject;
		GameObject grenadeIcon = m_WeaponIndicator.transform.Find("GrenadeIcon").gameObject;
		// Each icon is active only when m_Weapon is that same weapon reference.
		rifleIcon.active = (m_Weapon == m_Rifle);
		bowIcon.active = (m_Weapon == m_Bow);
		grenadeIcon.active = (m_Weapon == m_Grenade);
	}

	public virtual void UpdateTouches()
	{
		// Both lists are cleared and refilled on every call, so indices from an earlier frame are
		// not kept. The split point uses integer division: a width of 1081 gives 540, and a touch
		// at x = 540.0 goes to the right list.
		m_LeftTouches.Clear();
		m_RightTouches.Clear();
		Touch[] touches = Input.touches;
		int i = 0;
		for (int length = touches.Length; i < length; i++)
		{
			if (touches[i].position.x < (float)(m_Camera2D.pixelWidth / 2))
			{
				m_LeftTouches.Add(touches[i]);
			}
			else
			{
				m_RightTouches.Add(touches[i]);
			}
		}
	}

	public virtual Touch GetLeftTouch(int i)
	{
		// i must be below the count of left touches from the latest UpdateTouches call.
		return (Touch)m_LeftTouches[i];
	}

	public virtual Touch GetRightTouch(int i)
	{
		return (Touch)m_RightTouches[i];
	}

	public virtual void OnNewWeaponOK()
	{
		SetGameMode(Mode_Progression);
		m_bFirstGameModeZombie = true;
		StartCoroutine(HideSheet());
	}

	public virtual bool isTablet()
	{
		// The test uses the physical screen diagonal in inches. For example, 1200 by 1600 pixels
		// at 200 dpi gives 6 by 8 inches, a diagonal of 10, and a result of true.
		float width = (float)Screen.width / Screen.dpi;
		float height = (float)Screen.height / Screen.dpi;
		float diagonal = Mathf.Sqrt(width * width + height * height);
		return diagonal > 5f;
	}

	public virtual void OnActionShare()
	{
	}

	public virtual void OnActionLab()
	{
	}

	public virtual void OnActionQallamath()
	{
	}

	public virtual void OnActionChinese()
	{
	}

	public virtual void StartChartboostOutro()
	{
		// The screen is made fully opaque and input is locked. The timeout then quits the
		// application after three seconds, unless an interstitial callback below quits it first.
		m_bChartboostOutro = true;
		m_UIManager.LockInput();
		m_BlackScreen.SetActiveRecursively(true);
		// Color is a struct, so alpha is changed on a copy that is then assigned back to the
		// material.
		Color color = m_BlackScreen.GetComponent<Renderer>().material.color;
		color.a = 1f;
		m_BlackScreen.GetComponent<Renderer>().material.color = color;
		MonoBehaviour.print("request");
		StartCoroutine(StartTimeout());
	}

	public virtual IEnumerator StartTimeout()
	{
		yield return new WaitForSeconds(3f);
		MonoBehaviour.print("TIME OUT!");
		Application.Quit();
	}

	public override void OnEnable()
	{
	}

	public override void OnDisable()
	{
	}

	public virtual void didFinishInterstitialEvent(string param)
	{
		Application.Quit();
	}

	public virtual void didFailToLoadInterstitialEvent()
	{
		MonoBehaviour.print("failed");
		Application.Quit();
	}

	public virtual void didFailToLoadInterstitialEventIOS(string param)
	{
		MonoBehaviour.print("failed");
		Application.Quit();
	}

	public virtual void OnAchievements()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonAchievements").gameObject);
		NativeInterfaceHelper.ShowAchievement();
	}

	public virtual void Add10Ammo()
	{
		ShowMessageBox("Get 40 Ammmo!");
		// The ammo is added, the labels are refreshed and the player info is saved before the new
		// total is reported as achievement progress.
		m_PlayerInfo.m_ammos = m_PlayerInfo.m_ammos + 40;
		UpdateCountLabels();
		SavePlayerInfo();
		CommitAchievementAmmo();
	}

	public virtual void Add10AmmoDaily()
	{
		ShowMessageBox("Daily Reward: Get 40 Ammo!");
		m_PlayerInfo.m_ammos = m_PlayerInfo.m_ammos + 40;
		UpdateCountLabels();
		SavePlayerInfo();
		CommitAchievementAmmo();
	}

	public virtual void CommitAchievementAndScores()
	{
		NativeInterfaceHelper.CommitHighScores(m_PlayerInfo.m_iProgressionLevel);
	}

	public virtual void CommitAchievementAmmo()
	{
		NativeInterfaceHelper.CommitAchievement(m_PlayerInfo.m_ammos);
	}

	public virtual void OnFacebook()
	{
		// The reward is one-time. The lock flag is set and saved, and later taps only close the
		// gift screen.
		if (!m_PlayerInfo.m_bLockFacebook)
		{
			m_Facebook.active = false;
			m_PlayerInfo.m_bLockFacebook = true;
			NativeInterfaceHelper.DoFacebook();
			SavePlayerInfo();
			Add10Ammo();
		}
		else
		{
			OnMainMenuGiftClose();
		}
	}

	public virtual void OnHighScores()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonHighScores").gameObject);
		NativeInterfaceHelper.ShowHighScores();
	}

	public virtual void OnGplus()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonGplus").gameObject);
		NativeInterfaceHelper.DoGplus();
	}

	public virtual void OnShare()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonShare").gameObject);
		NativeInterfaceHelper.DoShare();
	}

	public virtual void OnRate()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonRate").gameObject);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.sniper.zombie.assault");
		NativeInterfaceHelper.DoRate();
	}

	public virtual void OnMore()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonMore").gameObject);
		NativeInterfaceHelper.DoMoreGame();
	}

	public virtual void OnGift()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonGift").gameObject);
		StartCoroutine(SetState(State_Gift, true));
		NativeInterfaceHelper.DoGift();
	}

	public virtual IEnumerator OnGiftIngame()
	{
		// Crosshair, rulers and tutorial are hidden, and the three HUD buttons slide to y = -12
		// over 0.25 s. The half-second wait lets the slide finish before the gift state starts.
		m_Crosshair.SetActiveRecursively(false);
		m_RulerH.active = false;
		m_RulerV.active = false;
		m_RulerBarV.active = false;
		m_RulerBarH.active = false;
		m_RulerValueH.gameObject.active = false;
		m_RulerValueV.gameObject.active = false;
		StartCoroutine(ShowTutorial(-1));
		iTween.MoveTo(m_ButtonMenu.gameObject, iTween.Hash(new object[] { "y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad }));
		iTween.MoveTo(m_ButtonSwitchWeapon.gameObject, iTween.Hash(new object[] { "y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad }));
		iTween.MoveTo(m_WeaponIndicator.gameObject, iTween.Hash(new object[] { "y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad }));
		m_Weapon.SetState(ZGWeapon.State_Holstered);
		ShowHud(false);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(SetState(State_Gift, true));
		m_Gift.enabled = true;
		NativeInterfaceHelper.DoGift();
	}

	public virtual void OnGiftLike()
	{
	}

	public virtual void OnGiftRate()
	{
	}

	public virtual void OnMainMenuGiftClose()
	{
		// The menu returns to the main menu only when that was the previous state. Any other
		// previous state resumes Searching.
		if (m_iPreviousState == State_MainMenu)
		{
			StartCoroutine(SetState(State_MainMenu, true));
		}
		else
		{
			StartCoroutine(SetState(State_Searching, true));
		}
		m_Gift.enabled = false;
	}

	public virtual void OnGiftWatchVideo()
	{
		NativeInterfaceHelper.DoVideo();
		m_isCanWatch--;
	}

	public virtual void OnGiftTwitter()
	{
		if (!m_PlayerInfo.m_bLockTwitter)
		{
			m_Twitter.active = false;
			m_PlayerInfo.m_bLockTwitter = true;
			NativeInterfaceHelper.DoTwitter();
			SavePlayerInfo();
			Add10Ammo();
		}
		else
		{
			OnMainMenuGiftClose();
		}
	}

	public virtual void ProcessAuthentication(bool success)
	{
		if (success)
		{
			Debug.Log("Authenticated, checking achievements");
			m_bGameCenterSuccess = true;
			// Achievements load asynchronously, and ProcessLoadedAchievements receives the result.
			Social.LoadAchievements(ProcessLoadedAchievements);
		}
		else
		{
			Debug.Log("Failed to authenticate");
		}
	}

	public virtual void ProcessLoadedAchievements(UnityEngine.SocialPlatforms.IAchievement[] achievements)
	{
		if (achievements.Length == 0)
			Debug.Log("Error: no achievements found");
		else
			Debug.Log("Got " + achievements.Length + " achievements");

		// Full progress for Achievement01 is reported whatever was loaded, even when the list is
		// empty.
		Social.ReportProgress("Achievement01", 100.0, delegate (bool result){
			if (result)
				Debug.Log("Successfully reported achievement progress");
			else
				Debug.Log("Failed to report achievement");
		});
	}
}
