/*
 * Runs the game controller's achievements, local scores, hint and confirmation dialogs, aiming,
 * tutorial and indicator pulses, and weapon switching. Achievement and score code reads the player
 * statistics in m_PlayerInfo and changes them in place. ShowHint and ShowConfirmation record which
 * dialog is open in m_iHint and m_iConfirmation, so the later OK, Yes and No handlers know which
 * mode to start. UpdateAimingValues smooths the pointer and sets m_vAimPos, m_fAimX and m_fAimY,
 * which UpdateCrosshair then reads to place the crosshair. Some iTween animations restart
 * themselves from their oncomplete callbacks and loop until stopped.
 */
using System;
using System.Collections;

using UnityEngine;

public partial class ZGGame : DTMonoBehaviour
{
	/// <summary>
	/// Each statistic has three tiers with rising thresholds. An achievement is considered only
	/// while its completed flag is false. One pass can complete several tiers at once: a headshot
	/// total that jumps past the first two thresholds completes tier 1 and then tier 2.
	/// </summary>
	virtual public void CheckAchievements()
	{
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShots1] && (m_PlayerInfo.m_iTotalHeadshots >= ZGAchievement.TotalHeadShots1Count)) CompleteAchievement(ZGAchievement.TotalHeadShots1);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShots2] && (m_PlayerInfo.m_iTotalHeadshots >= ZGAchievement.TotalHeadShots2Count)) CompleteAchievement(ZGAchievement.TotalHeadShots2);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShots3] && (m_PlayerInfo.m_iTotalHeadshots >= ZGAchievement.TotalHeadShots3Count)) CompleteAchievement(ZGAchievement.TotalHeadShots3);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShotsNoInfluence1] && (m_PlayerInfo.m_iTotalHeadshotsNoInfluence >= ZGAchievement.TotalHeadShotsNoInfluence1Count)) CompleteAchievement(ZGAchievement.TotalHeadShotsNoInfluence1);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShotsNoInfluence2] && (m_PlayerInfo.m_iTotalHeadshotsNoInfluence >= ZGAchievement.TotalHeadShotsNoInfluence2Count)) CompleteAchievement(ZGAchievement.TotalHeadShotsNoInfluence2);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShotsNoInfluence3] && (m_PlayerInfo.m_iTotalHeadshotsNoInfluence >= ZGAchievement.TotalHeadShotsNoInfluence3Count)) CompleteAchievement(ZGAchievement.TotalHeadShotsNoInfluence3);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShots1] && (m_PlayerInfo.m_iBestHeadshots >= ZGAchievement.HeadShots1Count)) CompleteAchievement(ZGAchievement.HeadShots1);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShots2] && (m_PlayerInfo.m_iBestHeadshots >= ZGAchievement.HeadShots2Count)) CompleteAchievement(ZGAchievement.HeadShots2);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShots3] && (m_PlayerInfo.m_iBestHeadshots >= ZGAchievement.HeadShots3Count)) CompleteAchievement(ZGAchievement.HeadShots3);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.LimitedAmmo1] && (m_PlayerInfo.m_iBestLimitedAmmo >= ZGAchievement.LimitedAmmo1Count)) CompleteAchievement(ZGAchievement.LimitedAmmo1);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.LimitedAmmo2] && (m_PlayerInfo.m_iBestLimitedAmmo >= ZGAchievement.LimitedAmmo2Count)) CompleteAchievement(ZGAchievement.LimitedAmmo2);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.LimitedAmmo3] && (m_PlayerInfo.m_iBestLimitedAmmo >= ZGAchievement.LimitedAmmo3Count)) CompleteAchievement(ZGAchievement.LimitedAmmo3);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.Influence1] && (m_PlayerInfo.m_iBestInfluence >= ZGAchievement.Influence1Count)) CompleteAchievement(ZGAchievement.Influence1);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.Influence2] && (m_PlayerInfo.m_iBestInfluence >= ZGAchievement.Influence2Count)) CompleteAchievement(ZGAchievement.Influence2);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.Influence3] && (m_PlayerInfo.m_iBestInfluence >= ZGAchievement.Influence3Count)) CompleteAchievement(ZGAchievement.Influence3);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyParts1] && (m_PlayerInfo.m_iBestBodyParts >= ZGAchievement.BodyParts1Count)) CompleteAchievement(ZGAchievement.BodyParts1);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyParts2] && (m_PlayerInfo.m_iBestBodyParts >= ZGAchievement.BodyParts2Count)) CompleteAchievement(ZGAchievement.BodyParts2);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyParts3] && (m_PlayerInfo.m_iBestBodyParts >= ZGAchievement.BodyParts3Count)) CompleteAchievement(ZGAchievement.BodyParts3);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyPartsInARow1] && (m_PlayerInfo.m_iBestBodyPartsInARow >= ZGAchievement.BodyPartsInARow1Count)) CompleteAchievement(ZGAchievement.BodyPartsInARow1);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyPartsInARow2] && (m_PlayerInfo.m_iBestBodyPartsInARow >= ZGAchievement.BodyPartsInARow2Count)) CompleteAchievement(ZGAchievement.BodyPartsInARow2);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyPartsInARow3] && (m_PlayerInfo.m_iBestBodyPartsInARow >= ZGAchievement.BodyPartsInARow3Count)) CompleteAchievement(ZGAchievement.BodyPartsInARow3);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalBodyParts1] && (m_PlayerInfo.m_iTotalBodyParts >= ZGAchievement.TotalBodyParts1Count)) CompleteAchievement(ZGAchievement.TotalBodyParts1);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalBodyParts2] && (m_PlayerInfo.m_iTotalBodyParts >= ZGAchievement.TotalBodyParts2Count)) CompleteAchievement(ZGAchievement.TotalBodyParts2);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalBodyParts3] && (m_PlayerInfo.m_iTotalBodyParts >= ZGAchievement.TotalBodyParts3Count)) CompleteAchievement(ZGAchievement.TotalBodyParts3);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.Hardcore1] && (m_PlayerInfo.m_iBestHardcore >= ZGAchievement.Hardcore1Count)) CompleteAchievement(ZGAchievement.Hardcore1);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.Hardcore2] && (m_PlayerInfo.m_iBestHardcore >= ZGAchievement.Hardcore2Count)) CompleteAchievement(ZGAchievement.Hardcore2);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.Hardcore3] && (m_PlayerInfo.m_iBestHardcore >= ZGAchievement.Hardcore3Count)) CompleteAchievement(ZGAchievement.Hardcore3);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShotsFar1] && (m_PlayerInfo.m_iFarHeadshots >= ZGAchievement.HeadShotsFar1Count)) CompleteAchievement(ZGAchievement.HeadShotsFar1);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShotsFar2] && (m_PlayerInfo.m_iFarHeadshots >= ZGAchievement.HeadShotsFar2Count)) CompleteAchievement(ZGAchievement.HeadShotsFar2);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShotsFar3] && (m_PlayerInfo.m_iFarHeadshots >= ZGAchievement.HeadShotsFar3Count)) CompleteAchievement(ZGAchievement.HeadShotsFar3);
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.Progression1] && (m_PlayerInfo.m_iProgressionLevel >= ZGAchievement.Progression1Count)) CompleteAchievement(ZGAchievement.Progression1);	
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.Progression2] && (m_PlayerInfo.m_iProgressionLevel >= ZGAchievement.Progression2Count)) CompleteAchievement(ZGAchievement.Progression2);	
		if (!m_PlayerInfo.m_completedAchievements[ZGAchievement.Progression3] && (m_PlayerInfo.m_iProgressionLevel >= ZGAchievement.Progression3Count)) CompleteAchievement(ZGAchievement.Progression3);	
	}

	/// <summary>
	/// Returns the list object held by m_PlayerInfo, so callers that change it change the stored
	/// scores. Any mode not listed returns null.
	/// </summary>
	virtual public UnityScript.Lang.Array GetLocalScores(int iMode)
	{
		UnityScript.Lang.Array scores = null;

		if (iMode == Mode_HeadShots) scores = m_PlayerInfo.m_HeadshotsScores;
		else if (iMode == Mode_LimitedAmmo) scores = m_PlayerInfo.m_LimitedAmmoScores;
		else if (iMode == Mode_Influence) scores = m_PlayerInfo.m_InfluenceScores;
		else if (iMode == Mode_Hardcore) scores = m_PlayerInfo.m_HardcoreScores;
		else if (iMode == Mode_BodyParts) scores = m_PlayerInfo.m_BodyPartsScores;
		else if (iMode == Mode_Grenade) scores = m_PlayerInfo.m_GrenadeScores;
		return scores;
	}

	virtual public void PostLocalScore()
	{
		// A run with zero kills is not recorded.
		if (m_iZombies > 0)
		{
			UnityScript.Lang.Array scores = this.GetLocalScores(m_iMode);
			scores.Add(m_iZombies);
			// Sort puts the scores in ascending order and Reverse flips them, so the best score
			// ends up at index 0.
			scores.Sort();
			scores.Reverse();
		}
	}

	virtual public void ShowHint(int iHint)
	{
		// Kept so that OnHintOK can start the mode this hint describes.
		m_iHint = iHint;

		string szTitle = null;
		string szHint = null;

		if (m_iHint == Hint_Progression)
		{
			szTitle = "How To Play";
			// Every branch picks mouse or touch wording from m_bIsTouch. The counts come from the
			// mode constants, so changing a constant also updates its hint text.
			szHint = (!m_bIsTouch) ? "100 difficulty levels.\nInfinite ammo.\n\nClick and hold to aim.\nRelease to fire.\nClick and hold or use WASD/Arrows to influence the bullet's trajectory." : "100 difficulty levels.\nInfinite ammo.\n\nTouch and hold the aim area to aim.\nTouch and hold the fire area to fire.\nTouch and hold to influence the bullet's trajectory.";
		}
		else if (m_iHint == Hint_LimitedAmmo)
		{
			szTitle = "How To Play";
			szHint = (!m_bIsTouch) ? LimitedAmmoModeBullets + " bullets.\n" + BulletsPerKill + " bullets per headshot.\n" + BulletsPerKillPlus + " bullets per one-shot headshot.\n\nClick and hold to aim.\nRelease to fire.\nClick and hold or use WASD/Arrows to influence the bullet's trajectory." : LimitedAmmoModeBullets + " bullets.\n" + BulletsPerKill + " bullets per headshot.\n" + BulletsPerKillPlus + " bullets per one-shot headshot.\n\nTouch & hold on the left to aim.\nTouch & hold on the right to fire.\nTouch & hold to influence the trajectory.";
		}
		else if (m_iHint == Hint_BodyParts)
		{
			szTitle = "How To Play";
			szHint = (!m_bIsTouch) ? "Hit the indicated body parts.\n" + BodyPartsModeBullets + " misses allowed.\n\nClick and hold to aim.\nRelease to fire.\nClick and hold or use WASD/Arrows to influence the bullet's trajectory." : "Hit the indicated body parts.\n" + BodyPartsModeBullets + " misses allowed.\n\nTouch & hold on the left to aim.\nTouch & hold on the right to fire.\nTouch & hold to influence the trajectory.";
		}		
		else if (m_iHint == Hint_Influence)
		{
			szTitle = "How To Play";
			szHint = (!m_bIsTouch) ? "Varying wind strength and direction.\nHigh bullet influence.\nNo gravity.\n" + InfluenceModeBullets + " misses allowed.\n\nClick and hold to aim.\nRelease to fire.\nClick and hold or use WASD/Arrows to influence the bullet's trajectory." : "Varying wind strength and direction.\nHigh bullet influence.\nNo gravity.\n" + InfluenceModeBullets + " misses allowed.\n\nTouch & hold on the left to aim.\nTouch & hold on the right to fire.\nTouch & hold to influence the trajectory.";
		}
		else if (m_iHint == Hint_Hardcore)
		{
			szTitle = "How To Play";
			szHint = (!m_bIsTouch) ? "No bullet influence.\n" + HardcoreModeBullets + " misses allowed.\n\nClick and hold to aim.\nRelease to fire." : "No bullet influence.\n" + HardcoreModeBullets + " misses allowed.\n\nTouch & hold on the left to aim.\nTouch & hold on the right to fire.";
		}
		else if (m_iHint == Hint_Headshots)
		{
			szTitle = "How To Play";
			szHint = (!m_bIsTouch) ? "Do as many headshots in a row as you can.\n\nClick and hold to aim.\nRelease to fire.\nClick and hold or use WASD/Arrows to influence the bullet's trajectory." : "Do as many headshots in a row as you can.\n\nTouch & hold on the left to aim.\nTouch & hold on the right to fire.\nTouch & hold to influence the trajectory.";
		}
		else if (m_iHint == Hint_Grenade)
		{
			szTitle = "How To Play";
			szHint = (!m_bIsTouch) ? GrenadeModeGrenades + " grenades.\n" + GrenadesPerKill + " grenade per kill.\n" + GrenadesPerKillPlus + " grenades per one-shot kill.\n\nClick and hold to aim.\nRelease to throw.\nClick and hold or use WASD/Arrows to influence the grenade's trajectory." : GrenadeModeGrenades + " grenades.\n" + GrenadesPerKill + " grenade per kill.\n" + GrenadesPerKillPlus + " grenades per one-shot kill.\n\nTouch & hold on the left to aim.\nTouch & hold on the right to throw.\nTouch & hold to influence the trajectory.";
		}

		(m_SheetHint.transform.Find("Title").GetComponent(typeof(SpriteText)) as SpriteText).Text = szTitle;
		(m_SheetHint.transform.Find("Hint").GetComponent(typeof(SpriteText)) as SpriteText).Text = szHint;

		// The labels are filled before the state change, so the sheet never shows stale text. An
		// unknown hint id leaves both labels null.
		this.SetState(State_Hint);
	}

	virtual public void OnHintOK()
	{
		PunchButton(m_SheetHint.transform.Find("ButtonOk").gameObject);

		// Dispatches on the hint that the last ShowHint stored. If ShowHint has not run, no branch
		// matches and nothing starts.
		if (m_iHint == Hint_Progression) this.OnProgression();
		else if (m_iHint == Hint_LimitedAmmo) this.OnLimitedAmmo();
		else if (m_iHint == Hint_BodyParts) this.OnBodyParts();
		else if (m_iHint == Hint_Influence) this.OnInfluence();
		else if (m_iHint == Hint_Hardcore) this.OnHardcore();
		else if (m_iHint == Hint_Headshots) this.OnHeadShots();
		else if (m_iHint == Hint_Grenade) this.OnGrenade();
	}

	virtual public void OnNewgame()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonNewgame").gameObject);

		// Resets the progression fields and sets ammo to 10 before StartProgressionMode reads the
		// player info.
		m_PlayerInfo.m_iProgressionLevel = 0;
		m_PlayerInfo.m_bSeenEnding = false;
		m_PlayerInfo.m_bHasPreviousSpawnParams = false;
		m_PlayerInfo.m_ammos = 10;
		m_PlayerInfo.m_bLockFacebook = false;
		m_PlayerInfo.m_bLockTwitter = false;

		this.StartProgressionMode();
		
		NativeInterfaceHelper.DoNewGame();
	}

	virtual public void OnRateIgnore()
	{
        // Runs as a coroutine so the sheet can animate out over several frames.
        StartCoroutine(HideSheet());
	}

	virtual public void OnTest()
	{
		Application.OpenURL("http://itunes.apple.com/app/idYOUR_APP_ID");
	}

	virtual public void OnRateRate()
	{
        StartCoroutine(HideSheet());
        PunchButton(m_SheetMainMenu.transform.Find("ButtonRate").gameObject);

		// Opens the app's store page after starting to hide the rating sheet.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.sniper.zombie.assault");
		
		NativeInterfaceHelper.DoRate();
	}

	virtual public void ShowConfirmation(int iConfirmation)
	{
		m_iConfirmation = iConfirmation;

		string szConfirmation = null;

		// The stored level is zero-based. With 100 levels, stored 0 shows "1/100", and stored 99
		// or any higher value is clamped to show "100/100".
		if (iConfirmation == Confirmation_NewProgression) szConfirmation = "I'm currently at difficulty " + (Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1) + 1) + "/"  + NbProgressionLevels + ".\n\nI can continue practicing at my current level or restart at difficulty 1.";

		(m_SheetConfirmation.transform.Find("Message").GetComponent(typeof(SpriteText)) as SpriteText).Text = szConfirmation;
		
		this.SetState(State_Confirmation);
	}

	virtual public void OnConfirmationYes()
	{
        PunchButton(m_SheetConfirmation.transform.Find("ButtonYes").gameObject);

		// Yes keeps the current level and restarts progression from it.
		if (m_iConfirmation == Confirmation_NewProgression) this.StartProgressionMode();
	}

	virtual public void OnConfirmationNo()
	{
        PunchButton(m_SheetConfirmation.transform.Find("ButtonNo").gameObject);

		// No resets the level and the ending and spawn flags, which restarts at difficulty 1.
		if (m_iConfirmation == Confirmation_NewProgression)
		{
			m_PlayerInfo.m_iProgressionLevel = 0;
			m_PlayerInfo.m_bSeenEnding = false;
			m_PlayerInfo.m_bHasPreviousSpawnParams = false;
			
			this.StartProgressionMode();
		}
	}

	virtual public void OnConfirmationBack()
	{
        PunchButton(m_SheetConfirmation.transform.Find("ButtonBack").gameObject);
 		
        this.HideConfirmation();
	}

	virtual public void HideConfirmation()
	{
		// Returns to whatever state SetState recorded before the confirmation opened.
		this.SetState(m_iPreviousState);
	}

	virtual public void SetAimZoom(bool bAim)
	{
        // The tween starts from the current field of view, so reversing the zoom partway continues
        // smoothly. OnFOVUpdate receives each tweened value over 0.5 seconds.
        iTween.ValueTo(gameObject, iTween.Hash("from", m_Camera.fieldOfView, "to", (!bAim) ? m_fBaseFOV : m_fAimFOV, "time", 0.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutQuad));
	}
	
	virtual public void UpdateAimingValues(bool bForce)
	{
		// bForce snaps to the pointer, for example on a new press, so the crosshair does not drift
		// in from its old spot.
		if (bForce)
		{	
			m_vAimPos.x = m_vNewPos.x;
			m_vAimPos.y = m_vNewPos.y;
		}
		else
		{
			// Each axis eases toward the new pointer position at rate 10, scaled by frame time.
			m_vAimPos.x = Maths.DeltaInterpolateTo(m_vAimPos.x, m_vNewPos.x, Time.deltaTime, 10);
			m_vAimPos.y = Maths.DeltaInterpolateTo(m_vAimPos.y, m_vNewPos.y, Time.deltaTime, 10);
		}
		
		float fRangeX = 0;
		float fRangeY = 0;

		if (m_bIsTouch)
		{
			fRangeX = m_fMaxTouchAimingX;
			fRangeY = m_fMaxTouchAimingY;
		}
		else
		{
			fRangeX = m_fMaxAimingX;
			fRangeY = m_fMaxAimingY;
		}
	
		// The offset from the press point is divided by the range and clamped. With a range of
		// 200, an offset of 100 gives 0.5, and an offset of 300 gives 1.5, clamped to 1.
		m_fAimX = Mathf.Clamp((m_vAimPos.x - m_vPressPos.x) / fRangeX, -1.0f, 1.0f);
		m_fAimY = Mathf.Clamp((m_vAimPos.y - m_vPressPos.y) / fRangeY, -1.0f, 1.0f);
	}

	virtual public void UpdateCrosshair()
	{
		// In touch mode the crosshair is placed from the normalized aim values, scaled by the
		// ruler range and inch ratio, around the world origin.
		if (m_bIsTouch)
		{
			float fX = m_fAimX * m_fRulerBarHRange * m_fInchRatio;
			Vector3 vPos = m_Crosshair.transform.position;
			// position is a copied struct, so each axis is changed on a local copy and written
			// back.
			vPos.x = fX;
			m_Crosshair.transform.position = vPos;
			
			float fY = m_fAimY * m_fRulerBarYRange * m_fInchRatio;
			vPos = m_Crosshair.transform.position;
			vPos.y = fY;
			m_Crosshair.transform.position = vPos;
		}
		else
		{
			// With a mouse, the crosshair follows the smoothed pointer, converted by the 2D camera
			// at its near clip plane.
			Vector3 vWorldPos = m_Camera2D.ScreenToWorldPoint(new Vector3(m_vAimPos.x, m_vAimPos.y, m_Camera2D.nearClipPlane));
			
			float fX = vWorldPos.x;
			Vector3 vPos = m_Crosshair.transform.position;
			vPos.x = fX;
			m_Crosshair.transform.position = vPos;
			
			float fY = vWorldPos.y;
			vPos = m_Crosshair.transform.position;
			vPos.y = fY;
			m_Crosshair.transform.position = vPos;
		}
	}

	virtual public bool IsGameModeUnlocked(int iMode)
	{
		// Converts the zero-based stored level to the one-based difficulty the thresholds use. For
		// example, stored 9 gives 10, which unlocks limited ammo. Modes not listed are always
		// locked.
		int iLevel = m_PlayerInfo.m_iProgressionLevel + 1;
		return	(iMode == ZGGame.Mode_LimitedAmmo) ? iLevel >= 10 : 
				(iMode == ZGGame.Mode_BodyParts) ? iLevel >= 25 : 
				(iMode == ZGGame.Mode_Influence) ? iLevel >= 50 : 
				(iMode == ZGGame.Mode_Hardcore) ? iLevel >= 75 : 
				(iMode == ZGGame.Mode_HeadShots) ? iLevel >= 100 :
				(iMode == ZGGame.Mode_Grenade) ? iLevel >= 40 :
				false;
	}

	virtual public Vector3 GetScreenPos(int x, int y, float z, EZScreenPlacement.HORIZONTAL_ALIGN h, EZScreenPlacement.VERTICAL_ALIGN v)
	{
		// These writes change the shared m_ScreenPlacement, and the alignment stays set after the
		// call returns.
		m_ScreenPlacement.relativeTo.horizontal = h;
		m_ScreenPlacement.relativeTo.vertical = v;

		Vector3 vPos = m_ScreenPlacement.ScreenPosToWorldPos(new Vector3(x, y, 0));
		// The z from the conversion is replaced by the caller's depth.
		vPos.z = z;

		return vPos;
	}

	virtual public IEnumerator ShowTutorial(int iTutorial)
	{
		// Stops the current label's tweens and waits briefly before changing its frame, so the old
		// pulse loop does not carry on over the new label.
		if (m_iTutorial != -1)
		{
			iTween.Stop(m_TutorialLabel.gameObject);
			yield return new WaitForSeconds(0.1f);
		}
	
		m_iTutorial = iTutorial;
		// Passing -1 deactivates the label. Any other value activates it and shows that frame.
		m_TutorialLabel.gameObject.SetActiveRecursively(iTutorial != -1);
		if (iTutorial != -1) SetSpriteFrame(m_TutorialLabel.gameObject, m_iTutorial);
		this.DoTutorialScalePulse();
	}

	virtual public void DoTutorialScalePulse()
	{
		Vector3 vScale = m_TutorialLabel.transform.localScale;
		// The resting scale is set to 0.4. ScaleFrom then jumps to 0.425 and eases back to 0.4
		// over 0.5 seconds.
		vScale.x = 0.4f;
		m_TutorialLabel.transform.localScale = vScale;
		vScale = m_TutorialLabel.transform.localScale;
		vScale.y = 0.4f;
		m_TutorialLabel.transform.localScale = vScale;
		// The oncomplete callback calls this method again, so the pulse repeats until iTween.Stop
		// is called on the label.
		iTween.ScaleFrom(m_TutorialLabel.gameObject, iTween.Hash("x", 0.425f, "y", 0.425f, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "oncompletetarget", gameObject, "oncomplete", "DoTutorialScalePulse"));
	}

	virtual public void DoInfluenceIndicatorPulse()
	{
		Vector3 vScale = m_InfluenceIndicator.localScale;
		vScale.z = 1.0f;
		m_InfluenceIndicator.localScale = vScale;
		vScale = m_InfluenceIndicator.localScale;
		vScale.x = 2.0f;
		m_InfluenceIndicator.localScale = vScale;
		Color color = m_InfluenceIndicator.GetComponent<Renderer>().material.color;
		// When visible, the pulse fades from 0.5 to 0.2 alpha in 0.1 seconds and repeats. When
		// hidden, both values are 0, so the loop keeps running but draws nothing. A change in
		// visibility shows on the next cycle.
		color.a = (!m_bInfluenceIndicatorVisible) ? 0.0f : 0.2f;
		m_InfluenceIndicator.GetComponent<Renderer>().material.color = color;
		iTween.FadeFrom(m_InfluenceIndicator.gameObject, iTween.Hash("alpha", (!m_bInfluenceIndicatorVisible) ? 0.0f : 0.5f, "time", 0.1f, "easetype", iTween.EaseType.easeOutQuad, "oncompletetarget", gameObject, "oncomplete", "DoInfluenceIndicatorPulse"));
	}

	virtual public void AddDebug(string szDebug)
	{
		// Each call appends one line, and the text is never trimmed here.
		m_Debug.Text = m_Debug.Text + szDebug + "\n";
	}

	virtual public void OnResultNamePressed()
	{
	}

	virtual public void OnSwitchWeapon()
	{
		// No switch happens while the grenade is equipped.
		if (m_Weapon != m_Grenade) StartCoroutine(this.DoSwitchWeapon());
	}

	virtual public IEnumerator DoSwitchWeapon()
	{
		PlaySFXSound(m_MessageBoxSound);

		// The switch state is set before the holster animation and is kept for the one-second
		// wait.
		this.SetState(State_SwitchWeapon);

		m_Weapon.SetState(ZGWeapon.State_Holstered);
		yield return new WaitForSeconds(1);
		// The rifle goes to the bow, and any other weapon goes to the rifle. The new weapon is set
		// before the indicator update and the draw state, so both apply to it.
		this.SetWeapon((m_Weapon == m_Rifle) ? m_Bow : m_Rifle);		

		this.UpdateWeaponIndicator();	
		
		m_Weapon.SetState(ZGWeapon.State_Draw);

		this.SetState(State_Aiming);

		// Concatenating with an empty string passes the weapon's ToString text.
		NativeInterfaceHelper.DoSwitchWeapon(m_Weapon + string.Empty);
	}
}
