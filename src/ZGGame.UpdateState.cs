/*
 * Runs the gameplay loop of ZGGame as a state machine keyed on m_iState. UpdateState is called
 * once per frame: it reads the mouse or touches to raise and lower the weapon, moves the crosshair
 * and rulers, charges a shot over the weapon's fire time and calls DoFire on release. It also
 * drives the grenade or bullet follow camera, the miss handling and the searching camera sway.
 * DoFire hides the aiming interface, spends ammo, resets the per-shot flags and starts the
 * StartBulletFlight coroutine. UpdatePhysicState advances the Influence-mode wind and, during the
 * bullet camera, turns key, mouse or touch input plus wind into rigidbody forces on the
 * projectile.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Boo.Lang.Runtime;

public partial class ZGGame : DTMonoBehaviour
{
	public virtual void UpdateState()
	{
		// The zombie search starts only once every message box is closed; the flag is cleared
		// first so the coroutine is started a single time.
		if(m_bWaitForSearchZombie && m_MessageBoxes.length == 0)
		{
			m_bWaitForSearchZombie = false;
			StartCoroutine(StartSearchZombie());
		}
		
		// The wind display is refreshed every frame from m_fWindStrength and m_fWindAngle, which
		// UpdatePhysicState recomputes in Influence mode.
		if(m_iMode == Mode_Influence)
		{
			OnWindStrengthUpdate(m_fWindStrength);
			OnWindAngleUpdate(m_fWindAngle);
		}
		
		UpdateTouches();
		
		if(m_iState == State_Aiming)
		{
			if(m_Weapon.GetState() == ZGWeapon.State_Down)
			{
				// With a mouse this check runs on every frame the gun is down, but with touch it
				// only passes on the frame the first left touch begins.
				if(!m_bIsTouch || (m_LeftTouches.length > 0 && GetLeftTouch(0).phase == TouchPhase.Began))
				{
					m_vNewPos = m_LeftTouches.length <= 0 ? Input.mousePosition : 
						new Vector3(GetLeftTouch(0).position.x, GetLeftTouch(0).position.y, 0);
					
					bool bAimingMode;
					if(m_bIsTouch)
					{
						m_vPressPos = new Vector3(m_fAimAreaPosX, m_fAimAreaPosX, m_Camera2D.nearClipPlane);
						
						// The new touch must lie within 1.25 times the maximum aiming extent of
						// the press point on both axes; for example, with m_fMaxTouchAimingX at
						// 100 it may be up to 125 pixels away horizontally.
						bAimingMode = Mathf.Abs(m_vNewPos.x - m_vPressPos.x) <= m_fMaxTouchAimingX * 1.25f &&
							Mathf.Abs(m_vNewPos.y - m_vPressPos.y) <= m_fMaxTouchAimingY * 1.25f;
					}
					else
					{
						m_vPressPos = new Vector3(m_Camera2D.pixelWidth/2.0f, m_Camera2D.pixelHeight/2.0f, 
							m_Camera2D.nearClipPlane);
						
						// With a mouse, the gun is raised by moving the pointer above
						// m_fGunDownPos, and lowered again below it (the check further down).
						bAimingMode = (m_vNewPos.y > m_fGunDownPos);
					}
	
					if(bAimingMode)
					{
						if(m_bIsTouch)
						{
							// On touch screens the menu, weapon-switch and weapon indicator
							// objects stay hidden while aiming, and are shown again when the gun
							// is lowered.
							m_ButtonMenu.gameObject.SetActiveRecursively(false);
							m_ButtonSwitchWeapon.gameObject.SetActiveRecursively(false);
							m_WeaponIndicator.gameObject.SetActiveRecursively(false);
						}

						SetAimZoom(true);
						
						if(m_bIsTouch)
						{
							m_FireArea.SetActiveRecursively(true);
							m_FireAreaFill.transform.localScale = m_FireAreaFill.transform.localScale.With(x: 0);	
						}

						m_Weapon.SetState(ZGWeapon.State_Aim);
						
						// The charge time and charging flag are reset each time the gun is raised,
						// so a new aim never starts with a partly charged shot.
						m_fFireTime = 0;
						m_bChargingWeapon = false;
						
						if(!m_PlayerInfo.m_bSeenFireTutorial || !m_PlayerInfo.m_bSeenNewFireTutorial)
						{
							if(m_bIsTouch)
								StartCoroutine(ShowTutorial(1));
							else
								StartCoroutine(ShowTutorial(1));
						}
						
						m_Crosshair.SetActiveRecursively(true);
	
						// The crosshair is positioned only after UpdateAimingValues, since the aim
						// values it needs are set there.
						UpdateAimingValues(true);
						UpdateCrosshair();
				
						m_RulerH.active = true;
						m_RulerV.active = true;
						
						m_RulerBarV.active = true;
						m_RulerBarH.active = true;
						
						m_RulerValueH.gameObject.active = true;
						m_RulerValueV.gameObject.active = true;
					}
				}
			}
			else if(m_Weapon.GetState() == ZGWeapon.State_Aim)
			{
				if(!m_bIsTouch || m_LeftTouches.length > 0)
				{
					m_vNewPos = m_LeftTouches.length <= 0 ? Input.mousePosition : 
						new Vector3(GetLeftTouch(0).position.x, GetLeftTouch(0).position.y, 0);
					
					bool bBackToCrosshair;
					if(m_bIsTouch)
					{
						// Touch aiming ends when m_vAimPos strays beyond 1.25 times the maximum
						// aiming extent from m_vPressPos on either axis, or when the first left
						// touch ends.
						bBackToCrosshair =
							(Mathf.Abs(m_vAimPos.x - m_vPressPos.x) > m_fMaxTouchAimingX * 1.25f ||
							Mathf.Abs(m_vAimPos.y - m_vPressPos.y) > m_fMaxTouchAimingY * 1.25f ||
							GetLeftTouch(0).phase == TouchPhase.Ended);
					}
					else
						bBackToCrosshair = m_vNewPos.y < m_fGunDownPos;
					
					if(bBackToCrosshair)
					{
						if(!m_PlayerInfo.m_bSeenAimTutorial || !m_PlayerInfo.m_bSeenNewAimTutorial)
						{
							if(m_bIsTouch)
								StartCoroutine(ShowTutorial(0));
							else
								StartCoroutine(ShowTutorial(0));
						}
						
						if(m_bIsTouch)
						{
							m_ButtonMenu.gameObject.SetActiveRecursively(true);
							m_ButtonSwitchWeapon.gameObject.SetActiveRecursively(true);
							m_WeaponIndicator.gameObject.SetActiveRecursively(false);
							UpdateWeaponIndicator();
						}
	
						SetAimZoom(false);
						m_FireArea.SetActiveRecursively(false);
						
						// Lowering undoes the raise steps above: zoom off, fire area and crosshair
						// hidden, rulers and ruler values deactivated.
						m_Weapon.SetState(ZGWeapon.State_Down);
						
						m_Crosshair.SetActiveRecursively(false);
						
						m_RulerH.active = false;
						m_RulerV.active = false;
						
						m_RulerBarV.active = false;
						m_RulerBarH.active = false;
						
						m_RulerValueH.gameObject.active = false;
						m_RulerValueV.gameObject.active = false;
					}
					else
					{
						// Touch passes false here, while the first aim frame above always
						// passes true.
						UpdateAimingValues(!m_bIsTouch);
						UpdateCrosshair();
						
						// Ruler positions scale the aim by the bar range and inch ratio; with
						// m_fAimX 0.5, range 2 and ratio 1, the horizontal bar goes to x 1 and its
						// value label to x 0.5.
						m_RulerBarH.transform.position = m_RulerBarH.transform.position.With(x: m_fAimX * m_fRulerBarHRange * m_fInchRatio);
						m_RulerBarV.transform.position = m_RulerBarV.transform.position.With(y: m_fAimY * m_fRulerBarYRange * m_fInchRatio);
						
						m_RulerValueH.transform.position = m_RulerValueH.transform.position.With(x: m_fAimX * m_fRulerBarHRange * m_fInchRatio - 0.5f * m_fInchRatio);
						m_RulerValueV.transform.position = m_RulerValueV.transform.position.With(y: m_fAimY * m_fRulerBarYRange * m_fInchRatio + 0.1f * m_fInchRatio);
						
						m_RulerValueH.Text = GetFormatedAimValue(m_fAimX);
						m_RulerValueV.Text = GetFormatedAimValue(m_fAimY);
						
						// The weapon gets the same aim values that the rulers show.
						m_Weapon.SetAiming(m_fAimX, m_fAimY);
					}
				}
			}

			// This is checked after the raise logic above, so a weapon raised this frame can start
			// charging within the same frame.
			if (m_Weapon.GetState() == ZGWeapon.State_Aim)
			{
				// Mouse input counts while the button is held or on its release frame; on touch
				// screens any right touch counts.
				if ((!m_bIsTouch && (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))) ||
					m_RightTouches.length > 0)
				{
					bool bTouchInsideFirearea = true;
					Vector3 vPos = m_RightTouches.length <= 0 ? Input.mousePosition : 
						new Vector3(GetRightTouch(0).position.x, GetRightTouch(0).position.y, 0);
					
					if(m_bIsTouch)
					{
						//Check for Touching the Firearea
						vPos = m_Camera2D.WorldToScreenPoint(m_FireArea.transform.position);
						bTouchInsideFirearea = 
							Mathf.Abs(vPos.x - m_vFirePos.x) <= m_fMaxTouchFireX * 1.25f && 
							Mathf.Abs(vPos.y - m_vFirePos.y) <= m_fMaxTouchFireY * 1.25f;
					}
					
					if(bTouchInsideFirearea)
					{
						if (Input.GetMouseButtonDown(0) || 
							(m_RightTouches.length > 0 && GetRightTouch(0).phase == TouchPhase.Began))
						{
							m_Weapon.StartFire();
							
							if(m_Weapon.m_fFireTime != 0 && !m_bIsTouch)
							{
								m_FireArea.SetActiveRecursively(true);
								m_FireAreaFill.transform.localScale = m_FireAreaFill.transform.localScale.With(x: 0);		
							}
							m_bChargingWeapon = true;
						}
						
						// The charge grows by frame time and is capped at the weapon's fire time,
						// so it can equal the threshold used below but never exceed it.
						m_fFireTime = Mathf.Min(m_fFireTime + Time.deltaTime, m_Weapon.m_fFireTime);
					}
					
					// The bend is the charge fraction; for example, with a fire time of 1.5
					// seconds, 0.75 seconds of charge gives 0.5. The fill bar shows this for every
					// weapon except the rifle, which always shows 0.
					float fBend = m_fFireTime / m_Weapon.m_fFireTime;
					m_FireAreaFill.transform.localScale = m_FireAreaFill.transform.localScale.With(x: (m_Weapon != m_Rifle) ? fBend : 0);
					
					if (m_Weapon == m_Bow)
						m_Bow.SetBend(fBend);
					
					// A fully charged shot leaves in the frame the button or right touch is
					// released. With no ammo left, the in-game gift is offered instead.
					if (m_fFireTime >= m_Weapon.m_fFireTime && (Input.GetMouseButtonUp(0) ||
						(m_RightTouches.length > 0 && GetRightTouch(0).phase == TouchPhase.Ended)) &&
						m_PlayerInfo.m_ammos > 0)
					{
						DoFire();
					}
					else if (m_fFireTime >= m_Weapon.m_fFireTime && (Input.GetMouseButtonUp(0) ||
						(m_RightTouches.length > 0 && GetRightTouch(0).phase == TouchPhase.Ended)) &&
						m_PlayerInfo.m_ammos <= 0)
					{
						StartCoroutine(OnGiftIngame());
					}
				}
				// A release before full charge fires on the next frame with the charge reached; with
				// no ammo left the gift is offered instead.
				else if(m_bChargingWeapon && m_PlayerInfo.m_ammos > 0)
				{
					DoFire();
				}
				else if(m_bChargingWeapon)
				{
					StartCoroutine(OnGiftIngame());
				}
			}
		}
		else if(m_iState == State_InfluenceTutorial)
		{
			// While the tutorial waits, the bullet spins steadily until any movement key, mouse
			// press or active left touch moves the game to the bullet camera.
			m_fBulletAngle += m_fBulletRotationSpeed * Time.deltaTime;
			m_Bullet.transform.Find("Bullet").localRotation = Quaternion.Euler(0, 0, m_fBulletAngle);
			
			//Check if we move/click in TUTORIAL, only then we get to continue
			bool bInput = Input.GetKey("w") || Input.GetKey("a") || Input.GetKey("s") ||Input.GetKey("d") ||
				Input.GetKey("up") || Input.GetKey("left") || Input.GetKey("down") || Input.GetKey("right") ||
				Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) ||
				(m_LeftTouches.length > 0 && GetLeftTouch(0).phase != TouchPhase.Ended &&
				GetLeftTouch(0).phase != TouchPhase.Canceled);
			
			if(bInput)
			{
				StartCoroutine(ShowTutorial(-1));
				SetState(State_BulletCam);		
			}
		}
		else if(m_iState == State_BulletCam)
		{
			if(m_Weapon == m_Grenade)
			{
				m_fBulletTime += Time.deltaTime;
				
				// The grenade camera follows the projectile until the third bounce.
				m_bFollowingBullet = m_iGrenadeBounce < 3;
				
				if(m_iGrenadeBounce >= 1)
					m_fGrenadeBounceTime += Time.deltaTime;
				
				Vector3 v1 = m_Player.transform.position;
				Vector3 v2 = m_Zombie.transform.position;
				v2.y = v1.y;
				
				Vector3 v3 = m_Camera.transform.position;
				v3.y = v1.y;
				
				// f is the camera's horizontal distance from the player relative to the zombie's,
				// capped at 1; the offset then scales from 1 to 6 times and rises up to 5 units as
				// the camera nears the zombie.
				float f = Mathf.Min((v3-v1).magnitude / (v2-v1).magnitude, 1);
				
				m_Camera.transform.position = m_GrenadeProjectile.transform.position + 
					RotateFromViewAngle(m_vBulletCamOffset) * (1 + f * 5) + new Vector3(0, 5, 0) * f;
	
				m_SkyBox.transform.position = m_Camera.transform.position;
				
				// After the third bounce and more than 4 seconds of bounce time, the grenade timer
				// stops and neither the explosion nor the return to aiming below can happen in
				// this branch.
				if(m_iGrenadeBounce >= 3 && m_fGrenadeBounceTime > 4)
				{
					//Do nothing
				}
				else
				{
					m_fGrenadeTimer += Time.deltaTime;
					
					// The explosion fires once, 0.5 seconds into the timer, guarded by
					// m_bGrenadeExploded; it sits at the grenade's x and z but keeps its own
					// height.
					if(m_fGrenadeTimer >= 0.5f && !m_bGrenadeExploded)
					{
						PlaySFXSound(m_GrenadeSounds);
						
						m_Explosion.gameObject.SetActiveRecursively(true);
						m_Explosion.PlayAnim("explode");
						
						m_Explosion.transform.position = m_Explosion.transform.position.With(x: m_GrenadeProjectile.transform.position.x);
						m_Explosion.transform.position = m_Explosion.transform.position.With(z: m_GrenadeProjectile.transform.position.z);
			
						m_Explosion.transform.rotation = m_Player.transform.rotation;
						
						m_GrenadeProjectile.SetActiveRecursively(false);
						m_GrenadeLight.gameObject.SetActiveRecursively(false);
	
						PunchCameraPositionExplosion();
						
						m_bGrenadeExploded = true;
						DealGrenadeDamage();
						
						StartCoroutine(SpawnExplosionDirt());
					}
					
					// At 3 seconds on the timer the game leaves the grenade camera for
					// State_BackToAiming.
					if(m_fGrenadeTimer >= 3)
					{
						SetState(State_BackToAiming);
					}
				}
			}
			else
			{
				// The rifle bullet spins at a constant rate, while other bullets take their angle
				// from Perlin noise over time, from 0 to about 360 degrees.
				if(m_Weapon == m_Rifle)
					m_fBulletAngle += m_fBulletRotationSpeed * Time.deltaTime;
				else
					// Perlin is more random and natural at the same time!
					m_fBulletAngle = Mathf.PerlinNoise(Time.time * 0.6f, 0) * 360;
				
				m_Bullet.transform.Find("Bullet").localRotation = Quaternion.Euler(0, 0, m_fBulletAngle);
				
				bool bOldFollow = m_bFollowingBullet;
				// The camera keeps following while it stays within the zombie's distance from
				// m_vCameraPos plus 50 units and above a height of 1.
				m_bFollowingBullet = ((m_Camera.transform.position - m_vCameraPos).magnitude < (m_Zombie.transform.position - m_vCameraPos).magnitude + 50) && m_Camera.transform.position.y > 1;
				
				if(m_bFollowingBullet)
				{
					m_Camera.transform.position = m_Bullet.transform.position + RotateFromViewAngle(m_vBulletCamOffset);
					m_SkyBox.transform.position = m_Camera.transform.position;
				} 
				else
				{
					if(m_iTutorial != -1)
						StartCoroutine(ShowTutorial(-1));
					
					m_bInfluenceIndicatorVisible = false;
					m_InfluenceIndicator.GetComponent<Renderer>().material.color = m_InfluenceIndicator.GetComponent<Renderer>().material.color.With(a: 0);				
					
					m_fBulletTime += Time.deltaTime;
					// m_fBulletTime grows only on frames with no follow, so a miss is booked after
					// more than one second of them; the achievement is granted only if not already
					// completed.
					if(m_fBulletTime > 1)
					{
						m_Zombie.ResumeAnim();
						if(!RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.MissZombie]))
							CompleteAchievement(ZGAchievement.MissZombie);
						m_iZombiesInARow = 0;
						m_bMissedAShot = true;
					
						// In these modes a bullet is spent only on a miss. DoFire skips them
						// when firing, so each shot costs one bullet in every mode.
						if(m_iMode == Mode_BodyParts || m_iMode == Mode_Influence ||
							m_iMode == Mode_Hardcore)
						{
							m_iBullets --;
							UpdateCountLabels();
						}
						
						m_Bullet.SetActiveRecursively(false);
						SetState(State_BackToAiming);
					}
					else
						m_Zombie.ResumeAnim();
				}
				
				// The bullet sound switches to the fly-away sound once, on the frame the camera
				// stops following.
				if(bOldFollow && !m_bFollowingBullet)
				{
					m_BulletSound.Stop();
					PlaySFXSound(m_BulletAwaySound);
				}
			}
		}
		else if(m_iState == State_Searching)
		{
			if (m_bDoCameraNoise)
			{
				m_fCamNoiseValue += Time.deltaTime;
				// The sway strength rises by 1 per second and is capped at 1, so noise fades in
				// rather than jumping.
				m_fCamNoiseStrength = Mathf.Min(m_fCamNoiseStrength + Time.deltaTime * 1, 1);
				
				// Perlin values near 0 to 1 are shifted and doubled to about -1 to 1, then scaled
				// by the per-axis noise angle and current strength.
				Quaternion qCamNoise = Quaternion.Euler(
					(Mathf.PerlinNoise(m_fCamNoiseValue * m_vCameraNoiseSpeed.x, 0) - 0.5f) * 2 * m_vCameraNoise.x * m_fCamNoiseStrength, 
					(Mathf.PerlinNoise(m_fCamNoiseValue * m_vCameraNoiseSpeed.y, 0) - 0.5f) * 2 * m_vCameraNoise.y * m_fCamNoiseStrength,
					0);
				
				// The noise is applied on top of m_qBaseCamRot each frame, so it never
				// accumulates.
				m_Camera.transform.rotation = m_qBaseCamRot * qCamNoise;
			}
		}
		
		// The skybox turns 1 degree per second about world Y in every state.
		m_SkyBox.transform.Rotate(new Vector3(0, 1 * Time.deltaTime, 0), Space.World);
	}
	
	/// <summary>
	/// Order matters here: the aiming interface is hidden and the zombie animation stopped before
	/// the flight starts; the miss path in UpdateState resumes that animation.
	/// </summary>
	public virtual void DoFire()
	{
		SetAimZoom(false);
		
		m_FireArea.SetActiveRecursively(false);
		m_Crosshair.SetActiveRecursively(false);
		
		m_Weapon.SetState(ZGWeapon.State_Fire);
		if(m_Weapon == m_Grenade)
			PlayVoiceSound(m_GrenadeThrowGrunts);
		
		m_Zombie.StopAnim();
		
		m_RulerH.active = false;
		m_RulerV.active = false;
		
		m_RulerBarV.active = false;
		m_RulerBarH.active = false;
		
		m_RulerValueH.gameObject.active = false;
		m_RulerValueV.gameObject.active = false;

		m_LabelB.gameObject.SetActiveRecursively(false);
		m_ValueB.gameObject.SetActiveRecursively(false);
		
		m_LabelA.gameObject.SetActiveRecursively(false);
		m_ValueA.gameObject.SetActiveRecursively(false);
		
		m_BodyPartLabel.gameObject.SetActiveRecursively(false);
		
		PunchCameraPosition(true);
		
		// Bullets drop here only when m_iBullets is at least 0 and the mode is not BodyParts,
		// Influence or Hardcore; a value of -1 or less is left unchanged.
		if(m_iBullets > -1 &&
			m_iMode != Mode_BodyParts && m_iMode != Mode_Influence &&
			m_iMode != Mode_Hardcore)
			m_iBullets --;
		
		// Ammo goes down by one but never below zero: 3 becomes 2, 0 stays 0.
		m_PlayerInfo.m_ammos = m_PlayerInfo.m_ammos-1 < 0 ? 0 : m_PlayerInfo.m_ammos-1;
		UpdateCountLabels();
		
		// The per-shot flags are cleared before the flight coroutine starts, so hit and influence
		// results come only from this shot.
		m_bZombieHit = false;
		m_bZombieTouched = false;
		m_bUsedInfluence = false;
		m_bBulletCollided = false;
		// Firing marks all aim and fire tutorials as seen, so UpdateState no longer starts them.
		m_PlayerInfo.m_bSeenAimTutorial = true;
		m_PlayerInfo.m_bSeenFireTutorial = true;
		
		m_PlayerInfo.m_bSeenNewAimTutorial = true;
		m_PlayerInfo.m_bSeenNewFireTutorial = true;
		
		// Clearing the charge flag keeps the charging branch of UpdateState from calling DoFire
		// again on the next frame.
		m_bChargingWeapon = false;
	
		StartCoroutine(StartBulletFlight());
		
		NativeInterfaceHelper.DoShoot();
	}
	
	/// <summary>
	/// Time advances by Time.fixedDeltaTime, so wind and forces change per call instead of per
	/// rendered frame.
	/// </summary>
	public virtual void UpdatePhysicState()
	{
		if(m_iMode == Mode_Influence)
		{
			// Wind angle and strength follow separate Perlin noise tracks, so both drift smoothly;
			// strength stays roughly between the minimum and maximum.
			m_fVaryingWindAngleValue += Time.fixedDeltaTime * m_fVaryingWindAngleSpeed;
			m_fWindAngle = 
				Mathf.PerlinNoise(m_fVaryingWindAngleValue, 0) * 360;
	
			m_fVaryingWindStrengthValue += Time.fixedDeltaTime * m_fVaryingWindStrengthSpeed;
			m_fWindStrength = m_fMinWindStrength + Mathf.PerlinNoise(m_fVaryingWindStrengthValue, 0) * (m_fMaxWindStrength - m_fMinWindStrength);
			
			// The 90 degree shift makes angle 0 point along +z: cos 90 is 0 and sin 90 is 1,
			// giving (0, 0, strength).
			m_vWind = new Vector3(Mathf.Cos((m_fWindAngle+90) * Mathf.Deg2Rad) * m_fWindStrength, 
				0, Mathf.Sin((m_fWindAngle+90) * Mathf.Deg2Rad) * m_fWindStrength);
		}
		
		if(m_iState == State_BulletCam)
		{
			Vector3 v0 = m_InfluenceArea.transform.position;
			
			bool bInput = Input.GetKey("w") || Input.GetKey("a") || Input.GetKey("s") || Input.GetKey("d") ||
				Input.GetKey("up") || Input.GetKey("left") || Input.GetKey("down") || Input.GetKey("right") ||
				Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) ||
				(Input.touchCount > 0 && Input.GetTouch(0).phase != TouchPhase.Ended &&
				Input.GetTouch(0).phase != TouchPhase.Canceled);
			
			//Check if the movement is happening within the firearea
			if(m_bFollowingBullet && !m_bBulletCollided && m_iMode != Mode_Hardcore)
			{
				if(bInput)
				{
					Vector3 vPos = new Vector3();
				
					if(!m_bIsTouch)
					{
						if(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
						{
							vPos = Input.mousePosition;
							vPos = m_Camera2D.ScreenToWorldPoint(vPos);
						}
						else if(Input.GetKey("w") || Input.GetKey("a") || Input.GetKey("s") || Input.GetKey("d") ||
							Input.GetKey("up") || Input.GetKey("left") || Input.GetKey("down") || Input.GetKey("right"))
						{
							// Keys build a direction in screen space; w with d gives (1, 1, 0),
							// while opposite keys cancel to zero and steer nothing.
							if(Input.GetKey("w") || Input.GetKey("up"))
								vPos.y ++;
							
							if(Input.GetKey("a") || Input.GetKey("left"))
								vPos.x --;
							
							if(Input.GetKey("s") || Input.GetKey("down"))
								vPos.y --;
							
							if(Input.GetKey("d") || Input.GetKey("right"))
								vPos.x ++;
						}
					}
					else if(m_bIsTouch)
					{
						vPos = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
						vPos = m_Camera2D.ScreenToWorldPoint(vPos);					
					
						// Only touches at a positive world x steer, measured from the influence
						// area; its z is copied first so the difference stays in the screen plane.
						if(vPos.x > 0)
						{
							v0.z = vPos.z;
							vPos -= v0;
						}
						else
							vPos = Vector3.zero;
					}
					
					vPos.z = 0;
					// z is cleared before normalizing so the direction stays in the screen plane;
					// a zero vector hides the indicator instead of steering.
					if(vPos != Vector3.zero)
					{
						if(m_bIsTouch)
							m_InfluenceArrow.SetActiveRecursively(true);
						
						vPos.Normalize();
						
						Vector3 vInputDir = RotateFromViewAngle(vPos);
						
						Vector3 v1 = m_Zombie.transform.position;
						v1.y = 0;
						
						Vector3 v2 = m_Weapon != m_Grenade ? m_Bullet.transform.position : m_GrenadeProjectile.transform.position;
						v2.y = 0;
						
						float fInfluenceStrength = 1;
						// The push grows as the projectile nears the zombie: at the spawn distance
						// the factor is 1, at half of it with a bonus of 0.5 it is 1.25.
						fInfluenceStrength += (1 - (v2 - v1).magnitude / m_fSpawnDistance) * m_fInfluenceCloseBonus;
						
						Vector3 vDir = vInputDir * m_fInfluenceStrength * fInfluenceStrength;
						
						if(m_Weapon == m_Grenade)
						{
							// After the third bounce the grenade no longer takes steering forces.
							if(m_iGrenadeBounce < 3)
								m_GrenadeProjectile.GetComponent<Rigidbody>().AddForce(vDir);
						}
						else
						{
							m_Bullet.GetComponent<Rigidbody>().AddForce(vDir);
						}
						
						
						m_bUsedInfluence = true;
						
						m_bInfluenceIndicatorVisible = true;
						
						// The angle comes from the normalized x with the quadrant fixed by y; (0,
						// -1) gives 360 minus 90, that is 270 degrees.
						float fAngle = (vPos.y >= 0 ? Mathf.Acos(vPos.x) : Mathf.PI*2 - Mathf.Acos(vPos.x)) * Mathf.Rad2Deg;
	
						m_InfluenceIndicator.parent.rotation = m_InfluenceIndicator.parent.rotation.With(z: fAngle);
						
						float fArrowAngle = m_InfluenceIndicator.parent.rotation.eulerAngles.z + 90;
						m_InfluenceArrow.transform.rotation = 
							m_InfluenceArrow.transform.rotation.With(z: fArrowAngle);
					}
					else
					{
						m_bInfluenceIndicatorVisible = false;
						m_InfluenceIndicator.GetComponent<Renderer>().material.color = m_InfluenceIndicator.GetComponent<Renderer>().material.color.With(a: 0);
					}
				}
				else
				{
					m_InfluenceArrow.SetActiveRecursively(false);
					m_bInfluenceIndicatorVisible = false;
					m_InfluenceIndicator.GetComponent<Renderer>().material.color = m_InfluenceIndicator.GetComponent<Renderer>().material.color.With(a: 0);				
				}
				
				// Wind is rotated into the view and scaled by m_fWindStrengthRatio each call, then
				// added to whichever projectile is in flight.
				Vector3 vWind = RotateFromViewAngle(m_vWind) * m_fWindStrengthRatio;
				
				if(m_Weapon == m_Grenade)
				{
					if(m_iGrenadeBounce < 3)
					{
						m_GrenadeProjectile.GetComponent<Rigidbody>().AddForce(vWind);
							
						if(m_Weapon == m_Rifle)
						{
							//Dampen Movement
							if(m_GrenadeProjectile.GetComponent<Rigidbody>().velocity.magnitude >= 30)
							{
								Vector3 vResult = RotateFromViewAngle(new Vector3(0, 0, 10));
								m_GrenadeProjectile.GetComponent<Rigidbody>().AddForce(vResult);
							}
							else if(m_GrenadeProjectile.GetComponent<Rigidbody>().velocity.magnitude < 10)
							{
								Vector3 vResult = RotateFromViewAngle(new Vector3(0, 0, 2));
								m_GrenadeProjectile.GetComponent<Rigidbody>().AddForce(vResult);
							}
						}
					}
				}
				else
				{
					m_Bullet.GetComponent<Rigidbody>().AddForce(vWind);
					
					//Dampen Movement
					if(m_Bullet.GetComponent<Rigidbody>().velocity.magnitude >= 30)
					{
						Vector3 vResult = RotateFromViewAngle(new Vector3(0, 0, 10));
						m_Bullet.GetComponent<Rigidbody>().AddForce(vResult);
					}
				}
			}
		}
	}
	
	public virtual string GetFormatedAimValue(float fAim)
	{
		// The aim fraction is shown as a percentage without its sign and with one decimal; 0.523
		// gives "52.3", -0.25 gives "25.0", and 1 gives "100" once the trailing ".0" is dropped.
		string s = (Mathf.Abs(fAim)* 100).ToString("0.0");
		if(s == "100.0")
			s = "100";
		return s;
	}
}
