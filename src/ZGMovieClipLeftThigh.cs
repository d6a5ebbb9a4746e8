/*
 * The left thigh counts as blown when left leg health is exactly zero or the leg has been ripped
 * off.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipLeftThigh : ZGMovieClipZombieType
{
	public override bool IsBlown()
	{
		bool isBlown;
		bool isRippedOff;
		isBlown = m_Zombie.m_LeftLegDamageInfo.m_iHealth == 0;
		isRippedOff = m_Zombie.m_LeftLegDamageInfo.m_bRippedOff;
		return isBlown || isRippedOff;
	}
}
