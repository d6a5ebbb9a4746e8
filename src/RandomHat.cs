using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hat of values drawn at random without putting back, so each value comes once before any
/// comes again.
/// </summary>
[System.Serializable]
public class RandomHat : ScriptableObject
{
	private List<object> m_Values = new List<object>();
	private List<object> m_InHat = new List<object>();
	public void AddValue(object value)
	{
		m_Values.Add(value);
		m_InHat.Add(value);
	}
	/// <summary>
	/// An empty hat is refilled with every value first.
	/// </summary>
	public object GetRandomValue()
	{
		if (IsEmpty()) {
			Reset();
		}
		int i = UnityEngine.Random.Range(0, m_InHat.Count);
		object value = m_InHat[i];
		m_InHat.RemoveAt(i);
		return value;
	}
	public bool IsEmpty()
	{
		return m_InHat.Count == 0;
	}
	/// <summary>
	/// Puts every value back.
	/// </summary>
	public void Reset()
	{
		m_InHat = new List<object>(m_Values);
	}
}
