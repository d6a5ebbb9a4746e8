/*
 * Active while left arm health is above zero and the arm isn't ripped off; recursive activation
 * also turns on every child decal.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipDecalsLeftArm : ZGMovieClipDecals
{
	public GameObject pistol1;
	public GameObject pistol2;
	public override void ApplyZombiePart()
	{
		gameObject.SetActiveRecursively((m_Zombie.m_LeftArmDamageInfo.m_iHealth > 0) && !m_Zombie.m_LeftArmDamageInfo.m_bRippedOff);
	}
}
