using System;
using UnityEngine;

/// <summary>
/// The bow: charged while held, the string drawn by SetBend. Its sprite shows the bend in
/// m_iBendFrames frames, and its AudioSource creaks while the string is drawn.
/// </summary>
[System.Serializable]
public class ZGBow : ZGWeapon
{
	public int m_iBendFrames = 4;
	private float m_fBend;
	/// <summary>
	/// fBend runs from 0 (slack) to 1 (fully drawn).
	/// </summary>
	public void SetBend(float fBend)
	{
		if (m_fBend <= 0 && fBend > 0) {
			GetComponent<AudioSource>().Play();
		}
		m_fBend = fBend;
		PackedSprite sprite = GetComponent<PackedSprite>();
		if (sprite) {
			sprite.SetFrame(Mathf.RoundToInt(fBend * (m_iBendFrames - 1)));
		}
	}
	/// <summary>
	/// Firing or holstering lets the string go.
	/// </summary>
	public override void SetState(int iState)
	{
		base.SetState(iState);
		if (iState == State_Fire || iState == State_Holstered) {
			SetBend(0);
			GetComponent<AudioSource>().Stop();
		}
	}
}
