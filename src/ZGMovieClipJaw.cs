/*
 * Visibility follows head health, so the jaw shows whenever the head lives, while IsBlown is true
 * only when jaw health is exactly zero.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipJaw : ZGMovieClipZombieType
{
	public override void ApplyZombiePart()
	{
		gameObject.active = m_Zombie.m_HeadDamageInfo.m_iHealth > 0;
		if (gameObject.active) {
			base.ApplyZombiePart();
		}
	}
	public override bool IsBlown()
	{
		return m_Zombie.m_JawDamageInfo.m_iHealth == 0;
	}
}
