/*
 * Passes each collision this object receives on to the game singleton.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ZGGrenadeCollider : MonoBehaviour
{
	public void OnCollisionEnter(Collision collisionInfo)
	{
		ZGGame.GetInstance().OnGrenadeCollided(collisionInfo);
	}
}
