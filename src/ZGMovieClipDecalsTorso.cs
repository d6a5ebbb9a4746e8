/*
 * Torso decal group with the base behaviour unchanged, adding six serialized weapon object
 * references.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipDecalsTorso : ZGMovieClipDecals
{
	public GameObject pistol1;
	public GameObject pistol2;
	public GameObject pistol3;
	public GameObject rifle1;
	public GameObject rifle2;
	public GameObject rifle3;
}
