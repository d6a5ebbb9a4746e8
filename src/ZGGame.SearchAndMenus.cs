/*
 * Runs the stretch between two targets and handles the menu and results-sheet buttons.
 * StartSearchZombie is a coroutine that rolls a spawn angle, distance and wind for the current
 * mode, spawns a zombie, and plays a timed camera intro. Its iTween value tweens call back by name
 * into OnFOVUpdate, OnDistanceUpdate, OnWindStrengthUpdate and OnWindAngleUpdate, which drive the
 * camera and the HUD labels. When it finishes it unloads the previous zombie and sets the aiming
 * state. The camera punch helpers turn their offsets by the spawn angle through
 * RotateFromViewAngle. The button handlers mostly start SetState or HideSheet coroutines, and
 * PostScore sends the score through m_HSController and waits for the result.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Timers;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
public partial class ZGGame : DTMonoBehaviour
{
	/// <summary>
	/// Must be started as a coroutine. Its WaitForSeconds yields split it into timed phases: zoom
	/// in, turn toward the zombie, moan with camera noise, zoom out while the distance counts up,
	/// show the wind, then slide the labels into place.
	/// </summary>
	public virtual IEnumerator StartSearchZombie()
	{
		float fLevelRatio;
		float fWindLevelRatio;
		float fMinDistance;
		float fMaxDistance;
		float fDistanceRatio;
		float fMinWind;
		float fMaxWind;
		ShowHud(false);
		// Waits for any voice clip that is still playing so the new line doesn't cut it off. For
		// example, a 3 s clip at 1 s waits 3 - 1 + 0.5 = 2.5 s.
		if (m_VoiceSoundSource.isPlaying)
			yield return new WaitForSeconds(m_VoiceSoundSource.clip.length - m_VoiceSoundSource.time + 0.5f);
		// When this is the first zombie of a game mode and a zombie already exists, the new-zombie
		// voice plays. Otherwise the search voice plays on a 75% chance, or always when
		// m_bForceSearchVoice is set; that flag is then cleared so it counts only once.
		bool bNeedNewZombie = m_bFirstGameModeZombie && m_Zombie != null;
		if (bNeedNewZombie)
		{
			PlayVoiceSound(m_NewZombieVoices);
		}
		else if (m_bForceSearchVoice || UnityEngine.Random.value < 0.75f)
		{
			PlayVoiceSound(m_SearchVoices);
			m_bForceSearchVoice = false;
		}
		bool bShowGrenadeMessage = false;
		// In progression mode the grenade is swapped back to the weapon held before it. Gameplay
		// params are then picked to match: rifle and bow use their per-mode tables indexed by
		// m_iMode, and any other weapon uses the grenade set.
		if (m_iMode == Mode_Progression && m_Weapon == m_Grenade)
		{
			SetWeapon(m_PreGrenadeWeapon);
			if (m_Weapon == m_Rifle)
				SetGameplayParams(m_GameplayParams[m_iMode]);
			else if (m_Weapon == m_Bow)
				SetGameplayParams(m_GameplayParamsBow[m_iMode]);
			else
				SetGameplayParams(m_GameplayParamsGrenade);
		}
		// Moves the spawn angle 90 to 180 degrees to a random side of the previous one, so a new
		// zombie never appears within 90 degrees of the last. Example: from 30, adding 135 gives
		// 165.
		m_fSpawnAngle = UnityEngine.Random.value <= 0.5f ? m_fSpawnAngle + UnityEngine.Random.Range(90.0f,180.0f) : m_fSpawnAngle - UnityEngine.Random.Range(90.0f,180.0f);
		if (m_iMode == Mode_Progression)
		{
			// Once a progression roll is stored in m_PlayerInfo (the flag is set further down),
			// later calls reuse that distance and wind instead of rolling new ones.
			if (m_PlayerInfo.m_bHasPreviousSpawnParams)
			{
				m_fSpawnDistance = m_PlayerInfo.m_fSpawnDistance;
				m_fWindStrength = m_PlayerInfo.m_fWindStrength;
			}
			else
			{
				// Every fifth level, level 0 included, uses the harder curves below.
				bool bDifficultLevel = m_PlayerInfo.m_iProgressionLevel % 5 == 0;
				if (bDifficultLevel)
				{
					// The level is clamped to NbProgressionLevels - 1, scaled by 1.5 over the
					// level count, and capped at 1, so the ratio is full two-thirds of the way
					// through. Example: with 30 levels, level 10 gives 10 * 1.5 / 30 = 0.5.
					fLevelRatio = Mathf.Min(UnityBuiltins.parseFloat(Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1)) * 1.5f / UnityBuiltins.parseFloat(NbProgressionLevels), 1);
					// The ease-out curve raises mid ratios: 0.5 becomes 1 - 0.5^2 = 0.75, and wind
					// then uses 1 - 0.25^3 ≈ 0.98, so wind climbs faster than distance.
					fLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 2);
					fWindLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 3);
					// On hard levels the distance range starts halfway along the eased span.
					// Example: min 50, max 150, ratio 0.75 gives a range of 87.5 to 125.
					fMinDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance) * 0.5f;
					fMaxDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance);
					m_fSpawnDistance = UnityEngine.Random.Range(fMinDistance, fMaxDistance);
					fDistanceRatio = (m_fSpawnDistance - m_fMinSpawnDistance) / (m_fMaxSpawnDistance - m_fMinSpawnDistance);
					fMinWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength) * 0.5f;
					fMaxWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength);
					m_fWindStrength = UnityEngine.Random.Range(fMinWind, fMaxWind);
				}
				else
				{
					// Same level ratio as the hard branch, but with gentler exponents: 0.5 becomes
					// 1 - 0.5^1.5 ≈ 0.65, and wind 1 - 0.35^2 ≈ 0.88.
					fLevelRatio = Mathf.Min(UnityBuiltins.parseFloat(Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1)) * 1.5f / UnityBuiltins.parseFloat(NbProgressionLevels), 1);
					fLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 1.5f);
					fWindLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 2);
					// Normal levels let the lower bound sit only a quarter of the way along the
					// eased span, which allows closer spawns than on hard levels.
					fMinDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance) * 0.25f;
					fMaxDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance);
					m_fSpawnDistance = UnityEngine.Random.Range(fMinDistance, fMaxDistance);
					fDistanceRatio = (m_fSpawnDistance - m_fMinSpawnDistance) / (m_fMaxSpawnDistance - m_fMinSpawnDistance);
					fMinWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength) * 0.25f;
					fMaxWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength);
					m_fWindStrength = UnityEngine.Random.Range(fMinWind, fMaxWind);
				}

				// Stores the roll so the reuse branch above returns these same values next time.
				m_PlayerInfo.m_fSpawnDistance = m_fSpawnDistance;
				m_PlayerInfo.m_fWindStrength = m_fWindStrength;
			}
		}
		else if (m_iMode == Mode_Influence)
		{
			// In influence mode, the influence level over NbInfluenceLevels blends the wind-change
			// speeds. A random offset of up to 9999 * speed picks a fresh point on the Perlin
			// noise, which scales the min-to-max wind span.
			m_fSpawnDistance = UnityEngine.Random.Range(m_fMinSpawnDistance, m_fMaxSpawnDistance);
			m_fVaryingWindAngleSpeed = Mathf.Lerp(m_fMinVaryingWindAngleSpeed, m_fMaxVaryingWindAngleSpeed, UnityBuiltins.parseFloat(m_iInfluenceLevel) / NbInfluenceLevels);
			m_fVaryingWindStrengthSpeed = Mathf.Lerp(m_fMinVaryingWindStrengthSpeed, m_fMaxVaryingWindStrengthSpeed, UnityBuiltins.parseFloat(m_iInfluenceLevel) / NbInfluenceLevels);
			m_fVaryingWindStrengthValue = UnityEngine.Random.value * 9999 * m_fVaryingWindStrengthSpeed;
			m_fWindStrength = m_fMinWindStrength + Mathf.PerlinNoise(m_fVaryingWindStrengthValue, 0) * (m_fMaxWindStrength - m_fMinWindStrength);
		}
		else
		{
			m_fSpawnDistance = UnityEngine.Random.Range(m_fMinSpawnDistance, m_fMaxSpawnDistance);
			m_fWindStrength = UnityEngine.Random.Range(m_fMinWindStrength, m_fMaxWindStrength);
		}
		// Rounds the wind to a whole number, so the label shows an integer and any wind under 0.5
		// becomes 0, which takes the "None" path below.
		m_fWindStrength = Mathf.RoundToInt(m_fWindStrength);
		// Keeps the old angle so the indicator can tween from it to the new one.
		m_fLastWindAngle = m_fWindAngle;
		if (m_iMode == Mode_Progression)
		{
			if (m_PlayerInfo.m_bHasPreviousSpawnParams)
				m_fWindAngle = m_PlayerInfo.m_fWindAngle;
			else
			{
				m_fWindAngle = UnityEngine.Random.value * 360;
				m_PlayerInfo.m_fWindAngle = m_fWindAngle;
			}
		}
		else if (m_iMode == Mode_Influence)
		{
			m_fVaryingWindAngleValue = UnityEngine.Random.value * 9999 * m_fVaryingWindAngleSpeed;
			m_fWindAngle = Mathf.PerlinNoise(m_fVaryingWindAngleValue, 0) * 360;
		}
		else
			m_fWindAngle = UnityEngine.Random.value * 360;
		// The +90 offset makes angle 0 point along +z. Example: angle 0 with strength 3 gives (cos
		// 90 * 3, 0, sin 90 * 3) = (0, 0, 3).
		m_vWind = new Vector3(Mathf.Cos((m_fWindAngle + 90) * Mathf.Deg2Rad) * m_fWindStrength, 0, Mathf.Sin((m_fWindAngle + 90) * Mathf.Deg2Rad) * m_fWindStrength);
		// Set only after distance, wind and angle are all stored, so a reuse restores all three
		// together.
		if (m_iMode == Mode_Progression && !m_PlayerInfo.m_bHasPreviousSpawnParams)
			m_PlayerInfo.m_bHasPreviousSpawnParams = true;
		// The previous zombie is kept until UnloadLastZombie runs after the labels slide in.
		m_LastZombie = m_Zombie;
		m_Zombie = LoadZombie(RuntimeServices.UnboxInt32(m_ZombiePrefabsHat.GetRandomValue()));
		// Places the zombie on a circle whose radius is the spawn distance, using the same +90
		// offset as the wind. The next two lines fix its height and turn it toward the camera on
		// the horizontal plane.
		m_Zombie.transform.position = new Vector3(Mathf.Cos((m_fSpawnAngle + 90) * Mathf.Deg2Rad), 0, Mathf.Sin((m_fSpawnAngle + 90) * Mathf.Deg2Rad)) * m_fSpawnDistance;
		m_Zombie.transform.position = new Vector3(m_Zombie.transform.position.x, ZombiePosY, m_Zombie.transform.position.z);
		m_Zombie.transform.LookAt(new Vector3(m_Camera.transform.position.x, ZombiePosY, m_Camera.transform.position.z));
		// Each 1.5 s tween is matched by a 1.5 s wait, so the phases don't overlap.
		iTween.ValueTo(gameObject, iTween.Hash("from", m_fBaseFOV, "to", m_fClosestZoomFOV, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutQuad));
		PlaySFXSound(m_CamMoveSound);
		yield return new WaitForSeconds(1.5f);
		bool bRandomLeft = m_bFirstZombie || UnityEngine.Random.value > 0.5f;
		// Adds the shortest signed difference to the target yaw -m_fSpawnAngle, so the player
		// turns the short way. Example: yaw 350 and target -20 gives DeltaAngle -10, so fAngle is
		// 340.
		float fAngle = m_Camera.transform.rotation.eulerAngles.y + Mathf.DeltaAngle(m_Camera.transform.rotation.eulerAngles.y, -m_fSpawnAngle);
		iTween.LookTo(m_Camera.gameObject, iTween.Hash("looktarget", m_Zombie.transform.position + new Vector3(0, 2, 0), "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo));
		iTween.RotateTo(m_Player.gameObject, iTween.Hash("y", fAngle, "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo));
		// The FOV scales linearly with distance between the closest and farthest zoom. When min
		// equals max the divisor becomes 1, avoiding a division by zero. Example: distances 50 to
		// 150, spawn at 100, FOVs 10 to 30 gives 20.
		float fTargetFOV = m_fClosestZoomFOV + ((m_fSpawnDistance - m_fMinSpawnDistance) / (m_fMaxSpawnDistance == m_fMinSpawnDistance ? 1 : m_fMaxSpawnDistance - m_fMinSpawnDistance) * (m_fFarthestZoomFOV - m_fClosestZoomFOV));
		iTween.ValueTo(gameObject, iTween.Hash("from", m_fClosestZoomFOV, "to", fTargetFOV, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutExpo));
		PlaySFXSound(m_CamMoveSound);
		yield return new WaitForSeconds(1.5f);
		// Camera noise runs only during the one-second moan.
		DoCameraNoise(true);
		if (IsZombieMale(m_Zombie))
			PlaySFXSound(m_MaleZombieMoanSounds);
		else
			PlaySFXSound(m_FemaleZombieMoanSounds);
		yield return new WaitForSeconds(1.0f);
		DoCameraNoise(false);
		float fZoomOutTime = 1.5f;
		iTween.EaseType easeType = iTween.EaseType.easeInOutQuad;
		// Zooms out to a fixed 45 FOV while moving back to m_vCameraPos. The camera looks at the
		// zombie at camera height, so it stays level.
		iTween.ValueTo(gameObject, iTween.Hash("from", fTargetFOV, "to", 45, "time", fZoomOutTime, "onupdate", "OnFOVUpdate", "easetype", easeType));
		iTween.MoveTo(m_Camera.gameObject, iTween.Hash("position", m_vCameraPos, "time", fZoomOutTime, "easetype", easeType));
		iTween.LookTo(m_Camera.gameObject, iTween.Hash("looktarget", new Vector3(m_Zombie.transform.position.x, m_vCameraPos.y, m_Zombie.transform.position.z), "time", fZoomOutTime, "easetype", easeType));
		PlaySFXSound(m_CamMoveSound);
		m_DistanceLabel.gameObject.SetActiveRecursively(true);
		m_DistanceText.gameObject.SetActiveRecursively(true);
		// Places the distance label relative to screen center, scaled by screen and inch ratios.
		// The value text and all the wind elements are offset from this label.
		m_DistanceLabel.transform.position = GetScreenPos(0, (int)(160 * m_fScreenRatioV * m_fInchRatio), m_DistanceLabel.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_CENTER);
		m_DistanceText.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fDistanceValueOffsetY * m_fInchRatio, 0);
		m_DistanceText.Text = "0";
		// Counts the displayed distance up from 0 through OnDistanceUpdate.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", m_fSpawnDistance, "time", fZoomOutTime, "onupdate", "OnDistanceUpdate", "easetype", iTween.EaseType.easeInOutExpo));
		yield return new WaitForSeconds(fZoomOutTime + 0.5f);
		m_WindLabel.gameObject.SetActiveRecursively(true);
		// The wind indicator is shown only when there is wind. Its active flag later decides
		// whether it gets moved.
		m_WindIndicator.gameObject.SetActiveRecursively((m_fWindStrength > 0));
		m_WindText.gameObject.SetActiveRecursively(true);
		m_WindLabel.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fWindLabelOffsetY * m_fInchRatio, 0);
		m_WindIndicator.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fWindIndicatorOffsetY * m_fInchRatio, 0);
		m_WindText.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fWindValueOffsetY * m_fInchRatio, 0);
		m_WindText.Text = (m_fWindStrength <= 0) ? "None" : "0km";
		if (m_fWindStrength > 0)
		{
			// Influence mode skips the wind sound and the tweens, so the text keeps its initial
			// value, but it still waits 2 s.
			if (m_iMode != Mode_Influence)
			{
				PlaySFXSound(m_WindIndicatorSound);
				iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", m_fWindStrength, "time", 1, "onupdate", "OnWindStrengthUpdate", "easetype", iTween.EaseType.easeInOutQuad));
				iTween.ValueTo(gameObject, iTween.Hash("from", m_fLastWindAngle, "to", m_fWindAngle, "time", 1.5f, "onupdate", "OnWindAngleUpdate", "easetype", iTween.EaseType.easeOutElastic));
			}
			yield return new WaitForSeconds(2.0f);
		}
		else
		{
			PlaySFXSound(m_MessageBoxSound);
			yield return new WaitForSeconds(1.0f);
		}
		// All labels slide to their HUD positions in 0.25 s, matched by the wait below.
		iTween.MoveTo(m_DistanceLabel.gameObject, iTween.Hash("x", m_fDistancePosX, "y", m_fDistanceLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo(m_DistanceText.gameObject, iTween.Hash("x", m_fDistancePosX, "y", m_fDistanceValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo(m_WindLabel.gameObject, iTween.Hash("x", m_fWindPosX, "y", m_fWindLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
		if (m_WindIndicator.gameObject.active)
			iTween.MoveTo(m_WindIndicator.gameObject, iTween.Hash("x", m_fWindPosX, "y", m_fWindIndicatorPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo(m_WindText.gameObject, iTween.Hash("x", m_fWindPosX, "y", m_fWindValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
		yield return new WaitForSeconds(0.25f);
		UnloadLastZombie();
		ShowHud(true);
		UpdateCountLabels();
		if (bShowGrenadeMessage)
			ShowMessageBox("Grenade Training!");
		m_Weapon.SetState(ZGWeapon.State_Draw);
		// The first body-parts zombie resets the targets and picks the first part, and only once,
		// because the flag is then cleared.
		if (m_bFirstBodyPartsHit && m_iMode == Mode_BodyParts)
		{
			m_Targets.Reset();
			GoToNextBodyPart();
			m_bFirstBodyPartsHit = false;
		}
		SetState(State_Aiming);
		// Shows the tutorial when either aim tutorial is unseen; both input branches start the
		// same tutorial.
		if (!m_PlayerInfo.m_bSeenAimTutorial || !m_PlayerInfo.m_bSeenNewAimTutorial)
			if (m_bIsTouch)
				StartCoroutine_Auto(ShowTutorial(0));
			else
				StartCoroutine_Auto(ShowTutorial(0));
		// Per-zombie hit and miss flags are reset only after the aiming state is set.
		m_bFirstZombie = false;
		m_bZombieKilled = false;
		m_bFirstGameModeZombie = false;
		m_bHitLeftArm = false;
		m_bHitRightArm = false;
		m_bHitLeftLeg = false;
		m_bHitRightLeg = false;
		m_bHitTorso = false;
		m_bForceMissVoice = true;
		m_bMissedAShot = false;
	}
	/// <summary>
	/// Sets both cameras so the background view keeps the same zoom as the main one.
	/// </summary>
	public virtual void OnFOVUpdate(float fFOV)
	{
		m_Camera.fieldOfView = fFOV;
		m_CameraBG.fieldOfView = fFOV;
	}
	public virtual void OnDistanceUpdate(float fDistance)
	{
		// Joins the rounded int and the unit through the Boo runtime. Example: 87.6 becomes "88m".
		m_DistanceText.Text = RuntimeServices.op_Addition(Mathf.RoundToInt(fDistance), "m");
	}
	public virtual void OnWindStrengthUpdate(float fWind)
	{
		m_WindText.Text = RuntimeServices.op_Addition(Mathf.RoundToInt(fWind), "km");
	}
	public virtual void OnWindAngleUpdate(float fAngle)
	{
		// Rotates every child of the indicator: a fixed -75 degree tilt on x, and the wind angle
		// on z. Each child is coerced to Transform first.
		IEnumerator children = UnityRuntimeServices.GetEnumerator(m_WindIndicator);
		while (children.MoveNext())
		{
			object current = children.Current;
			if(!(current is Transform)) current = RuntimeServices.Coerce(current, typeof(Transform));
			Transform t = (Transform)current;

			{
				Quaternion rotation = t.localRotation;
				rotation.eulerAngles = new Vector3(-75, 0, fAngle);
				t.localRotation = rotation;
			}
		}

	}
	/// <summary>
	/// Turning noise on zeroes its value and strength and records the current rotation as the base.
	/// Turning it off only clears the flag.
	/// </summary>
	public virtual void DoCameraNoise(bool bDo)
	{
		m_bDoCameraNoise = bDo;
		if (bDo)
		{
			m_fCamNoiseValue = 0;
			m_fCamNoiseStrength = 0;
			m_qBaseCamRot = m_Camera.transform.rotation;
		}
	}
	public virtual void PunchCameraPosition(bool bFireShot)
	{
		// A fired shot kicks along local (-1, 0, 1). Otherwise x and y each get a random ±1 and z
		// gets 0. Either way the offset is turned into view space before the punch.
		Vector3 vDir = RotateFromViewAngle(new Vector3(!bFireShot ? (UnityEngine.Random.value <= 0.5f ? 1 : -1) : -1, !bFireShot ? (UnityEngine.Random.value <= 0.5f ? 1 : -1) : 0, (!bFireShot ? 0 : 1)));
		iTween.PunchPosition(m_Camera.gameObject, iTween.Hash("amount", vDir, "time", 0.5f));
	}
	public virtual void PunchCameraPositionExplosion()
	{
		// Explosions use a random ±5 on x and y, over a full second.
		Vector3 vDir = RotateFromViewAngle(new Vector3((UnityEngine.Random.value <= 0.5f ? 5 : -5), (UnityEngine.Random.value <= 0.5f ? 5 : -5), 0));
		iTween.PunchPosition(m_Camera.gameObject, iTween.Hash("amount", vDir, "time", 1.0f));
	}
	public virtual Vector3 RotateFromViewAngle(Vector3 vDir)
	{
		// Rotates about the up axis by -m_fSpawnAngle so offsets follow the direction toward the
		// zombie. Example: at spawn angle 90, (1, 0, 0) becomes (0, 0, 1).
		return Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.AngleAxis(-m_fSpawnAngle, Vector3.up), new Vector3(1, 1, 1)).MultiplyVector(vDir);
	}
	public virtual void ShowSheet()
	{
		// Activates the sheet, drops it to y = -20, then slides it up to 0 in 0.5 s.
		m_Sheet.SetActiveRecursively(true);
		{
			Vector3 position = m_Sheet.transform.position;
			position.y = -20;
			m_Sheet.transform.position = position;
		}
		iTween.MoveTo(m_Sheet.gameObject, iTween.Hash("y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
		PlayPaperSound();
	}
	public virtual void PlayPaperSound()
	{
		// Plays a clip picked by Maths.RandomInt over the array length; the writing sound below
		// works the same way.
		m_SFXSoundSource.PlayOneShot(m_PaperSounds[Maths.RandomInt(m_PaperSounds.Length)]);
	}
	public virtual void PlayWritingSound()
	{
		m_SFXSoundSource.PlayOneShot(m_WritingSounds[Maths.RandomInt(m_WritingSounds.Length)]);
	}
	public virtual void OnMenu()
	{
		StartCoroutine_Auto(OnMainMenu());
	}
	/// <summary>
	/// Slides the menu buttons down to y = -12 and holsters the weapon. After 0.5 s it enters the
	/// main menu, then shows an interstitial and notifies the native layer.
	/// </summary>
	public virtual IEnumerator OnMainMenu()
	{
		StartCoroutine_Auto(ShowTutorial(-1));
		iTween.MoveTo(m_ButtonMenu.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(m_ButtonSwitchWeapon.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(m_WeaponIndicator.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		m_Weapon.SetState(ZGWeapon.State_Holstered);
		ShowHud(false);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine_Auto(SetState(State_MainMenu,true));
		AdmobHelpInstance.ShowInterstitial();
		NativeInterfaceHelper.OnMainMenu();
	}
	/// <summary>
	/// Same hiding sequence as OnMainMenu, but goes to the in-game menu with no ad or native call.
	/// </summary>
	public virtual IEnumerator GoToInGameMenu()
	{
		StartCoroutine_Auto(ShowTutorial(-1));
		iTween.MoveTo(m_ButtonMenu.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(m_ButtonSwitchWeapon.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(m_WeaponIndicator.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		m_Weapon.SetState(ZGWeapon.State_Holstered);
		ShowHud(false);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine_Auto(SetState(State_InGameMenu,true));
	}
	public virtual void OnResultsMenuRetry()
	{
		PlayVoiceSound(m_RetryVoices);
		StartCoroutine_Auto(HideSheet());
		PunchButton(m_SheetResults.transform.Find("ButtonRetry").gameObject);
	}
	/// <summary>
	/// Leaving influence mode also fades out the looping wind sound.
	/// </summary>
	public virtual void OnResultsMenuAbort()
	{
		PlayVoiceSound(m_DoneVoices);
		StartCoroutine_Auto(SetState(State_MainMenu,true));
		PunchButton(m_SheetResults.transform.Find("ButtonAbort").gameObject);
		if (m_iMode == Mode_Influence)
			StartCoroutine_Auto(StopWind());
	}
	public virtual IEnumerator StopWind()
	{
		// Fades the volume to 0 over 0.2 s before stopping, so the sound doesn't cut off abruptly.
		iTween.AudioTo(m_WindSound.gameObject, iTween.Hash("volume", 0, "time", 0.2f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.2f);
		m_WindSound.Stop();
	}
	public virtual void OnResultsMenuAchievements()
	{
		StartCoroutine_Auto(SetState(State_Achievements,true));
		PunchButton(m_SheetResults.transform.Find("ButtonAchievements").gameObject);
	}
	public virtual void OnResultsMenuHighscores()
	{
		StartCoroutine_Auto(SetState(State_Highscores,true));
		PunchButton(m_SheetResults.transform.Find("ButtonHighscores").gameObject);
	}
	public virtual void OnExit()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonExit").gameObject);
		AdmobHelpInstance.ShowQuitInterstitial();
		StartChartboostOutro();
	}
	public virtual void OnResultsMenuPostScore()
	{
		// Rejects an empty name or the placeholder itself, then writes the placeholder back as a
		// prompt.
		if (((SpriteText)m_SheetResults.transform.Find("Name/control_text").GetComponent(typeof(SpriteText))).Text == string.Empty || ((SpriteText)m_SheetResults.transform.Find("Name/control_text").GetComponent(typeof(SpriteText))).Text == "Enter name")
		{
			PlaySFXSound(m_ErrorSound);
			((SpriteText)m_SheetResults.transform.Find("Name/control_text").GetComponent(typeof(SpriteText))).Text = "Enter name";
		}
		else
		{
			StartCoroutine_Auto(PostScore());
		}
	}
	/// <summary>
	/// Hides the sheet controls and shows a status message. It then posts the name, zombie count
	/// and mode, and resumes once m_HSController.m_www is done.
	/// </summary>
	public virtual IEnumerator PostScore()
	{
		PlayWritingSound();
		m_SheetResults.transform.Find("Name").gameObject.SetActiveRecursively(false);
		m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActiveRecursively(false);
		m_SheetResults.transform.Find("ButtonAbort").gameObject.SetActiveRecursively(false);
		m_SheetResults.transform.Find("ButtonAchievements").gameObject.SetActiveRecursively(false);
		m_SheetResults.transform.Find("ButtonHighscores").gameObject.SetActiveRecursively(false);
		m_SheetResults.transform.Find("ButtonRetry").gameObject.SetActiveRecursively(false);
		m_SheetResults.transform.Find("Message").gameObject.SetActiveRecursively(true);
		((SpriteText)m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = "Posting score...";
		yield return new WaitForSeconds(0.2f);
		UITextField highscoreName = (UITextField)m_SheetResults.transform.Find("Name").GetComponent(typeof(UITextField));
		m_HSController.postScore(highscoreName.Text,m_iZombies,m_iMode);
		// Yielding the request object suspends the coroutine until the request finishes.
		yield return m_HSController.m_www;
		// On error, shows the message for 3 s and restores every hidden control so the player can
		// retry.
		if (!string.IsNullOrEmpty(m_HSController.m_www.error))
		{
			PlaySFXSound(m_ErrorSound);
			((SpriteText)m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = "There was an error posting the score to the server.";
			yield return new WaitForSeconds(3.0f);
			PlayWritingSound();
			m_SheetResults.transform.Find("Name").gameObject.SetActiveRecursively(true);
			m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActiveRecursively(true);
			m_SheetResults.transform.Find("ButtonAbort").gameObject.SetActiveRecursively(true);
			m_SheetResults.transform.Find("ButtonAchievements").gameObject.SetActiveRecursively(true);
			m_SheetResults.transform.Find("ButtonHighscores").gameObject.SetActiveRecursively(true);
			m_SheetResults.transform.Find("ButtonRetry").gameObject.SetActiveRecursively(true);
			m_SheetResults.transform.Find("Message").gameObject.SetActiveRecursively(false);
		}
		else
		{
			((SpriteText)m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = "Score posted!";
			yield return new WaitForSeconds(1.0f);
			// On success, points the highscore view at the online table for this mode before
			// switching to it.
			m_bScorePosted = true;
			m_iHighscoreMode = m_iMode;
			m_bHighscoreModeLocal = false;
			m_bDirectOnlineScore = true;
			StartCoroutine_Auto(SetState(State_Highscores,true));
		}
	}
	public virtual void OnResume()
	{
		StartCoroutine_Auto(HideSheet());
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonResume").gameObject);
	}
	public virtual void OnAbort()
	{
		// Unlike the results-sheet abort, the in-game abort also shows an interstitial.
		PlayVoiceSound(m_DoneVoices);
		StartCoroutine_Auto(SetState(State_MainMenu,true));
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonAbort").gameObject);
		AdmobHelpInstance.ShowInterstitial();

		if (m_iMode == Mode_Influence)
			StartCoroutine_Auto(StopWind());
	}
	public virtual void OnInGameMenuAchievements()
	{
		StartCoroutine_Auto(SetState(State_Achievements,true));
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonAchievements").gameObject);
	}
	public virtual void OnInGameMenuHighscores()
	{
		StartCoroutine_Auto(SetState(State_Highscores,true));
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonHighscores").gameObject);
	}
}
