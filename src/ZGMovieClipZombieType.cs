using System;
using UnityEngine;

/// <summary>
/// A part drawn in the zombie's skin. Its sprite holds two frames per skin: whole, then blown.
/// </summary>
[System.Serializable]
public class ZGMovieClipZombieType : ZGMovieClipZombiePart
{
	public override void ApplyZombiePart()
	{
		PackedSprite sprite = GetComponent<PackedSprite>();
		if (sprite) {
			sprite.SetFrame(m_Zombie.m_iZombie * 2 + (IsBlown() ? 1 : 0));
		}
	}
	public virtual bool IsBlown()
	{
		return false;
	}
}
