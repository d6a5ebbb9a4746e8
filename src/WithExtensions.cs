using System;
using UnityEngine;

/// <summary>
/// Copies of a value with some of its components replaced, e.g. v.With(x: 0).
/// </summary>
public static class WithExtensions
{
	public static Vector3 With(this Vector3 v, float? x = null, float? y = null, float? z = null)
	{
		return new Vector3(x ?? v.x, y ?? v.y, z ?? v.z);
	}
	/// <summary>
	/// The components of a rotation are its Euler angles in degrees.
	/// </summary>
	public static Quaternion With(this Quaternion q, float z)
	{
		Vector3 vAngles = q.eulerAngles;
		return Quaternion.Euler(vAngles.x, vAngles.y, z);
	}
	public static Color With(this Color c, float a)
	{
		c.a = a;
		return c;
	}
}
