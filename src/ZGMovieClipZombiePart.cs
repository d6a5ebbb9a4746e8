using System;
using UnityEngine;

/// <summary>
/// A part of a zombie that follows the zombie's damage; the zombie's animator calls
/// ApplyZombiePart on every frame it shows.
/// </summary>
[System.Serializable]
public class ZGMovieClipZombiePart : DTMonoBehaviour
{
	public ZGFlashAnimatorZombie m_Zombie;
	public virtual void ApplyZombiePart()
	{
	}
}
