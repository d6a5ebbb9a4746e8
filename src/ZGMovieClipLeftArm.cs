/*
 * The left arm counts as blown when its health is exactly zero or it has been ripped off,
 * whichever comes first.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipLeftArm : ZGMovieClipZombieType
{
	public override bool IsBlown()
	{
		bool isBlown;
		bool isRippedOff;
		isBlown = m_Zombie.m_LeftArmDamageInfo.m_iHealth == 0;
		isRippedOff = m_Zombie.m_LeftArmDamageInfo.m_bRippedOff;
		return isBlown || isRippedOff;
	}
}
