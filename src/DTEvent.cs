using System;
using UnityEngine;

/// <summary>
/// An event by name, with the object that sent it.
/// </summary>
[System.Serializable]
public class DTEvent
{
	public string m_szName;
	public GameObject m_Sender;
	public DTEvent(string szName, GameObject sender)
	{
		m_szName = szName;
		m_Sender = sender;
	}
	public string GetName()
	{
		return m_szName;
	}
	public GameObject GetSender()
	{
		return m_Sender;
	}
}
