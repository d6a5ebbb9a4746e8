// Stand-in for EZ GUI's PackedSprite: a sprite showing one frame of its sheet.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	int m_iFrame;

	public void SetFrame(int frame)
	{
		m_iFrame = frame;
	}

	public int GetFrame()
	{
		return m_iFrame;
	}
}
