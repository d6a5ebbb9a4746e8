using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A weapon in the player's view, as the rifle and the bow use it: holstered, drawn, held down,
/// raised to aim (offset by the aim), fired with a kick. Poses are local x, y and a z rotation.
/// </summary>
[System.Serializable]
public class ZGWeapon : DTMonoBehaviour
{
	public static int State_Holstered = 0;
	public static int State_Draw = 1;
	public static int State_Down = 2;
	public static int State_Aim = 3;
	public static int State_Fire = 4;
	public int m_iState;
	public float m_fAimX;
	public float m_fAimY;
	/// <summary>
	/// Seconds of charge a shot needs; 0 fires on release.
	/// </summary>
	public float m_fFireTime = 1;
	public Vector2 m_vHolsterPosition = new Vector2(0, -3);
	public float m_fHolsterRotation;
	public Vector2 m_vDownPosition = new Vector2(0, -1);
	public float m_fDownRotation;
	public Vector2 m_vAimPosition;
	public float m_fAimRotation;
	/// <summary>
	/// Offset of the aim pose at an aim of ±1 on each axis.
	/// </summary>
	public Vector2 m_vAimRange = new Vector2(0.5f, 0.5f);
	public Vector3 m_vKick = new Vector3(0, 0.2f, 0);
	/// <summary>
	/// Units (and degrees) per second at which the weapon follows its pose.
	/// </summary>
	public float m_fPoseSpeed = 10;
	public AudioClip m_DrawSound;
	public AudioClip m_RaiseSound;
	public AudioClip m_ChargeSound;
	public AudioClip m_FireSound;
	public override void Start()
	{
		Reset(true);
	}
	/// <summary>
	/// Holstered snaps to the holster pose; otherwise the weapon is down and Update brings it
	/// there.
	/// </summary>
	public virtual void Reset(bool bHolstered)
	{
		m_fAimX = 0;
		m_fAimY = 0;
		if (bHolstered) {
			m_iState = State_Holstered;
			transform.localPosition = new Vector3(m_vHolsterPosition.x, m_vHolsterPosition.y, transform.localPosition.z);
			transform.localEulerAngles = new Vector3(0, 0, m_fHolsterRotation);
		} else {
			m_iState = State_Down;
		}
	}
	/// <summary>
	/// Down and aim move the weapon toward their pose; the other states are left to the tweens.
	/// </summary>
	public override void Update()
	{
		Vector2 vPos;
		float fRot;
		if (m_iState == State_Down) {
			vPos = m_vDownPosition;
			fRot = m_fDownRotation;
		} else if (m_iState == State_Aim) {
			vPos = new Vector2(m_vAimPosition.x + m_fAimX * m_vAimRange.x, m_vAimPosition.y + m_fAimY * m_vAimRange.y);
			fRot = m_fAimRotation;
		} else {
			return;
		}
		Vector3 vLocal = transform.localPosition;
		vLocal.x = Maths.DeltaInterpolateTo(vLocal.x, vPos.x, Time.deltaTime, m_fPoseSpeed);
		vLocal.y = Maths.DeltaInterpolateTo(vLocal.y, vPos.y, Time.deltaTime, m_fPoseSpeed);
		transform.localPosition = vLocal;
		float fCurrentRot = transform.localEulerAngles.z;
		fRot = fCurrentRot + Mathf.DeltaAngle(fCurrentRot, fRot);
		transform.localEulerAngles = new Vector3(0, 0, Maths.DeltaInterpolateTo(fCurrentRot, fRot, Time.deltaTime, m_fPoseSpeed * 10));
	}
	public virtual void SetState(int iState)
	{
		m_iState = iState;
		if (iState == State_Holstered) {
			PlaySound(m_DrawSound);
			iTween.MoveTo(gameObject, iTween.Hash("x", m_vHolsterPosition.x, "y", m_vHolsterPosition.y, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
			iTween.RotateTo(gameObject, iTween.Hash("z", m_fHolsterRotation, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		} else if (iState == State_Draw) {
			StartCoroutine_Auto(Draw());
		} else if (iState == State_Aim) {
			PlaySound(m_RaiseSound);
		} else if (iState == State_Fire) {
			PlaySound(m_FireSound);
			iTween.PunchPosition(gameObject, iTween.Hash("amount", m_vKick, "time", 0.5f));
		}
	}
	/// <summary>
	/// Brings the weapon up to its down pose in 0.25 s; it counts as down only then.
	/// </summary>
	public virtual IEnumerator Draw()
	{
		PlaySound(m_DrawSound);
		iTween.MoveTo(gameObject, iTween.Hash("x", m_vDownPosition.x, "y", m_vDownPosition.y, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		iTween.RotateTo(gameObject, iTween.Hash("z", m_fDownRotation, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		yield return new WaitForSeconds(0.25f);
		if (m_iState == State_Draw)
			m_iState = State_Down;
	}
	public virtual int GetState()
	{
		return m_iState;
	}
	public virtual void SetAiming(float fX, float fY)
	{
		m_fAimX = fX;
		m_fAimY = fY;
	}
	public virtual void StartFire()
	{
		PlaySound(m_ChargeSound);
	}
	/// <summary>
	/// A weapon without a clip for a sound stays silent.
	/// </summary>
	public void PlaySound(AudioClip sound)
	{
		if (sound) {
			ZGGame.GetInstance().PlaySFXSound(sound);
		}
	}
}
