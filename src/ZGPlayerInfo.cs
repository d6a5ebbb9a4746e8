/*
 * Keeps one shared player profile and moves its public instance fields to and from PlayerPrefs by
 * reflection, each under its own field name, so a new public field of a handled type is saved and
 * loaded with no further code. Ints and floats are stored as such, bools as 0 or 1, the
 * achievement flags as the comma list of true indices, and score lists as comma-separated ints.
 * LoadPlayerInfo takes its defaults from a fresh instance, and SavePlayerInfo writes every field
 * and then flushes.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The player's profile: progress, options, tutorials seen, counters, best and local scores,
/// achievements. One instance, kept across runs in PlayerPrefs, one key per field. The field
/// values below are those of a new player.
/// </summary>
[System.Serializable]
public class ZGPlayerInfo
{
	private static ZGPlayerInfo m_Instance;
	public int m_iProgressionLevel;
	public int m_ammos = 10;
	public bool m_bMusic = true;
	public bool m_bSound = true;
	public bool m_bVoice = true;
	public bool m_bLockFacebook;
	public bool m_bLockTwitter;
	public bool m_bSeenEnding;
	public bool m_bEverSeenEnding;
	public bool m_bSeenRate;
	public bool m_bSeenNewWeapon;
	public bool m_bSeenProgressionHint;
	public bool m_bSeenAimTutorial;
	public bool m_bSeenNewAimTutorial;
	public bool m_bSeenFireTutorial;
	public bool m_bSeenNewFireTutorial;
	public bool m_bSeenInfluenceTutorial;
	public bool m_bSeenNewInfluenceTutorial;
	public bool m_bHasPreviousSpawnParams;
	public float m_fSpawnDistance;
	public float m_fWindAngle;
	public float m_fWindStrength;
	public int m_iTotalHeadshots;
	public int m_iTotalHeadshotsNoInfluence;
	public int m_iFarHeadshots;
	public int m_iTotalBodyParts;
	public int m_iBestHeadshots;
	public int m_iBestLimitedAmmo;
	public int m_iBestInfluence;
	public int m_iBestHardcore;
	public int m_iBestBodyParts;
	public int m_iBestBodyPartsInARow;
	public int m_iBestGrenade;
	public UnityScript.Lang.Array m_HeadshotsScores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array m_LimitedAmmoScores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array m_InfluenceScores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array m_HardcoreScores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array m_BodyPartsScores = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array m_GrenadeScores = new UnityScript.Lang.Array();
	public bool[] m_completedAchievements = new bool[ZGAchievement.Max];
	public static ZGPlayerInfo GetInstance()
	{
		// The first call makes a profile with new-player values; nothing is read from PlayerPrefs
		// until LoadPlayerInfo runs on it.
		if (m_Instance == null) {
			m_Instance = new ZGPlayerInfo();
		}
		return m_Instance;
	}
	/// <summary>
	/// Every field is read back; a key never saved gives the new player's value.
	/// </summary>
	public void LoadPlayerInfo()
	{
		// The fresh instance gives each key its fallback (m_ammos 10, m_bMusic true). The runtime
		// type of that value chooses how the key is read.
		ZGPlayerInfo newPlayer = new ZGPlayerInfo();
		foreach (FieldInfo field in typeof(ZGPlayerInfo).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			object value = field.GetValue(newPlayer);
			if (value is int) {
				value = PlayerPrefs.GetInt(field.Name, (int)value);
			} else if (value is float) {
				value = PlayerPrefs.GetFloat(field.Name, (float)value);
			} else if (value is bool) {
				// The default is turned into 0 or 1, and any stored nonzero int reads back as
				// true.
				value = PlayerPrefs.GetInt(field.Name, (bool)value ? 1 : 0) != 0;
			} else {
				UnityScript.Lang.Array list = LoadList(field.Name);
				// The array comes from the fresh instance, so it starts all false; each stored id
				// sets its entry, so "0,3" marks achievements 0 and 3.
				if (value is bool[]) {
					for (int i = 0; i < list.length; i++) {
						((bool[])value)[(int)list[i]] = true;
					}
				} else {
					value = list;
				}
			}
			field.SetValue(this, value);
		}
	}
	public void SavePlayerInfo()
	{
		foreach (FieldInfo field in typeof(ZGPlayerInfo).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			object value = field.GetValue(this);
			if (value is int) {
				PlayerPrefs.SetInt(field.Name, (int)value);
			} else if (value is float) {
				PlayerPrefs.SetFloat(field.Name, (float)value);
			} else if (value is bool) {
				PlayerPrefs.SetInt(field.Name, (bool)value ? 1 : 0);
			} else if (value is bool[]) {
				// Kept as the list of completed ids.
				string szIds = String.Empty;
				for (int i = 0; i < ((bool[])value).Length; i++) {
					if (((bool[])value)[i]) {
						// Example: entries 1 and 4 true give "1,4"; none true gives an empty
						// string, which loads as no ids.
						szIds += (szIds.Length > 0 ? "," : String.Empty) + i;
					}
				}
				PlayerPrefs.SetString(field.Name, szIds);
			} else {
				UnityScript.Lang.Array list = (UnityScript.Lang.Array)value;
				string[] szValues = new string[list.length];
				for (int i = 0; i < list.length; i++) {
					// Entries are written as text and read back with int.Parse, so only whole
					// numbers survive the round trip.
					szValues[i] = Convert.ToString(list[i]);
				}
				PlayerPrefs.SetString(field.Name, String.Join(",", szValues));
			}
		}
		PlayerPrefs.Save();
	}
	/// <summary>
	/// A list of ints kept as one comma-separated string, e.g. "12,8,5".
	/// </summary>
	private static UnityScript.Lang.Array LoadList(string szKey)
	{
		UnityScript.Lang.Array list = new UnityScript.Lang.Array();
		// RemoveEmptyEntries turns a missing key, whose fallback is empty, into an empty list;
		// "12,8,5" gives 12, 8 and 5.
		foreach (string szValue in PlayerPrefs.GetString(szKey, String.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) {
			list.Add(int.Parse(szValue));
		}
		return list;
	}
}
