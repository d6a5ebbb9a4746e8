/*
 * The right foot follows right leg health: it is active above zero, and only then refreshed by the
 * base logic.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipRightFoot : ZGMovieClipZombieType
{
	public override void ApplyZombiePart()
	{
		gameObject.active = m_Zombie.m_RightLegDamageInfo.m_iHealth > 0;
		if (gameObject.active) {
			base.ApplyZombiePart();
		}
	}
}
