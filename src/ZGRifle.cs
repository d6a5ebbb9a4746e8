using System;
using UnityEngine;

/// <summary>
/// The rifle: fires as soon as the button is released, with no charge.
/// </summary>
[System.Serializable]
public class ZGRifle : ZGWeapon
{
	public ZGRifle()
	{
		m_fFireTime = 0;
	}
}
