using System;
using UnityEngine;

[System.Serializable]
public class Maths
{
	/// <summary>
	/// A random index from 0 to iMax - 1.
	/// </summary>
	public static int RandomInt(int iMax)
	{
		return UnityEngine.Random.Range(0, iMax);
	}
	/// <summary>
	/// Moves fCurrent toward fTarget by at most fSpeed per second, without passing it.
	/// </summary>
	public static float DeltaInterpolateTo(float fCurrent, float fTarget, float fDeltaTime, float fSpeed)
	{
		float fStep = fSpeed * fDeltaTime;
		return Mathf.Clamp(fTarget, fCurrent - fStep, fCurrent + fStep);
	}
}
