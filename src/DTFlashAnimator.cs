using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays animations parsed from the animation data: the first entry is the frame rate, every
/// later entry is one frame, either "-" or the name of an event sent to the listeners when that
/// frame shows. After the last frame it sends Event_AnimEnded and holds.
/// </summary>
[System.Serializable]
public class DTFlashAnimator : DTMonoBehaviour
{
	public static string Event_AnimEnded = "AnimEnded";
	public static string Event_AnimEvent = "AnimEvent";
	[System.NonSerialized]
	private List<string> m_Frames = new List<string>();
	[System.NonSerialized]
	private List<KeyValuePair<string, DTMonoBehaviour>> m_Listeners = new List<KeyValuePair<string, DTMonoBehaviour>>();
	private float m_fFPS;
	private float m_fTime;
	private int m_iFrame;
	private int m_iPlayCount;
	private bool m_bPlaying;
	private bool m_bStopped;
	public void AddEventListener(string szEvent, DTMonoBehaviour listener)
	{
		m_Listeners.Add(new KeyValuePair<string, DTMonoBehaviour>(szEvent, listener));
	}
	public void RemoveEventListener(string szEvent, DTMonoBehaviour listener)
	{
		m_Listeners.Remove(new KeyValuePair<string, DTMonoBehaviour>(szEvent, listener));
	}
	/// <summary>
	/// The data is copied, since the caller's array is reused for the next animation. Playing
	/// also ends a pause.
	/// </summary>
	public void PlayAnimFromData(string szAnim, UnityScript.Lang.Array data)
	{
		m_fFPS = Convert.ToSingle(data[0]);
		m_Frames.Clear();
		for (int i = 1; i < data.length; i++) {
			m_Frames.Add(Convert.ToString(data[i]));
		}
		m_fTime = 0;
		m_iFrame = -1;
		m_iPlayCount++;
		m_bPlaying = true;
		m_bStopped = false;
	}
	public void StopAnim()
	{
		m_bStopped = true;
	}
	public void ResumeAnim()
	{
		m_bStopped = false;
	}
	public override void Update()
	{
		if (!m_bPlaying || m_bStopped) {
			return;
		}
		m_fTime += Time.deltaTime;
		int iPlayCount = m_iPlayCount;
		int iLastFrame = Math.Min((int)(m_fTime * m_fFPS), m_Frames.Count - 1);
		while (m_iFrame < iLastFrame) {
			m_iFrame++;
			ShowFrame(m_iFrame);
			if (m_Frames[m_iFrame] != "-") {
				SendEvent(new DTFlashAnimationEvent(Event_AnimEvent, gameObject, m_Frames[m_iFrame]));
				// A listener may have started another animation or paused this one.
				if (iPlayCount != m_iPlayCount || m_bStopped) {
					return;
				}
			}
		}
		// The last frame stays up for one frame time before the animation counts as ended.
		if (m_fTime * m_fFPS >= m_Frames.Count) {
			m_bPlaying = false;
			SendEvent(new DTEvent(Event_AnimEnded, gameObject));
		}
	}
	/// <summary>
	/// Called for every frame shown.
	/// </summary>
	public virtual void ShowFrame(int iFrame)
	{
	}
	private void SendEvent(DTEvent _event)
	{
		foreach (KeyValuePair<string, DTMonoBehaviour> listener in m_Listeners.ToArray()) {
			if (listener.Key == _event.GetName()) {
				listener.Value.OnEvent(_event);
			}
		}
	}
}
