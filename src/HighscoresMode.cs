using System;
using UnityEngine;

/// <summary>
/// On an item of the highscore mode list: which mode's scores it opens, local or online.
/// </summary>
[System.Serializable]
public class HighscoresMode : MonoBehaviour
{
	public int m_iMode;
	public bool m_bLocal;
}
