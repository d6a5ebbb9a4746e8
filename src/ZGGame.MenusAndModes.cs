/*
 * Handles the menu and challenge-sheet buttons of ZGGame, sets up HUD state when a game mode
 * begins, runs the message-box queue and enables decal children on hit objects. Most handlers
 * first call PunchButton for visual feedback and then toggle an audio setting, switch state
 * through the SetState coroutine, call NativeInterfaceHelper, or pass the player through a mode
 * gate. The gate plays a sound while the mode is locked, shows a one-time hint on the first
 * unlocked press, and on later presses calls SetGameMode and starts HideSheet. ShowMessageBox only
 * queues text; UpdateMessageBox shows one queued entry at a time, and iTween completion callbacks
 * chain OnMessageBoxIn and OnMessageBoxGone.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class ZGGame : DTMonoBehaviour
{
	public virtual void OnInGameMenuMusic()
	{
		this.PunchButton(this.m_SheetInGameMenu.transform.Find("ButtonMusic").gameObject);
		this.ToggleMusic();
		this.PlayWritingSound();
		// Runs after the toggle so the checkbox frames read the m_PlayerInfo flag values that were
		// just changed.
		this.UpdateInGameMenuOptions();
	}

	public virtual void OnInGameMenuSounds()
	{
		this.PunchButton(this.m_SheetInGameMenu.transform.Find("ButtonSounds").gameObject);
		this.ToggleSound();
		this.PlayWritingSound();
		this.UpdateInGameMenuOptions();
	}

	public virtual void OnInGameMenuVoices()
	{
		this.PunchButton(this.m_SheetInGameMenu.transform.Find("ButtonVoices").gameObject);
		this.ToggleVoices();
		this.PlayWritingSound();
		this.UpdateInGameMenuOptions();
	}

	public virtual void OnProgression()
	{
		this.PunchButton(this.m_SheetMainMenu.transform.Find("ButtonPlay").gameObject);
        // A player who already has progression shows the confirmation instead of starting, so
        // progress is not reset by a single tap.
        if (this.m_PlayerInfo.m_iProgressionLevel > 0) this.ShowConfirmation(ZGGame.Confirmation_NewProgression);
        else this.StartProgressionMode();
        
		// Called in both branches, including when only the confirmation is shown and no mode has
		// started yet.
		NativeInterfaceHelper.DoPlay();
       

    }

    /// <summary>
    /// Each call advances at most one step: the first shows the progression hint, the next enters
    /// the new-weapon hint state, and only after that is the mode set. Each flag is set as its step
    /// is taken, so repeated calls move forward through the steps.
    /// </summary>
    public virtual void StartProgressionMode()
    {
        if (!this.m_PlayerInfo.m_bSeenProgressionHint)
        {
            this.ShowHint(ZGGame.Hint_Progression);
            this.m_PlayerInfo.m_bSeenProgressionHint = true;
        }
        else if (!this.m_PlayerInfo.m_bSeenNewWeapon)
        {
            this.SetState(ZGGame.State_NewWeaponHint);
            this.m_PlayerInfo.m_bSeenNewWeapon = true;
        }
        else
        {
            this.SetGameMode(ZGGame.Mode_Progression);
            this.m_bFirstGameModeZombie = true;
            // Sets m_bFirstGameModeZombie before hiding the sheet, the same order the
            // challenge-mode handlers use.
            this.StartCoroutine_Auto(this.HideSheet());
        }
    }

	public virtual void OnMoreGames()
	{
		this.PunchButton(this.m_SheetMainMenu.transform.Find("ButtonMoregames").gameObject);

		NativeInterfaceHelper.DoMoreGame();
	}

    public virtual void OnChallenges()
	{
		this.PunchButton(this.m_SheetInGameMenu.transform.Find("ButtonChallenges").gameObject);
		// The SetState overload that takes a flag is run as a coroutine here, unlike the direct
		// call in StartProgressionMode.
		this.StartCoroutine_Auto(this.SetState(ZGGame.State_ChallengesMenu, true));
		NativeInterfaceHelper.DoChallenges();
    }

    public virtual void OnMainMenuAchievements()
	{
		this.PunchButton(this.m_SheetInGameMenu.transform.Find("ButtonAchievements").gameObject);
		this.StartCoroutine_Auto(this.SetState(ZGGame.State_Achievements, true));
		NativeInterfaceHelper.DoArchievement();
	}

	public virtual void OnMainMenuHighscores()
	{
		this.PunchButton(this.m_SheetInGameMenu.transform.Find("ButtonHighscores").gameObject);
		this.StartCoroutine_Auto(this.SetState(ZGGame.State_Highscores, true));


		NativeInterfaceHelper.DoHightScores();
	}

    public virtual void OnMainMenuMusic()
	{
		this.PunchButton(this.m_SheetMainMenu.transform.Find("ButtonMusic").gameObject);
		this.ToggleMusic();
		this.PlayWritingSound();
		this.UpdateMainMenuOptions();
	}

	public virtual void OnRemoveAds()
	{
		this.PunchButton(this.m_SheetMainMenu.transform.Find("ButtonRemoveAds").gameObject);
		NativeInterfaceHelper.DoRemoveAds();
	}

	public virtual void OnMainMenuSounds()
	{
		this.PunchButton(this.m_SheetMainMenu.transform.Find("ButtonSounds").gameObject);
		this.ToggleSound();
		this.PlayWritingSound();
		this.UpdateMainMenuOptions();
	}

	public virtual void OnMainMenuVoices()
	{
		this.PunchButton(this.m_SheetMainMenu.transform.Find("ButtonVoices").gameObject);
		this.ToggleVoices();
		this.PlayWritingSound();
		this.UpdateMainMenuOptions();
	}

	public virtual void OnWatchEnding()
	{
		this.StartCoroutine_Auto(this.DoWatchEnding());
	}

	/// <summary>
	/// If the ending has never been seen, only the message-box sound plays and no scene change
	/// occurs. Otherwise the black screen fades in over 0.5 s. The first wait matches that fade so
	/// the screen is opaque before the loading label appears. The second wait of 0.2 s lets the
	/// label show before the "Ending" scene loads.
	/// </summary>
	public virtual System.Collections.IEnumerator DoWatchEnding()
	{
		this.PunchButton(this.m_SheetMainMenu.transform.Find("ButtonWatchEnding").gameObject);
		if (!this.m_PlayerInfo.m_bEverSeenEnding)
		{
			this.PlaySFXSound(this.m_MessageBoxSound);
		}
		else
		{
			this.PlayWritingSound();
			this.m_BlackScreen.SetActiveRecursively(true);
			Color c = this.m_BlackScreen.GetComponent<Renderer>().material.color;
			// Alpha is reset to 0 before FadeTo so the fade always starts from transparent, even
			// if the screen was left opaque by an earlier fade.
			c.a = 0f;
			this.m_BlackScreen.GetComponent<Renderer>().material.color = c;
			iTween.FadeTo(this.m_BlackScreen, iTween.Hash(new object[]
			{
				"alpha",
				1,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.easeInQuad
			}));
			yield return new WaitForSeconds(0.5f);
			this.m_LoadingLabel.SetActiveRecursively(true);
			yield return new WaitForSeconds(0.2f);
			string szEnding = "Ending";
			Application.LoadLevel(szEnding);
		}
	}

	public virtual void OnWatchIntro()
	{
		this.StartCoroutine_Auto(this.DoWatchIntro());
	}

	/// <summary>
	/// The same fade-and-load sequence as DoWatchEnding, without the seen-ending gate, loading the
	/// "Intro" scene.
	/// </summary>
	public virtual System.Collections.IEnumerator DoWatchIntro()
	{
		this.PunchButton(this.m_SheetMainMenu.transform.Find("ButtonWatchIntro").gameObject);
		this.PlayWritingSound();
		this.m_BlackScreen.SetActiveRecursively(true);
		Color c = this.m_BlackScreen.GetComponent<Renderer>().material.color;
		c.a = 0f;
		this.m_BlackScreen.GetComponent<Renderer>().material.color = c;
		iTween.FadeTo(this.m_BlackScreen, iTween.Hash(new object[]
		{
			"alpha",
			1,
			"time",
			0.5f,
			"easetype",
			iTween.EaseType.easeInQuad
		}));
		yield return new WaitForSeconds(0.5f);
		this.m_LoadingLabel.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.2f);
		string szIntro = "Intro";
		Application.LoadLevel(szIntro);
	}


	/// <summary>
	/// All six challenge handlers share the same three-way gate. While the mode is locked, only the
	/// message-box sound plays. The first unlocked press shows the mode's hint and sets its flag.
	/// Every later press sets the mode and hides the sheet. These hint flags are fields of ZGGame
	/// itself, not of m_PlayerInfo as in StartProgressionMode.
	/// </summary>
	public virtual void OnHeadShots()
	{
		this.PunchButton(this.m_SheetChallengesMenu.transform.Find("ButtonHeadShots").gameObject);
		if (!this.IsGameModeUnlocked(ZGGame.Mode_HeadShots))
		{	
			this.PlaySFXSound(this.m_MessageBoxSound);
		}
		else if (!this.m_bSeenHeadshotsHint)
		{
			this.ShowHint(ZGGame.Hint_Headshots);
			this.m_bSeenHeadshotsHint = true;
		}
		else
		{
			this.SetGameMode(ZGGame.Mode_HeadShots);
			this.m_bFirstGameModeZombie = true;
			this.StartCoroutine_Auto(this.HideSheet());
		}
	}

	/// <summary>
	/// Same gate as OnHeadShots, using the limited-ammo mode, hint and flag.
	/// </summary>
	public virtual void OnLimitedAmmo()
	{
		this.PunchButton(this.m_SheetChallengesMenu.transform.Find("ButtonLimitedAmmo").gameObject);
		if (!this.IsGameModeUnlocked(ZGGame.Mode_LimitedAmmo))
		{	
			this.PlaySFXSound(this.m_MessageBoxSound);			
		}
		
		else if (!this.m_bSeenLimitedAmmoHint)
		{
			this.ShowHint(ZGGame.Hint_LimitedAmmo);
			this.m_bSeenLimitedAmmoHint = true;
		}
		else
		{
			this.SetGameMode(ZGGame.Mode_LimitedAmmo);
			this.m_bFirstGameModeZombie = true;
			this.StartCoroutine_Auto(this.HideSheet());
		}
	}

	/// <summary>
	/// Same gate as OnHeadShots, using the influence mode, hint and flag.
	/// </summary>
	public virtual void OnInfluence()
	{
		this.PunchButton(this.m_SheetChallengesMenu.transform.Find("ButtonInfluence").gameObject);
		if (!this.IsGameModeUnlocked(ZGGame.Mode_Influence))
		{	
			this.PlaySFXSound(this.m_MessageBoxSound);
			
		}
		else if (!this.m_bSeenInfluenceHint)
		{
			this.ShowHint(ZGGame.Hint_Influence);
			this.m_bSeenInfluenceHint = true;
		}
		else
		{
			this.SetGameMode(ZGGame.Mode_Influence);
			this.m_bFirstGameModeZombie = true;
			this.StartCoroutine_Auto(this.HideSheet());
		}
	}

	/// <summary>
	/// Same gate as OnHeadShots, using the body-parts mode, hint and flag.
	/// </summary>
	public virtual void OnBodyParts()
	{
		this.PunchButton(this.m_SheetChallengesMenu.transform.Find("ButtonBodyParts").gameObject);
		if (!this.IsGameModeUnlocked(ZGGame.Mode_BodyParts))
		{	
			this.PlaySFXSound(this.m_MessageBoxSound);
			
		}
		else if (!this.m_bSeenBodyPartsHint)
		{
			this.ShowHint(ZGGame.Hint_BodyParts);
			this.m_bSeenBodyPartsHint = true;
		}
		else
		{
			this.SetGameMode(ZGGame.Mode_BodyParts);
			this.m_bFirstGameModeZombie = true;
			this.StartCoroutine_Auto(this.HideSheet());
		}
	}

	/// <summary>
	/// Same gate as OnHeadShots, using the hardcore mode, hint and flag.
	/// </summary>
	public virtual void OnHardcore()
	{
		this.PunchButton(this.m_SheetChallengesMenu.transform.Find("ButtonHardcore").gameObject);
		if (!this.IsGameModeUnlocked(ZGGame.Mode_Hardcore))
		{	
			this.PlaySFXSound(this.m_MessageBoxSound);			
		}
		else if (!this.m_bSeenHardcoreHint)
		{
			this.ShowHint(ZGGame.Hint_Hardcore);
			this.m_bSeenHardcoreHint = true;
		}
		else
		{
			this.SetGameMode(ZGGame.Mode_Hardcore);
			this.m_bFirstGameModeZombie = true;
			this.StartCoroutine_Auto(this.HideSheet());
		}
	}

	/// <summary>
	/// Same gate as OnHeadShots, using the grenade mode, hint and flag.
	/// </summary>
	public virtual void OnGrenade()
	{
		this.PunchButton(this.m_SheetChallengesMenu.transform.Find("ButtonGrenade").gameObject);
		if (!this.IsGameModeUnlocked(ZGGame.Mode_Grenade))
		{	
			this.PlaySFXSound(this.m_MessageBoxSound);			
		}
		else if (!this.m_bSeenGrenadeHint)
		{
			this.ShowHint(ZGGame.Hint_Grenade);
			this.m_bSeenGrenadeHint = true;
		}
		else
		{
			this.SetGameMode(ZGGame.Mode_Grenade);
			this.m_bFirstGameModeZombie = true;
			this.StartCoroutine_Auto(this.HideSheet());
		}
	}

	/// <summary>
	/// Dispatches on m_iState, and any state not tested here does nothing. The challenges menu
	/// always returns to the main menu. Achievements returns to m_iPreviousState and punches the
	/// back button of that state's sheet. Highscores either returns to the previous state or
	/// reloads the highscore list, depending on m_bHighscoresMenu.
	/// </summary>
	public virtual void OnBack()
	{
		if (this.m_iState == ZGGame.State_ChallengesMenu)
		{
			this.StartCoroutine_Auto(this.SetState(ZGGame.State_MainMenu, true));
			this.PunchButton(this.m_SheetChallengesMenu.transform.Find("ButtonBack").gameObject);
			return;
		}
		if (this.m_iState == ZGGame.State_Achievements)
		{
			this.StartCoroutine_Auto(this.SetState(this.m_iPreviousState, true));
			if (this.m_iPreviousState == ZGGame.State_MainMenu)
			{
				this.PunchButton(this.m_SheetMainMenu.transform.Find("ButtonBack").gameObject);
				return;
			}

			if (this.m_iPreviousState == ZGGame.State_InGameMenu)
			{
				this.PunchButton(this.m_SheetInGameMenu.transform.Find("ButtonBack").gameObject);
				return;
			}
			
			// For any previous state other than the main menu or in-game menu, the state is still
			// restored but no button is punched.
			return;
		}
		
		if (this.m_iState == ZGGame.State_Highscores)
		{
			if (this.m_bHighscoresMenu)
			{
				this.StartCoroutine_Auto(this.SetState(this.m_iPreviousState, true));
				this.PunchButton(this.m_SheetHighscores.transform.Find("ButtonBack").gameObject);
				return;
			}

			// Disposes any request object still held by m_HSController before ShowHighscores runs
			// again, so the old download is released.
			if (this.m_HSController.m_www != null)
			{
				this.m_HSController.m_www.Dispose();
			}
			
			this.PunchButton(this.m_SheetHighscores.transform.Find("ButtonBack").gameObject);
			this.PlayWritingSound();
			this.StartCoroutine_Auto(this.ShowHighscores(true));
		}
	}

	/// <summary>
	/// Buttons are switched on and off by clearing their callback target rather than deactivating
	/// them, so they stay visible. A state with no sheet of its own leaves sheet null before
	/// enumeration.
	/// </summary>
	public virtual void EnableButtons(bool bEnable, int iState)
	{
		Transform sheet = null;
		if (iState == ZGGame.State_MainMenu)
		{
			sheet = this.m_SheetMainMenu.transform;
		}
		else if (iState == ZGGame.State_ChallengesMenu)
		{
			sheet = this.m_SheetChallengesMenu.transform;
		}
		else if (iState == ZGGame.State_InGameMenu)
		{
			sheet = this.m_SheetInGameMenu.transform;
		}
		else if (iState == ZGGame.State_Achievements)
		{
			sheet = this.m_SheetAchievements.transform;
		}
		else if (iState == ZGGame.State_Highscores)
		{
			sheet = this.m_SheetHighscores.transform;
		}
		else if (iState == ZGGame.State_Results)
		{
			sheet = this.m_SheetResults.transform;
		}

		// Walks only the direct children of the sheet, so a button nested deeper under a child is
		// not reached.
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(sheet);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform child = (Transform)current;
			UIActionBtn actionBtn = child.GetComponent(typeof(UIActionBtn)) as UIActionBtn;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
			if (actionBtn)
			{
				// Disabling clears the callback target, so taps invoke nothing. Enabling points
				// the target back at this ZGGame.
				actionBtn.scriptWithMethodToInvoke = ((!bEnable) ? null : this);
			}
		}
	}

	/// <summary>
	/// Clears both HUD values and defaults both label frames to -1, which ShowHud treats as hidden.
	/// Each mode branch then sets its own counters and frames. A mode not listed here keeps the
	/// hidden labels and the earlier m_iZombies and m_iBullets values. The flags at the end are
	/// reset for every mode.
	/// </summary>
	public virtual void StartGameMode()
	{
		this.m_ValueA.Text = string.Empty;
		this.m_ValueB.Text = string.Empty;
		this.m_iLabelAFrame = -1;
		this.m_iLabelBFrame = -1;
		if (this.m_iMode == ZGGame.Mode_Progression)
		{
			// Progression sets both counters to -1, while every other listed mode starts
			// m_iZombies at 0.
			this.m_iZombies = -1;
			this.m_iBullets = -1;
			this.m_iLabelBFrame = 1;
			this.m_iLabelAFrame = 0;
		}
		else if (this.m_iMode == ZGGame.Mode_HeadShots)
		{
			this.m_iZombies = 0;
			this.m_iBullets = -1;
			this.m_iLabelBFrame = 1;
			this.m_iLabelAFrame = 1;
		}
		else if (this.m_iMode == ZGGame.Mode_LimitedAmmo)
		{
			this.m_iZombies = 0;
			this.m_iBullets = ZGGame.LimitedAmmoModeBullets;
			this.m_iLabelAFrame = 2;
			this.m_iLabelBFrame = 1;
		}
		else if (this.m_iMode == ZGGame.Mode_Influence)
		{
			this.m_iInfluenceLevel = 0;
			this.m_iZombies = 0;
			this.m_iBullets = ZGGame.InfluenceModeBullets;
			this.m_iLabelAFrame = 3;
			this.m_iLabelBFrame = 1;
			// The wind loop starts silent and iTween ramps its volume linearly to 1 over 3
			// seconds.
			this.m_WindSound.volume = 0f;
			this.m_WindSound.Play();
			iTween.AudioTo(this.m_WindSound.gameObject, iTween.Hash(new object[]
			{
				"volume",
				1,
				"time",
				3,
				"easetype",
				iTween.EaseType.linear
			}));
		}
		else if (this.m_iMode == ZGGame.Mode_BodyParts)
		{
			this.m_iZombies = 0;
			this.m_iBullets = ZGGame.BodyPartsModeBullets;
			this.m_iLabelAFrame = 3;
			this.m_iLabelBFrame = 4;
			// Body-parts mode refills the target set that GoToNextBodyPart draws from.
			this.m_Targets.Reset();
			this.m_bFirstBodyPartsHit = true;
		}
		else if (this.m_iMode == ZGGame.Mode_Hardcore)
		{
			this.m_iZombies = 0;
			this.m_iBullets = ZGGame.HardcoreModeBullets;
			this.m_iLabelAFrame = 3;
			this.m_iLabelBFrame = 1;
		}
		else if (this.m_iMode == ZGGame.Mode_Grenade)
		{
			this.m_iZombies = 0;
			this.m_iBullets = ZGGame.GrenadeModeGrenades;
			this.m_iLabelAFrame = 4;
			this.m_iLabelBFrame = 2;
		}
		this.m_bFirstGameModeZombie = true;
		this.m_bForceSearchVoice = true;
		this.m_iZombiesInARow = 0;
		this.m_bCheckNewLocalHighscore = true;
	}

	public virtual void ResetOldAim()
	{
	}

	public virtual void OnSheetUp()
	{
		this.EnableButtons(true, this.m_iState);
	}

	/// <summary>
	/// ScaleFrom jumps the button to 0.75 of its local scale and animates it back over 0.25 s. For
	/// example, a button at scale 1 grows from 0.75 back to 1.
	/// </summary>
	public virtual void PunchButton(GameObject button)
	{
		iTween.ScaleFrom(button, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0.75f, 0.75f, 0.75f),
			"islocal",
			true,
			"time",
			0.25f
		}));
	}

	/// <summary>
	/// Each label is shown only when bShow is set and its frame is not -1. For example, in
	/// LimitedAmmo label A uses frame 2 and label B uses frame 1, so both appear. The wind
	/// indicator also needs a positive wind strength. The distance and wind widgets keep their y
	/// and z and take their x from the stored positions.
	/// </summary>
	public virtual void ShowHud(bool bShow)
	{
		this.m_LabelA.gameObject.SetActiveRecursively(bShow && this.m_iLabelAFrame != -1);
		this.SetSpriteFrame(this.m_LabelA.gameObject, this.m_iLabelAFrame);
		this.m_ValueA.gameObject.SetActiveRecursively(bShow);
		this.m_LabelB.gameObject.SetActiveRecursively(bShow && this.m_iLabelBFrame != -1);
		this.SetSpriteFrame(this.m_LabelB.gameObject, this.m_iLabelBFrame);
		this.m_ValueB.gameObject.SetActiveRecursively(bShow);
		this.m_DistanceLabel.gameObject.SetActiveRecursively(bShow);
		this.m_DistanceText.gameObject.SetActiveRecursively(bShow);
		this.m_WindLabel.gameObject.SetActiveRecursively(bShow);
		this.m_WindText.gameObject.SetActiveRecursively(bShow);
		this.m_WindIndicator.gameObject.SetActiveRecursively(bShow && this.m_fWindStrength > 0f);
		Vector3 position = this.m_DistanceLabel.transform.position;
		position.x = this.m_fDistancePosX;
		this.m_DistanceLabel.transform.position = position;
		position = this.m_DistanceText.transform.position;
		position.x = this.m_fDistancePosX;
		this.m_DistanceText.transform.position = position;
		position = this.m_WindLabel.transform.position;
		position.x = this.m_fWindPosX;
		this.m_WindLabel.transform.position = position;
		position = this.m_WindIndicator.transform.position;
		position.x = this.m_fWindPosX;
		this.m_WindIndicator.transform.position = position;
		position = this.m_WindText.transform.position;
		position.x = this.m_fWindPosX;
		this.m_WindText.transform.position = position;
		this.m_BodyPartLabel.gameObject.SetActiveRecursively(bShow && this.m_iMode == ZGGame.Mode_BodyParts);
		// The aim area appears only for touch input and only while in the aiming state.
		this.m_AimArea.SetActiveRecursively(bShow && this.m_bIsTouch && this.m_iState == ZGGame.State_Aiming);
	}

	public virtual void UpdateMainMenuOptions()
	{
		// Frame 0 marks a setting as on and frame 1 as off. The same mapping is used in
		// UpdateInGameMenuOptions.
		this.SetSpriteFrame(this.m_SheetMainMenu.transform.Find("CheckboxMusic").gameObject, (!this.m_PlayerInfo.m_bMusic) ? 1 : 0);
		this.SetSpriteFrame(this.m_SheetMainMenu.transform.Find("CheckboxSounds").gameObject, (!this.m_PlayerInfo.m_bSound) ? 1 : 0);
		this.SetSpriteFrame(this.m_SheetMainMenu.transform.Find("CheckboxVoices").gameObject, (!this.m_PlayerInfo.m_bVoice) ? 1 : 0);
	}

	public virtual void UpdateInGameMenuOptions()
	{
		this.SetSpriteFrame(this.m_SheetInGameMenu.transform.Find("CheckboxMusic").gameObject, (!this.m_PlayerInfo.m_bMusic) ? 1 : 0);
		this.SetSpriteFrame(this.m_SheetInGameMenu.transform.Find("CheckboxSounds").gameObject, (!this.m_PlayerInfo.m_bSound) ? 1 : 0);
		this.SetSpriteFrame(this.m_SheetInGameMenu.transform.Find("CheckboxVoices").gameObject, (!this.m_PlayerInfo.m_bVoice) ? 1 : 0);
	}

	/// <summary>
	/// Shows a message only while the box is inactive, so queued messages appear one at a time in
	/// the order they were added. The entry is removed before display. The box pops from zero scale
	/// to m_fInchRatio in 0.3 s. OnMessageBoxIn then waits 1 s and fades it over 2 s, and
	/// OnMessageBoxGone deactivates it, which frees the box for the next entry. Each message
	/// therefore lasts about 3.3 s.
	/// </summary>
	public virtual void UpdateMessageBox()
	{
		if (this.m_MessageBoxes.length > 0 && !this.m_MessageBox.active)
		{
			ZGMessageBoxInfo info = this.m_MessageBoxes[0] as ZGMessageBoxInfo;
			SpriteText spriteText = this.GetSpriteText(this.m_MessageBox);
			object message = info.m_szMessage;
			if (!(message is string))
			{
				message = Boo.Lang.Runtime.RuntimeServices.Coerce(message, typeof(string));
			}
			spriteText.Text = (string)message;


			this.m_MessageBoxes.RemoveAt(0);
			this.PlaySFXSound(this.m_MessageBoxSound);


			this.m_MessageBox.SetActiveRecursively(true);
			// Alpha is set back to 1 because the fade in OnMessageBoxIn left the previous message
			// at 0.
			Color c = this.GetSpriteText(this.m_MessageBox).GetComponent<Renderer>().material.color;
			c.a = 1f;
			this.GetSpriteText(this.m_MessageBox).GetComponent<Renderer>().material.color = c;
			this.m_MessageBox.transform.localScale = new Vector3(0f, 0f, 0f);
			iTween.ScaleTo(this.m_MessageBox, iTween.Hash(new object[]
			{
				"scale",
				new Vector3(1 * this.m_fInchRatio, 1 * this.m_fInchRatio, 1 * this.m_fInchRatio),
				"time",
				0.3f,
				"easetype",
				iTween.EaseType.easeOutElastic,
				"oncompletetarget",
				this.gameObject,
				"oncomplete",
				"OnMessageBoxIn"
			}));
		}
	}

	public virtual void OnMessageBoxIn()
	{ 
        iTween.FadeTo(this.m_MessageBox, iTween.Hash(
            new object[] {
                "alpha",0,
                "time",2,
                "delay",1,
                "easetype",iTween.EaseType.linear,
                "oncompletetarget",this.gameObject,
                "oncomplete","OnMessageBoxGone"}));
    
	}

	public virtual void OnMessageBoxGone()
	{ 
		this.m_MessageBox.SetActiveRecursively(false);
	}

	/// <summary>
	/// Only appends to the queue; the text appears when UpdateMessageBox next finds the box
	/// inactive.
	/// </summary>
	public virtual void ShowMessageBox(string szMessage)
	{
		ZGMessageBoxInfo info = new ZGMessageBoxInfo();
		info.m_szMessage = szMessage;
		this.m_MessageBoxes.Add(info);
	}

	/// <summary>
	/// Sets the entry to true only when it is not already set, so calling again for the same index
	/// changes nothing.
	/// </summary>
	public virtual void CompleteAchievement(int iAchievement)
	{
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(this.m_PlayerInfo.m_completedAchievements[iAchievement]))
		{
			this.m_PlayerInfo.m_completedAchievements[iAchievement] = true;
		}
	}

	/// <summary>
	/// Depth-first recursion over the whole hierarchy. On each transform, only the Collider
	/// returned by GetComponent is disabled.
	/// </summary>
	public virtual void DisableZombieCollisions(Transform parent)
	{
		if (parent.GetComponent<Collider>())
		{
			parent.GetComponent<Collider>().enabled = false;
		}
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(parent);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform child = (Transform)current;
			this.DisableZombieCollisions(child);
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
		}
	}

	public virtual void GoToNextBodyPart()
	{
		// When no targets remain, the target falls back to the head; otherwise a random value is
		// taken from m_Targets.
		if (this.m_Targets.IsEmpty())
		{
			this.m_iTarget = ZGGame.Target_Head;
		}
		else
		{
			this.m_iTarget = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.m_Targets.GetRandomValue());
		}
		// The new target's name is both queued as a message box and written into the HUD label.
		this.ShowMessageBox("New Target:\n" + this.GetTargetName(this.m_iTarget));
		this.m_BodyPartLabel.Text = "Target: " + this.GetTargetName(this.m_iTarget);
		this.m_bForceMissVoice = true;
	}

	public virtual string GetTargetName(int iTarget)
	{
		if (iTarget == ZGGame.Target_Head)
		{
			return "Head";
		}
		if (iTarget == ZGGame.Target_Torso)
		{
			return "Torso";
		}
		if (iTarget == ZGGame.Target_LeftArm)
		{
			return "Left Arm";
		}
		if (iTarget == ZGGame.Target_RightArm)
		{
			return "Right Arm";
		}
		if (iTarget == ZGGame.Target_LeftLeg)
		{
			return "Left Leg";
		}
		if (iTarget == ZGGame.Target_RightLeg)
		{
			return "Right Leg";
		}
		// Any id that matches none of the six targets yields an empty name.
		return string.Empty;
	}

	public virtual void SetGameMode(int iMode)
	{
		this.m_iMode = iMode;
		// Mode ids below Mode_Grenade use the rifle and their own entry in m_GameplayParams, so
		// that array needs an entry for each of those ids. For example, Mode_HeadShots reads
		// m_GameplayParams[Mode_HeadShots]. Mode_Grenade and any higher id use the grenade and
		// m_GameplayParamsGrenade.
		if (iMode < ZGGame.Mode_Grenade)
		{
			this.SetWeapon(this.m_Rifle);
			this.SetGameplayParams(this.m_GameplayParams[iMode]);
			return;
		}
		this.SetWeapon(this.m_Grenade);
		this.SetGameplayParams(this.m_GameplayParamsGrenade);
	}

	public virtual void SetGameplayParams(GameplayParams @params)
	{
		this.m_fMinSpawnDistance = @params.m_fMinSpawnDistance;
		this.m_fMaxSpawnDistance = @params.m_fMaxSpawnDistance;
		this.m_fMinWindStrength = @params.m_fMinWindStrength;
		this.m_fMaxWindStrength = @params.m_fMaxWindStrength;
		this.m_fInfluenceStrength = @params.m_fInfluenceStrength;
		this.m_fInfluenceCloseBonus = @params.m_fInfluenceCloseBonus;
		this.m_fGravity = @params.m_fGravity;
		this.m_vBulletImpulse = @params.m_vBulletImpulse;
		this.m_vBulletImpulseMin = @params.m_vBulletImpulseMin;
		this.m_fWindStrengthRatio = @params.m_fWindStrengthRatio;
	}

	/// <summary>
	/// Looks for a "decals" child first under the hit object and then under its parent. When found,
	/// it activates the single matching decal nearest the bullet. If no decal matches the weapon
	/// filter, nothing is activated.
	/// </summary>
	public virtual void SpawnDecal(GameObject collider, GameObject bullet)
	{
		Transform decals = collider.transform.Find("decals");
		if (!decals)
		{
			decals = collider.transform.parent.Find("decals");
		}
		if (decals)
		{
			Transform closest = null;
			float fMinDistance = 999999;
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(decals);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is Transform))
				{
					current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
				}
				Transform decal = (Transform)current;
				// Selects "zarrow" decals only when the weapon is the bow. With the bow the left
				// side is false, so only names starting with "zarrow" pass. With any other weapon
				// it is true, so only the other names pass.
				if ((this.m_Weapon != this.m_Bow) != decal.name.StartsWith("zarrow"))
				{
					Vector3 position = decal.position;
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, decal);
					// Replacing the decal's z with the bullet's z measures distance in the x-y
					// plane only.
					position.z = bullet.transform.position.z;
					float magnitude = (position - bullet.transform.position).magnitude;
					if (magnitude < fMinDistance)
					{
						fMinDistance = magnitude;
						closest = decal;
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator, decal);
					}
				}
			}
			if (closest)
			{
				closest.gameObject.SetActiveRecursively(true);
			}
		}
	}

	/// <summary>
	/// Unlike SpawnDecal, there is no weapon or distance test: every decal whose name does not
	/// start with "zarrow" is activated.
	/// </summary>
	public virtual void SpawnAllDecals(GameObject collider)
	{
		Transform decals = collider.transform.Find("decals");
		if (!decals)
		{
			decals = collider.transform.parent.Find("decals");
		}
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(decals);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform decal = (Transform)current;
			if (!decal.name.StartsWith("zarrow"))
			{
				decal.gameObject.SetActiveRecursively(true);
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, decal);
			}
		}
	}

}
