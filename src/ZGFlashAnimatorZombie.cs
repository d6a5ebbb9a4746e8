using System;
using UnityEngine;

/// <summary>
/// The zombie's animator: its skin, whether it is dead, the damage of each body part, and the
/// animated parts that show that damage on every frame.
/// </summary>
[System.Serializable]
public class ZGFlashAnimatorZombie : DTFlashAnimator
{
	public int m_iZombie;
	public bool m_bDead;
	public ZGDamageInfo m_HeadDamageInfo;
	public ZGDamageInfo m_JawDamageInfo;
	public ZGDamageInfo m_TorsoDamageInfo;
	public ZGDamageInfo m_LeftArmDamageInfo;
	public ZGDamageInfo m_RightArmDamageInfo;
	public ZGDamageInfo m_LeftLegDamageInfo;
	public ZGDamageInfo m_RightLegDamageInfo;
	[System.NonSerialized]
	private ZGMovieClipZombiePart[] m_Parts = new ZGMovieClipZombiePart[0];
	public ZGFlashAnimatorZombie()
	{
		m_HeadDamageInfo = new ZGDamageInfo();
		m_JawDamageInfo = new ZGDamageInfo();
		m_TorsoDamageInfo = new ZGDamageInfo();
		m_LeftArmDamageInfo = new ZGDamageInfo();
		m_RightArmDamageInfo = new ZGDamageInfo();
		m_LeftLegDamageInfo = new ZGDamageInfo();
		m_RightLegDamageInfo = new ZGDamageInfo();
	}
	/// <summary>
	/// Hands this zombie to every animated part below it, hidden ones included.
	/// </summary>
	public void InitAnimatedParts()
	{
		m_Parts = GetComponentsInChildren<ZGMovieClipZombiePart>(true);
		foreach (ZGMovieClipZombiePart part in m_Parts) {
			part.m_Zombie = this;
		}
	}
	public override void ShowFrame(int iFrame)
	{
		foreach (ZGMovieClipZombiePart part in m_Parts) {
			part.ApplyZombiePart();
		}
	}
}
