/*
 * Active with all its child decals while head health is above zero; the base logic is not called.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipDecalsHead : ZGMovieClipDecals
{
	public GameObject rifle;
	public override void ApplyZombiePart()
	{
		gameObject.SetActiveRecursively((m_Zombie.m_HeadDamageInfo.m_iHealth > 0));
	}
}
