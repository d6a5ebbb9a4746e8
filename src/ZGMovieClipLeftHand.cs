/*
 * The left hand follows left arm health: it is active above zero, and only then refreshed by the
 * base logic.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipLeftHand : ZGMovieClipZombieType
{
	public override void ApplyZombiePart()
	{
		gameObject.active = m_Zombie.m_LeftArmDamageInfo.m_iHealth > 0;
		if (gameObject.active) {
			base.ApplyZombiePart();
		}
	}
}
