// Stand-in for the publisher's native SDK bridge (analytics, store, social, leaderboards, rewarded video):
// each call is reported to the engine's log, and the SDK's answers are sent back to the game on later frames.
using System;
using System.Reflection;
using UnityEngine;

public static class NativeInterfaceHelper
{
	const string DailyRewardKey = "NativeLastDailyReward";
	static bool s_bMainMenuSeen;

	static NativeInterfaceHelper()
	{
		Engine.Resetting += () => s_bMainMenuSeen = false;
	}

	public static void CommitAchievement(int value) { Call("CommitAchievement", value); }
	public static void CommitHighScores(int score) { Call("CommitHighScores", score); }
	public static void DoArchievement() { Call("DoArchievement"); }
	public static void DoBackpress() { Call("DoBackpress"); }
	public static void DoChallenges() { Call("DoChallenges"); }
	public static void DoFacebook() { Call("DoFacebook"); }
	public static void DoGift() { Call("DoGift"); }
	public static void DoGplus() { Call("DoGplus"); }
	public static void DoHightScores() { Call("DoHightScores"); }
	public static void DoMoreGame() { Call("DoMoreGame"); }
	public static void DoNewGame() { Call("DoNewGame"); }
	public static void DoPlay() { Call("DoPlay"); }
	public static void DoRate() { Call("DoRate"); }
	public static void DoRemoveAds() { Call("DoRemoveAds"); }
	public static void DoShare() { Call("DoShare"); }
	public static void DoShoot() { Call("DoShoot"); }
	public static void DoSwitchWeapon(string weapon) { Call("DoSwitchWeapon", weapon); }
	public static void DoTwitter() { Call("DoTwitter"); }
	public static void ShowAchievement() { Call("ShowAchievement"); }
	public static void ShowHighScores() { Call("ShowHighScores"); }

	// No video plays here: it counts as watched to its end, rewarded on the next frame; the next one loads in 5 s.
	public static void DoVideo()
	{
		Call("DoVideo");
		Engine.Later(0f, () => Answer("OnReward"));
		Engine.Later(5f, () => Answer("OnVideoAdCanShow"));
	}

	// A video is ready from the first main menu on; the daily reward comes at the first main menu of each day.
	// Both answers arrive on the next frame.
	public static void OnMainMenu()
	{
		Call("OnMainMenu");
		if (!s_bMainMenuSeen)
		{
			s_bMainMenuSeen = true;
			Engine.Later(0f, () => Answer("OnVideoAdCanShow"));
		}
		string szToday = DateTime.Now.ToString("yyyy-MM-dd");
		if (PlayerPrefs.GetString(DailyRewardKey, string.Empty) != szToday)
		{
			PlayerPrefs.SetString(DailyRewardKey, szToday);
			PlayerPrefs.Save();
			Engine.Later(0f, () => Answer("OnDailyReward"));
		}
	}

	static void Call(string name, object arg = null)
	{
		Engine.Log("Native " + name + (arg == null ? string.Empty : " " + arg));
	}

	// The SDK's message: the method of that name, with two null arguments, on every live behaviour that has it.
	static void Answer(string method)
	{
		foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
			foreach (MethodInfo m in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == method && m.GetParameters().Length == 2)
				{
					m.Invoke(behaviour, new object[] { null, null });
					break;
				}
	}
}
