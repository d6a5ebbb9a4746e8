/*
 * Holds the achievement ids, the counts that complete each tier, and the hint texts built from
 * them. Ids are plain static ints from 0 to 38, with Max (39) as the array size. Each tiered
 * achievement takes three consecutive ids, and the singles from 33 on take one each. Init must run
 * before m_Hints is read; it fills every id through SetHints, which formats each tier's count into
 * consecutive slots.
 */
using System;
using UnityEngine;

/// <summary>
/// The achievements: ids 0 to Max - 1 (indices into ZGPlayerInfo.m_completedAchievements), the
/// counts that complete them, and the line that describes each one.
/// </summary>
[System.Serializable]
public class ZGAchievement
{
	/// <summary>
	/// Each group's ids 1, 2 and 3 are consecutive, which SetHints relies on when it writes the
	/// tiers from the first id.
	/// </summary>
	public static int TotalHeadShots1 = 0;
	public static int TotalHeadShots2 = 1;
	public static int TotalHeadShots3 = 2;
	public static int TotalHeadShotsNoInfluence1 = 3;
	public static int TotalHeadShotsNoInfluence2 = 4;
	public static int TotalHeadShotsNoInfluence3 = 5;
	public static int HeadShots1 = 6;
	public static int HeadShots2 = 7;
	public static int HeadShots3 = 8;
	public static int LimitedAmmo1 = 9;
	public static int LimitedAmmo2 = 10;
	public static int LimitedAmmo3 = 11;
	public static int Influence1 = 12;
	public static int Influence2 = 13;
	public static int Influence3 = 14;
	public static int BodyParts1 = 15;
	public static int BodyParts2 = 16;
	public static int BodyParts3 = 17;
	public static int BodyPartsInARow1 = 18;
	public static int BodyPartsInARow2 = 19;
	public static int BodyPartsInARow3 = 20;
	public static int TotalBodyParts1 = 21;
	public static int TotalBodyParts2 = 22;
	public static int TotalBodyParts3 = 23;
	public static int Hardcore1 = 24;
	public static int Hardcore2 = 25;
	public static int Hardcore3 = 26;
	public static int HeadShotsFar1 = 27;
	public static int HeadShotsFar2 = 28;
	public static int HeadShotsFar3 = 29;
	public static int Progression1 = 30;
	public static int Progression2 = 31;
	public static int Progression3 = 32;
	/// <summary>
	/// Single achievements from here on, one id each.
	/// </summary>
	public static int MissZombie = 33;
	public static int AccumulateBulletsLimitedAmmo = 34;
	public static int BlastOffJaw = 35;
	public static int BlastOffArm = 36;
	public static int BlastArmsAndHead = 37;
	public static int ShootEveryBodyPartAndHead = 38;
	/// <summary>
	/// The number of ids, used to size m_Hints.
	/// </summary>
	public static int Max = 39;
	/// <summary>
	/// Tier counts, formatted into the hints by Init.
	/// </summary>
	public static int TotalHeadShots1Count = 10;
	public static int TotalHeadShots2Count = 50;
	public static int TotalHeadShots3Count = 250;
	public static int TotalHeadShotsNoInfluence1Count = 5;
	public static int TotalHeadShotsNoInfluence2Count = 25;
	public static int TotalHeadShotsNoInfluence3Count = 100;
	public static int HeadShots1Count = 5;
	public static int HeadShots2Count = 15;
	public static int HeadShots3Count = 30;
	public static int LimitedAmmo1Count = 5;
	public static int LimitedAmmo2Count = 15;
	public static int LimitedAmmo3Count = 30;
	public static int Influence1Count = 5;
	public static int Influence2Count = 15;
	public static int Influence3Count = 30;
	public static int BodyParts1Count = 5;
	public static int BodyParts2Count = 15;
	public static int BodyParts3Count = 30;
	public static int BodyPartsInARow1Count = 3;
	public static int BodyPartsInARow2Count = 5;
	public static int BodyPartsInARow3Count = 10;
	public static int TotalBodyParts1Count = 10;
	public static int TotalBodyParts2Count = 50;
	public static int TotalBodyParts3Count = 250;
	public static int Hardcore1Count = 3;
	public static int Hardcore2Count = 10;
	public static int Hardcore3Count = 20;
	public static int HeadShotsFar1Count = 1;
	public static int HeadShotsFar2Count = 10;
	public static int HeadShotsFar3Count = 50;
	public static int Progression1Count = 10;
	public static int Progression2Count = 50;
	public static int Progression3Count = 100;
	/// <summary>
	/// The only single achievement with a count.
	/// </summary>
	public static int AccumulateBulletsLimitedAmmoCount = 20;
	/// <summary>
	/// A headshot on a zombie spawned at least this far (in metres) counts as far.
	/// </summary>
	public static float HeadShotsFarDistance = 200;
	/// <summary>
	/// Null until Init runs.
	/// </summary>
	public static string[] m_Hints;
	/// <summary>
	/// Writes the hints, with the counts in them.
	/// </summary>
	public static void Init()
	{
		// A new array on each call. All 39 ids are covered: eleven groups of three fill 0 to 32,
		// and six singles fill 33 to 38.
		m_Hints = new string[Max];
		SetHints(TotalHeadShots1, "Make {0} headshots in total.", TotalHeadShots1Count, TotalHeadShots2Count, TotalHeadShots3Count);
		SetHints(TotalHeadShotsNoInfluence1, "Make {0} headshots without influencing the bullet.", TotalHeadShotsNoInfluence1Count, TotalHeadShotsNoInfluence2Count, TotalHeadShotsNoInfluence3Count);
		SetHints(HeadShots1, "Score {0} in Headshots mode.", HeadShots1Count, HeadShots2Count, HeadShots3Count);
		SetHints(LimitedAmmo1, "Score {0} in Limited Ammo mode.", LimitedAmmo1Count, LimitedAmmo2Count, LimitedAmmo3Count);
		SetHints(Influence1, "Score {0} in Influence mode.", Influence1Count, Influence2Count, Influence3Count);
		SetHints(BodyParts1, "Score {0} in Body Parts mode.", BodyParts1Count, BodyParts2Count, BodyParts3Count);
		SetHints(BodyPartsInARow1, "Hit {0} indicated body parts in a row.", BodyPartsInARow1Count, BodyPartsInARow2Count, BodyPartsInARow3Count);
		SetHints(TotalBodyParts1, "Hit {0} indicated body parts in total.", TotalBodyParts1Count, TotalBodyParts2Count, TotalBodyParts3Count);
		SetHints(Hardcore1, "Score {0} in Hardcore mode.", Hardcore1Count, Hardcore2Count, Hardcore3Count);
		// The distance is joined into the format text before formatting, so 200 gives "from 200m
		// or more."
		SetHints(HeadShotsFar1, "Make {0} headshots from " + HeadShotsFarDistance + "m or more.", HeadShotsFar1Count, HeadShotsFar2Count, HeadShotsFar3Count);
		SetHints(Progression1, "Pass level {0}.", Progression1Count, Progression2Count, Progression3Count);
		// No counts, so the hint stays as written.
		SetHints(MissZombie, "Miss a zombie.");
		SetHints(AccumulateBulletsLimitedAmmo, "Have {0} bullets in Limited Ammo mode.", AccumulateBulletsLimitedAmmoCount);
		SetHints(BlastOffJaw, "Blast off a zombie's jaw.");
		SetHints(BlastOffArm, "Blast off a zombie's arm.");
		SetHints(BlastArmsAndHead, "Blast off both arms, then the head.");
		SetHints(ShootEveryBodyPartAndHead, "Shoot both arms, both legs and the torso, then the head.");
	}
	/// <summary>
	/// One hint per count, for the achievements from iFirst on; one hint when there is no count.
	/// </summary>
	private static void SetHints(int iFirst, string szHint, params int[] counts)
	{
		// The raw text is stored first, so an id with no counts still gets it. With counts, the
		// loop overwrites this slot with the formatted first tier.
		m_Hints[iFirst] = szHint;
		for (int i = 0; i < counts.Length; i++) {
			// HeadShots1 (id 6) with 5, 15 and 30 fills ids 6, 7 and 8 with "Score 5 in Headshots
			// mode.", then 15, then 30.
			m_Hints[iFirst + i] = String.Format(szHint, counts[i]);
		}
	}
}
