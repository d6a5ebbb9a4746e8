using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class ZGGame : DTMonoBehaviour
{
	[System.NonSerialized]
	public static int State_KillShot;
	[System.NonSerialized]
	public static int State_BackToAiming;
	[System.NonSerialized]
	public static int Mode_Progression;
	[System.NonSerialized]
	public static int Mode_HeadShots;
	[System.NonSerialized]
	public static int Mode_LimitedAmmo;
	[System.NonSerialized]
	public static int Mode_Influence;
	[System.NonSerialized]
	public static int Mode_BodyParts;
	[System.NonSerialized]
	public static int Mode_Hardcore;
	[System.NonSerialized]
	public static int Mode_Grenade;
	[System.NonSerialized]
	public static int Target_Head;
	[System.NonSerialized]
	public static int Target_Torso;
	[System.NonSerialized]
	public static int Target_LeftArm;
	[System.NonSerialized]
	public static int Target_RightArm;
	[System.NonSerialized]
	public static int Target_LeftLeg;
	[System.NonSerialized]
	public static int Target_RightLeg;
	[System.NonSerialized]
	public static int NbProgressionLevels;
	[System.NonSerialized]
	public static int NbInfluenceLevels;
	[System.NonSerialized]
	public static int BulletsPerKill;
	[System.NonSerialized]
	public static int BulletsPerKillPlus;
	public GameObject m_Ground;
	public ZGRifle m_Rifle;
	public GameObject m_SkyBox;
	public SpriteText m_ValueA;
	public SpriteText m_ValueB;
	public GameObject m_Bullet;
	public Vector3 m_vBulletCamOffset;
	public Transform[] m_BloodPrefabs;
	public Transform[] m_RockPrefabs;
	public Transform[] m_DirtPlumePrefabs;
	public Transform m_BloodSplashPrefab;
	public Transform m_EffectContainer;
	public Vector3 m_vCameraPos;
	public Camera m_Camera;
	public AudioSource m_BulletSound;
	public AudioClip[] m_GroundHitSounds;
	public AudioClip[] m_GroundArrowHitSounds;
	public AudioClip[] m_FleshHitSounds;
	public AudioClip[] m_HeadHitSounds;
	public AudioClip[] m_MaleZombiePainSounds;
	public AudioClip[] m_FemaleZombiePainSounds;
	private ZGPlayerInfo m_PlayerInfo;
	private int m_iMode;
	[System.NonSerialized]
	public ZGFlashAnimatorZombie m_Zombie;
	private int m_iZombies;
	private int m_iZombiesInARow;
	private bool m_iMissedAShot;
	private int m_iBullets;
	private float m_fSpawnAngle;
	private float m_fSpawnDistance;
	private bool m_bZombieKilled;
	private bool m_bZombieHit;
	private bool m_bZombieTouched;
	private int m_iTarget;
	private bool m_bUsedInfluence;
	private bool m_bHitLeftArm;
	private bool m_bHitRightArm;
	private bool m_bHitLeftLeg;
	private bool m_bHitRightLeg;
	private bool m_bHitTorso;
	private Array m_Collisions;
	private int m_iInfluenceLevel;
	private bool m_bWasLimitedAmmoUnlocked;
	private bool m_bWasBodyPartsUnlocked;
	private bool m_bWasInfluenceUnlocked;
	private bool m_bWasHardcoreUnlocked;
	private bool m_bWasHeadshotsUnlocked;
	private bool m_bWasGrenadeUnlocked;
	private ZGWeapon m_Weapon;
	public override IEnumerator HandleCollisions ()
	{
		int i = default(int);
		// Collisions gathered since the last call are resolved to a single hit: the head when it
		// is eligible, otherwise the collider whose bounds centre lies nearest the bullet's.
		// Nothing happens while the list is empty.
		if (m_Collisions.length > 0) {
			Collision collisionInfo = null;
			Collision collision = null;
			var bFoundHead = false;
			var zombieHead = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_head_angle1")).gameObject;
			// In body-parts mode the head takes priority only when the head is the current target;
			// otherwise it has to win on distance like any other part.
			if (m_iMode != Mode_BodyParts || m_iTarget == Target_Head) {
				for (i = 0; i < m_Collisions.length; i++) {
					object r0 = m_Collisions [i];
					collision = (Collision)((r0 is Collision) ? r0 : Boo.Lang.Runtime.RuntimeServices.Coerce (r0, typeof(Collision)));
					if (collision.gameObject == zombieHead) {
						collisionInfo = collision;
						bFoundHead = true;
						break;
					}
				}
			}
			if (!bFoundHead) {
				// Any real distance is below this start value, so the first collision examined
				// always becomes the closest. The comparison is strict, so on a tie the earlier
				// collision wins.
				float fClosestDistance = 99999999;
				for (i = 0; i < m_Collisions.length; i++) {
					object r1 = m_Collisions [i];
					collision = (Collision)((r1 is Collision) ? r1 : Boo.Lang.Runtime.RuntimeServices.Coerce (r1, typeof(Collision)));
					var fDist = (m_Bullet.GetComponent<Collider> ().bounds.center - collision.gameObject.GetComponent<Collider> ().bounds.center).magnitude;
					if (fDist >= fClosestDistance)
						continue;
					collisionInfo = collision;
					fClosestDistance = fDist;
				}
			}
			// The list is cleared before any yield below, so collisions that arrive during the
			// waits count toward the next shot rather than being resolved again.
			m_Collisions.Clear ();
			if (collisionInfo.gameObject == m_Ground) {
				m_Bullet.SetActiveRecursively (false);
				m_BulletSound.Stop ();
				((DTFlashAnimator)m_Zombie).ResumeAnim ();
				StartCoroutine_Auto (SpawnHitEffect (10));
				// The camera counts as having followed the bullet when it is within the zombie's
				// distance from the start position plus 50. Only then do the miss sound, the
				// camera punch and the state change run; a shot that lands far past the zombie
				// skips them.
				if (!((((Component)m_Camera).transform.position - m_vCameraPos).magnitude >= (((Component)m_Zombie).transform.position - m_vCameraPos).magnitude + 50)) {
					if (m_Weapon == m_Rifle)
						PlaySFXSound (m_GroundHitSounds);
					else
						PlaySFXSound (m_GroundArrowHitSounds);
					PunchCameraPosition (false);
					StartCoroutine_Auto (ShowTutorial (-1));
					SetState (State_KillShot);
					if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.MissZombie]))
						CompleteAchievement (ZGAchievement.MissZombie);
					yield return new WaitForSeconds (0.5f);
					SetState (State_BackToAiming);
				}
				// A miss costs a bullet only in the modes that spend ammo per shot. Limited-ammo
				// mode changes its count only when bullets are awarded on a kill.
				if (m_iMode == Mode_BodyParts || m_iMode == Mode_Influence || m_iMode == Mode_Hardcore) {
					m_iBullets--;
					UpdateCountLabels ();
				}
				// A miss breaks the kill streak and marks the run as having missed, so later
				// limited-ammo kills earn BulletsPerKill instead of BulletsPerKillPlus.
				m_iZombiesInARow = 0;
				m_iMissedAShot = true;
			} else {
				var zombieJaw = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_jaw_angle1")).gameObject;
				var zombieUpperTorso = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_uppertorso")).gameObject;
				var zombieLowerTorso = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_lowertorso")).gameObject;
				var zombieHip = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_hip")).gameObject;
				var zombieLeftArm = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_leftupper_arm1")).gameObject;
				var zombieLeftForearm = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_leftlower_arm1")).gameObject;
				var zombieLeftHand = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_left_hand1")).gameObject;
				var zombieRightArm = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_rightupper_arm1")).gameObject;
				var zombieRightForearm = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_rightlower_arm1")).gameObject;
				var zombieRightHand = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_right_hand1")).gameObject;
				var zombieLeftLeg = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_leftlower_leg")).gameObject;
				var zombieLeftThigh = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_leftupper_leg")).gameObject;
				var zombieLeftFoot = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_left_foot")).gameObject;
				var zombieRightLeg = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_rightlower_leg")).gameObject;
				var zombieRightThigh = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_rightupper_leg")).gameObject;
				var zombieRightFoot = ((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_right_foot")).gameObject;
				// A head hit is always a kill, whatever the weapon or the mode.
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
						((Component)((Component)m_Zombie).transform.Find ("Parts/zombie_head_angle1/decals")).gameObject.SetActiveRecursively (true);
						StartCoroutine_Auto (SpawnBlood (zombieHead.transform, m_Zombie, 5));
					}
					PunchCameraPosition (false);
					var vBestPos = zombieHead.transform.position;
					vBestPos += RotateFromViewAngle (m_vBulletCamOffset);
					((Component)m_Camera).transform.position = ((Component)m_Camera).transform.position + (vBestPos - ((Component)m_Camera).transform.position) / 2f;
					if (m_iMode == Mode_Progression) {
						// The unlock state of every mode is recorded before the level rises, so
						// later code can compare before and after and see what this kill unlocked.
						m_bWasLimitedAmmoUnlocked = IsGameModeUnlocked (Mode_LimitedAmmo);
						m_bWasBodyPartsUnlocked = IsGameModeUnlocked (Mode_BodyParts);
						m_bWasInfluenceUnlocked = IsGameModeUnlocked (Mode_Influence);
						m_bWasHardcoreUnlocked = IsGameModeUnlocked (Mode_Hardcore);
						m_bWasHeadshotsUnlocked = IsGameModeUnlocked (Mode_HeadShots);
						m_bWasGrenadeUnlocked = IsGameModeUnlocked (Mode_Grenade);
						// The level is capped at NbProgressionLevels. UpdateCountLabels shows at
						// most NbProgressionLevels - 1, plus 1, so a finished run still reads as
						// N/N.
						m_PlayerInfo.m_iProgressionLevel = Mathf.Min (m_PlayerInfo.m_iProgressionLevel + 1, NbProgressionLevels);
						m_PlayerInfo.m_bHasPreviousSpawnParams = false;
						CommitAchievementAndScores ();
						UpdateCountLabels ();
					}
					if (m_iMode == Mode_BodyParts) {
						TryIncrementBodyPartHit (Target_Head);
						// In body-parts mode the head counts as a target hit, and a bullet is
						// spent only when m_bZombieHit is still false after
						// TryIncrementBodyPartHit.
						if (!m_bZombieHit) {
							m_iBullets--;
							UpdateCountLabels ();
						}
					} else {
						m_iZombies++;
						m_iZombiesInARow++;
						// Progression has its own scoring, so only the other modes check for a
						// local highscore.
						if (m_iMode != Mode_Progression)
							CheckNewLocalHighscore ();
					}
					if (m_iMode == Mode_Influence && m_iInfluenceLevel < NbInfluenceLevels)
						m_iInfluenceLevel++;
					var iBulletsToAdd = 0;
					if (m_iMode == Mode_LimitedAmmo) {
						// A run with no misses so far is rewarded with BulletsPerKillPlus. Once
						// m_iMissedAShot is set it stays set here, so every later kill earns
						// BulletsPerKill.
						iBulletsToAdd = !m_iMissedAShot ? BulletsPerKillPlus :  BulletsPerKill;
						m_iBullets += iBulletsToAdd;
						UpdateCountLabels ();
						if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.AccumulateBulletsLimitedAmmo]) && m_iBullets >= ZGAchievement.AccumulateBulletsLimitedAmmoCount)
							CompleteAchievement (ZGAchievement.AccumulateBulletsLimitedAmmo);
					}
					if (m_iMode != Mode_Progression && m_iMode != Mode_BodyParts) {
						// The message uses the singular for one kill and the plural otherwise, for
						// example "1 Headshot!" and "3 Headshots!". The bullets line is added only
						// when ammo was awarded.
						var szMessage = Boo.Lang.Runtime.RuntimeServices.op_Addition (Boo.Lang.Runtime.RuntimeServices.op_Addition (m_iZombies, " Headshot"), m_iZombies <= 1 ? "!" : "s!");
						if (iBulletsToAdd > 0)
							szMessage = Boo.Lang.Runtime.RuntimeServices.op_Addition (szMessage, Boo.Lang.Runtime.RuntimeServices.op_Addition (Boo.Lang.Runtime.RuntimeServices.op_Addition ("\n", iBulletsToAdd), " Bullets Added!"));
						ShowMessageBox (szMessage);
					}
					m_PlayerInfo.m_iTotalHeadshots = m_PlayerInfo.m_iTotalHeadshots + 1;
					if (!m_bUsedInfluence)
						m_PlayerInfo.m_iTotalHeadshotsNoInfluence = m_PlayerInfo.m_iTotalHeadshotsNoInfluence + 1;
					// A spawn distance equal to HeadShotsFarDistance already counts as far.
					if (!(m_fSpawnDistance < ZGAchievement.HeadShotsFarDistance))
						m_PlayerInfo.m_iFarHeadshots = m_PlayerInfo.m_iFarHeadshots + 1;
					// Each scoring mode keeps its own best, and the body-parts and progression
					// modes keep none here.
					if (m_iMode == Mode_HeadShots)
						m_PlayerInfo.m_iBestHeadshots = Mathf.Max (m_PlayerInfo.m_iBestHeadshots, m_iZombies);
					else if (m_iMode == Mode_LimitedAmmo)
						m_PlayerInfo.m_iBestLimitedAmmo = Mathf.Max (m_PlayerInfo.m_iBestLimitedAmmo, m_iZombies);
					else if (m_iMode == Mode_Influence)
						m_PlayerInfo.m_iBestInfluence = Mathf.Max (m_PlayerInfo.m_iBestInfluence, m_iZombies);
					else if (m_iMode == Mode_Hardcore)
						m_PlayerInfo.m_iBestHardcore = Mathf.Max (m_PlayerInfo.m_iBestHardcore, m_iZombies);
					if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.BlastArmsAndHead]) && m_Zombie.m_LeftArmDamageInfo.m_iHealth == 0 && m_Zombie.m_RightArmDamageInfo.m_iHealth == 0)
						CompleteAchievement (ZGAchievement.BlastArmsAndHead);
					if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.ShootEveryBodyPartAndHead]) && m_bHitLeftArm && m_bHitRightArm && m_bHitLeftLeg && m_bHitRightLeg && m_bHitTorso)
						CompleteAchievement (ZGAchievement.ShootEveryBodyPartAndHead);
					UpdateCountLabels ();
					iTween.PunchPosition (((Component)m_ValueB).gameObject, iTween.Hash (new object[] { "y", -0.25f, "time", 0.25f }));
					// This cancels the delayed return to aiming that an earlier body hit may have
					// scheduled, so that it cannot cut the kill camera short. KillShotDone returns
					// to aiming once the camera move finishes.
					StopCoroutine ("StartMissBackToAiming");
					m_Bullet.SetActiveRecursively (false);
					m_BulletSound.Stop ();
					StartCoroutine_Auto (ShowTutorial (-1));
					SetState (State_KillShot);
					yield return new WaitForSeconds (0.5f);
					// The camera and the skybox sink by the same amount over the same time and
					// easing, so the sky stays still relative to the view. Only the camera tween
					// calls KillShotDone.
					iTween.MoveBy (((Component)m_Camera).gameObject, iTween.Hash (new object[] { "y", -1, "time", 3, "easetype", iTween.EaseType.easeInOutQuart, "oncompletetarget", ((Component)this).gameObject, "oncomplete", "KillShotDone" }));
					iTween.MoveBy (m_SkyBox, iTween.Hash (new object[] { "y", -1, "time", 3, "easetype", iTween.EaseType.easeInOutQuart }));
				} else {
					var bDoGibSound = false;
					m_bZombieTouched = true;
					m_Bullet.SetActiveRecursively (false);
					m_BulletSound.Stop ();
					// The default number of blood sprites is 10. A jaw hit lowers it to 5, since
					// the jaw gets its own burst of 15.
					var iBloods = 10;
					// A hit on the jaw plays the torso animation. In body-parts mode it also
					// counts as a torso hit, but it does not set m_bHitTorso for the achievement,
					// and a hip hit counts for neither.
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
						if (collisionInfo.gameObject == zombieJaw || collisionInfo.gameObject == zombieUpperTorso || collisionInfo.gameObject == zombieLowerTorso)
							if (m_iMode == Mode_BodyParts)
								TryIncrementBodyPartHit (Target_Torso);
						if (collisionInfo.gameObject == zombieUpperTorso || collisionInfo.gameObject == zombieLowerTorso)
							m_bHitTorso = true;
					} else if (((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieLeftArm || ((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieLeftForearm || collisionInfo.gameObject == zombieLeftHand) {
						PlayAnimation (m_Zombie, "rifle_leftarm");
						if (((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieLeftArm || ((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieLeftForearm) {
							m_Zombie.m_LeftArmDamageInfo.m_iRifleShots = m_Zombie.m_LeftArmDamageInfo.m_iRifleShots + 1;
							// Only a rifle hit on the upper arm can blow the limb off, with a 50%
							// chance. In body-parts mode this also requires the mirrored target to
							// be current.
							if (m_Weapon == m_Rifle && ((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieLeftArm && !(Random.value <= 0.5f))
								if (m_iMode != Mode_BodyParts || m_iTarget == Target_RightArm) {
									m_Zombie.m_LeftArmDamageInfo.m_iHealth = 0;
									iBloods = 10;
									bDoGibSound = true;
									StartCoroutine_Auto (SpawnBlood (((Component)collisionInfo.gameObject.transform.parent).transform, m_Zombie, 20));
									// The collisions of the detached limb are turned off so that
									// later bullets cannot hit it.
									DisableZombieCollisions (collisionInfo.gameObject.transform.parent);
									if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.BlastOffArm]))
										CompleteAchievement (ZGAchievement.BlastOffArm);
								}
						}
						// Sides are mirrored here: the zombie's left-arm part counts as
						// Target_RightArm and sets m_bHitRightArm, and the legs and feet below
						// follow the same swap. If the targets or labels change, both have to be
						// kept consistent.
						if (m_iMode == Mode_BodyParts)
							TryIncrementBodyPartHit (Target_RightArm);
						m_bHitRightArm = true;
					} else if (((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieRightArm || ((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieRightForearm || collisionInfo.gameObject == zombieRightHand) {
						PlayAnimation (m_Zombie, "rifle_rightarm");
						if (((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieRightArm || ((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieRightForearm) {
							m_Zombie.m_RightArmDamageInfo.m_iRifleShots = m_Zombie.m_RightArmDamageInfo.m_iRifleShots + 1;
							if (m_Weapon == m_Rifle && ((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieRightArm && !(Random.value <= 0.5f))
								if (m_iMode != Mode_BodyParts || m_iTarget == Target_LeftArm) {
									m_Zombie.m_RightArmDamageInfo.m_iHealth = 0;
									iBloods = 10;
									bDoGibSound = true;
									StartCoroutine_Auto (SpawnBlood (((Component)collisionInfo.gameObject.transform.parent).transform, m_Zombie, 20));
									DisableZombieCollisions (collisionInfo.gameObject.transform.parent);
									if (!Boo.Lang.Runtime.RuntimeServices.ToBool (m_PlayerInfo.m_completedAchievements [ZGAchievement.BlastOffArm]))
										CompleteAchievement (ZGAchievement.BlastOffArm);
								}
						}
						if (m_iMode == Mode_BodyParts)
							TryIncrementBodyPartHit (Target_LeftArm);
						m_bHitLeftArm = true;
					} else if (((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieLeftLeg || ((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieLeftThigh) {
						PlayAnimation (m_Zombie, "rifle_leftleg");
						m_Zombie.m_LeftLegDamageInfo.m_iRifleShots = m_Zombie.m_LeftLegDamageInfo.m_iRifleShots + 1;
						if (m_iMode == Mode_BodyParts)
							TryIncrementBodyPartHit (Target_RightLeg);
						m_bHitRightLeg = true;
					} else if (((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieRightLeg || ((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieRightThigh) {
						PlayAnimation (m_Zombie, "rifle_rightleg");
						m_Zombie.m_RightLegDamageInfo.m_iRifleShots = m_Zombie.m_RightLegDamageInfo.m_iRifleShots + 1;
						if (m_iMode == Mode_BodyParts)
							TryIncrementBodyPartHit (Target_LeftLeg);
						m_bHitLeftLeg = true;
					} else if (((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieLeftFoot) {
						if (m_iMode == Mode_BodyParts)
							TryIncrementBodyPartHit (Target_RightLeg);
						m_bHitRightLeg = true;
					} else if (((Component)collisionInfo.gameObject.transform.parent).gameObject == zombieRightFoot) {
						if (m_iMode == Mode_BodyParts)
							TryIncrementBodyPartHit (Target_LeftLeg);
						m_bHitLeftLeg = true;
					}
					// The && binds tighter than the ||. Body-parts mode spends a bullet only when
					// the part did not count as a target hit, while the influence and hardcore
					// modes always spend one.
					if (m_iMode == Mode_BodyParts && !m_bZombieHit || m_iMode == Mode_Influence || m_iMode == Mode_Hardcore) {
						m_iBullets--;
						UpdateCountLabels ();
					}
					SpawnDecal (collisionInfo.gameObject, m_Bullet);
					// A detached limb reuses the head-hit sound for its gib effect.
					PlaySFXSound (!bDoGibSound ? m_FleshHitSounds : m_HeadHitSounds);
					if (IsZombieMale (m_Zombie))
						PlayZombieSound (m_MaleZombiePainSounds);
					else
						PlayZombieSound (m_FemaleZombiePainSounds);
					StartCoroutine_Auto (SpawnBlood (m_Bullet.transform, m_Zombie, iBloods));
					PunchCameraPosition (false);
					StartCoroutine_Auto (ShowTutorial (-1));
					SetState (State_KillShot);
					// In body-parts mode, hitting a part does not break the streak, but every
					// other mode resets it on a non-head hit.
					if (m_iMode != Mode_BodyParts)
						m_iZombiesInARow = 0;
					m_iMissedAShot = true;
					// The coroutine is started by name so that a later head kill can stop it with
					// StopCoroutine.
					StartCoroutine ("StartMissBackToAiming");
				}
			}
			CheckAchievements ();
		}
	}
	public override IEnumerator StartMissBackToAiming ()
	{
		// A clean miss returns to aiming after 0.5 s, while any contact with the zombie waits 1 s
		// so the reaction can play out.
		yield return new WaitForSeconds (!(m_bZombieKilled || m_bZombieHit || m_bZombieTouched) ? 0.5f : 1);
		SetState (State_BackToAiming);
	}
	public override void KillShotDone ()
	{
		SetState (State_BackToAiming);
		// The idle animation is restored only if the zombie is still alive.
		if (!m_bZombieKilled)
			PlayIdleAnimation (m_Zombie);
	}
	public override IEnumerator SpawnBlood (Transform target, ZGFlashAnimatorZombie zombie, int iCount)
	{
		Transform blood = null;
		var container = Object.Instantiate (m_EffectContainer);
		var vDir = m_vCameraPos - ((Component)target).transform.position;
		vDir.Normalize ();
		// The effect is placed half a unit from the target toward the camera start, so it shows in
		// front of the body rather than inside it.
		container.position = ((Component)target).transform.position + vDir * 0.5f;
		var rotation = container.rotation;
		// The container faces opposite to the spawn angle around Y, which matches the direction of
		// view toward the zombie.
		rotation.eulerAngles = new Vector3 (0, -m_fSpawnAngle, 0);
		container.rotation = rotation;
		for (var i = 0; i < iCount; i++) {
			blood = Object.Instantiate (m_BloodPrefabs [Maths.RandomInt (((System.Array)m_BloodPrefabs).Length)]);
			blood.parent = container;
			blood.localPosition = Vector3.zero;
		}
		blood = Object.Instantiate (m_BloodSplashPrefab);
		blood.parent = container;
		blood.localPosition = Vector3.zero;
		// Each container, along with every child inside it, is destroyed 4 s after it was spawned.
		yield return new WaitForSeconds (4);
		Object.Destroy (((Component)container).gameObject);
	}
	public override IEnumerator SpawnHitEffect (int iCount)
	{
		var container = Object.Instantiate (m_EffectContainer);
		container.position = m_Bullet.transform.position;
		var rotation = container.rotation;
		rotation.eulerAngles = new Vector3 (0, -m_fSpawnAngle, 0);
		container.rotation = rotation;
		for (var i = 0; i < iCount; i++) {
			var rock = Object.Instantiate (m_RockPrefabs [Maths.RandomInt (((System.Array)m_RockPrefabs).Length)]);
			rock.parent = container;
			rock.localPosition = Vector3.zero;
		}
		var plume = Object.Instantiate (m_DirtPlumePrefabs [Maths.RandomInt (((System.Array)m_DirtPlumePrefabs).Length)]);
		plume.parent = container;
		plume.localPosition = Vector3.zero;
		// The plume spreads and fades over 0.5 s and is destroyed at 1 s, and the rocks last
		// another 4 s with the container.
		iTween.ScaleTo (((Component)plume).gameObject, iTween.Hash (new object[] { "x", 0.4f, "y", 0.7f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad }));
		iTween.FadeTo (((Component)plume).gameObject, iTween.Hash (new object[] { "alpha", 0, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad }));
		yield return new WaitForSeconds (1);
		Object.Destroy (((Component)plume).gameObject);
		yield return new WaitForSeconds (4);
		Object.Destroy (((Component)container).gameObject);
	}
	public override void UpdateCountLabels ()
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
