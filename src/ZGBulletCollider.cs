using System;
using UnityEngine;

[System.Serializable]
public class ZGBulletCollider : MonoBehaviour
{
	/// <summary>
	/// Forwards every collision of the bullet to the game instance.
	/// </summary>
	public void OnCollisionEnter(Collision collisionInfo)
	{
		ZGGame.GetInstance().OnBulletCollided(collisionInfo);
	}
}
