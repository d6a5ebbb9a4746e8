/*
 * Decal group for the lower torso that only adds a shotgun object reference.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGMovieClipDecalsLowerTorso : ZGMovieClipDecals
{
	public GameObject shotgun;
}
