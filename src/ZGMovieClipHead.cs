/*
 * The head is active only while head health is above zero, and only then refreshed by the base
 * part logic.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipHead : ZGMovieClipZombieType
{
	public override void ApplyZombiePart()
	{
		gameObject.active = m_Zombie.m_HeadDamageInfo.m_iHealth > 0;
		if (gameObject.active) {
			base.ApplyZombiePart();
		}
	}
}
