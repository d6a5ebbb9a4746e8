using System;
using UnityEngine;

/// <summary>
/// Client of the online highscore server. Each request is left in m_www for the caller to wait
/// on and read.
/// </summary>
[System.Serializable]
public class HSController : MonoBehaviour
{
	public string m_szAddScoreURL;
	public string m_szHighscoreURL;
	public WWW m_www;
	/// <summary>
	/// The answer is "name~score~name~score...", best first.
	/// </summary>
	public void getScores(int iMode)
	{
		m_www = new WWW(m_szHighscoreURL + "?mode=" + iMode);
	}
	public void postScore(string szName, int iScore, int iMode)
	{
		m_www = new WWW(m_szAddScoreURL + "?name=" + WWW.EscapeURL(szName) + "&score=" + iScore + "&mode=" + iMode);
	}
}
