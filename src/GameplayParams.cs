using System;
using UnityEngine;

/// <summary>
/// Flight and spawn settings of one game mode for one weapon.
/// </summary>
[System.Serializable]
public class GameplayParams
{
	public Vector3 m_vBulletImpulse;
	public Vector3 m_vBulletImpulseMin;
	public float m_fGravity;
	public float m_fInfluenceStrength;
	public float m_fInfluenceCloseBonus;
	public float m_fMinSpawnDistance;
	public float m_fMaxSpawnDistance;
	public float m_fMinWindStrength;
	public float m_fMaxWindStrength;
	public float m_fWindStrengthRatio;
}
