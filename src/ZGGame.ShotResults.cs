/*
 * Decides what follows a resolved shot: whether the current mode is over, which voice line plays,
 * and which state comes next (results, the ending scene, a rating prompt, searching or aiming).
 * OnBackToAimingDone is the central coroutine; it calls IsModeDone first, then branches on
 * m_bZombieKilled and m_bZombieHit. TryIncrementBodyPartHit sets m_bZombieHit. The grenade and
 * bullet collision callbacks update the bounce count, the collision list and the projectile
 * physics.
 */
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class ZGGame : DTMonoBehaviour
{
	/// <summary>
	/// Progression ends once the level count equals NbProgressionLevels and the ending has not been
	/// seen. The ammo-limited modes end when m_iBullets reaches 0. HeadShots ends on any shot that
	/// does not kill, and any other mode is never done here.
	/// </summary>
	public virtual bool IsModeDone()
	{
		if (m_iMode == Mode_Progression)
		{
			return !m_PlayerInfo.m_bSeenEnding && m_PlayerInfo.m_iProgressionLevel == NbProgressionLevels;
		}
		if (m_iMode == Mode_LimitedAmmo || m_iMode == Mode_Hardcore || m_iMode == Mode_BodyParts || m_iMode == Mode_Influence || m_iMode == Mode_Grenade)
		{
			return m_iBullets == 0;
		}
		return m_iMode == Mode_HeadShots && !m_bZombieKilled;
	}

	/// <summary>
	/// Saves before any wait, then checks the cases in order of precedence: mode done, kill, hit
	/// without a kill, miss.
	/// </summary>
	public virtual IEnumerator OnBackToAimingDone()
	{
		AudioClip clip = null;
		SavePlayerInfo();
		if (IsModeDone())
		{
			clip = PlayVoiceSound(m_DoneVoices);
			m_Weapon.SetState(ZGWeapon.State_Holstered);
			ShowHud(false);
			yield return new WaitForSeconds(0.5f);
			if (m_iMode == Mode_Progression)
			{
				// Waits for the clip plus 0.5 s on top of the earlier 0.5 s. It then fades the
				// black overlay from alpha 0 to 1 over 0.5 s before loading the ending scene.
				yield return new WaitForSeconds(clip.length + 0.5f);
				m_BlackScreen.SetActiveRecursively(true);
				Color blackScreenColor = m_BlackScreen.GetComponent<Renderer>().material.color;
				blackScreenColor.a = 0f;
				m_BlackScreen.GetComponent<Renderer>().material.color = blackScreenColor;
				iTween.FadeTo(m_BlackScreen, iTween.Hash(new object[] { "alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad }));
				yield return new WaitForSeconds(0.5f);
				m_LoadingLabel.SetActiveRecursively(true);
				yield return new WaitForSeconds(0.2f);
				// Once m_bSeenEnding is saved as true, IsModeDone stops reporting Progression as
				// done.
				m_PlayerInfo.m_bSeenEnding = true;
				m_PlayerInfo.m_bEverSeenEnding = true;
				SavePlayerInfo();
				string szEnding = "Ending";
				Application.LoadLevel(szEnding);
			}
			else
			{
				m_bScorePosted = false;
				PostLocalScore();
				SavePlayerInfo();
				SetState(State_Results);
			}
		}
		else
		{
			if (m_bZombieKilled)
			{
				if (m_iMode == Mode_Progression)
				{
					CheckAchievements();
					SavePlayerInfo();
					if (m_Weapon == m_Grenade)
					{
						clip = PlayVoiceSound(m_GrenadeHitVoices);
					}
					else
					{
						clip = PlayVoiceSound(m_HitVoices);
					}
					ShowMessageBox("Get 1 Ammmo!");
					// In Progression, each kill grants one extra ammo.
					m_PlayerInfo.m_ammos = m_PlayerInfo.m_ammos + 1;
					UpdateCountLabels();
					// Waits for the clip length plus 0.5 s, with a minimum of 1 s. A 0.3 s clip
					// waits 1 s; a 2 s clip waits 2.5 s.
					yield return new WaitForSeconds(Mathf.Max(clip.length + 0.5f, 1f));
				}
				else if (m_iMode == Mode_LimitedAmmo)
				{
					clip = PlayVoiceSound(m_HitVoices);
					yield return new WaitForSeconds(Mathf.Max(clip.length + 0.5f, 1f));
				}
				else if (m_iMode == Mode_BodyParts)
				{
					if (m_bZombieHit)
					{
						m_bFirstBodyPartsHit = true;
						clip = PlayVoiceSound(m_BodyPartsHitVoices);
					}
					else if (m_bForceMissVoice || Random.value < 0.25f)
					{
						PlayVoiceSound(m_BodyPartsMissVoices);
						m_bForceMissVoice = false;
					}
					// Only the hit branch assigns clip; a kill without a body-part hit waits 1 s.
					yield return new WaitForSeconds(Mathf.Max((clip != null ? clip.length : 0) + 0.5f, 1f));
				}
				else
				{
					clip = PlayVoiceSound(m_HitVoices);
					yield return new WaitForSeconds(Mathf.Max(clip.length + 0.5f, 1f));
				}
				// From progression level 3 onward, the first kill hides the distance and wind HUD
				// and enters State_Rate. Setting m_bSeenRate makes this happen only once.
				if (m_PlayerInfo.m_iProgressionLevel >= 3 && !m_PlayerInfo.m_bSeenRate)
				{
					m_PlayerInfo.m_bSeenRate = true;
					m_DistanceLabel.gameObject.SetActiveRecursively(false);
					m_DistanceText.gameObject.SetActiveRecursively(false);
					m_WindLabel.gameObject.SetActiveRecursively(false);
					m_WindIndicator.gameObject.SetActiveRecursively(false);
					m_WindText.gameObject.SetActiveRecursively(false);
					SetState(State_Rate);
				}
				else
				{
					SetState(State_Searching);
				}
			}
			else if (m_bZombieHit)
			{
				clip = PlayVoiceSound(m_BodyPartsHitVoices);
				yield return new WaitForSeconds(Mathf.Max(clip.length + 0.5f, 1f));
				SetState(State_Aiming);
				GoToNextBodyPart();
			}
			else
			{
				// A miss voice plays on about a quarter of misses, or always when forced. The
				// force flag is cleared once it plays.
				if (m_bForceMissVoice || Random.value < 0.25f)
				{
					AudioClip[] missVoices;
					if (m_iMode == Mode_BodyParts)
					{
						missVoices = m_BodyPartsMissVoices;
					}
					else if (m_Weapon == m_Grenade)
					{
						missVoices = m_GrenadeMissVoices;
					}
					else
					{
						missVoices = m_MissVoices;
					}
					PlayVoiceSound(missVoices);
					m_bForceMissVoice = false;
				}
				SetState(State_Aiming);
			}
			// Only a return to aiming reshows the HUD. State_Searching and State_Rate leave it
			// unchanged.
			if (m_iState == State_Aiming)
			{
				ShowHud(true);
			}
		}
	}

	/// <summary>
	/// Treats index 0 of the local scores as the best score. The message shows when m_iZombies
	/// exceeds it, or when there are no scores. Clearing the flag stops it repeating.
	/// </summary>
	public virtual void CheckNewLocalHighscore()
	{
		if (m_bCheckNewLocalHighscore)
		{
			Array scores = GetLocalScores(m_iMode);
			if (scores != null && scores.length > 0)
			{
				int bestScore = RuntimeServices.UnboxInt32(scores[0]);
				if (m_iZombies > bestScore)
				{
					ShowMessageBox("New Local High Score!");
					m_bCheckNewLocalHighscore = false;
				}
			}
			else
			{
				ShowMessageBox("New Local High Score!");
				m_bCheckNewLocalHighscore = false;
			}
		}
	}

	/// <summary>
	/// A match with m_iTarget counts as a hit and extends the streak; the third match in a row
	/// shows "3 Hits!". Any mismatch resets the streak to 0.
	/// </summary>
	public virtual void TryIncrementBodyPartHit(int iTarget)
	{
		if (m_iTarget == iTarget)
		{
			m_iZombies++;
			m_bZombieHit = true;
			string suffix = m_iZombies <= 1 ? "!" : "s!";
			ShowMessageBox(m_iZombies + " Hit" + suffix);
			CheckNewLocalHighscore();
			m_PlayerInfo.m_iBestBodyParts = Mathf.Max(m_PlayerInfo.m_iBestBodyParts, m_iZombies);
			m_iZombiesInARow++;
			m_PlayerInfo.m_iBestBodyPartsInARow = Mathf.Max(m_PlayerInfo.m_iBestBodyPartsInARow, m_iZombiesInARow);
			m_PlayerInfo.m_iTotalBodyParts = m_PlayerInfo.m_iTotalBodyParts + 1;
			UpdateCountLabels();
		}
		else
		{
			m_iZombiesInARow = 0;
		}
	}

	/// <summary>
	/// From the third bounce on, hitting m_Ground freezes the grenade, makes it kinematic and sets
	/// global gravity to zero. Every other collision halves each velocity component, so (4, -6, 2)
	/// becomes (2, -3, 1).
	/// </summary>
	public virtual void OnGrenadeCollided(Collision collisionInfo)
	{
		m_iGrenadeBounce++;
		if (m_iGrenadeBounce >= 3 && collisionInfo.gameObject == m_Ground)
		{
			m_GrenadeProjectile.GetComponent<Rigidbody>().velocity = Vector3.zero;
			m_GrenadeProjectile.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			m_GrenadeProjectile.GetComponent<Rigidbody>().isKinematic = true;
			Physics.gravity = new Vector3(0f, 0f, 0f);
		}
		else
		{
			Vector3 velocity = m_GrenadeProjectile.GetComponent<Rigidbody>().velocity;
			velocity.x = velocity.x * 0.5f;
			m_GrenadeProjectile.GetComponent<Rigidbody>().velocity = velocity;
			velocity = m_GrenadeProjectile.GetComponent<Rigidbody>().velocity;
			velocity.z = velocity.z * 0.5f;
			m_GrenadeProjectile.GetComponent<Rigidbody>().velocity = velocity;
			velocity = m_GrenadeProjectile.GetComponent<Rigidbody>().velocity;
			velocity.y = velocity.y * 0.5f;
			m_GrenadeProjectile.GetComponent<Rigidbody>().velocity = velocity;
		}
		if (m_iGrenadeBounce != 1)
		{
			PlaySFXSound(m_GrenadeBounceQuietSound);
		}
		else
		{
			PlaySFXSound(m_GrenadeBounceLoudSound);
		}
		// Only the first bounce plays the loud sound, stops the bullet sound and resumes the
		// zombie animation.
		if (m_iGrenadeBounce == 1)
		{
			m_BulletSound.Stop();
			m_Zombie.ResumeAnim();
		}
		// Hitting anything other than the ground plays a male or female pain sound.
		if (collisionInfo.gameObject != m_Ground)
		{
			if (IsZombieMale(m_Zombie))
			{
				PlayZombieSound(m_MaleZombiePainSounds);
			}
			else
			{
				PlayZombieSound(m_FemaleZombiePainSounds);
			}
		}
	}

	/// <summary>
	/// Stores the collision for later handling and hides the influence indicator by setting its
	/// alpha to zero.
	/// </summary>
	public virtual void OnBulletCollided(Collision collisionInfo)
	{
		m_Collisions.Add(collisionInfo);
		m_bInfluenceIndicatorVisible = false;
		Color indicatorColor = m_InfluenceIndicator.GetComponent<Renderer>().material.color;
		indicatorColor.a = 0f;
		m_InfluenceIndicator.GetComponent<Renderer>().material.color = indicatorColor;
		m_bBulletCollided = true;
	}
}
