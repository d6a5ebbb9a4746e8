using System;
using UnityEngine;

/// <summary>
/// Sent when an animation shows a frame that carries an event; the type is that event's name.
/// </summary>
[System.Serializable]
public class DTFlashAnimationEvent : DTEvent
{
	public string m_szEventType;
	public DTFlashAnimationEvent(string szName, GameObject sender, string szEventType) : base(szName, sender)
	{
		m_szEventType = szEventType;
	}
	public string GetEventType()
	{
		return m_szEventType;
	}
}
