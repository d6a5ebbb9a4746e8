/*
 * Runs the game's state machine around a fired projectile and the paper-sheet menus.
 * StartBulletFlight places the rifle bullet, bow arrow or grenade in front of the camera with
 * gravity off and tweens the camera after it. iTween then calls OnCatchUpDone, which switches to
 * the bullet-cam or tutorial state. The SetState coroutine applies the launch force, swaps the
 * visible sheet, slides the title and buttons, and fills the achievements, highscores or results
 * sheet. HideSheet and OnSheetDown lower the current sheet and pick the next gameplay state. All
 * of them share m_iState, m_iPreviousState, m_Weapon, the aim values and the charge time.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class ZGGame : DTMonoBehaviour
{
	/// <summary>
	/// Spawns the projectile but does not launch it; the force is applied later, when OnCatchUpDone
	/// sets State_BulletCam. Catch-up lasts 0.1s for the grenade and 0.15s for the other weapons,
	/// and the bullet sound fades in over that same time.
	/// </summary>
	public virtual IEnumerator StartBulletFlight()
	{
		Vector3 vDir;
		float fCatchUpTime;
		Vector3 vCamOffset;
		float fChargeRatio;
		
		// SetState runs the coroutine up to its first yield at once, so m_iState is already
		// CatchUp before the wait below.
		SetState(State_CatchUp);
		
		// The rifle waits 0.4s before the flight begins; the bow and grenade wait 0.1s.
		yield return new WaitForSeconds(m_Weapon == m_Rifle ? 0.4f : 0.1f);
		m_fBulletTime = 0;
		if(m_Weapon == m_Grenade) {
			m_GrenadeProjectile.SetActiveRecursively(true);
			m_GrenadeLight.gameObject.SetActiveRecursively(true);
			// Gravity is zeroed so the projectile hangs at its spawn point while the camera
			// catches up; SetState restores it on entering BulletCam.
			Physics.gravity = new Vector3(0, 0, 0);
			m_GrenadeProjectile.GetComponent<Rigidbody>().isKinematic = false;
			m_GrenadeProjectile.GetComponent<Rigidbody>().velocity = Vector3.zero;
			m_GrenadeProjectile.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			
			// The charge ratio is how long fire was held against the weapon's full fire time.
			// Mathf.Lerp clamps it to 0..1, so with min z 10 and max z 30, a ratio of 0.5 gives z
			// = 20.
			fChargeRatio = m_fFireTime / m_Weapon.m_fFireTime;
			vDir = new Vector3(m_fAimX * m_vBulletImpulse.x,
							   m_fAimY * m_vBulletImpulse.y,
						       Mathf.Lerp(m_vBulletImpulseMin.z, m_vBulletImpulse.z, fChargeRatio));
			// The vector is normalized only to place the spawn point exactly one unit along the
			// aim. SetState rebuilds the unnormalized vector for the real force.
			vDir.Normalize();
			
			// The offset is built in the aiming frame and then rotated into world space by
			// RotateFromViewAngle.
			m_GrenadeProjectile.transform.position = RotateFromViewAngle(m_vBulletPos + vDir * 1);
			// The rigidbody is moved to the same point as the transform so physics starts from the
			// new spawn position.
			m_GrenadeProjectile.GetComponent<Rigidbody>().MovePosition(m_GrenadeProjectile.transform.position);
			(m_GrenadeProjectile.GetComponent(typeof(DontGoThroughThings)) as DontGoThroughThings).Reset();
	
			fCatchUpTime = 0.1f;
			vCamOffset = RotateFromViewAngle(m_vBulletCamOffset);
			// Only the camera tween carries the OnCatchUpDone callback; the skybox tween runs in
			// parallel with the same target and time so both arrive together.
			iTween.MoveTo(m_Camera.gameObject, iTween.Hash("position", m_GrenadeProjectile.transform.position + vCamOffset, "time", fCatchUpTime, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", this.gameObject, "oncomplete", "OnCatchUpDone"));
			iTween.MoveTo(m_SkyBox, iTween.Hash("position", m_GrenadeProjectile.transform.position + vCamOffset, "time", fCatchUpTime, "easetype", iTween.EaseType.easeInQuad));
			
			// The grenade's bounce count, timers and explosion flag start fresh for each throw.
			m_iGrenadeBounce = 0;
			m_fGrenadeTimer = 0;
			m_fGrenadeBounceTime = 0;
			m_bGrenadeExploded = false;
		}
		else {
			m_Bullet.SetActiveRecursively(true);
			Physics.gravity = new Vector3(0, 0, 0);
			m_Bullet.GetComponent<Rigidbody>().velocity = Vector3.zero;
			m_Bullet.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			// The bullet starts flat in x and y and grows to m_fBulletScale over the catch-up (the
			// ScaleTo below). That makes it appear to emerge from the camera.
			m_Bullet.transform.localScale = new Vector3(0, 0, 1);
			m_Bullet.transform.rotation = m_Camera.transform.rotation;
			
			// The rifle always fires at full charge; only the bow scales the forward impulse by
			// how long it was drawn.
			fChargeRatio = 1;
			if(m_Weapon == m_Bow)
				fChargeRatio = m_fFireTime / m_Weapon.m_fFireTime;
			
			vDir = new Vector3(m_fAimX * m_vBulletImpulse.x,
							   m_fAimY * m_vBulletImpulse.y,
						       Mathf.Lerp(m_vBulletImpulseMin.z, m_vBulletImpulse.z, fChargeRatio));
			vDir.Normalize();
			
			m_Bullet.transform.position = RotateFromViewAngle(m_vBulletPos + vDir * 1);
			m_Bullet.GetComponent<Rigidbody>().MovePosition(m_Bullet.transform.position);
			(m_Bullet.GetComponent(typeof(DontGoThroughThings)) as DontGoThroughThings).Reset();
			// Sprite frame 0 is used for the rifle and frame 1 for any other weapon on this path.
			SetSpriteFrame(GetPackedSprite(m_Bullet, "Bullet").gameObject, m_Weapon == m_Rifle ? 0 : 1);
			
			fCatchUpTime = 0.15f;
	
			vCamOffset = RotateFromViewAngle(m_vBulletCamOffset);
			iTween.ScaleTo(m_Bullet.gameObject, iTween.Hash("scale", new Vector3(m_fBulletScale, m_fBulletScale, 1), "time", fCatchUpTime, "easetype", iTween.EaseType.easeInQuad));
			iTween.MoveTo(m_Camera.gameObject, iTween.Hash("position", m_Bullet.transform.position + vCamOffset, "time", fCatchUpTime, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", this.gameObject, "oncomplete", "OnCatchUpDone"));
			iTween.MoveTo(m_SkyBox, iTween.Hash("position", m_Bullet.transform.position + vCamOffset, "time", fCatchUpTime, "easetype", iTween.EaseType.easeInQuad));
			
			PlaySFXSound(m_CatchUpSound);
		}
		
		// The loop sound starts at volume 0 so the AudioTo tween can fade it in over the catch-up
		// time.
		m_BulletSound.Play();
		m_BulletSound.volume = 0;
		iTween.AudioTo(m_BulletSound.gameObject, iTween.Hash("volume", 1, "time", fCatchUpTime, "easetype", iTween.EaseType.easeInQuad));
	}
	
	/// <summary>
	/// Called by iTween when the camera reaches the projectile. If either influence-tutorial flag
	/// is unset, tutorial 2 is shown, both flags are marked seen, and the game enters
	/// State_InfluenceTutorial instead of the bullet cam. UpdateState runs after the state is set,
	/// in both cases.
	/// </summary>
	public virtual void OnCatchUpDone()
	{
		if(!m_PlayerInfo.m_bSeenInfluenceTutorial ||
		   !m_PlayerInfo.m_bSeenNewInfluenceTutorial) {
			if(m_bIsTouch)
				StartCoroutine(ShowTutorial(2));
			else
				StartCoroutine(ShowTutorial(2));
			m_PlayerInfo.m_bSeenInfluenceTutorial = true;
			m_PlayerInfo.m_bSeenNewInfluenceTutorial = true;
			SetState(State_InfluenceTutorial);
		}
		else
			SetState(State_BulletCam);
		UpdateState();
	}
	
	/// <summary>
	/// This wrapper always passes true for the transition flag. Because StartCoroutine runs
	/// synchronously until the first yield, m_iState is updated before this call returns.
	/// </summary>
	public virtual void SetState(int iState)
	{
		StartCoroutine(SetState(iState, true));
	}
	
	public virtual void OnGiftUp()
	{
	}
	
	/// <summary>
	/// The state-specific setup at the top runs at once. If the previous state was a sheet or the
	/// gift, everything after the exit animation is delayed by about 0.5s of waits. During that
	/// time m_iState already holds the new state.
	/// </summary>
	public virtual IEnumerator SetState(int iState, bool bTransition)
	{
		int i;
		Vector3 vDir;
		float fChargeRatio;
		
		// The previous state decides which exit animation plays below, and HideSheet and
		// OnSheetDown rely on it too.
		m_iPreviousState = m_iState;
		m_iState = iState;
		
		// The direction is rebuilt from the same aim and charge values as in StartBulletFlight,
		// but left unnormalized so its length is the impulse. It is then rotated to world space
		// and applied as a force.
		if(m_iState == State_BulletCam) {
			if(m_Weapon == m_Grenade) {
				fChargeRatio = m_fFireTime / m_Weapon.m_fFireTime;
				vDir = new Vector3(m_fAimX * m_vBulletImpulse.x,
								   m_fAimY * m_vBulletImpulse.y,
							       Mathf.Lerp(m_vBulletImpulseMin.z, m_vBulletImpulse.z, fChargeRatio));
				vDir = RotateFromViewAngle(vDir);
				m_GrenadeProjectile.GetComponent<Rigidbody>().AddForce(vDir);
				// Random.Range with int arguments excludes the maximum, so the grenade's z spin is
				// a whole number from -10 to 9 on top of the fixed x torque.
				m_GrenadeProjectile.GetComponent<Rigidbody>().AddTorque(RotateFromViewAngle(new Vector3(60, 0, Random.Range(-10, 10))));
				Physics.gravity = new Vector3(0, m_fGravity, 0);
				m_bFollowingBullet = true;
			}
			else {
				fChargeRatio = 1;
				if(m_Weapon == m_Bow)
					fChargeRatio = m_fFireTime / m_Weapon.m_fFireTime;
				
				vDir = new Vector3(m_fAimX * m_vBulletImpulse.x,
								   m_fAimY * m_vBulletImpulse.y,
							       Mathf.Lerp(m_vBulletImpulseMin.z, m_vBulletImpulse.z, fChargeRatio));
				vDir = RotateFromViewAngle(vDir);
				m_Bullet.GetComponent<Rigidbody>().AddForce(vDir);
				// In Influence mode the bullet keeps the zero gravity set during catch-up and
				// flies straight; grenades always get gravity back.
				if(m_iMode != Mode_Influence)
					Physics.gravity = new Vector3(0, m_fGravity, 0);
				m_bFollowingBullet = true;
			}
		}
		else if(m_iState == State_BackToAiming) {
			m_Weapon.Reset(m_bZombieKilled);
			// Any hit, kill or touch gives the slower 1.0s return with its own sound; a clean miss
			// returns in 0.5s. The camera tween's OnBackToAimingDone callback ends the transition.
			PlaySFXSound(m_bZombieKilled || m_bZombieHit || m_bZombieTouched ? m_BackToAimingSound : m_BackToAimingFastSound);
			float fBackTime = m_bZombieKilled || m_bZombieHit || m_bZombieTouched ? 1.0f : 0.5f;
			// The grenade has no bullet sprite, so only the other weapons shrink theirs away.
			if(m_Weapon != m_Grenade)
				iTween.ScaleTo(m_Bullet.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
			iTween.MoveTo(m_Camera.gameObject, iTween.Hash("position", m_vCameraPos, "time", fBackTime, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", this.gameObject, "oncomplete", "OnBackToAimingDone"));
			iTween.MoveTo(m_SkyBox, iTween.Hash("position", m_vCameraPos, "time", fBackTime, "easetype", iTween.EaseType.easeInQuad));
				
		}
		else if(m_iState == State_Searching) {
			
			// The shown level is clamped to the level count. With 10 levels, progression level 0
			// shows "1/10", and level 12 shows "10/10".
			if(m_iMode == Mode_Progression)
				ShowMessageBox("Level\n" + (Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1) + 1) + "/" + NbProgressionLevels);
			
			m_bWaitForSearchZombie = true;
		}
		
		
		// Menu-type states show the banner and lower the title to y 7.5 on tablets or 6 otherwise.
		// Every other state hides the banner and raises the title to y 16. Hint, Rate and
		// NewWeaponHint are sheet states but are not in this list, so they hide the banner.
		if(m_iState == State_MainMenu ||
		   m_iState == State_ChallengesMenu ||
		   m_iState == State_InGameMenu ||
		   m_iState == State_Achievements ||
		   m_iState == State_Highscores ||
		   m_iState == State_Results ||
		   m_iState == State_Confirmation) {
			AdmobHelpInstance.ShowBanner();
			iTween.MoveTo(m_Title, iTween.Hash("position", new Vector3(m_Title.transform.position.x, m_bIsTablet ? 7.5f : 6, m_Title.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
		}
		else {
			AdmobHelpInstance.HideBanner();
			iTween.MoveTo(m_Title, iTween.Hash("position", new Vector3(m_Title.transform.position.x, 16, m_Title.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
		}
		// sheet state
		if(IsSheetState(m_iPreviousState)) {
			PlayWritingSound();
			PlayPaperSound();
			EnableButtons(false, m_iPreviousState);
			yield return new WaitForSeconds(0.2f);
			iTween.MoveTo(m_Sheet.gameObject, iTween.Hash("position", new Vector3(m_Sheet.transform.position.x, -29, m_Sheet.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
			if(IsSheetState(m_iState))
				iTween.RotateAdd(m_Camera.gameObject, iTween.Hash("amount", new Vector3(2, 0, 0), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
			yield return new WaitForSeconds(0.3f);
		}
		else if(m_iPreviousState == State_Gift) {
			PlayWritingSound();
			PlayPaperSound();
			yield return new WaitForSeconds(0.2f);
			iTween.MoveTo(m_Gift.gameObject, iTween.Hash("position", new Vector3(m_Gift.transform.position.x, -29, m_Gift.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
			if(IsSheetState(m_iState))
				iTween.RotateAdd(m_Camera.gameObject, iTween.Hash("amount", new Vector3(2, 0, 0), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
			yield return new WaitForSeconds(0.3f);
		}
		
		// The sheet rises to y -10.3 on tablets or -11.3 otherwise, and OnSheetUp is called when
		// it arrives. Rotating the camera's x back to 0 undoes the 2-degree tilt from a
		// sheet-to-sheet switch.
		if(IsSheetState(m_iState)) {
			PlayPaperSound();
			m_Sheet.gameObject.SetActiveRecursively(true);
			float fPos = (m_bIsTablet) ? -10.3f : -11.3f;
			iTween.MoveTo(m_Sheet.gameObject, iTween.Hash("position", new Vector3(m_Sheet.transform.position.x, fPos, m_Sheet.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "oncompletetarget", this.gameObject, "oncomplete", "OnSheetUp"));
			iTween.RotateTo(m_Camera.gameObject, iTween.Hash("rotation", new Vector3(0, m_Camera.transform.rotation.eulerAngles.y, m_Camera.transform.rotation.eulerAngles.z), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
		}
		else if(m_iState == State_Gift) {
			PlayPaperSound();
			m_Gift.enabled = true;
			if(m_PlayerInfo.m_bLockTwitter)
				m_Twitter.active = false;
			if(m_PlayerInfo.m_bLockFacebook)
				m_Facebook.active = false;
			// A nonzero m_isCanWatch shows m_Video and hides m_WatchVideo; zero does the reverse.
			if(m_isCanWatch != 0) {
				m_Video.active = true;
				m_WatchVideo.active = false;
			}
			else {
				m_Video.active = false;
				m_WatchVideo.active = true;
			}
		}

		
		// Each of these ten sheet children matches one sheet state, so at most one is active. All
		// are off for non-sheet states.
		m_SheetMainMenu.gameObject.SetActiveRecursively(iState == State_MainMenu);
		m_SheetChallengesMenu.gameObject.SetActiveRecursively(iState == State_ChallengesMenu);
		m_SheetInGameMenu.gameObject.SetActiveRecursively(iState == State_InGameMenu);
		m_SheetAchievements.gameObject.SetActiveRecursively(iState == State_Achievements);
		m_SheetHighscores.gameObject.SetActiveRecursively(iState == State_Highscores);
		m_SheetResults.gameObject.SetActiveRecursively(iState == State_Results);
		m_SheetHint.gameObject.SetActiveRecursively(iState == State_Hint);
		m_SheetRate.gameObject.SetActiveRecursively(iState == State_Rate);
		m_SheetNewWeaponHint.gameObject.SetActiveRecursively(iState == State_NewWeaponHint);
		m_SheetConfirmation.gameObject.SetActiveRecursively(iState == State_Confirmation);
		
		if(iState == State_MainMenu)
			UpdateMainMenuOptions();
		else if(iState == State_InGameMenu)
			UpdateInGameMenuOptions();
		
		// Both buttons are made active in every state and then moved: up to y -9 while aiming,
		// down to y -12 otherwise.
		m_ButtonMenu.gameObject.SetActiveRecursively(true);
		m_ButtonSwitchWeapon.gameObject.SetActiveRecursively(true);
		m_WeaponIndicator.gameObject.SetActiveRecursively(false);
		UpdateWeaponIndicator();
		if(m_iState == State_Aiming) {
			iTween.MoveTo(m_ButtonMenu.gameObject, iTween.Hash("position", new Vector3(m_ButtonMenu.transform.position.x, -9, m_ButtonMenu.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
			iTween.MoveTo(m_ButtonSwitchWeapon.gameObject, iTween.Hash("position", new Vector3(m_ButtonSwitchWeapon.transform.position.x, -9, m_ButtonSwitchWeapon.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
			iTween.MoveTo(m_WeaponIndicator.gameObject, iTween.Hash("position", new Vector3(m_WeaponIndicator.transform.position.x, -9, m_WeaponIndicator.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
			// The rifle and bow use per-mode parameter tables indexed by m_iMode; the grenade has
			// a single parameter set.
			if(m_Weapon == m_Rifle)
				SetGameplayParams(m_GameplayParams[m_iMode]);
			else if(m_Weapon == m_Bow)
				SetGameplayParams(m_GameplayParamsBow[m_iMode]);
			else
				SetGameplayParams(m_GameplayParamsGrenade);
		}
		else {
			iTween.MoveTo(m_ButtonMenu.gameObject, iTween.Hash("position", new Vector3(m_ButtonMenu.transform.position.x, -12, m_ButtonMenu.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
			iTween.MoveTo(m_ButtonSwitchWeapon.gameObject, iTween.Hash("position", new Vector3(m_ButtonSwitchWeapon.transform.position.x, -12, m_ButtonSwitchWeapon.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
			iTween.MoveTo(m_WeaponIndicator.gameObject, iTween.Hash("position", new Vector3(m_WeaponIndicator.transform.position.x, -12, m_WeaponIndicator.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		}
		// Lock overlays cover modes that are not unlocked. The hint-seen flags are cleared each
		// time this menu opens, so mode hints can show again.
		if(iState == State_ChallengesMenu) {
			m_SheetChallengesMenu.transform.Find("LimitedAmmoLock").gameObject.SetActiveRecursively(!IsGameModeUnlocked(Mode_LimitedAmmo));
			m_SheetChallengesMenu.transform.Find("BodyPartsLock").gameObject.SetActiveRecursively(!IsGameModeUnlocked(Mode_BodyParts));
			m_SheetChallengesMenu.transform.Find("InfluenceLock").gameObject.SetActiveRecursively(!IsGameModeUnlocked(Mode_Influence));
			m_SheetChallengesMenu.transform.Find("HardcoreLock").gameObject.SetActiveRecursively(!IsGameModeUnlocked(Mode_Hardcore));
			m_SheetChallengesMenu.transform.Find("HeadshotsLock").gameObject.SetActiveRecursively(!IsGameModeUnlocked(Mode_HeadShots));
			m_SheetChallengesMenu.transform.Find("GrenadeLock").gameObject.SetActiveRecursively(!IsGameModeUnlocked(Mode_Grenade));
			m_bSeenLimitedAmmoHint = false;
			m_bSeenBodyPartsHint = false;
			m_bSeenInfluenceHint = false;
			m_bSeenHardcoreHint = false;
			m_bSeenHeadshotsHint = false;
			m_bSeenGrenadeHint = false;
		}
		else if(iState == State_Achievements) {
			// The achievements list is rebuilt from scratch on each visit, one row per
			// achievement. The checkbox uses frame 0 when completed and frame 1 otherwise.
			m_AchievementsList.ClearList(true);
			m_AchievementsList.ScrollListTo(0);
			for(i = 0; i < ZGAchievement.Max; ++i) {
				UIListItemContainer achievementItem = Instantiate(m_AchievementItemPrefab) as UIListItemContainer;
				(achievementItem.transform.Find("Name").GetComponent(typeof(SpriteText)) as SpriteText).Text = ZGAchievement.m_Hints[i];
				SetSpriteFrame(achievementItem.transform.Find("Checkbox").gameObject, Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[i]) ? 0 : 1);
				m_AchievementsList.AddItem(achievementItem);
			}
		}
		else if(iState == State_Highscores) {
			// When m_bDirectOnlineScore is set, the score list opens directly instead of the mode
			// menu. The flag is cleared so the next visit opens the menu.
			StartCoroutine(ShowHighscores(!m_bDirectOnlineScore));
			m_bDirectOnlineScore = false;
		}
		else if(iState == State_Results) {
			// The label is plural only when the count is above 1, so 0 shows "0 Headshot", 1 shows
			// "1 Hit" and 2 shows "2 Kills".
			string szResult = String.Empty;
			if(m_iMode == Mode_BodyParts)
				szResult = m_iZombies + " Hit" + (m_iZombies > 1 ? "s" : String.Empty);
			else if(m_iMode == Mode_Grenade)
				szResult = m_iZombies + " Kill" + (m_iZombies > 1 ? "s" : String.Empty);
			else
				szResult = m_iZombies + " Headshot" + (m_iZombies > 1 ? "s" : String.Empty);
			// The name field and post button appear only while the score is unposted and above
			// zero; the message appears once it has been posted.
			m_SheetResults.transform.Find("Name").gameObject.SetActiveRecursively(!m_bScorePosted && m_iZombies > 0);
			m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActiveRecursively(!m_bScorePosted && m_iZombies > 0);
			m_SheetResults.transform.Find("Message").gameObject.SetActiveRecursively(m_bScorePosted);
			(m_SheetResults.transform.Find("Result").GetComponent(typeof(SpriteText)) as SpriteText).Text = szResult;
		}
		
		// On touch devices the aim area is live only while aiming. The influence area is live in
		// bullet-cam or the influence tutorial, except in Hardcore mode.
		if(m_bIsTouch) {
			m_AimArea.SetActiveRecursively(iState == State_Aiming);
			m_InfluenceArea.SetActiveRecursively((iState == State_BulletCam || iState == State_InfluenceTutorial) && m_iMode != Mode_Hardcore);
			m_InfluenceArrow.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// When bMenu is true, only the mode-selection list is shown. When it is false, the score list
	/// for m_iHighscoreMode is filled from local storage or from the server.
	/// </summary>
	public virtual IEnumerator ShowHighscores(bool bMenu)
	{
		int i;
		string szName = null;
		string szScore = null;
		UIListItemContainer highscoreItem = null;
		
		m_bHighscoresMenu = bMenu;
		m_HighscoresModeList.gameObject.SetActiveRecursively(bMenu);
		m_HighscoresList.gameObject.SetActiveRecursively(!bMenu);
		m_HighscoresList.ClearList(true);
		m_HighscoresList.ScrollListTo(0);
		(m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText)) as SpriteText).Text = String.Empty;
		if(!bMenu) {
			if(m_bHighscoreModeLocal) {
				// Local scores are listed in the order returned, with ranks numbered from 1.
				UnityScript.Lang.Array scores = GetLocalScores(m_iHighscoreMode);
				if(scores.length > 0) {
					for(i = 0; i < scores.length; ++i) {
						szScore = String.Empty + scores[i];
						highscoreItem = Instantiate(m_HighscoreLocalItemPrefab) as UIListItemContainer;
						(highscoreItem.transform.Find("Score").GetComponent(typeof(SpriteText)) as SpriteText).Text = szScore;
						(highscoreItem.transform.Find("Rank").GetComponent(typeof(SpriteText)) as SpriteText).Text = (i + 1) + ")";
						m_HighscoresList.AddItem(highscoreItem);
					}
				}
				else
					(m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText)) as SpriteText).Text = "No score yet.";
			}
			else {
				(m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText)) as SpriteText).Text = "Loading scores...";
				// getScores starts the request. Yielding on m_www suspends this coroutine until
				// the download ends, and a non-empty error counts as failure.
				m_HSController.getScores(m_iHighscoreMode);
				yield return m_HSController.m_www;
				if(!System.String.IsNullOrEmpty(m_HSController.m_www.error)) {
					PlaySFXSound(m_ErrorSound);
					(m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText)) as SpriteText).Text = "There was an error getting the scores from the server.";
				}
				else {
					(m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText)) as SpriteText).Text = String.Empty;
					string szHighscores = m_HSController.m_www.text;
					// The reply is read as alternating name and score fields split on '~'.
					// "a~10~b~7" gives two rows, and an odd trailing field is dropped. Text with
					// no '~', including empty text, splits into a single field and shows "No score
					// yet."
					string[] datas = szHighscores.Split(new[] {"~"[0]});
					if(datas.Length > 1) {
						for(i = 0; i < datas.Length / 2; ++i) {
							szName = datas[i * 2 + 0];
							szScore = datas[i * 2 + 1];
							highscoreItem = Instantiate(m_HighscoreItemPrefab) as UIListItemContainer;
							(highscoreItem.transform.Find("Rank").GetComponent(typeof(SpriteText)) as SpriteText).Text = (i + 1) + ")";
							(highscoreItem.transform.Find("Name").GetComponent(typeof(SpriteText)) as SpriteText).Text = szName;
							(highscoreItem.transform.Find("Score").GetComponent(typeof(SpriteText)) as SpriteText).Text = szScore;
							m_HighscoresList.AddItem(highscoreItem);
						}
					}
					else
						(m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText)) as SpriteText).Text = "No score yet.";
				}
			}
		}
	}
	
	/// <summary>
	/// Reads the mode and local/online flag from the HighscoresMode component on the selected list
	/// item. It then redraws the sheet in list view for that mode.
	/// </summary>
	public virtual void OnHighscoresModeSelected()
	{
		HighscoresMode modeButton;
		
		modeButton = (m_HighscoresModeList.SelectedItem.gameObject.GetComponent(typeof(HighscoresMode)) as HighscoresMode);
		m_iHighscoreMode = modeButton.m_iMode;
		m_bHighscoreModeLocal = modeButton.m_bLocal;
		PlayWritingSound();
		StartCoroutine(ShowHighscores(false));
	}
	
	/// <summary>
	/// Sets m_iState to State_SheetDown directly rather than through SetState, so none of
	/// SetState's transitions run. After 0.2s the sheet drops, and OnSheetDown is called when it
	/// lands.
	/// </summary>
	public virtual IEnumerator HideSheet()
	{
		m_iPreviousState = m_iState;
		iTween.MoveTo(m_Title, iTween.Hash("position", new Vector3(m_Title.transform.position.x, 16, m_Title.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
		
		PlayWritingSound();
		PlayPaperSound();
		EnableButtons(false, m_iState);
		m_iState = State_SheetDown;
		yield return new WaitForSeconds(0.2f);
		iTween.MoveTo(m_Sheet.gameObject, iTween.Hash("position", new Vector3(m_Sheet.transform.position.x, -29, m_Sheet.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", this.gameObject, "oncomplete", "OnSheetDown"));
	}
	
	/// <summary>
	/// Chooses the next state from the sheet that was just lowered. Leaving the in-game menu
	/// resumes aiming, with the weapon drawn and the HUD shown. Leaving Rate goes straight to
	/// searching. Any other sheet starts the game mode and begins searching 0.5s later.
	/// </summary>
	public virtual IEnumerator OnSheetDown()
	{
		if(m_iPreviousState == State_InGameMenu) {
			m_Weapon.SetState(ZGWeapon.State_Draw);
			// Only the tutorial start depends on these flags; SetState(State_Aiming) and ShowHud
			// run in either case.
			if(!m_PlayerInfo.m_bSeenAimTutorial ||
			   !m_PlayerInfo.m_bSeenNewAimTutorial)
				if(m_bIsTouch)
					StartCoroutine(ShowTutorial(0));
				else
					StartCoroutine(ShowTutorial(0));
			SetState(State_Aiming);
			ShowHud(true);
		}
		else if(m_iPreviousState == State_Rate)
			SetState(State_Searching);
		else {
			StartGameMode();
			yield return new WaitForSeconds(0.5f);
			SetState(State_Searching);
		}
	}

	/// <summary>
	/// The ten states listed here each have a sheet object toggled in SetState. State_Gift and
	/// State_SheetDown are not counted as sheet states.
	/// </summary>
	public virtual bool IsSheetState(int iState)
	{
		return(iState == State_MainMenu ||
			   iState == State_ChallengesMenu ||
			   iState == State_InGameMenu ||
			   iState == State_Achievements ||
			   iState == State_Results ||
			   iState == State_Highscores ||
			   iState == State_Hint ||
			   iState == State_Rate ||
			   iState == State_NewWeaponHint ||
			   iState == State_Confirmation);
	}
}
