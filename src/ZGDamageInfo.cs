using System;
using UnityEngine;

/// <summary>
/// Damage taken by one body part of a zombie. Health starts full; 0 means the part is blown.
/// </summary>
[System.Serializable]
public class ZGDamageInfo
{
	public int m_iHealth = 100;
	public int m_iRifleShots;
	public int m_iShotgunShots;
	public bool m_bRippedOff;
}
