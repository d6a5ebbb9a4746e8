/*
 * Runs the game's main scene object. Awake sizes and places on-screen elements from the screen's
 * pixel size and physical density, fills random pools of idle animations, targets and zombie
 * skins, and loads player data. Start then applies audio options, signs in the local social user
 * and starts the game coroutine. Each frame, Update runs the flash fade, state machine, audio
 * ducking and message box and routes Escape by state, while FixedUpdate and LateUpdate hand off to
 * physics and collisions. Spawned zombies report animation events back through OnEvent, which
 * picks the next animation by parsing bracketed text records; video-ad callbacks add ammo and swap
 * the video buttons through a shared counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityScript.Lang;

public partial class ZGGame : DTMonoBehaviour
{
	public override void Awake() 
	{  
		// The instance is stored first, ahead of every other step in Awake.
		m_Instance = this;
		m_bGameCenterSuccess = false;

		String s;
		if (IsDebugVersion) {		
			s = "start time " + DateTime.Now;
			Debug.Log(s);
		}

		// On Android the streamed assets sit inside the package, so the path uses the jar:file
		// scheme with the !/assets/ entry; other platforms read the StreamingAssets folder
		// directly.
		if (Application.platform == RuntimePlatform.Android) {
			m_szBundlePath = "jar:file://" + Application.dataPath + "!/assets/";
		}		
		else {
			m_szBundlePath = "file://" + Application.dataPath + "/StreamingAssets/";
		}

		// The layout is authored for 800x480, so these ratios scale authored pixel offsets to the
		// real camera; a 1600x960 camera gives 2.0 for both.
		m_fScreenRatioH = m_Camera2D.pixelWidth / 800f;
	 	m_fScreenRatioV = m_Camera2D.pixelHeight / 480f;

		// The ratios compare a fixed constant with the screen width in inches, damped by 0.6 for
		// normal elements and 0.2 for tiny ones. For 1600 px at 320 dpi (5 inches), the real ratio
		// is 3.1496062 / 5 ≈ 0.63, the inch ratio is 1 + (0.63 - 1) * 0.6 ≈ 0.78 and the tiny
		// ratio is ≈ 0.93. When dpi is not reported (0), all three keep their earlier values.
		if (UnityEngine.Screen.dpi > 0) {
			m_fInchRatio = 1 + ((3.1496062f / ((float) m_Camera2D.pixelWidth / Screen.dpi)) - 1) * 0.6f;
			m_fRealInchRatio = 3.1496062f / ((float) m_Camera2D.pixelWidth / Screen.dpi);
			m_fTinyInchRatio = 1 + ((3.1496062f / ((float) m_Camera2D.pixelWidth / Screen.dpi)) - 1) * 0.2f;
		}

		// Touch input is assumed only on these three mobile players.
		m_bIsTouch = Application.platform == RuntimePlatform.Android ||
					 Application.platform == RuntimePlatform.IPhonePlayer ||
					 Application.platform == RuntimePlatform.WP8Player;

		m_bIsTablet = isTablet();

		// Place all GUI elements after the correct screen ratio were determined
		// Achievements
		ZGAchievement.Init();

		// Player data
		m_PlayerInfo = ZGPlayerInfo.GetInstance();
		m_PlayerInfo.LoadPlayerInfo();		

		// Initial
		HideFlash();	

		// Animations
		m_IdleAnimsPassive = ScriptableObject.CreateInstance(typeof(RandomHat)) as RandomHat;
		m_IdleAnimsPassive.AddValue("Idle_passive_1");
		m_IdleAnimsPassive.AddValue("Idle_passive_2");
		m_IdleAnimsPassive.AddValue("Idle_passive_3");
		m_IdleAnimsPassive.AddValue("Idle_passive_4");	
		m_IdleAnimsPassive.AddValue("Idle_passive_5");
		m_IdleAnimsPassive.AddValue("Idle_passive_6");
		m_IdleAnimsPassive.AddValue("Idle_passive_9");
		m_IdleAnimsPassive.AddValue("Idle_passive_10");
		
		// The raw text of the animation container is cached once; GetAnimFromData searches this
		// string on every call.
		m_szAnimContainerData = m_AnimContainer.text;

		// Main menu elements positions
		m_fDistanceValueOffsetY = m_DistanceText.transform.position.y - m_DistanceLabel.transform.position.y;
		// The vertical gaps between the distance label and its related widgets are read before the
		// label moves, so they can be reapplied below with the inch ratio. A gap of -30 with an
		// inch ratio of 0.78 becomes about -23.4.
		m_fWindLabelOffsetY = m_WindLabel.transform.position.y - m_DistanceLabel.transform.position.y;
		m_fWindIndicatorOffsetY = m_WindIndicator.transform.position.y - m_DistanceLabel.transform.position.y;
		m_fWindValueOffsetY = m_WindText.transform.position.y - m_DistanceLabel.transform.position.y;

		m_Title.transform.position = GetScreenPos((int) (20 * m_fScreenRatioH),
			                                      (int) (150 * m_fScreenRatioV * m_fInchRatio),
			                                      m_Title.transform.position.z,
			                                      EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_LEFT, 
			                                      EZScreenPlacement.VERTICAL_ALIGN.SCREEN_TOP);
		m_Sheet.transform.position = GetScreenPos((int) (-270 * m_fScreenRatioH * m_fInchRatio),
			                                      (int) (20 * m_fScreenRatioV * m_fInchRatio),
			                                      m_Sheet.transform.position.z,
			                                      EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_RIGHT, 
			                                      EZScreenPlacement.VERTICAL_ALIGN.SCREEN_BOTTOM);
		m_Title.transform.localScale = m_Title.transform.localScale * m_fInchRatio;
		m_Sheet.transform.localScale = m_Sheet.transform.localScale * m_fInchRatio;
		
		// Tablets get a different top offset than phones for the ruler and distance label, in
		// authored 800x480 pixels.
		m_RulerHPanel.transform.position = GetScreenPos((int) (0 * m_fScreenRatioH),
													    (int) ((m_bIsTablet ? -70 : -75) * m_fScreenRatioV), 
			                                            m_RulerHPanel.transform.position.z,
			                                            EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER, 
			                                            EZScreenPlacement.VERTICAL_ALIGN.SCREEN_TOP);
		m_DistanceLabel.transform.position = GetScreenPos((int) (70 * m_fScreenRatioH),
														  (int) ((m_bIsTablet ? -70 : -10) * m_fScreenRatioV),
			                                              m_DistanceLabel.transform.position.z,
			                                              EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_LEFT, 
			                                              EZScreenPlacement.VERTICAL_ALIGN.SCREEN_TOP);
		// The distance value and the wind widgets follow the relocated distance label, using the
		// scaled gaps captured above.
		m_DistanceText.transform.position = m_DistanceLabel.transform.position + 
											new Vector3(0, m_fDistanceValueOffsetY * m_fInchRatio, 0);
		m_WindLabel.transform.position = m_DistanceLabel.transform.position + 
											new Vector3(0, m_fWindLabelOffsetY * m_fInchRatio, 0);
		m_WindIndicator.transform.position = m_DistanceLabel.transform.position + 
											new Vector3(0, m_fWindIndicatorOffsetY * m_fInchRatio, 0);
		m_WindText.transform.position = m_DistanceLabel.transform.position + 
											new Vector3(0, m_fWindValueOffsetY * m_fInchRatio, 0);

		// The final positions are stored as the home positions for these widgets.
		m_fDistancePosX = m_DistanceLabel.transform.position.x;
		m_fWindPosX = m_WindLabel.transform.position.x;

		m_fDistanceLabelPosY = m_DistanceLabel.transform.position.y;
		m_fDistanceValuePosY = m_DistanceText.transform.position.y;
		m_fWindLabelPosY = m_WindLabel.transform.position.y;
		m_fWindIndicatorPosY = m_WindIndicator.transform.position.y;
		m_fWindValuePosY = m_WindText.transform.position.y;

		// Game modes
		m_Targets = ScriptableObject.CreateInstance(typeof(RandomHat)) as RandomHat;
		m_Targets.AddValue(Target_Torso);
		m_Targets.AddValue(Target_LeftArm);
		m_Targets.AddValue(Target_RightArm);
		m_Targets.AddValue(Target_LeftLeg);
		m_Targets.AddValue(Target_RightLeg);
	
		m_iHighscoreMode = Mode_HeadShots;
		
		//Prepare different zombie skins
		m_ZombiePrefabsHat = ScriptableObject.CreateInstance(typeof(RandomHat)) as RandomHat;
		int i;	
	   	// The skin pool stores prefab indices 0 to Length-1, not prefabs; LoadZombie takes such an
	   	// index.
	   	for (i = 0; i < m_ZombiePrefabs.Length; i++) {	
			m_ZombiePrefabsHat.AddValue(i);
		}

		m_Crosshair.SetActiveRecursively(false);

		// Screen fix
		m_fCrosshairOffset = 100 * m_fScreenRatioH;
		// Both the X and Y aiming limits scale with the horizontal ratio only.
		m_fMaxAimingX *= m_fScreenRatioH;
		m_fMaxAimingY *= m_fScreenRatioH;

		// Touch aiming and firing limits also grow or shrink with the inch ratio, so on small
		// physical screens they cover fewer pixels.
		m_fMaxTouchAimingX = m_fMaxTouchAimingX * m_fScreenRatioH * m_fInchRatio;
		m_fMaxTouchAimingY = m_fMaxTouchAimingY * m_fScreenRatioH * m_fInchRatio;

		m_fMaxTouchFireX = m_fMaxTouchFireX * m_fScreenRatioH * m_fInchRatio;
		m_fMaxTouchFireY = m_fMaxTouchFireY * m_fScreenRatioH * m_fInchRatio;
		
		m_fGunDownPos *= m_fScreenRatioH;

		// Control-area offsets use the weaker tiny inch ratio, so their distance from the screen
		// edges changes less than their size does.
		m_fAimAreaPosX = m_fAimAreaPosX * m_fScreenRatioH * m_fTinyInchRatio;
		m_fFireAreaPosX = m_fFireAreaPosX * m_fScreenRatioH * m_fTinyInchRatio;
		m_fFireAreaPosY = m_fFireAreaPosY * m_fScreenRatioV * m_fTinyInchRatio;
		m_fInfluenceAreaPosX = m_fInfluenceAreaPosX * m_fScreenRatioH * m_fTinyInchRatio;

		// The same value is used for the X and Y offsets, so the aim area sits the same distance
		// from the left and bottom edges.
		m_AimArea.transform.position = GetScreenPos((int) m_fAimAreaPosX,
													(int) m_fAimAreaPosX,
													m_AimArea.transform.position.z,
													EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_LEFT, 
													EZScreenPlacement.VERTICAL_ALIGN.SCREEN_BOTTOM);	

		m_AimArea.transform.localScale = m_AimArea.transform.localScale * m_fInchRatio;

		// The offset is negated because this area is anchored to the right edge and is moved
		// inward from it.
		m_FireArea.transform.position = GetScreenPos((int) -m_fFireAreaPosX,
													 (int) m_fFireAreaPosY,
													 m_FireArea.transform.position.z,
													 EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_RIGHT, 
													 EZScreenPlacement.VERTICAL_ALIGN.SCREEN_BOTTOM);
		m_FireArea.transform.localScale = m_FireArea.transform.localScale * m_fInchRatio;

		m_InfluenceArea.transform.position = GetScreenPos((int) m_fInfluenceAreaPosX,
													      (int) m_fInfluenceAreaPosX,
													      m_InfluenceArea.transform.position.z,
													      EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_LEFT, 
													      EZScreenPlacement.VERTICAL_ALIGN.SCREEN_BOTTOM);
		m_InfluenceArea.transform.localScale = m_InfluenceArea.transform.localScale * m_fInchRatio;

		// Might affect some text. Employ only for static positioned elements
		m_MessageBox.transform.localScale = m_MessageBox.transform.localScale * m_fInchRatio;
		// The tutorial label uses the undamped real inch ratio, so it scales fully with physical
		// screen width.
		m_TutorialLabel.transform.localScale = m_TutorialLabel.transform.localScale * m_fRealInchRatio;
	
		m_RulerHPanel.transform.localScale = m_RulerHPanel.transform.localScale * m_fInchRatio;
		m_RulerVPanel.transform.localScale = m_RulerVPanel.transform.localScale * m_fInchRatio;
		m_LabelsPanel.transform.localScale = m_LabelsPanel.transform.localScale * m_fInchRatio;

		m_BodyPartLabel.transform.localScale = m_BodyPartLabel.transform.localScale * m_fInchRatio;

		m_DistanceLabel.transform.localScale = m_DistanceLabel.transform.localScale * m_fInchRatio;
		m_DistanceText.transform.localScale = m_DistanceText.transform.localScale * m_fInchRatio;
		m_WindLabel.transform.localScale = m_WindLabel.transform.localScale * m_fInchRatio;
		m_WindIndicator.transform.localScale = m_WindIndicator.transform.localScale * m_fInchRatio;
		m_WindText.transform.localScale = m_WindText.transform.localScale * m_fInchRatio;

		if (IsDebugVersion) {		
			s = "mid time " + DateTime.Now;
			Debug.Log(s);
		}

		AdmobHelpInstance.Init();

		if (IsDebugVersion) {		
			s = "end time " + DateTime.Now;
			Debug.Log(s);
		}

		m_Gift.enabled = false;

		// Each start takes one from the watch counter and clamps it at 0. OnVideoAdCanShow adds
		// one each time an ad becomes available.
		m_isCanWatch--;
		if(m_isCanWatch < 0)
			m_isCanWatch = 0;
	}

	public override void Start()
	{	
		// Start runs after every Awake, so the weapon and audio options here can rely on the
		// player info and layout set up there.
		DoInfluenceIndicatorPulse();
		SetWeapon(m_Rifle);
		ApplyOptions();
		// Authentication result arrives later through ProcessAuthentication; the game coroutine
		// starts without waiting for it.
		Social.localUser.Authenticate(ProcessAuthentication);
		StartCoroutine(StartGame());
	}

	public virtual IEnumerator StartGame()
	{
		// The loop body ends in yield break, so it runs once.
		while (true) // To hold the enumerator; ex: waiting for callback
		{		
		
			if (IsDebugVersion) {
				string s;		
				
				s = "test GetMessage";
				Debug.Log(s);
				
				s = "test ConsumePurchase";
				Debug.Log(s);
			
			}
		
			yield break;
		}
	}
	

	public virtual void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		// Only a finished ad grants the reward; skipped and failed results do nothing.
		case ShowResult.Finished:
			OnReward(string.Empty, string.Empty);	
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}

	public virtual void OnVideoAdCanShow(System.Object arg0, System.Object arg1)
	{
		// The message shows only on the change from 0 available to 1; repeated calls just raise
		// the counter.
		if(m_isCanWatch == 0)
			ShowMessageBox("You can watch video to earn ammo now!");
		m_isCanWatch++;
		m_Video.active = true;
		m_WatchVideo.active = false;
	}

	public virtual void OnDailyReward(System.Object arg0, System.Object arg1)
	{
		Add10AmmoDaily();
	}

	public virtual void OnReward(System.Object arg0, System.Object arg1)
	{
		Add10Ammo();

		// With videos still counted as available, the video button stays shown; otherwise the
		// counter is reset to 0 and the watch-video button shows instead.
		if(m_isCanWatch > 0)
		{
			m_Video.active = true;
			m_WatchVideo.active = false;
		}
		else
		{
			m_isCanWatch = 0;
			m_Video.active = false;
			m_WatchVideo.active = true;
		}
	}

	public override void Update() 
	{
		UpdateFlash();
		UpdateState();
		UpdateAudioMixing();
		
		UpdateMessageBox();		

		// Escape returns to the main menu from aiming or the influence tutorial, closes the gift
		// screen, or goes to the native back handler from the start screen and main menu. Other
		// states ignore it.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			
			if (m_iState == ZGGame.State_Aiming ||
				m_iState == ZGGame.State_InfluenceTutorial) {
				StartCoroutine(OnMainMenu());
			}
			
			else if (m_iState == ZGGame.State_Gift) {
				OnMainMenuGiftClose();
			}	

			else if (m_iState == ZGGame.State_Start ||
					 m_iState == ZGGame.State_MainMenu) {
				NativeInterfaceHelper.DoBackpress();
			}
		}
	}

	public override void FixedUpdate() 
	{
		UpdatePhysicState();
	}

	public override void LateUpdate()
	{
		// A new HandleCollisions coroutine starts every frame, so collision handling runs once per
		// rendered frame.
		StartCoroutine(HandleCollisions());
	}

	public virtual void UpdateAudioMixing()
	{
		// While a voice plays, music ducks at 2 per second down to 0.75, then recovers at 1 per
		// second up to 1. From 1.0, ducking takes 0.125 s and recovery 0.25 s. With music off,
		// ApplyOptions keeps it at 0 and this is skipped.
		if (m_PlayerInfo.m_bMusic) {	
			if (m_VoiceSoundSource.isPlaying) {
				m_MusicSoundSource.volume = Mathf.Max(m_MusicSoundSource.volume - 2 * Time.deltaTime, 0.75f);
			}	
			else {
				m_MusicSoundSource.volume = Mathf.Min(m_MusicSoundSource.volume + 1 * Time.deltaTime, 1);
			}
		}
	}

	public virtual void UnloadLastZombie()
	{
		// The two listeners added in LoadZombie are removed before the object is destroyed.
		if (m_LastZombie) {
			m_LastZombie.RemoveEventListener(DTFlashAnimator.Event_AnimEnded, this);
			m_LastZombie.RemoveEventListener(DTFlashAnimator.Event_AnimEvent, this);
			Destroy(m_LastZombie.gameObject);
		}
	}

	public virtual ZGFlashAnimatorZombie LoadZombie(int iZombie)
	{	
		// iZombie must be a valid prefab index, such as one drawn from m_ZombiePrefabsHat.
		GameObject prefab = m_ZombiePrefabs[iZombie];
		
		GameObject zombieObject = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		ZGFlashAnimatorZombie zombie = zombieObject.GetComponent(typeof(ZGFlashAnimatorZombie)) as ZGFlashAnimatorZombie;

		// The index is kept on the zombie so IsZombieMale and others can tell skins apart.
		zombie.m_iZombie = iZombie;
		zombie.AddEventListener(DTFlashAnimator.Event_AnimEnded, this);
		zombie.AddEventListener(DTFlashAnimator.Event_AnimEvent, this);

		// Get all the children parts from zombie		
		zombie.InitAnimatedParts();	

		// The zombie starts a random idle animation as soon as it is loaded.
		PlayIdleAnimation(zombie);

		return zombie;
	}

	public override void OnEvent(DTEvent _event)
	{	
		String szEvent = _event.GetName();
		// The sender must carry a ZGFlashAnimatorZombie, since the branches below use it without a
		// check.
		ZGFlashAnimatorZombie zombie = 
					_event.GetSender().GetComponent(typeof(ZGFlashAnimatorZombie)) as ZGFlashAnimatorZombie;
		if (szEvent == DTFlashAnimator.Event_AnimEvent) {

			DTFlashAnimationEvent animEvent = _event as DTFlashAnimationEvent;
    		// For animation events, the event's own type string decides the action, not the outer
    		// event name.
    		szEvent = animEvent.GetEventType();

			if (szEvent == "IdleAnimEnded") {	
				// Play a different idle animation
				PlayIdleAnimation(zombie);
			}
			else if (szEvent == "DeathAnimEnded") {	
				// A finished death animation stops the animator, which ends the idle loop for that
				// zombie.
				zombie.StopAnim();
			}
			else if (szEvent == "PlayFallSound") {
				PlaySFXSound(m_ZombieFallSound);
			}
			else if (szEvent == "PlaySoftFallSound") {
				PlaySFXSound(m_ZombieSoftFallSound);
			}
		}

		else if (szEvent == DTFlashAnimator.Event_AnimEnded &&
			!zombie.m_bDead) {
			// Different idle animation for every zombie
			PlayIdleAnimation(zombie);
		}
	}

	public virtual void DoFlash()
	{
		// Full opacity fading out over half a second.
		DoFlash(1, 0.5f);
	}

	public virtual void DoFlash(float fOpacity)
	{
		// With a duration of 1, fading runs at 1 per second from whatever opacity is given, so
		// DoFlash(0.5f) is gone after 0.5 s.
		DoFlash(fOpacity, 1);
	}

	public virtual void DoFlash(float fOpacity, float fDuration)
	{
		if (m_Flash) {
			m_Flash.SetActiveRecursively(true);
			Color color = m_Flash.GetComponent<Renderer>().material.color;
			color.a = fOpacity;
			m_Flash.GetComponent<Renderer>().material.color = color;
			// The fade speed is opacity per second. With opacity 1 and duration 0.5, UpdateFlash
			// removes 2 alpha per second and hides the flash after 0.5 s.
			m_fFlashSpeed = 1 / fDuration;
		}
	}

	public virtual void HideFlash()
	{
		if (m_Flash) {
			m_Flash.SetActiveRecursively(false);
		}
	}

	public virtual void UpdateFlash()
	{
		if (m_Flash && m_Flash.active) {
			Color color = m_Flash.GetComponent<Renderer>().material.color;
			// Alpha is clamped so it lands exactly on 0, which the hide check below compares
			// against.
			color.a = Mathf.Clamp(color.a - m_fFlashSpeed * Time.deltaTime, 0, 1);
			m_Flash.GetComponent<Renderer>().material.color = color;

			if (m_Flash.GetComponent<Renderer>().material.color.a == 0) {
				HideFlash();
			}
		}
	}

	public virtual void ToggleMusic()
	{
		SetMusicOn(!m_PlayerInfo.m_bMusic);
	}

	public virtual void ToggleSound()
	{
		SetSoundsOn(!m_PlayerInfo.m_bSound);
	}

	public virtual void ToggleVoices()
	{
		SetVoicesOn(!m_PlayerInfo.m_bVoice);
	}

	/// <summary>
	/// Each setter saves the player info and then reapplies every volume, so a toggle takes effect
	/// at once and persists.
	/// </summary>
	public virtual void SetMusicOn(bool bOn)
	{
		m_PlayerInfo.m_bMusic = bOn;
		SavePlayerInfo();
		ApplyOptions();
	}
	
	public virtual void SetSoundsOn(bool bOn)
	{
		m_PlayerInfo.m_bSound = bOn;
		SavePlayerInfo();
		ApplyOptions();
	}

	public virtual void SetVoicesOn(bool bOn)
	{
		m_PlayerInfo.m_bVoice = bOn;
		SavePlayerInfo();
		ApplyOptions();
	}

	public virtual void ApplyOptions()
	{
		// Volumes are set hard to 0 or 1. Music, SFX and voices each follow their own flag, and
		// every other effect source follows the sound flag.
		m_MusicSoundSource.volume = m_PlayerInfo.m_bMusic ? 1 : 0;
		m_SFXSoundSource.volume = m_PlayerInfo.m_bSound ? 1 : 0;
		m_ZombieSoundSource.volume = m_PlayerInfo.m_bSound ? 1 : 0;
		m_WindSound.volume = m_PlayerInfo.m_bSound ? 1 : 0;
		m_BulletSound.volume = m_PlayerInfo.m_bSound ? 1 : 0;
		m_Bow.GetComponent<AudioSource>().volume = m_PlayerInfo.m_bSound ? 1 : 0;
		m_VoiceSoundSource.volume = m_PlayerInfo.m_bVoice ? 1 : 0;
	}

	public virtual void SavePlayerInfo()
	{
		m_PlayerInfo.SavePlayerInfo();
	}

	public virtual void PlayItemSound(AudioClip sound)
	{
		// PlayOneShot lets several item sounds overlap on the SFX source.
		m_SFXSoundSource.PlayOneShot(sound);
	}
	
	public virtual void PlaySFXSound(AudioClip[] sounds)
	{
		// One clip is picked at random from the array, which must not be empty.
		PlaySFXSound(sounds[Maths.RandomInt(sounds.Length)], 0);
	}
	
	public virtual void PlaySFXSound(AudioClip sound)
	{
		PlaySFXSound(sound, 0);
	}

	public virtual void PlaySFXSound(AudioClip sound, float fFade)
	{
		m_SFXSoundSource.PlayOneShot(sound);
	}

	public virtual void PlayZombieSound(AudioClip[] sounds)
	{
		PlayZombieSound(sounds[Maths.RandomInt(sounds.Length)], 0);
	}
	
	public virtual void PlayZombieSound(AudioClip sound)
	{
		PlayZombieSound(sound, 0);
	}
	
	public virtual void PlayZombieSound(AudioClip sound, float fFade)
	{
		// Setting the clip and calling Play cuts off any zombie sound already playing, unlike the
		// one-shot SFX sounds.
		m_ZombieSoundSource.clip = sound;
		m_ZombieSoundSource.Play();
	}

	public virtual void StopZombieVoice()
	{
		m_ZombieSoundSource.Stop();
	}

	public virtual AudioClip PlayVoiceSound(AudioClip[] sounds)
	{
		// The clip that was picked at random is returned, so the caller can tell which voice line
		// is playing.
		AudioClip sound = sounds[Maths.RandomInt(sounds.Length)];
		PlayVoiceSound(sound, 0);
		return sound;
	}
	
	public virtual void PlayVoiceSound(AudioClip sound)
	{
		PlayVoiceSound(sound, 0);
	}
	
	public virtual void PlayVoiceSound(AudioClip sound, float fFade)
	{
		m_VoiceSoundSource.clip = sound;
		m_VoiceSoundSource.Play();
	}

	public virtual void StopVoiceVoice()
	{
		m_VoiceSoundSource.Stop();
	}

    public virtual void PlaySFXSoundSource(AudioSource sound, float fFade, bool bLoop)
	{
		// The loop flag is set before Play, so one source can be reused for both looping and
		// single sounds.
		sound.loop = bLoop;
		sound.Play();
	}	

	public virtual void StopSFXSoundSource(AudioSource sound, float fFade)
	{
		sound.Stop();
	}	

	public virtual bool IsZombieMale(ZGFlashAnimatorZombie zombie)
	{
		// Returns true for skin indices 0, 1 and 7 to 11; every other index counts as not male.
		return zombie.m_iZombie == 0 ||
			   zombie.m_iZombie == 1 ||
			   zombie.m_iZombie == 7 ||
			   zombie.m_iZombie == 8 ||
			   zombie.m_iZombie == 9 ||
			   zombie.m_iZombie == 10 ||
			   zombie.m_iZombie == 11;
	}

	public virtual void PlayIdleAnimation(ZGFlashAnimatorZombie zombie)
	{	// Different idle animation for every zombie
		// The chosen name is kept in m_szBasicAnim. If the container has no record for it, the
		// zombie keeps its current animation.
		m_szBasicAnim = m_IdleAnimsPassive.GetRandomValue() as String;
		 
		UnityScript.Lang.Array data = GetAnimFromData(m_szBasicAnim);

		if (data != null) {
			zombie.PlayAnimFromData(m_szBasicAnim, data);
		}
	}

	public virtual void PlayAnimation(ZGFlashAnimatorZombie zombie,String szAnim)
	{	// specific animation for specitic zombie
		// Unlike PlayIdleAnimation, the caller names the animation.
		m_szBasicAnim = szAnim;
		UnityScript.Lang.Array data = GetAnimFromData(m_szBasicAnim);

		if (data != null) {
			zombie.PlayAnimFromData(m_szBasicAnim, data);
		}
	}
	
	public virtual UnityScript.Lang.Array GetAnimFromData(System.String szAnim)
	{
		// The returned array is the shared m_AnimData field, so the next call clears and refills
		// what a caller got before.
		m_AnimData.Clear();
								
		// A record runs from "[Name]" to the next "[End]". If the name is missing, the start is
		// -1, the loop never runs and null is returned.
		int iAnimStartIndex = m_szAnimContainerData.IndexOf("[" + szAnim +"]");
		int iAnimLastIndex = m_szAnimContainerData.IndexOf("[End]", iAnimStartIndex + 1);
		
		int iCounter = 1;
		
		// Each pass moves to the next bracketed token before "[End]". The first token after the
		// header is parsed as a float and the rest stay strings. For "[Idle][0.5][a][b][End]" this
		// gives 0.5, "a", "b"; the next token is "[End]", which is not before the end index, so
		// the loop stops.
		while (iAnimStartIndex != -1 && iAnimStartIndex < iAnimLastIndex) {

			iCounter++;
			iAnimStartIndex = m_szAnimContainerData.IndexOf("[", iAnimStartIndex + 1);
				
			int iAnimEndIndex = m_szAnimContainerData.IndexOf("]", iAnimStartIndex + 1);		

			if (iAnimStartIndex < iAnimLastIndex) {
				
				String szData = m_szAnimContainerData.Substring(iAnimStartIndex + 1, iAnimEndIndex - iAnimStartIndex - 1);

				if (iCounter == 2) {
					m_AnimData.Add(UnityScript.Lang.UnityBuiltins.parseFloat(szData));
				}
				else {
					m_AnimData.Add(szData);
				}
			}
		}
		
		// An empty result gives null, which callers check before playing.
		return m_AnimData.length > 0 ? m_AnimData : null;	
	}
}
