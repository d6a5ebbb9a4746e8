/*
 * ApplyZombiePart has an empty body, so applying the part never changes this group's activation.
 * Also holds six serialized weapon object references.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipDecalsLeftLeg : ZGMovieClipDecals
{
	public GameObject pistol1;
	public GameObject pistol2;
	public GameObject pistol3;
	public GameObject rifle1;
	public GameObject rifle2;
	public GameObject rifle3;
	public override void ApplyZombiePart()
	{
	}
}
