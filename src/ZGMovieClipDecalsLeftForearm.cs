/*
 * Active while left arm health is above zero, with the ripped-off flag ignored; children follow
 * recursively.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipDecalsLeftForearm : ZGMovieClipDecals
{
	public GameObject pistol3;
	public override void ApplyZombiePart()
	{
		gameObject.SetActiveRecursively((m_Zombie.m_LeftArmDamageInfo.m_iHealth > 0));
	}
}
