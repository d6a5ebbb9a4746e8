/*
 * Active while right arm health is above zero and the arm isn't ripped off; recursive activation
 * turns on every child decal too.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipDecalsRightArm : ZGMovieClipDecals
{
	public GameObject pistol1;
	public GameObject pistol2;
	public override void ApplyZombiePart()
	{
		gameObject.SetActiveRecursively((m_Zombie.m_RightArmDamageInfo.m_iHealth > 0) && !m_Zombie.m_RightArmDamageInfo.m_bRippedOff);
	}
}
