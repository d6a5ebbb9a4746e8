using System;
using UnityEngine;

/// <summary>
/// Plays named clips of one sprite once each. The clips lie one after another in the sprite:
/// clip i has m_AnimFrames[i] frames and starts after the frames of the clips before it.
/// </summary>
[System.Serializable]
public class DTFlashAnimator2 : DTMonoBehaviour
{
	public string[] m_AnimNames = new string[0];
	public int[] m_AnimFrames = new int[0];
	public float m_fFPS = 25;
	private int m_iFirstFrame;
	private int m_iNbFrames;
	private float m_fTime;
	/// <summary>
	/// An unknown name leaves the current clip playing.
	/// </summary>
	public void PlayAnim(string szAnim)
	{
		int iAnim = Array.IndexOf(m_AnimNames, szAnim);
		if (iAnim < 0) {
			return;
		}
		m_iFirstFrame = 0;
		for (int i = 0; i < iAnim; i++) {
			m_iFirstFrame += m_AnimFrames[i];
		}
		m_iNbFrames = m_AnimFrames[iAnim];
		m_fTime = 0;
		ShowFrame();
	}
	public override void Update()
	{
		m_fTime += Time.deltaTime;
		ShowFrame();
	}
	/// <summary>
	/// Holds the clip's last frame once it has played.
	/// </summary>
	private void ShowFrame()
	{
		PackedSprite sprite = GetComponent<PackedSprite>();
		if (sprite && m_iNbFrames > 0) {
			sprite.SetFrame(m_iFirstFrame + Math.Min((int)(m_fTime * m_fFPS), m_iNbFrames - 1));
		}
	}
}
