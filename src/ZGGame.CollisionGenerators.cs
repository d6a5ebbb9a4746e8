using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

public partial class ZGGame : DTMonoBehaviour
{
    internal sealed partial class HandleCollisionsGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Each resume starts from _state. State 1 means finished. State 2 follows the
            /// ground-hit wait, and its break falls through to the miss bookkeeping after the
            /// switch. State 3 follows the headshot wait. Any other value evaluates a fresh shot.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                case 1:
                    return false;
                case 2:
                    fy.SetState(ZGGame.State_BackToAiming);
                    break;
                case 3:
                    // Camera and skybox both sink 1 unit over 3 seconds with the same easing, so
                    // the sky stays aligned with the view. KillShotDone is called on the game
                    // object only when the camera tween ends.
                    iTween.MoveBy(fy.m_Camera.gameObject, iTween.Hash("y", -1, "time", 3, "easetype", iTween.EaseType.easeInOutQuart, "oncompletetarget", fy.gameObject, "oncomplete", "KillShotDone"));
                    iTween.MoveBy(fy.m_SkyBox, iTween.Hash("y", -1, "time", 3, "easetype", iTween.EaseType.easeInOutQuart));
                    fy.CheckAchievements();
                    YieldDefault(1);
                    return false;
                default:
                    ev = 0;
                    // With no recorded collisions the generator ends without changing state, ammo
                    // or streak counters.
                    if (fy.m_Collisions.length <= 0)
                    {
                        YieldDefault(1);
                        return false;
                    }
                    ew = null;
                    ex = null;
                    ey = false;
                    // The head is looked up first because it is needed both for the head-priority
                    // search and for the headshot branch below.
                    ez = fy.m_Zombie.transform.Find("Parts/zombie_head_angle1").gameObject;
                    // Outside BodyParts mode, or when the head is the current target, any contact
                    // with the head wins over a closer contact with another part.
                    if (fy.m_iMode != ZGGame.Mode_BodyParts || fy.m_iTarget == ZGGame.Target_Head)
                    {
                        ev = 0;
                        while (ev < fy.m_Collisions.length)
                        {
                            object collision = fy.m_Collisions[ev];
                            // Collisions are stored untyped, so each element is coerced to
                            // Collision before its game object is compared.
                            if (!(collision is UnityEngine.Collision))
                            {
                                collision = RuntimeServices.Coerce(collision, typeof(UnityEngine.Collision));
                            }
                            ex = (UnityEngine.Collision)collision;
                            if (ex.gameObject == ez)
                            {
                                ew = ex;
                                ey = true;
                                break;
                            }
                            ev++;
                        }
                    }
                    if (!ey)
                    {
                        fa = 0;
                        // This is a large starting distance, so the first collision checked always
                        // becomes the candidate. Because the comparison is strictly less-than, on
                        // equal distances the earlier collision is kept.
                        fb = 99999999;
                        ev = 0;
                        while (ev < fy.m_Collisions.length)
                        {
                            object collision = fy.m_Collisions[ev];
                            if (!(collision is UnityEngine.Collision))
                            {
                                collision = RuntimeServices.Coerce(collision, typeof(UnityEngine.Collision));
                            }
                            ex = (UnityEngine.Collision)collision;
                            // The distance is measured between collider bounds centres, not
                            // contact points. For example, a bullet centre at (0,0,0) and a part
                            // centre at (3,4,0) give 5.
                            fc = (fy.m_Bullet.GetComponent<UnityEngine.Collider>().bounds.center - ex.gameObject.GetComponent<UnityEngine.Collider>().bounds.center).magnitude;
                            if (fc < fb)
                            {
                                ew = ex;
                                fb = fc;
                            }
                            ev++;
                        }
                    }
                    ((System.Collections.CollectionBase)fy.m_Collisions).Clear();

                    // Only one collider is credited per shot. The list is cleared above, so the
                    // next shot starts from an empty set.
                    if (ew.gameObject == fy.m_Ground)
                    {
                        fy.m_Bullet.SetActiveRecursively(false);
                        fy.m_BulletSound.Stop();
                        fy.m_Zombie.ResumeAnim();
                        fy.StartCoroutine_Auto(fy.SpawnHitEffect(10));
                        // If the camera has already travelled at least 50 units past the zombie's
                        // distance from the start position, the break skips sound, tutorial and
                        // state change and goes straight to the miss bookkeeping. For example,
                        // with the zombie 100 units away, this happens once the camera is 150 or
                        // more units away.
                        if ((fy.m_Camera.transform.position - fy.m_vCameraPos).magnitude >= (fy.m_Zombie.transform.position - fy.m_vCameraPos).magnitude + 50)
                        {
                            break;
                        }
                        if (fy.m_Weapon == fy.m_Rifle)
                        {
                            fy.PlaySFXSound(fy.m_GroundHitSounds);
                        }
                        else
                        {
                            fy.PlaySFXSound(fy.m_GroundArrowHitSounds);
                        }
                        fy.PunchCameraPosition(false);
                        fy.StartCoroutine_Auto(fy.ShowTutorial(-1));
                        fy.SetState(ZGGame.State_KillShot);
                        if (!RuntimeServices.ToBool(fy.m_PlayerInfo.m_completedAchievements[ZGAchievement.MissZombie]))
                        {
                            fy.CompleteAchievement(ZGAchievement.MissZombie);
                        }
                        // The generator resumes in state 2 after 0.5 s, which switches to
                        // BackToAiming and then applies the miss penalties below.
                        return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
                    }

                    // Transform.Find returns null for a missing path, so every one of these
                    // children must exist under the zombie or the .gameObject access throws.
                    fd = fy.m_Zombie.transform.Find("Parts/zombie_jaw_angle1").gameObject;
                    fe = fy.m_Zombie.transform.Find("Parts/zombie_uppertorso").gameObject;
                    ff = fy.m_Zombie.transform.Find("Parts/zombie_lowertorso").gameObject;
                    fg = fy.m_Zombie.transform.Find("Parts/zombie_hip").gameObject;
                    fh = fy.m_Zombie.transform.Find("Parts/zombie_leftupper_arm1").gameObject;
                    fi = fy.m_Zombie.transform.Find("Parts/zombie_leftlower_arm1").gameObject;
                    fj = fy.m_Zombie.transform.Find("Parts/zombie_left_hand1").gameObject;
                    fk = fy.m_Zombie.transform.Find("Parts/zombie_rightupper_arm1").gameObject;
                    fl = fy.m_Zombie.transform.Find("Parts/zombie_rightlower_arm1").gameObject;
                    fm = fy.m_Zombie.transform.Find("Parts/zombie_right_hand1").gameObject;
                    fn = fy.m_Zombie.transform.Find("Parts/zombie_leftlower_leg").gameObject;
                    fo = fy.m_Zombie.transform.Find("Parts/zombie_leftupper_leg").gameObject;
                    fp = fy.m_Zombie.transform.Find("Parts/zombie_left_foot").gameObject;
                    fq = fy.m_Zombie.transform.Find("Parts/zombie_rightlower_leg").gameObject;
                    fr = fy.m_Zombie.transform.Find("Parts/zombie_rightupper_leg").gameObject;
                    fs = fy.m_Zombie.transform.Find("Parts/zombie_right_foot").gameObject;

                    if (ew.gameObject == ez)
                    {
                        fy.m_bZombieKilled = true;
                        if (fy.m_Weapon == fy.m_Rifle)
                        {
                            fy.PlaySFXSound(fy.m_HeadHitSounds);
                        }
                        else
                        {
                            fy.PlaySFXSound(fy.m_FleshHitSounds);
                        }
                        fy.StopZombieVoice();
                        fy.m_Zombie.m_bDead = true;
                        if (fy.m_Weapon == fy.m_Rifle)
                        {
                            // Only the rifle zeroes head health and spawns blood at both the
                            // bullet (5) and the head (15). The bow instead shows the head decals
                            // and a single smaller spray.
                            fy.m_Zombie.m_HeadDamageInfo.m_iHealth = 0;
                            fy.PlayAnimation(fy.m_Zombie, "shotgun_head");
                            fy.StartCoroutine_Auto(fy.SpawnBlood(fy.m_Bullet.transform, fy.m_Zombie, 5));
                            fy.StartCoroutine_Auto(fy.SpawnBlood(ez.transform, fy.m_Zombie, 15));
                        }
                        else
                        {
                            fy.PlayAnimation(fy.m_Zombie, "bow_head");
                            fy.m_Zombie.transform.Find("Parts/zombie_head_angle1/decals").gameObject.SetActiveRecursively(true);
                            fy.StartCoroutine_Auto(fy.SpawnBlood(ez.transform, fy.m_Zombie, 5));
                        }
                        fy.PunchCameraPosition(false);
                        ft = ez.transform.position;
                        ft += fy.RotateFromViewAngle(fy.m_vBulletCamOffset);
                        // The camera jumps halfway toward the offset head position. For example,
                        // from z=0 toward z=10 it lands at z=5.
                        fy.m_Camera.transform.position = fy.m_Camera.transform.position + (ft - fy.m_Camera.transform.position) / 2f;
                        if (fy.m_iMode == ZGGame.Mode_Progression)
                        {
                            // Unlock flags are captured before the level increments, so they hold
                            // the state from before this kill.
                            fy.m_bWasLimitedAmmoUnlocked = fy.IsGameModeUnlocked(ZGGame.Mode_LimitedAmmo);
                            fy.m_bWasBodyPartsUnlocked = fy.IsGameModeUnlocked(ZGGame.Mode_BodyParts);
                            fy.m_bWasInfluenceUnlocked = fy.IsGameModeUnlocked(ZGGame.Mode_Influence);
                            fy.m_bWasHardcoreUnlocked = fy.IsGameModeUnlocked(ZGGame.Mode_Hardcore);
                            fy.m_bWasHeadshotsUnlocked = fy.IsGameModeUnlocked(ZGGame.Mode_HeadShots);
                            fy.m_bWasGrenadeUnlocked = fy.IsGameModeUnlocked(ZGGame.Mode_Grenade);
                            // The level is capped at NbProgressionLevels. Previous spawn
                            // parameters are dropped so the next zombie is spawned afresh.
                            fy.m_PlayerInfo.m_iProgressionLevel = Mathf.Min(fy.m_PlayerInfo.m_iProgressionLevel + 1, ZGGame.NbProgressionLevels);
                            fy.m_PlayerInfo.m_bHasPreviousSpawnParams = false;
                            fy.CommitAchievementAndScores();
                            fy.UpdateCountLabels();
                        }
                        if (fy.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            fy.TryIncrementBodyPartHit(ZGGame.Target_Head);
                            // In BodyParts a bullet is spent only if m_bZombieHit is still false
                            // after the head hit was offered as a target.
                            if (!fy.m_bZombieHit)
                            {
                                fy.m_iBullets--;
                                fy.UpdateCountLabels();
                            }
                        }
                        else
                        {
                            fy.m_iZombies++;
                            fy.m_iZombiesInARow++;
                            if (fy.m_iMode != ZGGame.Mode_Progression)
                            {
                                // Progression has no local highscore, so the check is skipped
                                // there.
                                fy.CheckNewLocalHighscore();
                            }
                        }
                        // The influence level is capped at NbInfluenceLevels.
                        if (fy.m_iMode == ZGGame.Mode_Influence && fy.m_iInfluenceLevel < ZGGame.NbInfluenceLevels)
                        {
                            fy.m_iInfluenceLevel++;
                        }
                        // fu stays 0 outside LimitedAmmo, so the message below only mentions added
                        // bullets in that mode.
                        fu = 0;
                        if (fy.m_iMode == ZGGame.Mode_LimitedAmmo)
                        {
                            // The smaller reward applies once any shot has missed. Only a run with
                            // no miss yet earns BulletsPerKillPlus.
                            fu = fy.m_iMissedAShot ? ZGGame.BulletsPerKill : ZGGame.BulletsPerKillPlus;
                            fy.m_iBullets += fu;
                            fy.UpdateCountLabels();
                            if (!RuntimeServices.ToBool(fy.m_PlayerInfo.m_completedAchievements[ZGAchievement.AccumulateBulletsLimitedAmmo]) && fy.m_iBullets >= ZGAchievement.AccumulateBulletsLimitedAmmoCount)
                            {
                                fy.CompleteAchievement(ZGAchievement.AccumulateBulletsLimitedAmmo);
                            }
                        }
                        if (fy.m_iMode != ZGGame.Mode_Progression && fy.m_iMode != ZGGame.Mode_BodyParts)
                        {
                            // One kill reads "1 Headshot!" and three read "3 Headshots!".
                            fv = fy.m_iZombies + " Headshot" + (fy.m_iZombies <= 1 ? "!" : "s!");
                            if (fu > 0)
                            {
                                fv = fv + ("\n" + fu + " Bullets Added!");
                            }
                            fy.ShowMessageBox(fv);
                        }
                        fy.m_PlayerInfo.m_iTotalHeadshots++;
                        if (!fy.m_bUsedInfluence)
                        {
                            fy.m_PlayerInfo.m_iTotalHeadshotsNoInfluence++;
                        }
                        // m_fSpawnDistance is the zombie's spawn distance, not the bullet's
                        // travel.
                        if (fy.m_fSpawnDistance >= ZGAchievement.HeadShotsFarDistance)
                        {
                            fy.m_PlayerInfo.m_iFarHeadshots++;
                        }
                        if (fy.m_iMode == ZGGame.Mode_HeadShots)
                        {
                            fy.m_PlayerInfo.m_iBestHeadshots = Mathf.Max(fy.m_PlayerInfo.m_iBestHeadshots, fy.m_iZombies);
                        }
                        else if (fy.m_iMode == ZGGame.Mode_LimitedAmmo)
                        {
                            fy.m_PlayerInfo.m_iBestLimitedAmmo = Mathf.Max(fy.m_PlayerInfo.m_iBestLimitedAmmo, fy.m_iZombies);
                        }
                        else if (fy.m_iMode == ZGGame.Mode_Influence)
                        {
                            fy.m_PlayerInfo.m_iBestInfluence = Mathf.Max(fy.m_PlayerInfo.m_iBestInfluence, fy.m_iZombies);
                        }
                        else if (fy.m_iMode == ZGGame.Mode_Hardcore)
                        {
                            fy.m_PlayerInfo.m_iBestHardcore = Mathf.Max(fy.m_PlayerInfo.m_iBestHardcore, fy.m_iZombies);
                        }
                        // Both arms must have been blasted off earlier, with health 0, before this
                        // headshot.
                        if (!RuntimeServices.ToBool(fy.m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastArmsAndHead]) && fy.m_Zombie.m_LeftArmDamageInfo.m_iHealth == 0 && fy.m_Zombie.m_RightArmDamageInfo.m_iHealth == 0)
                        {
                            fy.CompleteAchievement(ZGAchievement.BlastArmsAndHead);
                        }
                        if (!RuntimeServices.ToBool(fy.m_PlayerInfo.m_completedAchievements[ZGAchievement.ShootEveryBodyPartAndHead]) && fy.m_bHitLeftArm && fy.m_bHitRightArm && fy.m_bHitLeftLeg && fy.m_bHitRightLeg && fy.m_bHitTorso)
                        {
                            fy.CompleteAchievement(ZGAchievement.ShootEveryBodyPartAndHead);
                        }
                        fy.UpdateCountLabels();
                        iTween.PunchPosition(fy.m_ValueB.gameObject, iTween.Hash(new object[] { "y", -0.25f, "time", 0.25f }));
                        // This cancels a pending return to aiming left over from an earlier
                        // non-lethal hit, so it cannot interrupt the kill shot. It works only
                        // because that coroutine is started by name below.
                        fy.StopCoroutine("StartMissBackToAiming");
                        fy.m_Bullet.SetActiveRecursively(false);
                        fy.m_BulletSound.Stop();
                        fy.StartCoroutine_Auto(fy.ShowTutorial(-1));
                        fy.SetState(ZGGame.State_KillShot);
                        // The generator resumes in state 3 after 0.5 s to run the camera descent.
                        return Yield(3, new UnityEngine.WaitForSeconds(0.5f));
                    }

                    fw = false;
                    fy.m_bZombieTouched = true;
                    fy.m_Bullet.SetActiveRecursively(false);
                    fy.m_BulletSound.Stop();
                    // fx is the blood amount for the bullet-position spray. It defaults to 10, the
                    // jaw lowers it to 5, and a blown-off arm keeps 10.
                    fx = 10;
                    // The hip plays the torso reaction but counts as neither a BodyParts torso hit
                    // nor m_bHitTorso. The jaw counts for BodyParts but not for m_bHitTorso.
                    if (ew.gameObject == fd || ew.gameObject == fe || ew.gameObject == ff || ew.gameObject == fg)
                    {
                        fy.PlayAnimation(fy.m_Zombie, "rifle_torso");
                        if (ew.gameObject == fd)
                        {
                            fy.m_Zombie.m_JawDamageInfo.m_iHealth = 0;
                            fx = 5;
                            fy.StartCoroutine_Auto(fy.SpawnBlood(fd.transform, fy.m_Zombie, 15));
                            if (!RuntimeServices.ToBool(fy.m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastOffJaw]))
                            {
                                fy.CompleteAchievement(ZGAchievement.BlastOffJaw);
                            }
                        }
                        else if (ew.gameObject == fe)
                        {
                            // The upper torso counts toward m_iRifleShots and the lower torso
                            // toward m_iShotgunShots, whatever weapon fired.
                            fy.m_Zombie.m_TorsoDamageInfo.m_iRifleShots++;
                        }
                        else if (ew.gameObject == ff)
                        {
                            fy.m_Zombie.m_TorsoDamageInfo.m_iShotgunShots++;
                        }
                        if ((ew.gameObject == fd || ew.gameObject == fe || ew.gameObject == ff) && fy.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            fy.TryIncrementBodyPartHit(ZGGame.Target_Torso);
                        }
                        if (ew.gameObject == fe || ew.gameObject == ff)
                        {
                            fy.m_bHitTorso = true;
                        }
                    }
                    else if (ew.gameObject.transform.parent.gameObject == fh || ew.gameObject.transform.parent.gameObject == fi || ew.gameObject == fj)
                    {
                        fy.PlayAnimation(fy.m_Zombie, "rifle_leftarm");
                        if (ew.gameObject.transform.parent.gameObject == fh || ew.gameObject.transform.parent.gameObject == fi)
                        {
                            fy.m_Zombie.m_LeftArmDamageInfo.m_iRifleShots++;
                            // Blowing off an arm needs the rifle, an upper-arm hit and a 50% roll.
                            // In BodyParts it also needs the target to be the mirrored side this
                            // branch credits.
                            if (fy.m_Weapon == fy.m_Rifle && ew.gameObject.transform.parent.gameObject == fh && UnityEngine.Random.value > 0.5f && (fy.m_iMode != ZGGame.Mode_BodyParts || fy.m_iTarget == ZGGame.Target_RightArm))
                            {
                                fy.m_Zombie.m_LeftArmDamageInfo.m_iHealth = 0;
                                fx = 10;
                                // fw makes the hit play the head-hit sound instead of flesh.
                                fw = true;
                                fy.StartCoroutine_Auto(fy.SpawnBlood(ew.gameObject.transform.parent.transform, fy.m_Zombie, 20));
                                // Collisions on the severed arm are turned off so later shots
                                // cannot register on it.
                                fy.DisableZombieCollisions(ew.gameObject.transform.parent);
                                if (!RuntimeServices.ToBool(fy.m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastOffArm]))
                                {
                                    fy.CompleteAchievement(ZGAchievement.BlastOffArm);
                                }
                            }
                        }
                        if (fy.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            // The zombie's left-side parts credit Target_RightArm and
                            // m_bHitRightArm. The right arm and both legs are mirrored the same
                            // way.
                            fy.TryIncrementBodyPartHit(ZGGame.Target_RightArm);
                        }
                        fy.m_bHitRightArm = true;
                    }
                    else if (ew.gameObject.transform.parent.gameObject == fk || ew.gameObject.transform.parent.gameObject == fl || ew.gameObject == fm)
                    {
                        fy.PlayAnimation(fy.m_Zombie, "rifle_rightarm");
                        if (ew.gameObject.transform.parent.gameObject == fk || ew.gameObject.transform.parent.gameObject == fl)
                        {
                            fy.m_Zombie.m_RightArmDamageInfo.m_iRifleShots++;
                            if (fy.m_Weapon == fy.m_Rifle && ew.gameObject.transform.parent.gameObject == fk && UnityEngine.Random.value > 0.5f && (fy.m_iMode != ZGGame.Mode_BodyParts || fy.m_iTarget == ZGGame.Target_LeftArm))
                            {
                                fy.m_Zombie.m_RightArmDamageInfo.m_iHealth = 0;
                                fx = 10;
                                fw = true;
                                fy.StartCoroutine_Auto(fy.SpawnBlood(ew.gameObject.transform.parent.transform, fy.m_Zombie, 20));
                                fy.DisableZombieCollisions(ew.gameObject.transform.parent);
                                if (!RuntimeServices.ToBool(fy.m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastOffArm]))
                                {
                                    fy.CompleteAchievement(ZGAchievement.BlastOffArm);
                                }
                            }
                        }
                        if (fy.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            fy.TryIncrementBodyPartHit(ZGGame.Target_LeftArm);
                        }
                        fy.m_bHitLeftArm = true;
                    }
                    else if (ew.gameObject.transform.parent.gameObject == fn || ew.gameObject.transform.parent.gameObject == fo)
                    {
                        fy.PlayAnimation(fy.m_Zombie, "rifle_leftleg");
                        fy.m_Zombie.m_LeftLegDamageInfo.m_iRifleShots++;
                        if (fy.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            fy.TryIncrementBodyPartHit(ZGGame.Target_RightLeg);
                        }
                        fy.m_bHitRightLeg = true;
                    }
                    else if (ew.gameObject.transform.parent.gameObject == fq || ew.gameObject.transform.parent.gameObject == fr)
                    {
                        fy.PlayAnimation(fy.m_Zombie, "rifle_rightleg");
                        fy.m_Zombie.m_RightLegDamageInfo.m_iRifleShots++;
                        if (fy.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            fy.TryIncrementBodyPartHit(ZGGame.Target_LeftLeg);
                        }
                        fy.m_bHitLeftLeg = true;
                    }
                    else if (ew.gameObject.transform.parent.gameObject == fp)
                    {
                        if (fy.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            fy.TryIncrementBodyPartHit(ZGGame.Target_RightLeg);
                        }
                        fy.m_bHitRightLeg = true;
                    }
                    else if (ew.gameObject.transform.parent.gameObject == fs)
                    {
                        if (fy.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            fy.TryIncrementBodyPartHit(ZGGame.Target_LeftLeg);
                        }
                        fy.m_bHitLeftLeg = true;
                    }
                    // In BodyParts a bullet is spent only until the zombie counts as hit.
                    // Influence and Hardcore spend one on every hit.
                    if ((fy.m_iMode == ZGGame.Mode_BodyParts && !fy.m_bZombieHit) || fy.m_iMode == ZGGame.Mode_Influence || fy.m_iMode == ZGGame.Mode_Hardcore)
                    {
                        fy.m_iBullets--;
                        fy.UpdateCountLabels();
                    }
                    fy.SpawnDecal(ew.gameObject, fy.m_Bullet);
                    fy.PlaySFXSound(!fw ? fy.m_FleshHitSounds : fy.m_HeadHitSounds);
                    if (fy.IsZombieMale(fy.m_Zombie))
                    {
                        fy.PlayZombieSound(fy.m_MaleZombiePainSounds);
                    }
                    else
                    {
                        fy.PlayZombieSound(fy.m_FemaleZombiePainSounds);
                    }
                    fy.StartCoroutine_Auto(fy.SpawnBlood(fy.m_Bullet.transform, fy.m_Zombie, fx));
                    fy.PunchCameraPosition(false);
                    fy.StartCoroutine_Auto(fy.ShowTutorial(-1));
                    fy.SetState(ZGGame.State_KillShot);
                    if (fy.m_iMode != ZGGame.Mode_BodyParts)
                    {
                        // BodyParts keeps its streak on a non-lethal hit. Every other mode resets
                        // it.
                        fy.m_iZombiesInARow = 0;
                    }
                    // A non-lethal hit counts as a missed shot, so the next LimitedAmmo kill gets
                    // the smaller reward.
                    fy.m_iMissedAShot = true;
                    // This is started by name so the headshot branch can stop it with
                    // StopCoroutine.
                    fy.StartCoroutine("StartMissBackToAiming");
                    fy.CheckAchievements();
                    YieldDefault(1);
                    return false;
                }

                // This is reached after a ground hit, either after the 0.5 s wait or at once when
                // the bullet has flown far past. Here BodyParts spends a bullet even if the zombie
                // was already hit.
                if (fy.m_iMode == ZGGame.Mode_BodyParts || fy.m_iMode == ZGGame.Mode_Influence || fy.m_iMode == ZGGame.Mode_Hardcore)
                {
                    fy.m_iBullets--;
                    fy.UpdateCountLabels();
                }
                fy.m_iZombiesInARow = 0;
                fy.m_iMissedAShot = true;
                fy.CheckAchievements();
                YieldDefault(1);
                return false;
            }
        }
    }
    /// <summary>
    /// This generator waits, then returns to aiming.
    /// </summary>
    [Serializable]
    internal sealed class StartMissBackToAimingGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ZGGame fz;
        public StartMissBackToAimingGenerator(ZGGame self_)
        {
            fz = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new ZGGame.StartMissBackToAimingGenerator.Enumerator(fz);
        }
        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal ZGGame ga;
            public Enumerator(ZGGame self_)
            {
                ga = self_;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                case 1:
                    return false;
                case 2:
                    ga.SetState(ZGGame.State_BackToAiming);
                    YieldDefault(1);
                    return false;
                default:
                    {
                        // A clean miss waits 0.5 s. After a kill, hit or touch it waits 1 s so the
                        // reaction can play before aiming resumes.
                        bool g = Yield(2, new UnityEngine.WaitForSeconds((!ga.m_bZombieKilled && !ga.m_bZombieHit && !ga.m_bZombieTouched) ? 0.5f : 1));
                        return g;
                    }
                }
            }
        }
    }
    [Serializable]
    internal sealed partial class StartSearchZombieGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ZGGame gx;

        public StartSearchZombieGenerator(ZGGame self_)
        {
            gx = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new ZGGame.StartSearchZombieGenerator.Enumerator(gx);
        }

        [Serializable]
        internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {

            internal int gy;
            internal float gz;
            internal float ha;
            internal float hb;
            internal float hc;
            internal float hd;
            internal float he;
            internal float hf;
            internal bool hg;
            internal bool hh;
            internal bool hi;
            internal bool hj;
            internal float hk;
            internal float hl;
            internal float hm;
            internal iTween.EaseType hn;
            internal float ho;
            internal UnityEngine.Vector3 hp;
            internal ZGGame hq;
            
            public Enumerator(ZGGame self_)
            {
                hq = self_;
            }
        }
    }
}
