/*
 * Holds the game's integer codes for states, modes, body-part targets and hints, the scene objects
 * and tuning values set in the inspector, and the per-run state of the current shot and zombie.
 * HandleCollisions takes the collisions gathered in m_Collisions, picks one, and resolves it as a
 * ground miss, a headshot or a body hit. Each outcome updates bullets, kill counts, player
 * statistics and achievements, spawns effects and sounds, and drives the state code from
 * State_KillShot back to State_BackToAiming. SpawnBlood and SpawnHitEffect are coroutines that
 * build a temporary effect container and destroy it a few seconds later. UpdateCountLabels
 * rewrites the two HUD values from the mode, kills, bullets and player ammo.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public partial class ZGGame : DTMonoBehaviour
{
	/// <summary>
	/// State_KillShot and State_BackToAiming continue the state numbering after State_SwitchWeapon
	/// (18), so every state code is distinct. HandleCollisions passes them to SetState, and
	/// m_iState holds one of these codes.
	/// </summary>
	[System.NonSerialized]
	public static int State_KillShot = 19;
	[System.NonSerialized]
	public static int State_BackToAiming = 20;
	/// <summary>
	/// Mode codes are compared against m_iMode. HandleCollisions uses them to decide which modes
	/// spend a bullet per shot (BodyParts, Influence, Hardcore), which refill bullets (LimitedAmmo)
	/// and which advance a level (Progression).
	/// </summary>
	[System.NonSerialized]
	public static int Mode_Progression = 0;
	[System.NonSerialized]
	public static int Mode_HeadShots = 1;
	[System.NonSerialized]
	public static int Mode_LimitedAmmo = 2;
	[System.NonSerialized]
	public static int Mode_Influence = 3;
	[System.NonSerialized]
	public static int Mode_BodyParts = 4;
	[System.NonSerialized]
	public static int Mode_Hardcore = 5;
	[System.NonSerialized]
	public static int Mode_Grenade = 6;
	/// <summary>
	/// Target codes are held in m_iTarget and passed to TryIncrementBodyPartHit. HandleCollisions
	/// credits each zombie limb to the opposite-side code, for example the zombie's left arm to
	/// Target_RightArm, and does so the same way for arms, legs and feet.
	/// </summary>
	[System.NonSerialized]
	public static int Target_Head = 0;
	[System.NonSerialized]
	public static int Target_Torso = 1;
	[System.NonSerialized]
	public static int Target_LeftArm = 2;
	[System.NonSerialized]
	public static int Target_RightArm = 3;
	[System.NonSerialized]
	public static int Target_LeftLeg = 4;
	[System.NonSerialized]
	public static int Target_RightLeg = 5;
	/// <summary>
	/// The progression level is capped at this value with Mathf.Min on each Progression headshot.
	/// UpdateCountLabels displays at most this value as the current level.
	/// </summary>
	[System.NonSerialized]
	public static int NbProgressionLevels = 100;
	/// <summary>
	/// In Influence mode each headshot raises m_iInfluenceLevel by one, but only while it is below
	/// this value, so it never exceeds 10.
	/// </summary>
	[System.NonSerialized]
	public static int NbInfluenceLevels = 10;
	/// <summary>
	/// Bullets added per Limited Ammo headshot when a shot has already been missed.
	/// BulletsPerKillPlus applies while no shot has missed yet.
	/// </summary>
	[System.NonSerialized]
	public static int BulletsPerKill = 2;
	[System.NonSerialized]
	public static int BulletsPerKillPlus = 3;
	/// <summary>
	/// Screen and gameplay state codes from 0 to 18. The list continues with State_KillShot and
	/// State_BackToAiming above.
	/// </summary>
	[System.NonSerialized] public static int State_Start = 0;
	[System.NonSerialized] public static int State_MainMenu = 1;
	[System.NonSerialized] public static int State_ChallengesMenu = 2;
	[System.NonSerialized] public static int State_InGameMenu = 3;
	[System.NonSerialized] public static int State_Achievements = 4;
	[System.NonSerialized] public static int State_Highscores = 5;
	[System.NonSerialized] public static int State_Results = 6;
	[System.NonSerialized] public static int State_Hint = 7;
	[System.NonSerialized] public static int State_Rate = 8;
	[System.NonSerialized] public static int State_NewWeaponHint = 9;
	[System.NonSerialized] public static int State_Confirmation = 10;
	[System.NonSerialized] public static int State_Gift = 11;
	[System.NonSerialized] public static int State_SheetDown = 12;
	[System.NonSerialized] public static int State_Searching = 13;
	[System.NonSerialized] public static int State_Aiming = 14;
	[System.NonSerialized] public static int State_CatchUp = 15;
	[System.NonSerialized] public static int State_BulletCam = 16;
	[System.NonSerialized] public static int State_InfluenceTutorial = 17;
	[System.NonSerialized] public static int State_SwitchWeapon = 18;
	[System.NonSerialized] public static int Hint_Progression = 0;
	[System.NonSerialized] public static int Hint_LimitedAmmo = 1;
	[System.NonSerialized] public static int Hint_BodyParts = 2;
	[System.NonSerialized] public static int Hint_Influence = 3;
	[System.NonSerialized] public static int Hint_Hardcore = 4;
	[System.NonSerialized] public static int Hint_Headshots = 5;
	[System.NonSerialized] public static int Hint_Grenade = 6;
	[System.NonSerialized] public static int Confirmation_NewProgression = 0;
	[System.NonSerialized] public static int LimitedAmmoModeBullets = 5;
	[System.NonSerialized] public static int InfluenceModeBullets = 3;
	[System.NonSerialized] public static int BodyPartsModeBullets = 3;
	[System.NonSerialized] public static int HardcoreModeBullets = 3;
	[System.NonSerialized] public static int GrenadeModeGrenades = 3;
	[System.NonSerialized] public static int GrenadesPerKill = 1;
	[System.NonSerialized] public static int GrenadesPerKillPlus = 2;
	[System.NonSerialized] public static float ZombiePosY = 0;
	[System.NonSerialized] public static bool IsDebugVersion = false;
	/// <summary>
	/// GetInstance returns this field as it is, so it reads null until something assigns it.
	/// </summary>
	private static ZGGame m_Instance;
	public GameObject m_Ground;
	public ZGRifle m_Rifle;
	public GameObject m_SkyBox;
	public SpriteText m_ValueA;
	public SpriteText m_ValueB;
	public GameObject m_Bullet;
	/// <summary>
	/// On a headshot this offset is rotated by RotateFromViewAngle and added to the head position
	/// to give the point the camera moves halfway toward.
	/// </summary>
	public Vector3 m_vBulletCamOffset;
	/// <summary>
	/// Effect prefab pools. SpawnBlood and SpawnHitEffect instantiate one randomly chosen entry,
	/// using Maths.RandomInt over the array length, for each piece they spawn.
	/// </summary>
	public Transform[] m_BloodPrefabs;
	public Transform[] m_RockPrefabs;
	public Transform[] m_DirtPlumePrefabs;
	public Transform m_BloodSplashPrefab;
	public Transform m_EffectContainer;
	/// <summary>
	/// Reference point for effects and miss checks. Blood is offset from its target toward this
	/// point, and a ground miss is judged by comparing how far the camera and the zombie are from
	/// it.
	/// </summary>
	public Vector3 m_vCameraPos;
	public Camera m_Camera;
	public AudioSource m_BulletSound;
	public AudioClip[] m_GroundHitSounds;
	public AudioClip[] m_GroundArrowHitSounds;
	public AudioClip[] m_FleshHitSounds;
	public AudioClip[] m_HeadHitSounds;
	public AudioClip[] m_MaleZombiePainSounds;
	public AudioClip[] m_FemaleZombiePainSounds;
	public Camera m_Camera2D;
	public Camera m_CameraBG;
	public GameObject m_Player;
	public ZGBow m_Bow;
	public ZGGrenade m_Grenade;
	public GameObject m_GrenadeProjectile;
	public GameObject m_GrenadeLight;
	public DTFlashAnimator2 m_Explosion;
	public Transform[] m_ExplosionRockPrefabs;
	public GameObject[] m_ZombiePrefabs;
	public TextAsset m_AnimContainer;
	public GameplayParams[] m_GameplayParams;
	public GameplayParams[] m_GameplayParamsBow;
	public GameplayParams m_GameplayParamsGrenade;
	public HSController m_HSController;
	public UIManager m_UIManager;
	public EZScreenPlacement m_ScreenPlacement;
	public GameObject m_Flash;
	public GameObject m_BlackScreen;
	public GameObject m_LoadingLabel;
	public GameObject m_Title;
	public GameObject m_Sheet;
	public GameObject m_SheetMainMenu;
	public GameObject m_SheetChallengesMenu;
	public GameObject m_SheetInGameMenu;
	public GameObject m_SheetAchievements;
	public GameObject m_SheetHighscores;
	public GameObject m_SheetResults;
	public GameObject m_SheetHint;
	public GameObject m_SheetRate;
	public GameObject m_SheetNewWeaponHint;
	public GameObject m_SheetConfirmation;
	public Behaviour m_Gift;
	public GameObject m_Facebook;
	public GameObject m_Twitter;
	public GameObject m_Video;
	public GameObject m_WatchVideo;
	public UIScrollList m_AchievementsList;
	public UIScrollList m_HighscoresList;
	public UIScrollList m_HighscoresModeList;
	public UIListItemContainer m_AchievementItemPrefab;
	public UIListItemContainer m_HighscoreItemPrefab;
	public UIListItemContainer m_HighscoreLocalItemPrefab;
	public UIButton m_ButtonMenu;
	public UIButton m_ButtonSwitchWeapon;
	public GameObject m_WeaponIndicator;
	public GameObject m_MessageBox;
	public PackedSprite m_TutorialLabel;
	public PackedSprite m_LabelA;
	public PackedSprite m_LabelB;
	public SpriteText m_BodyPartLabel;
	public SpriteText m_Debug;
	public SpriteText m_DistanceLabel;
	public SpriteText m_DistanceText;
	public SpriteText m_WindLabel;
	public SpriteText m_WindText;
	public Transform m_WindIndicator;
	public Transform m_InfluenceIndicator;
	public GameObject m_InfluenceArrow;
	public GameObject m_AimArea;
	public GameObject m_FireArea;
	public GameObject m_FireAreaFill;
	public GameObject m_InfluenceArea;
	public GameObject m_Crosshair;
	public GameObject m_RulerH;
	public GameObject m_RulerV;
	public GameObject m_RulerBarH;
	public GameObject m_RulerBarV;
	public SpriteText m_RulerValueH;
	public SpriteText m_RulerValueV;
	public GameObject m_RulerHPanel;
	public GameObject m_RulerVPanel;
	public GameObject m_LabelsPanel;
	public AudioSource m_MusicSoundSource;
	public AudioSource m_SFXSoundSource;
	public AudioSource m_ZombieSoundSource;
	public AudioSource m_VoiceSoundSource;
	public AudioSource m_WindSound;
	public AudioClip m_BackToAimingSound;
	public AudioClip m_BackToAimingFastSound;
	public AudioClip m_BulletAwaySound;
	public AudioClip m_CamMoveSound;
	public AudioClip m_CatchUpSound;
	public AudioClip m_ErrorSound;
	public AudioClip m_MessageBoxSound;
	public AudioClip m_WindIndicatorSound;
	public AudioClip m_ZombieFallSound;
	public AudioClip m_ZombieSoftFallSound;
	public AudioClip m_GrenadeBounceLoudSound;
	public AudioClip m_GrenadeBounceQuietSound;
	public AudioClip[] m_PaperSounds;
	public AudioClip[] m_WritingSounds;
	public AudioClip[] m_GrenadeSounds;
	public AudioClip[] m_MaleZombieMoanSounds;
	public AudioClip[] m_FemaleZombieMoanSounds;
	public AudioClip[] m_DoneVoices;
	public AudioClip[] m_HitVoices;
	public AudioClip[] m_MissVoices;
	public AudioClip[] m_BodyPartsHitVoices;
	public AudioClip[] m_BodyPartsMissVoices;
	public AudioClip[] m_GrenadeHitVoices;
	public AudioClip[] m_GrenadeMissVoices;
	public AudioClip[] m_GrenadeThrowGrunts;
	public AudioClip[] m_NewZombieVoices;
	public AudioClip[] m_SearchVoices;
	public AudioClip[] m_RetryVoices;
	public float m_fBaseFOV;
	public float m_fAimFOV;
	public float m_fClosestZoomFOV;
	public float m_fFarthestZoomFOV;
	public float m_fBulletScale;
	public float m_fBulletRotationSpeed;
	public float m_fGrenadeDistanceClose;
	public float m_fGrenadeDistanceFar;
	public float m_fMinVaryingWindAngleSpeed;
	public float m_fMaxVaryingWindAngleSpeed;
	public float m_fMinVaryingWindStrengthSpeed;
	public float m_fMaxVaryingWindStrengthSpeed;
	public float m_fRulerBarHRange;
	public float m_fRulerBarYRange;
	public Vector3 m_vBulletPos;
	public Vector3 m_vCameraNoise;
	public Vector3 m_vCameraNoiseSpeed;
	public Vector3 m_vFirePos;
	public float m_fMaxAimingX;
	public float m_fMaxAimingY;
	public float m_fMaxTouchAimingX;
	public float m_fMaxTouchAimingY;
	public float m_fMaxTouchFireX;
	public float m_fMaxTouchFireY;
	public float m_fGunDownPos;
	public float m_fAimAreaPosX;
	public float m_fFireAreaPosX;
	public float m_fFireAreaPosY;
	public float m_fInfluenceAreaPosX;
	public float m_fInchRatio = 1;
	public float m_fRealInchRatio = 1;
	public float m_fTinyInchRatio = 1;
	public int m_isCanWatch;
	private ZGPlayerInfo m_PlayerInfo;
	private int m_iMode;
	[System.NonSerialized]
	public ZGFlashAnimatorZombie m_Zombie;
	private int m_iZombies;
	/// <summary>
	/// Kill streak. A ground miss resets it, and so does a body hit in any mode except BodyParts.
	/// Each headshot outside BodyParts increments it.
	/// </summary>
	private int m_iZombiesInARow;
	/// <summary>
	/// Set by every non-headshot outcome in HandleCollisions. In Limited Ammo it switches the
	/// headshot refill from BulletsPerKillPlus to BulletsPerKill.
	/// </summary>
	private bool m_bMissedAShot;
	/// <summary>
	/// Remaining bullets. A shot decrements it in BodyParts, Influence and Hardcore, and a headshot
	/// raises it in Limited Ammo. UpdateCountLabels shows a blank instead of a value of -1 or
	/// below.
	/// </summary>
	private int m_iBullets;
	private float m_fSpawnAngle;
	private float m_fSpawnDistance;
	/// <summary>
	/// m_bZombieKilled is set by a headshot and m_bZombieTouched by a body hit.
	/// StartMissBackToAiming waits longer if any of the three flags is set, and KillShotDone skips
	/// the idle animation once the zombie is killed. In BodyParts, m_bZombieHit being set stops a
	/// shot from costing a bullet.
	/// </summary>
	private bool m_bZombieKilled;
	private bool m_bZombieHit;
	private bool m_bZombieTouched;
	private int m_iTarget;
	private bool m_bUsedInfluence;
	/// <summary>
	/// Per-limb hit flags. All five must be true when the head is hit to complete
	/// ShootEveryBodyPartAndHead.
	/// </summary>
	private bool m_bHitLeftArm;
	private bool m_bHitRightArm;
	private bool m_bHitLeftLeg;
	private bool m_bHitRightLeg;
	private bool m_bHitTorso;
	/// <summary>
	/// Buffer of Collision objects for the current bullet. HandleCollisions reads all of its
	/// entries and then clears it.
	/// </summary>
	private Array m_Collisions = new Array();
	private int m_iInfluenceLevel;
	private bool m_bWasLimitedAmmoUnlocked;
	private bool m_bWasBodyPartsUnlocked;
	private bool m_bWasInfluenceUnlocked;
	private bool m_bWasHardcoreUnlocked;
	private bool m_bWasHeadshotsUnlocked;
	private bool m_bWasGrenadeUnlocked;
	private ZGWeapon m_Weapon;
	private Array m_AnimData = new Array();
	private Array m_MessageBoxes = new Array();
	private Array m_LeftTouches = new Array();
	private Array m_RightTouches = new Array();
	private RandomHat m_IdleAnimsPassive;
	private ZGFlashAnimatorZombie m_LastZombie;
	private ZGWeapon m_PreGrenadeWeapon;
	private RandomHat m_Targets;
	private RandomHat m_ZombiePrefabsHat;
	private bool m_bBulletCollided;
	private bool m_bChargingWeapon;
	private bool m_bChartboostOutro;
	private bool m_bCheckNewLocalHighscore;
	private bool m_bDirectOnlineScore;
	private bool m_bDoCameraNoise;
	private bool m_bFirstBodyPartsHit;
	private bool m_bFirstGameModeZombie;
	private bool m_bFirstZombie;
	private bool m_bFollowingBullet;
	private bool m_bForceMissVoice;
	private bool m_bForceSearchVoice;
	private bool m_bGameCenterSuccess;
	private bool m_bGrenadeExploded;
	private bool m_bHighscoreModeLocal;
	private bool m_bHighscoresMenu;
	private bool m_bInfluenceIndicatorVisible;
	private bool m_bIsTablet;
	private bool m_bIsTouch;
	private bool m_bScorePosted;
	private bool m_bSeenBodyPartsHint;
	private bool m_bSeenGrenadeHint;
	private bool m_bSeenHardcoreHint;
	private bool m_bSeenHeadshotsHint;
	private bool m_bSeenInfluenceHint;
	private bool m_bSeenLimitedAmmoHint;
	private bool m_bWaitForSearchZombie;
	private float m_fAimX;
	private float m_fAimY;
	private float m_fBulletAngle;
	private float m_fBulletTime;
	private float m_fCamNoiseStrength;
	private float m_fCamNoiseValue;
	private float m_fCrosshairOffset;
	private float m_fDistanceLabelPosY;
	private float m_fDistancePosX;
	private float m_fDistanceValueOffsetY;
	private float m_fDistanceValuePosY;
	private float m_fFireTime;
	private float m_fFlashSpeed;
	private float m_fGravity;
	private float m_fGrenadeBounceTime;
	private float m_fGrenadeTimer;
	private float m_fInfluenceCloseBonus;
	private float m_fInfluenceStrength;
	private float m_fLastWindAngle;
	private float m_fMaxSpawnDistance;
	private float m_fMaxWindStrength;
	private float m_fMinSpawnDistance;
	private float m_fMinWindStrength;
	private float m_fScreenRatioH;
	private float m_fScreenRatioV;
	private float m_fVaryingWindAngleSpeed;
	private float m_fVaryingWindAngleValue;
	private float m_fVaryingWindStrengthSpeed;
	private float m_fVaryingWindStrengthValue;
	private float m_fWindAngle;
	private float m_fWindIndicatorOffsetY;
	private float m_fWindIndicatorPosY;
	private float m_fWindLabelOffsetY;
	private float m_fWindLabelPosY;
	private float m_fWindPosX;
	private float m_fWindStrength;
	private float m_fWindStrengthRatio;
	private float m_fWindValueOffsetY;
	private float m_fWindValuePosY;
	private int m_iConfirmation;
	private int m_iGrenadeBounce;
	private int m_iHighscoreMode;
	private int m_iHint;
	private int m_iLabelAFrame;
	private int m_iLabelBFrame;
	private int m_iPreviousState;
	/// <summary>
	/// The game starts in State_Start, code 0.
	/// </summary>
	private int m_iState = State_Start;
	private int m_iTutorial = -1;
	private Quaternion m_qBaseCamRot;
	private string m_szAnimContainerData;
	private string m_szBasicAnim;
	private string m_szBundlePath;
	private Vector3 m_vAimPos;
	private Vector3 m_vBulletImpulse;
	private Vector3 m_vBulletImpulseMin;
	private Vector3 m_vNewPos;
	private Vector3 m_vPressPos;
	private Vector3 m_vWind;
	public static ZGGame GetInstance()
	{
		return m_Instance;
	}
	/// <summary>
	/// Forwards to AdmobHelp.Instance on each access.
	/// </summary>
	public static AdmobHelp AdmobHelpInstance { get { return AdmobHelp.Instance; } }
	// Frame -1 means no frame: the object is hidden.
	public virtual void SetSpriteFrame(GameObject go, int frame)
	{
		// Deactivating the object also deactivates its children. Setting any other frame does not
		// reactivate an object hidden this way.
		if (frame == -1)
			go.SetActiveRecursively(false);
		else
			go.GetComponent<PackedSprite>().SetFrame(frame);
	}
	/// <summary>
	/// Uses the SpriteText on the object itself if there is one, tested through Unity's
	/// object-to-bool conversion. Otherwise it takes the first SpriteText found among the children,
	/// inactive ones included. If none exists, indexing the empty array throws.
	/// </summary>
	public virtual SpriteText GetSpriteText(GameObject go)
	{
		SpriteText text = go.GetComponent<SpriteText>();
		return text ? text : go.GetComponentsInChildren<SpriteText>(true)[0];
	}
	/// <summary>
	/// Transform.Find returns null for a missing child name, and calling GetComponent on that null
	/// then throws.
	/// </summary>
	public virtual PackedSprite GetPackedSprite(GameObject go, string childName)
	{
		return go.transform.Find(childName).GetComponent<PackedSprite>();
	}
	/// <summary>
	/// Coroutine that resolves one bullet's buffered collisions into a miss, a headshot or a body
	/// hit. The wait inside each branch delays the state change that follows it.
	/// </summary>
	public virtual IEnumerator HandleCollisions ()
	{
		int i = default(int);
		// With nothing buffered the coroutine ends at once, without changing state or checking
		// achievements.
		if (m_Collisions.length > 0) {
			Collision collisionInfo = null;
			Collision collision = null;
			var bFoundHead = false;
			var zombieHead = m_Zombie.transform.Find ("Parts/zombie_head_angle1").gameObject;
			// The head takes priority over any closer part unless the mode is BodyParts with a
			// target other than the head. In that case the head only wins if it is the nearest
			// hit.
			if (m_iMode != Mode_BodyParts || m_iTarget == Target_Head) {
				for (i = 0; i < m_Collisions.length; i++) {
					collision = (Collision)m_Collisions [i];
					if (collision.gameObject == zombieHead) {
						collisionInfo = collision;
						bFoundHead = true;
						break;
					}
				}
			}
			if (!bFoundHead) {
				// Picks the collision whose collider bounds centre is nearest the bullet's
				// collider centre. For example, at distances of 1.2 and 0.8 the 0.8 entry wins. On
				// a tie the earlier entry is kept because of the >= test.
				float fClosestDistance = 99999999;
				for (i = 0; i < m_Collisions.length; i++) {
					collision = (Collision)m_Collisions [i];
					var fDist = (m_Bullet.GetComponent<Collider> ().bounds.center - collision.gameObject.GetComponent<Collider> ().bounds.center).magnitude;
					if (fDist >= fClosestDistance)
						continue;
					collisionInfo = collision;
					fClosestDistance = fDist;
				}
			}
			// The buffer is emptied before any yield, so collisions recorded during the waits
			// below belong to the next pass.
			m_Collisions.Clear ();
			if (collisionInfo.gameObject == m_Ground) {
				m_Bullet.SetActiveRecursively (false);
				m_BulletSound.Stop ();
				m_Zombie.ResumeAnim ();
				StartCoroutine_Auto (SpawnHitEffect (10));
				// Sound, camera punch and state changes happen only when the camera is less than
				// 50 units farther from m_vCameraPos than the zombie. With the zombie at 300, a
				// camera at 340 plays the miss, but one at 360 skips it. Bullet and streak updates
				// below run in both cases.
				if (!((m_Camera.transform.position - m_vCameraPos).magnitude >= (m_Zombie.transform.position - m_vCameraPos).magnitude + 50)) {
					if (m_Weapon == m_Rifle)
						PlaySFXSound (m_GroundHitSounds);
					else
						PlaySFXSound (m_GroundArrowHitSounds);
					PunchCameraPosition (false);
					StartCoroutine_Auto (ShowTutorial (-1));
					SetState (State_KillShot);
					// ToBool reads the stored achievement entry as a flag, so MissZombie is
					// completed only the first time.
					if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.MissZombie]))
						CompleteAchievement (ZGAchievement.MissZombie);
					yield return new WaitForSeconds (0.5f);
					SetState (State_BackToAiming);
				}
				// These three modes pay one bullet for a ground miss. The other modes lose nothing
				// here.
				if (m_iMode == Mode_BodyParts || m_iMode == Mode_Influence || m_iMode == Mode_Hardcore) {
					m_iBullets--;
					UpdateCountLabels ();
				}
				m_iZombiesInARow = 0;
				m_bMissedAShot = true;
			} else {
				// Each body-part lookup goes through Transform.Find. A missing part returns null,
				// and reading .gameObject on it then throws.
				var zombieJaw = m_Zombie.transform.Find ("Parts/zombie_jaw_angle1").gameObject;
				var zombieUpperTorso = m_Zombie.transform.Find ("Parts/zombie_uppertorso").gameObject;
				var zombieLowerTorso = m_Zombie.transform.Find ("Parts/zombie_lowertorso").gameObject;
				var zombieHip = m_Zombie.transform.Find ("Parts/zombie_hip").gameObject;
				var zombieLeftArm = m_Zombie.transform.Find ("Parts/zombie_leftupper_arm1").gameObject;
				var zombieLeftForearm = m_Zombie.transform.Find ("Parts/zombie_leftlower_arm1").gameObject;
				var zombieLeftHand = m_Zombie.transform.Find ("Parts/zombie_left_hand1").gameObject;
				var zombieRightArm = m_Zombie.transform.Find ("Parts/zombie_rightupper_arm1").gameObject;
				var zombieRightForearm = m_Zombie.transform.Find ("Parts/zombie_rightlower_arm1").gameObject;
				var zombieRightHand = m_Zombie.transform.Find ("Parts/zombie_right_hand1").gameObject;
				var zombieLeftLeg = m_Zombie.transform.Find ("Parts/zombie_leftlower_leg").gameObject;
				var zombieLeftThigh = m_Zombie.transform.Find ("Parts/zombie_leftupper_leg").gameObject;
				var zombieLeftFoot = m_Zombie.transform.Find ("Parts/zombie_left_foot").gameObject;
				var zombieRightLeg = m_Zombie.transform.Find ("Parts/zombie_rightlower_leg").gameObject;
				var zombieRightThigh = m_Zombie.transform.Find ("Parts/zombie_rightupper_leg").gameObject;
				var zombieRightFoot = m_Zombie.transform.Find ("Parts/zombie_right_foot").gameObject;
				// Headshot. The zombie is marked dead and the outcome depends on the weapon. With
				// the rifle, head health is zeroed and blood spawns at both the bullet and the
				// head. With any other weapon, a head animation plays and the head decals are
				// shown.
				if (collisionInfo.gameObject == zombieHead) {
					m_bZombieKilled = true;
					if (m_Weapon == m_Rifle)
						PlaySFXSound (m_HeadHitSounds);
					else
						PlaySFXSound (m_FleshHitSounds);
					StopZombieVoice ();
					m_Zombie.m_bDead = true;
					if (m_Weapon == m_Rifle) {
						m_Zombie.m_HeadDamageInfo.m_iHealth = 0;
						PlayAnimation (m_Zombie, "shotgun_head");
						StartCoroutine_Auto (SpawnBlood (m_Bullet.transform, m_Zombie, 5));
						StartCoroutine_Auto (SpawnBlood (zombieHead.transform, m_Zombie, 15));
					} else {
						PlayAnimation (m_Zombie, "bow_head");
						m_Zombie.transform.Find ("Parts/zombie_head_angle1/decals").gameObject.SetActiveRecursively (true);
						StartCoroutine_Auto (SpawnBlood (zombieHead.transform, m_Zombie, 5));
					}
					PunchCameraPosition (false);
					var vBestPos = zombieHead.transform.position;
					vBestPos += RotateFromViewAngle (m_vBulletCamOffset);
					// The camera moves halfway to vBestPos. For example, a camera at z = 0 and a
					// target at z = 10 puts the camera at z = 5.
					m_Camera.transform.position = m_Camera.transform.position + (vBestPos - m_Camera.transform.position) / 2f;
					// The unlock snapshot is taken before the level increases, so these flags
					// reflect the state before this kill.
					if (m_iMode == Mode_Progression) {
						m_bWasLimitedAmmoUnlocked = IsGameModeUnlocked (Mode_LimitedAmmo);
						m_bWasBodyPartsUnlocked = IsGameModeUnlocked (Mode_BodyParts);
						m_bWasInfluenceUnlocked = IsGameModeUnlocked (Mode_Influence);
						m_bWasHardcoreUnlocked = IsGameModeUnlocked (Mode_Hardcore);
						m_bWasHeadshotsUnlocked = IsGameModeUnlocked (Mode_HeadShots);
						m_bWasGrenadeUnlocked = IsGameModeUnlocked (Mode_Grenade);
						m_PlayerInfo.m_iProgressionLevel = Mathf.Min (m_PlayerInfo.m_iProgressionLevel + 1, NbProgressionLevels);
						m_PlayerInfo.m_bHasPreviousSpawnParams = false;
						CommitAchievementAndScores ();
						UpdateCountLabels ();
					}
					// In BodyParts a headshot counts toward the head target. A bullet is spent
					// only when m_bZombieHit is not yet set.
					if (m_iMode == Mode_BodyParts) {
						TryIncrementBodyPartHit (Target_Head);
						if (!m_bZombieHit) {
							m_iBullets--;
							UpdateCountLabels ();
						}
					} else {
						// Outside BodyParts every headshot adds to the kill count and the streak.
						// The local highscore check runs in all of these modes except Progression.
						m_iZombies++;
						m_iZombiesInARow++;
						if (m_iMode != Mode_Progression)
							CheckNewLocalHighscore ();
					}
					if (m_iMode == Mode_Influence && m_iInfluenceLevel < NbInfluenceLevels)
						m_iInfluenceLevel++;
					// iBulletsToAdd stays 0 outside Limited Ammo, which keeps the "Bullets Added"
					// line out of the message.
					var iBulletsToAdd = 0;
					if (m_iMode == Mode_LimitedAmmo) {
						// A run with no misses so far is rewarded with BulletsPerKillPlus. Once
						// m_bMissedAShot is set it stays set here, so every later kill earns
						// BulletsPerKill.
						iBulletsToAdd = !m_bMissedAShot ? BulletsPerKillPlus :  BulletsPerKill;
						m_iBullets += iBulletsToAdd;
						UpdateCountLabels ();
						// Completes AccumulateBulletsLimitedAmmo once the bullet total reaches its
						// threshold after a refill.
						if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.AccumulateBulletsLimitedAmmo]) && m_iBullets >= ZGAchievement.AccumulateBulletsLimitedAmmoCount)
							CompleteAchievement (ZGAchievement.AccumulateBulletsLimitedAmmo);
					}
					if (m_iMode != Mode_Progression && m_iMode != Mode_BodyParts) {
						// RuntimeServices.op_Addition joins the numbers and strings into text. For
						// example, 1 kill gives "1 Headshot!", and 3 kills with a refill of 2 give
						// "3 Headshots!" followed by a line "2 Bullets Added!".
						var szMessage = Boo.Lang.Runtime.RuntimeServices.op_Addition (Boo.Lang.Runtime.RuntimeServices.op_Addition (m_iZombies, " Headshot"), m_iZombies <= 1 ? "!" : "s!");
						if (iBulletsToAdd > 0)
							szMessage = Boo.Lang.Runtime.RuntimeServices.op_Addition (szMessage, Boo.Lang.Runtime.RuntimeServices.op_Addition (Boo.Lang.Runtime.RuntimeServices.op_Addition ("\n", iBulletsToAdd), " Bullets Added!"));
						ShowMessageBox (szMessage);
					}
					m_PlayerInfo.m_iTotalHeadshots = m_PlayerInfo.m_iTotalHeadshots + 1;
					if (!m_bUsedInfluence)
						m_PlayerInfo.m_iTotalHeadshotsNoInfluence = m_PlayerInfo.m_iTotalHeadshotsNoInfluence + 1;
					// A headshot counts as far when the zombie's spawn distance is at least
					// HeadShotsFarDistance.
					if (!(m_fSpawnDistance < ZGAchievement.HeadShotsFarDistance))
						m_PlayerInfo.m_iFarHeadshots = m_PlayerInfo.m_iFarHeadshots + 1;
					// Each scored mode keeps its own best kill count, raised with Mathf.Max, so it
					// never decreases.
					if (m_iMode == Mode_HeadShots)
						m_PlayerInfo.m_iBestHeadshots = Mathf.Max (m_PlayerInfo.m_iBestHeadshots, m_iZombies);
					else if (m_iMode == Mode_LimitedAmmo)
						m_PlayerInfo.m_iBestLimitedAmmo = Mathf.Max (m_PlayerInfo.m_iBestLimitedAmmo, m_iZombies);
					else if (m_iMode == Mode_Influence)
						m_PlayerInfo.m_iBestInfluence = Mathf.Max (m_PlayerInfo.m_iBestInfluence, m_iZombies);
					else if (m_iMode == Mode_Hardcore)
						m_PlayerInfo.m_iBestHardcore = Mathf.Max (m_PlayerInfo.m_iBestHardcore, m_iZombies);
					// Requires both arms of this zombie to have health 0, which only the rifle
					// blast-off path below sets.
					if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.BlastArmsAndHead]) && m_Zombie.m_LeftArmDamageInfo.m_iHealth == 0 && m_Zombie.m_RightArmDamageInfo.m_iHealth == 0)
						CompleteAchievement (ZGAchievement.BlastArmsAndHead);
					if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.ShootEveryBodyPartAndHead]) && m_bHitLeftArm && m_bHitRightArm && m_bHitLeftLeg && m_bHitRightLeg && m_bHitTorso)
						CompleteAchievement (ZGAchievement.ShootEveryBodyPartAndHead);
					UpdateCountLabels ();
					iTween.PunchPosition (m_ValueB.gameObject, iTween.Hash (new object[] { "y", -0.25f, "time", 0.25f }));
					// This stops a pending StartMissBackToAiming that was started by name. That
					// matters because the name-based StartCoroutine call further down is the only
					// way this stop can reach it.
					StopCoroutine ("StartMissBackToAiming");
					m_Bullet.SetActiveRecursively (false);
					m_BulletSound.Stop ();
					StartCoroutine_Auto (ShowTutorial (-1));
					SetState (State_KillShot);
					// After half a second the camera and skybox sink one unit over three seconds.
					// When the camera tween completes, iTween calls KillShotDone on this object,
					// and that is what returns to aiming after a headshot.
					yield return new WaitForSeconds (0.5f);
					iTween.MoveBy (m_Camera.gameObject, iTween.Hash (new object[] { "y", -1, "time", 3, "easetype", iTween.EaseType.easeInOutQuart, "oncompletetarget", this.gameObject, "oncomplete", "KillShotDone" }));
					iTween.MoveBy (m_SkyBox, iTween.Hash (new object[] { "y", -1, "time", 3, "easetype", iTween.EaseType.easeInOutQuart }));
				} else {
					// Body hit. The matched part chooses the animation, the damage counters, the
					// target credit and the limb flag. The shared steps after the chain then run
					// for every body hit.
					var bDoGibSound = false;
					m_bZombieTouched = true;
					m_Bullet.SetActiveRecursively (false);
					m_BulletSound.Stop ();
					// The number of blood pieces spawned at the bullet. The default is 10, a jaw
					// hit lowers it to 5, and an arm blast-off sets 10 again.
					var iBloods = 10;
					if (collisionInfo.gameObject == zombieJaw || collisionInfo.gameObject == zombieUpperTorso || collisionInfo.gameObject == zombieLowerTorso || collisionInfo.gameObject == zombieHip) {
						PlayAnimation (m_Zombie, "rifle_torso");
						if (collisionInfo.gameObject == zombieJaw) {
							m_Zombie.m_JawDamageInfo.m_iHealth = 0;
							iBloods = 5;
							StartCoroutine_Auto (SpawnBlood (zombieJaw.transform, m_Zombie, 15));
							if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.BlastOffJaw]))
								CompleteAchievement (ZGAchievement.BlastOffJaw);
						} else if (collisionInfo.gameObject == zombieUpperTorso)
							m_Zombie.m_TorsoDamageInfo.m_iRifleShots = m_Zombie.m_TorsoDamageInfo.m_iRifleShots + 1;
						else if (collisionInfo.gameObject == zombieLowerTorso)
							m_Zombie.m_TorsoDamageInfo.m_iShotgunShots = m_Zombie.m_TorsoDamageInfo.m_iShotgunShots + 1;
						// The hip plays the torso animation but earns no damage count, torso flag
						// or target credit.
						if (collisionInfo.gameObject == zombieJaw || collisionInfo.gameObject == zombieUpperTorso || collisionInfo.gameObject == zombieLowerTorso)
							if (m_iMode == Mode_BodyParts)
								TryIncrementBodyPartHit (Target_Torso);
						if (collisionInfo.gameObject == zombieUpperTorso || collisionInfo.gameObject == zombieLowerTorso)
							m_bHitTorso = true;
					} else if (collisionInfo.gameObject.transform.parent.gameObject == zombieLeftArm || collisionInfo.gameObject.transform.parent.gameObject == zombieLeftForearm || collisionInfo.gameObject == zombieLeftHand) {
						PlayAnimation (m_Zombie, "rifle_leftarm");
						if (collisionInfo.gameObject.transform.parent.gameObject == zombieLeftArm || collisionInfo.gameObject.transform.parent.gameObject == zombieLeftForearm) {
							m_Zombie.m_LeftArmDamageInfo.m_iRifleShots = m_Zombie.m_LeftArmDamageInfo.m_iRifleShots + 1;
							// An arm comes off only with the rifle, only on the upper arm, and
							// only when Random.value exceeds 0.5, which is about half the time. In
							// BodyParts it also requires the current target to be the code this
							// limb is credited to.
							if (m_Weapon == m_Rifle && collisionInfo.gameObject.transform.parent.gameObject == zombieLeftArm && !(Random.value <= 0.5f))
								if (m_iMode != Mode_BodyParts || m_iTarget == Target_RightArm) {
									m_Zombie.m_LeftArmDamageInfo.m_iHealth = 0;
									iBloods = 10;
									bDoGibSound = true;
									StartCoroutine_Auto (SpawnBlood (collisionInfo.gameObject.transform.parent.transform, m_Zombie, 20));
									// Collisions on the detached limb are turned off through
									// DisableZombieCollisions.
									DisableZombieCollisions (collisionInfo.gameObject.transform.parent);
									if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.BlastOffArm]))
										CompleteAchievement (ZGAchievement.BlastOffArm);
								}
						}
						// The zombie's left arm is credited as Target_RightArm and sets
						// m_bHitRightArm. The right-arm branch below does the reverse.
						if (m_iMode == Mode_BodyParts)
							TryIncrementBodyPartHit (Target_RightArm);
						m_bHitRightArm = true;
					} else if (collisionInfo.gameObject.transform.parent.gameObject == zombieRightArm || collisionInfo.gameObject.transform.parent.gameObject == zombieRightForearm || collisionInfo.gameObject == zombieRightHand) {
						PlayAnimation (m_Zombie, "rifle_rightarm");
						if (collisionInfo.gameObject.transform.parent.gameObject == zombieRightArm || collisionInfo.gameObject.transform.parent.gameObject == zombieRightForearm) {
							m_Zombie.m_RightArmDamageInfo.m_iRifleShots = m_Zombie.m_RightArmDamageInfo.m_iRifleShots + 1;
							if (m_Weapon == m_Rifle && collisionInfo.gameObject.transform.parent.gameObject == zombieRightArm && !(Random.value <= 0.5f))
								if (m_iMode != Mode_BodyParts || m_iTarget == Target_LeftArm) {
									m_Zombie.m_RightArmDamageInfo.m_iHealth = 0;
									iBloods = 10;
									bDoGibSound = true;
									StartCoroutine_Auto (SpawnBlood (collisionInfo.gameObject.transform.parent.transform, m_Zombie, 20));
									DisableZombieCollisions (collisionInfo.gameObject.transform.parent);
									if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.BlastOffArm]))
										CompleteAchievement (ZGAchievement.BlastOffArm);
								}
						}
						if (m_iMode == Mode_BodyParts)
							TryIncrementBodyPartHit (Target_LeftArm);
						m_bHitLeftArm = true;
					} else if (collisionInfo.gameObject.transform.parent.gameObject == zombieLeftLeg || collisionInfo.gameObject.transform.parent.gameObject == zombieLeftThigh) {
						PlayAnimation (m_Zombie, "rifle_leftleg");
						m_Zombie.m_LeftLegDamageInfo.m_iRifleShots = m_Zombie.m_LeftLegDamageInfo.m_iRifleShots + 1;
						if (m_iMode == Mode_BodyParts)
							TryIncrementBodyPartHit (Target_RightLeg);
						m_bHitRightLeg = true;
					} else if (collisionInfo.gameObject.transform.parent.gameObject == zombieRightLeg || collisionInfo.gameObject.transform.parent.gameObject == zombieRightThigh) {
						PlayAnimation (m_Zombie, "rifle_rightleg");
						m_Zombie.m_RightLegDamageInfo.m_iRifleShots = m_Zombie.m_RightLegDamageInfo.m_iRifleShots + 1;
						if (m_iMode == Mode_BodyParts)
							TryIncrementBodyPartHit (Target_LeftLeg);
						m_bHitLeftLeg = true;
					} else if (collisionInfo.gameObject.transform.parent.gameObject == zombieLeftFoot) {
						if (m_iMode == Mode_BodyParts)
							TryIncrementBodyPartHit (Target_RightLeg);
						m_bHitRightLeg = true;
					} else if (collisionInfo.gameObject.transform.parent.gameObject == zombieRightFoot) {
						if (m_iMode == Mode_BodyParts)
							TryIncrementBodyPartHit (Target_LeftLeg);
						m_bHitLeftLeg = true;
					}
					// && binds tighter than ||, so BodyParts spends a bullet only while
					// m_bZombieHit is false, while Influence and Hardcore always spend one.
					if (m_iMode == Mode_BodyParts && !m_bZombieHit || m_iMode == Mode_Influence || m_iMode == Mode_Hardcore) {
						m_iBullets--;
						UpdateCountLabels ();
					}
					SpawnDecal (collisionInfo.gameObject, m_Bullet);
					// A blast-off reuses the head-hit clips as its gib sound. Any other body hit
					// plays a flesh hit sound.
					PlaySFXSound (!bDoGibSound ? m_FleshHitSounds : m_HeadHitSounds);
					if (IsZombieMale (m_Zombie))
						PlayZombieSound (m_MaleZombiePainSounds);
					else
						PlayZombieSound (m_FemaleZombiePainSounds);
					StartCoroutine_Auto (SpawnBlood (m_Bullet.transform, m_Zombie, iBloods));
					PunchCameraPosition (false);
					StartCoroutine_Auto (ShowTutorial (-1));
					SetState (State_KillShot);
					// In BodyParts a body hit keeps the streak, because hitting limbs is part of
					// that mode.
					if (m_iMode != Mode_BodyParts)
						m_iZombiesInARow = 0;
					m_bMissedAShot = true;
					// It is started by name so that a later headshot's
					// StopCoroutine("StartMissBackToAiming") can cancel it.
					StartCoroutine ("StartMissBackToAiming");
				}
			}
			// CheckAchievements runs once for each non-empty batch, after the waits in whichever
			// branch was taken.
			CheckAchievements ();
		}
	}
	/// <summary>
	/// Returns to aiming after a delay. The delay is 0.5 s when the zombie was neither killed, hit
	/// nor touched, and 1 s otherwise. A body hit sets m_bZombieTouched, so it always waits 1 s.
	/// </summary>
	public virtual IEnumerator StartMissBackToAiming ()
	{
		yield return new WaitForSeconds (!(m_bZombieKilled || m_bZombieHit || m_bZombieTouched) ? 0.5f : 1);
		SetState (State_BackToAiming);
	}
	/// <summary>
	/// Callback for the headshot camera tween. It restarts the idle animation only if the zombie
	/// survived.
	/// </summary>
	public virtual void KillShotDone ()
	{
		SetState (State_BackToAiming);
		if (!m_bZombieKilled)
			PlayIdleAnimation (m_Zombie);
	}
	/// <summary>
	/// Places a container 0.5 units from the target toward m_vCameraPos, turned by -m_fSpawnAngle
	/// around Y. It adds iCount random blood prefabs and one splash, all at the container's origin.
	/// After four seconds it destroys the container together with its children.
	/// </summary>
	public virtual IEnumerator SpawnBlood (Transform target, ZGFlashAnimatorZombie zombie, int iCount)
	{
		Transform blood = null;
		var container = Object.Instantiate (m_EffectContainer);
		var vDir = m_vCameraPos - target.transform.position;
		vDir.Normalize ();
		container.position = target.transform.position + vDir * 0.5f;
		var rotation = container.rotation;
		rotation.eulerAngles = new Vector3 (0, -m_fSpawnAngle, 0);
		container.rotation = rotation;
		for (var i = 0; i < iCount; i++) {
			blood = Object.Instantiate (m_BloodPrefabs [Maths.RandomInt (m_BloodPrefabs.Length)]);
			blood.parent = container;
			blood.localPosition = Vector3.zero;
		}
		blood = Object.Instantiate (m_BloodSplashPrefab);
		blood.parent = container;
		blood.localPosition = Vector3.zero;
		yield return new WaitForSeconds (4);
		Object.Destroy (container.gameObject);
	}
	/// <summary>
	/// Ground-hit debris at the bullet's position. It spawns iCount random rocks and one dirt
	/// plume, all parented to a container turned by -m_fSpawnAngle.
	/// </summary>
	public virtual IEnumerator SpawnHitEffect (int iCount)
	{
		var container = Object.Instantiate (m_EffectContainer);
		container.position = m_Bullet.transform.position;
		var rotation = container.rotation;
		rotation.eulerAngles = new Vector3 (0, -m_fSpawnAngle, 0);
		container.rotation = rotation;
		for (var i = 0; i < iCount; i++) {
			var rock = Object.Instantiate (m_RockPrefabs [Maths.RandomInt (m_RockPrefabs.Length)]);
			rock.parent = container;
			rock.localPosition = Vector3.zero;
		}
		var plume = Object.Instantiate (m_DirtPlumePrefabs [Maths.RandomInt (m_DirtPlumePrefabs.Length)]);
		plume.parent = container;
		plume.localPosition = Vector3.zero;
		// Over 0.5 s the plume scales to a local 0.4 by 0.7 and fades to transparent. It is
		// destroyed after one second, and the container after four more, five seconds in total.
		iTween.ScaleTo (plume.gameObject, iTween.Hash (new object[] { "x", 0.4f, "y", 0.7f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad }));
		iTween.FadeTo (plume.gameObject, iTween.Hash (new object[] { "alpha", 0, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad }));
		yield return new WaitForSeconds (1);
		Object.Destroy (plume.gameObject);
		yield return new WaitForSeconds (4);
		Object.Destroy (container.gameObject);
	}
	/// <summary>
	/// ValueA depends on the mode. Progression shows min(level, 99) + 1 out of 100, so level 0
	/// reads "1/100" and both 99 and 100 read "100/100". HeadShots shows the kill count. Grenade
	/// shows kills, and every other mode shows bullets, each blank at -1 or below. ValueB always
	/// shows the player's ammo.
	/// </summary>
	public virtual void UpdateCountLabels ()
	{
		if (m_iMode == Mode_Progression)
			m_ValueA.Text = Boo.Lang.Runtime.RuntimeServices.op_Addition (Boo.Lang.Runtime.RuntimeServices.op_Addition (Mathf.Min (m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1) + 1, "/"), NbProgressionLevels);
		else if (m_iMode == Mode_HeadShots)
			m_ValueA.Text = Boo.Lang.Runtime.RuntimeServices.op_Addition (string.Empty, m_iZombies);
		else if (m_iMode == Mode_Grenade)
			m_ValueA.Text = Boo.Lang.Runtime.RuntimeServices.op_Addition (string.Empty, m_iZombies <= -1 ? string.Empty : (object)m_iZombies);
		else
			m_ValueA.Text = Boo.Lang.Runtime.RuntimeServices.op_Addition (string.Empty, m_iBullets <= -1 ? string.Empty : (object)m_iBullets);
		m_ValueB.Text = Boo.Lang.Runtime.RuntimeServices.op_Addition (string.Empty, m_PlayerInfo.m_ammos);
	}
}
