/*
 * Base for a body part's decal group, whose direct children are the decals. Awake adds each child
 * transform to m_Decals and deactivates it, so every decal starts hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ZGMovieClipDecals : ZGMovieClipZombiePart
{
	[System.NonSerialized]
	public UnityScript.Lang.Array m_Decals;
	public ZGMovieClipDecals()
	{
		m_Decals = new UnityScript.Lang.Array();
	}
	public override void Awake()
	{
		base.Awake();
		Transform t;
		// Enumerating a Transform yields its direct children only; deeper descendants are not
		// added to m_Decals.
		IEnumerator children = UnityRuntimeServices.GetEnumerator(transform);
		while (children.MoveNext()) {
			t = (Transform)children.Current;
			m_Decals.Add(t);
			t.gameObject.SetActiveRecursively(false);
		}
	}
}
