/*
 * A grenade weapon whose local position and rotation are driven each frame by Update while it is
 * down or aiming, blending a Perlin-noise idle bob with an aim pose offset by the aim input.
 * SetState switches the shared m_iState and starts the tweens and sounds for holstering, drawing
 * and throwing. In other states Update leaves the transform alone, so iTween can move it.
 * m_fIdleAimRatio is shared by Update, SetState and Draw and sets how far the pose sits between
 * idle (0) and aim (1).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGGrenade : ZGWeapon
{
	public Vector2 m_vIdlePos;
	public float m_fIdleRot;
	public Vector2 m_vAimPos;
	public float m_fAimRot;
	public Vector2 m_vAimOffset;
	public float m_fAimRotationOffset;
	public float m_fAimRotationOffsetX;
	public Vector2 m_vFirePos;
	public float m_fFireRotation;
	public Vector2 m_vIdleBob;
	public float m_fIdleBobRot;
	public Vector2 m_vHolsteredPos;
	public float m_fHolsteredRotation;
	public AudioClip m_EquipSound;
	public AudioClip m_AimSound;
	public AudioClip m_PullSound;
	public AudioClip m_ThrowSound;
	public DTFlashAnimator2 m_Anim;
	/// <summary>
	/// Running time fed to Perlin noise for the idle bob; Draw resets it to 0.
	/// </summary>
	private float m_fIdleValue;
	private float m_fCurrentIdleX;
	private float m_fCurrentIdleY;
	private float m_fCurrentIdleRot;
	private float m_fCurrentAimX;
	private float m_fCurrentAimY;
	private float m_fCurrentAimRot;
	/// <summary>
	/// Blend factor clamped to 0..1, where 0 is the idle pose and 1 is the aim pose.
	/// </summary>
	private float m_fIdleAimRatio;
	private float m_fBend;
	public override void Start()
	{
		Reset(true);
	}
	/// <summary>
	/// Snaps straight to the holstered pose with no tween; when not holstered, Update moves the
	/// transform from the next frame on.
	/// </summary>
	public override void Reset(bool bHolstered)
	{
		m_fAimX = 0;
		m_fAimY = 0;
		m_fIdleAimRatio = 0;
		if (bHolstered) {
			m_iState = ZGWeapon.State_Holstered;
			Vector3 vPos = transform.localPosition;
			vPos.x = m_vHolsteredPos.x;
			vPos.y = m_vHolsteredPos.y;
			transform.localPosition = vPos;
			Quaternion qRot = transform.localRotation;
			qRot.eulerAngles = new Vector3(0, 0, m_fHolsteredRotation);
			transform.localRotation = qRot;
		} else {
			m_iState = ZGWeapon.State_Down;
		}
		m_Anim.PlayAnim("idle");
	}
	public override void Update()
	{
		bool bIdling;
		bool bAiming;
		bIdling = m_iState == ZGWeapon.State_Down;
		bAiming = m_iState == ZGWeapon.State_Aim;
		// Only the down and aim states let Update write the transform; holster, draw and fire are
		// left to their tweens.
		if (bIdling || bAiming) {
			m_fIdleValue += Time.deltaTime;
			// Perlin noise is roughly 0..1, so (n - 0.5) * 2 gives about -1..1 scaled by the bob
			// amount. The axes use different rates (0.2, 0.27, 0.17), so they don't move in step.
			m_fCurrentIdleX = m_vIdlePos.x + (Mathf.PerlinNoise(m_fIdleValue * 0.2f, 0) - 0.5f) * 2 * m_vIdleBob.x;
			m_fCurrentIdleY = m_vIdlePos.y + (Mathf.PerlinNoise(m_fIdleValue * 0.27f, 0) - 0.5f) * 2 * m_vIdleBob.y;
			m_fCurrentIdleRot = m_fIdleRot + (Mathf.PerlinNoise(m_fIdleValue * 0.17f, 0) - 0.5f) * 2 * m_fIdleBobRot;
			m_fCurrentAimX = m_vAimPos.x + m_fAimX * m_vAimOffset.x;
			m_fCurrentAimY = m_vAimPos.y + m_fAimY * m_vAimOffset.y;
			// Aim rotation grows with both aim axes, e.g. m_fAimY = 1 with a rotation offset of 10
			// adds 10 degrees to m_fAimRot.
			m_fCurrentAimRot = m_fAimRot + m_fAimY * m_fAimRotationOffset + m_fAimX * m_fAimRotationOffsetX;
			if (m_iState == ZGWeapon.State_Down) {
				// The ratio changes by 10 per second, so a full switch between idle and aim takes
				// 0.1 s; at 60 fps each frame moves it about 0.167, which is six frames.
				m_fIdleAimRatio = Mathf.Max(m_fIdleAimRatio - Time.deltaTime * 10, 0);
			} else if (m_iState == ZGWeapon.State_Aim) {
				m_fIdleAimRatio = Mathf.Min(m_fIdleAimRatio + Time.deltaTime * 10, 1);
			}
			Vector3 vPos = transform.localPosition;
			vPos.x = Mathf.Lerp(m_fCurrentIdleX, m_fCurrentAimX, m_fIdleAimRatio);
			vPos.y = Mathf.Lerp(m_fCurrentIdleY, m_fCurrentAimY, m_fIdleAimRatio);
			transform.localPosition = vPos;
			Quaternion qRot = transform.localRotation;
			// DeltaAngle takes the shortest signed difference, so blending from 350 to 10 degrees
			// turns 20 degrees, not 340.
			qRot.eulerAngles = new Vector3(0, 0, m_fCurrentIdleRot + m_fIdleAimRatio * Mathf.DeltaAngle(m_fCurrentIdleRot, m_fCurrentAimRot));
			transform.localRotation = qRot;
		}
	}
	public override void SetState(int iState)
	{
		m_iState = iState;
		if (m_iState == ZGWeapon.State_Holstered) {
			ZGGame.GetInstance().PlaySFXSound(m_EquipSound);
			// Holstering tweens to the holstered pose over 0.5 s; Update has stopped driving the
			// transform, so the tween runs undisturbed.
			iTween.MoveTo(gameObject, iTween.Hash("x", m_vHolsteredPos.x, "y", m_vHolsteredPos.y, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
			iTween.RotateTo(gameObject, iTween.Hash("z", m_fHolsteredRotation, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		} else if (m_iState == ZGWeapon.State_Draw) {
			StartCoroutine_Auto(Draw());
		} else if (m_iState == ZGWeapon.State_Aim) {
			ZGGame.GetInstance().PlaySFXSound(m_AimSound);
		} else if (m_iState == ZGWeapon.State_Down) {
			ZGGame.GetInstance().PlaySFXSound(m_AimSound);
		} else if (m_iState == ZGWeapon.State_Fire) {
			ZGGame.GetInstance().PlaySFXSound(m_ThrowSound);
			// MoveFrom and RotateFrom jump to the fire pose and ease back to the current pose over
			// 0.5 s.
			iTween.MoveFrom(gameObject, iTween.Hash("x", m_vFirePos.x, "y", m_vFirePos.y, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
			iTween.RotateFrom(gameObject, iTween.Hash("z", m_fFireRotation, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
			// The ratio is set to the aim end, so when the state later returns to down, Update
			// eases from the aim pose rather than jumping from idle.
			m_fIdleAimRatio = 1;
		}
	}
	/// <summary>
	/// The state becomes Down only after the 0.25 s tween, so Update doesn't fight the tween
	/// meanwhile; a state set during the tween stays.
	/// </summary>
	public override IEnumerator Draw()
	{
		ZGGame.GetInstance().PlaySFXSound(m_EquipSound);
		// Resetting the noise time and ratio makes Update start from the plain idle pose once the
		// draw ends.
		m_fIdleValue = 0;
		m_fIdleAimRatio = 0;
		iTween.MoveTo(gameObject, iTween.Hash("x", m_vIdlePos.x, "y", m_vIdlePos.y, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		iTween.RotateTo(gameObject, iTween.Hash("z", m_fIdleRot, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		yield return new WaitForSeconds(0.25f);
		if (m_iState == ZGWeapon.State_Draw)
			m_iState = ZGWeapon.State_Down;
	}
	public override int GetState()
	{
		return m_iState;
	}
	/// <summary>
	/// The values are only stored here; Update reads them on later frames while down or aiming.
	/// </summary>
	public override void SetAiming(float fX, float fY)
	{
		m_fAimX = fX;
		m_fAimY = fY;
	}
	/// <summary>
	/// Starts the charge animation and pull sound without changing the state.
	/// </summary>
	public override void StartFire()
	{
		m_Anim.PlayAnim("charge");
		ZGGame.GetInstance().PlaySFXSound(m_PullSound);
	}
}
