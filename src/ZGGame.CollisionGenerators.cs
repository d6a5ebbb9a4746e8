/*
 * Resolves the outcome of a shot as coroutine state machines that all act on one shared ZGGame
 * instance held in a game field. HandleCollisionsGenerator's enumerator reads the collisions
 * gathered in game.m_Collisions and picks one: the zombie head when the mode allows head priority,
 * otherwise the collider nearest the bullet. It then clears the list and takes a ground, head or
 * other-body-part branch, updating ammo, scores, achievements, animations, effects and the game
 * state. A body hit starts StartMissBackToAimingGenerator by name, and a head kill stops that by
 * name; the started coroutine waits 0.5 or 1 second and then sets the aiming state.
 * StartSearchZombieGenerator's enumerator keeps its working values in fields so they persist
 * between steps.
 */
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
            /// Runs one step of the shot-resolution coroutine. The first call resolves the
            /// collision and either finishes or yields a 0.5 second wait that resumes in state 2
            /// (ground miss) or state 3 (headshot). State 1 is the finished state, so any later
            /// call returns false.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                case 1:
                    return false;
                // Resumes half a second after a ground miss. It returns to aiming, then breaks out
                // of the switch into the shared miss tail below, which charges the bullet and
                // resets the streak.
                case 2:
                    game.SetState(ZGGame.State_BackToAiming);
                    break;
                case 3:
                    // Resumes half a second after a headshot. The camera and the skybox move down
                    // by 1 unit over 3 seconds with the same easing, so they stay aligned, and
                    // KillShotDone is sent to the game object when the camera tween completes.
                    iTween.MoveBy(game.m_Camera.gameObject, iTween.Hash("y", -1, "time", 3, "easetype", iTween.EaseType.easeInOutQuart, "oncompletetarget", game.gameObject, "oncomplete", "KillShotDone"));
                    iTween.MoveBy(game.m_SkyBox, iTween.Hash("y", -1, "time", 3, "easetype", iTween.EaseType.easeInOutQuart));
                    game.CheckAchievements();
                    // Moves to state 1 and returns false, so the coroutine ends here and any later
                    // MoveNext call also returns false.
                    YieldDefault(1);
                    return false;
                default:
                    i = 0;
                    // With no recorded collisions there is nothing to resolve, so the coroutine
                    // finishes at once without changing ammo, streak or state.
                    if (game.m_Collisions.length <= 0)
                    {
                        YieldDefault(1);
                        return false;
                    }
                    collisionInfo = null;
                    currentCollision = null;
                    bFoundHead = false;
                    // The head object is looked up before either search, because the head-priority
                    // loop compares each collision against it.
                    zombieHead = game.m_Zombie.transform.Find("Parts/zombie_head_angle1").gameObject;
                    // Gives the head priority unless the mode is BodyParts with a non-head target.
                    // In that case the head gets no precedence and only wins if it is the nearest
                    // collider in the distance search below.
                    if (game.m_iMode != ZGGame.Mode_BodyParts || game.m_iTarget == ZGGame.Target_Head)
                    {
                        i = 0;
                        while (i < game.m_Collisions.length)
                        {
                            object collision = game.m_Collisions[i];
                            if (!(collision is UnityEngine.Collision))
                            {
                                // The collision list holds untyped items, so any entry that is not
                                // already a Collision is converted through the Boo runtime before
                                // the cast.
                                collision = RuntimeServices.Coerce(collision, typeof(UnityEngine.Collision));
                            }
                            currentCollision = (UnityEngine.Collision)collision;
                            if (currentCollision.gameObject == zombieHead)
                            {
                                collisionInfo = currentCollision;
                                bFoundHead = true;
                                break;
                            }
                            i++;
                        }
                    }
                    // Falls back to the collider whose bounds centre is closest to the bullet's
                    // bounds centre. For example, with parts 3 and 5 units away the first replaces
                    // the 99999999 sentinel and the second is rejected, so the 3-unit part is
                    // chosen.
                    if (!bFoundHead)
                    {
                        j = 0;
                        fClosestDistance = 99999999;
                        i = 0;
                        while (i < game.m_Collisions.length)
                        {
                            object collision = game.m_Collisions[i];
                            if (!(collision is UnityEngine.Collision))
                            {
                                collision = RuntimeServices.Coerce(collision, typeof(UnityEngine.Collision));
                            }
                            currentCollision = (UnityEngine.Collision)collision;
                            fDist = (game.m_Bullet.GetComponent<UnityEngine.Collider>().bounds.center - currentCollision.gameObject.GetComponent<UnityEngine.Collider>().bounds.center).magnitude;
                            if (fDist < fClosestDistance)
                            {
                                collisionInfo = currentCollision;
                                fClosestDistance = fDist;
                            }
                            i++;
                        }
                    }
                    // The list is cleared only after the choice is made, so the next shot starts
                    // empty while collisionInfo still refers to the chosen collision.
                    game.m_Collisions.Clear();

                    // Ground hit: the bullet is hidden, its sound stops, and the zombie animation
                    // resumes before deciding whether this counts as a normal miss.
                    if (collisionInfo.gameObject == game.m_Ground)
                    {
                        game.m_Bullet.SetActiveRecursively(false);
                        game.m_BulletSound.Stop();
                        game.m_Zombie.ResumeAnim();
                        game.StartCoroutine_Auto(game.SpawnHitEffect(10));
                        // If the camera has travelled at least 50 units farther from its start
                        // than the zombie is, the miss skips sound, camera punch and kill-shot
                        // state and goes straight to the miss tail. Example: zombie 100 away and
                        // camera moved 150, so 150 >= 150 and it breaks.
                        if ((game.m_Camera.transform.position - game.m_vCameraPos).magnitude >= (game.m_Zombie.transform.position - game.m_vCameraPos).magnitude + 50)
                        {
                            break;
                        }
                        if (game.m_Weapon == game.m_Rifle)
                        {
                            game.PlaySFXSound(game.m_GroundHitSounds);
                        }
                        else
                        {
                            game.PlaySFXSound(game.m_GroundArrowHitSounds);
                        }
                        game.PunchCameraPosition(false);
                        game.StartCoroutine_Auto(game.ShowTutorial(-1));
                        game.SetState(ZGGame.State_KillShot);
                        // The MissZombie achievement is completed only the first time, as are the
                        // other achievement checks in this method.
                        if (!RuntimeServices.ToBool(game.m_PlayerInfo.m_completedAchievements[ZGAchievement.MissZombie]))
                        {
                            game.CompleteAchievement(ZGAchievement.MissZombie);
                        }
                        // Waits half a second, then resumes in state 2 to return to aiming and
                        // apply the miss bookkeeping.
                        return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
                    }

                    // Each path must exist under Parts, since Find returns null for a missing
                    // child and reading gameObject from it would throw.
                    zombieJaw = game.m_Zombie.transform.Find("Parts/zombie_jaw_angle1").gameObject;
                    zombieUpperTorso = game.m_Zombie.transform.Find("Parts/zombie_uppertorso").gameObject;
                    zombieLowerTorso = game.m_Zombie.transform.Find("Parts/zombie_lowertorso").gameObject;
                    zombieHip = game.m_Zombie.transform.Find("Parts/zombie_hip").gameObject;
                    zombieLeftArm = game.m_Zombie.transform.Find("Parts/zombie_leftupper_arm1").gameObject;
                    zombieLeftForearm = game.m_Zombie.transform.Find("Parts/zombie_leftlower_arm1").gameObject;
                    zombieLeftHand = game.m_Zombie.transform.Find("Parts/zombie_left_hand1").gameObject;
                    zombieRightArm = game.m_Zombie.transform.Find("Parts/zombie_rightupper_arm1").gameObject;
                    zombieRightForearm = game.m_Zombie.transform.Find("Parts/zombie_rightlower_arm1").gameObject;
                    zombieRightHand = game.m_Zombie.transform.Find("Parts/zombie_right_hand1").gameObject;
                    zombieLeftLeg = game.m_Zombie.transform.Find("Parts/zombie_leftlower_leg").gameObject;
                    zombieLeftThigh = game.m_Zombie.transform.Find("Parts/zombie_leftupper_leg").gameObject;
                    zombieLeftFoot = game.m_Zombie.transform.Find("Parts/zombie_left_foot").gameObject;
                    zombieRightLeg = game.m_Zombie.transform.Find("Parts/zombie_rightlower_leg").gameObject;
                    zombieRightThigh = game.m_Zombie.transform.Find("Parts/zombie_rightupper_leg").gameObject;
                    zombieRightFoot = game.m_Zombie.transform.Find("Parts/zombie_right_foot").gameObject;

                    // Headshot branch: it marks the zombie dead and killed, and stops its voice
                    // before the animation and blood effects start.
                    if (collisionInfo.gameObject == zombieHead)
                    {
                        game.m_bZombieKilled = true;
                        if (game.m_Weapon == game.m_Rifle)
                        {
                            game.PlaySFXSound(game.m_HeadHitSounds);
                        }
                        else
                        {
                            game.PlaySFXSound(game.m_FleshHitSounds);
                        }
                        game.StopZombieVoice();
                        game.m_Zombie.m_bDead = true;
                        // With the rifle the head's health is zeroed, and blood sprays at both the
                        // bullet (5) and the head (15). With the other weapon the bow animation
                        // plays, the head decals are enabled and a single spray of 5 appears at
                        // the head.
                        if (game.m_Weapon == game.m_Rifle)
                        {
                            game.m_Zombie.m_HeadDamageInfo.m_iHealth = 0;
                            game.PlayAnimation(game.m_Zombie, "shotgun_head");
                            game.StartCoroutine_Auto(game.SpawnBlood(game.m_Bullet.transform, game.m_Zombie, 5));
                            game.StartCoroutine_Auto(game.SpawnBlood(zombieHead.transform, game.m_Zombie, 15));
                        }
                        else
                        {
                            game.PlayAnimation(game.m_Zombie, "bow_head");
                            game.m_Zombie.transform.Find("Parts/zombie_head_angle1/decals").gameObject.SetActiveRecursively(true);
                            game.StartCoroutine_Auto(game.SpawnBlood(zombieHead.transform, game.m_Zombie, 5));
                        }
                        game.PunchCameraPosition(false);
                        // The best camera position is the head plus the bullet-camera offset
                        // rotated by the view angle.
                        vBestPos = zombieHead.transform.position;
                        vBestPos += game.RotateFromViewAngle(game.m_vBulletCamOffset);
                        // The camera moves halfway to that position. Example: camera at z 0 and
                        // best position at z 10 puts the camera at z 5.
                        game.m_Camera.transform.position = game.m_Camera.transform.position + (vBestPos - game.m_Camera.transform.position) / 2f;
                        // In Progression mode the unlock state of each mode is recorded before the
                        // level rises. The level is capped by Min, so at NbProgressionLevels it
                        // stays there.
                        if (game.m_iMode == ZGGame.Mode_Progression)
                        {
                            game.m_bWasLimitedAmmoUnlocked = game.IsGameModeUnlocked(ZGGame.Mode_LimitedAmmo);
                            game.m_bWasBodyPartsUnlocked = game.IsGameModeUnlocked(ZGGame.Mode_BodyParts);
                            game.m_bWasInfluenceUnlocked = game.IsGameModeUnlocked(ZGGame.Mode_Influence);
                            game.m_bWasHardcoreUnlocked = game.IsGameModeUnlocked(ZGGame.Mode_Hardcore);
                            game.m_bWasHeadshotsUnlocked = game.IsGameModeUnlocked(ZGGame.Mode_HeadShots);
                            game.m_bWasGrenadeUnlocked = game.IsGameModeUnlocked(ZGGame.Mode_Grenade);
                            game.m_PlayerInfo.m_iProgressionLevel = Mathf.Min(game.m_PlayerInfo.m_iProgressionLevel + 1, ZGGame.NbProgressionLevels);
                            game.m_PlayerInfo.m_bHasPreviousSpawnParams = false;
                            game.CommitAchievementAndScores();
                            game.UpdateCountLabels();
                        }
                        // In BodyParts mode a headshot counts as a head part hit and costs a
                        // bullet only when m_bZombieHit is false. In the other modes it adds to
                        // the kill count and streak, and the local highscore is checked everywhere
                        // except Progression.
                        if (game.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            game.TryIncrementBodyPartHit(ZGGame.Target_Head);
                            if (!game.m_bZombieHit)
                            {
                                game.m_iBullets--;
                                game.UpdateCountLabels();
                            }
                        }
                        else
                        {
                            game.m_iZombies++;
                            game.m_iZombiesInARow++;
                            if (game.m_iMode != ZGGame.Mode_Progression)
                            {
                                game.CheckNewLocalHighscore();
                            }
                        }
                        if (game.m_iMode == ZGGame.Mode_Influence && game.m_iInfluenceLevel < ZGGame.NbInfluenceLevels)
                        {
                            game.m_iInfluenceLevel++;
                        }
                        // iBulletsToAdd stays 0 outside LimitedAmmo, so the message below only mentions added
                        // bullets in that mode.
                        iBulletsToAdd = 0;
                        if (game.m_iMode == ZGGame.Mode_LimitedAmmo)
                        {
                            // A kill after any miss in this run grants BulletsPerKill, while a
                            // clean run grants BulletsPerKillPlus. m_bMissedAShot is set by every
                            // body-part hit and miss path below.
                            iBulletsToAdd = game.m_bMissedAShot ? ZGGame.BulletsPerKill : ZGGame.BulletsPerKillPlus;
                            game.m_iBullets += iBulletsToAdd;
                            game.UpdateCountLabels();
                            // The bullet-accumulation achievement uses the count after the bonus
                            // is added, so the kill that crosses the threshold completes it.
                            if (!RuntimeServices.ToBool(game.m_PlayerInfo.m_completedAchievements[ZGAchievement.AccumulateBulletsLimitedAmmo]) && game.m_iBullets >= ZGAchievement.AccumulateBulletsLimitedAmmoCount)
                            {
                                game.CompleteAchievement(ZGAchievement.AccumulateBulletsLimitedAmmo);
                            }
                        }
                        if (game.m_iMode != ZGGame.Mode_Progression && game.m_iMode != ZGGame.Mode_BodyParts)
                        {
                            // Example: with m_iZombies 1 the text is "1 Headshot!", and with 3 it
                            // is "3 Headshots!". With 2 bullets added, a second line "2 Bullets
                            // Added!" follows.
                            szMessage = game.m_iZombies + " Headshot" + (game.m_iZombies <= 1 ? "!" : "s!");
                            if (iBulletsToAdd > 0)
                            {
                                szMessage = szMessage + ("\n" + iBulletsToAdd + " Bullets Added!");
                            }
                            game.ShowMessageBox(szMessage);
                        }
                        game.m_PlayerInfo.m_iTotalHeadshots++;
                        // Headshots count toward the no-influence total only when the game's
                        // influence flag was not set during this shot.
                        if (!game.m_bUsedInfluence)
                        {
                            game.m_PlayerInfo.m_iTotalHeadshotsNoInfluence++;
                        }
                        // A far headshot is judged by the zombie's spawn distance, not by the
                        // bullet's travel.
                        if (game.m_fSpawnDistance >= ZGAchievement.HeadShotsFarDistance)
                        {
                            game.m_PlayerInfo.m_iFarHeadshots++;
                        }
                        // Only the current mode's best is raised, to the higher of the stored best
                        // and this run's kill count.
                        if (game.m_iMode == ZGGame.Mode_HeadShots)
                        {
                            game.m_PlayerInfo.m_iBestHeadshots = Mathf.Max(game.m_PlayerInfo.m_iBestHeadshots, game.m_iZombies);
                        }
                        else if (game.m_iMode == ZGGame.Mode_LimitedAmmo)
                        {
                            game.m_PlayerInfo.m_iBestLimitedAmmo = Mathf.Max(game.m_PlayerInfo.m_iBestLimitedAmmo, game.m_iZombies);
                        }
                        else if (game.m_iMode == ZGGame.Mode_Influence)
                        {
                            game.m_PlayerInfo.m_iBestInfluence = Mathf.Max(game.m_PlayerInfo.m_iBestInfluence, game.m_iZombies);
                        }
                        else if (game.m_iMode == ZGGame.Mode_Hardcore)
                        {
                            game.m_PlayerInfo.m_iBestHardcore = Mathf.Max(game.m_PlayerInfo.m_iBestHardcore, game.m_iZombies);
                        }
                        // Both arms must already have zero health from earlier blow-offs when the
                        // head is hit.
                        if (!RuntimeServices.ToBool(game.m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastArmsAndHead]) && game.m_Zombie.m_LeftArmDamageInfo.m_iHealth == 0 && game.m_Zombie.m_RightArmDamageInfo.m_iHealth == 0)
                        {
                            game.CompleteAchievement(ZGAchievement.BlastArmsAndHead);
                        }
                        // Every body-part flag must have been set by earlier hits before this
                        // headshot for the achievement to complete.
                        if (!RuntimeServices.ToBool(game.m_PlayerInfo.m_completedAchievements[ZGAchievement.ShootEveryBodyPartAndHead]) && game.m_bHitLeftArm && game.m_bHitRightArm && game.m_bHitLeftLeg && game.m_bHitRightLeg && game.m_bHitTorso)
                        {
                            game.CompleteAchievement(ZGAchievement.ShootEveryBodyPartAndHead);
                        }
                        game.UpdateCountLabels();
                        iTween.PunchPosition(game.m_ValueB.gameObject, iTween.Hash(new object[] { "y", -0.25f, "time", 0.25f }));
                        // Stops a pending return to aiming started by an earlier body hit.
                        // Stopping by name works here because that coroutine is started by name in
                        // the body-hit path.
                        game.StopCoroutine("StartMissBackToAiming");
                        game.m_Bullet.SetActiveRecursively(false);
                        game.m_BulletSound.Stop();
                        game.StartCoroutine_Auto(game.ShowTutorial(-1));
                        game.SetState(ZGGame.State_KillShot);
                        // Waits half a second, then resumes in state 3 for the kill-shot camera
                        // move and the achievement check.
                        return Yield(3, new UnityEngine.WaitForSeconds(0.5f));
                    }

                    // Body hit on a part other than the head: it starts with the flesh sound, and
                    // the zombie is marked touched, which later makes the return to aiming wait 1
                    // second.
                    bDoGibSound = false;
                    game.m_bZombieTouched = true;
                    game.m_Bullet.SetActiveRecursively(false);
                    game.m_BulletSound.Stop();
                    // iBloods is the blood amount for the bullet-position spray. It defaults to 10, the
                    // jaw lowers it to 5, and a blown-off arm keeps 10.
                    iBloods = 10;
                    // Jaw, both torso pieces and the hip share the torso animation. The hip gets
                    // no counter and no BodyParts credit.
                    if (collisionInfo.gameObject == zombieJaw || collisionInfo.gameObject == zombieUpperTorso || collisionInfo.gameObject == zombieLowerTorso || collisionInfo.gameObject == zombieHip)
                    {
                        game.PlayAnimation(game.m_Zombie, "rifle_torso");
                        if (collisionInfo.gameObject == zombieJaw)
                        {
                            // A jaw hit zeroes the jaw's health and adds a spray of 15 at the jaw,
                            // which is why the bullet spray is cut to 5.
                            game.m_Zombie.m_JawDamageInfo.m_iHealth = 0;
                            iBloods = 5;
                            game.StartCoroutine_Auto(game.SpawnBlood(zombieJaw.transform, game.m_Zombie, 15));
                            if (!RuntimeServices.ToBool(game.m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastOffJaw]))
                            {
                                game.CompleteAchievement(ZGAchievement.BlastOffJaw);
                            }
                        }
                        else if (collisionInfo.gameObject == zombieUpperTorso)
                        {
                            game.m_Zombie.m_TorsoDamageInfo.m_iRifleShots++;
                        }
                        else if (collisionInfo.gameObject == zombieLowerTorso)
                        {
                            game.m_Zombie.m_TorsoDamageInfo.m_iShotgunShots++;
                        }
                        // In BodyParts mode the jaw and both torso pieces credit the torso target,
                        // but the hip does not.
                        if ((collisionInfo.gameObject == zombieJaw || collisionInfo.gameObject == zombieUpperTorso || collisionInfo.gameObject == zombieLowerTorso) && game.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            game.TryIncrementBodyPartHit(ZGGame.Target_Torso);
                        }
                        if (collisionInfo.gameObject == zombieUpperTorso || collisionInfo.gameObject == zombieLowerTorso)
                        {
                            game.m_bHitTorso = true;
                        }
                    }
                    else if (collisionInfo.gameObject.transform.parent.gameObject == zombieLeftArm || collisionInfo.gameObject.transform.parent.gameObject == zombieLeftForearm || collisionInfo.gameObject == zombieLeftHand)
                    {
                        game.PlayAnimation(game.m_Zombie, "rifle_leftarm");
                        if (collisionInfo.gameObject.transform.parent.gameObject == zombieLeftArm || collisionInfo.gameObject.transform.parent.gameObject == zombieLeftForearm)
                        {
                            game.m_Zombie.m_LeftArmDamageInfo.m_iRifleShots++;
                            // The upper arm is blown off only with the rifle, on a roll above 0.5
                            // (about half the time), and outside BodyParts unless the target is
                            // RightArm. Collisions are then disabled on that arm's transform.
                            if (game.m_Weapon == game.m_Rifle && collisionInfo.gameObject.transform.parent.gameObject == zombieLeftArm && UnityEngine.Random.value > 0.5f && (game.m_iMode != ZGGame.Mode_BodyParts || game.m_iTarget == ZGGame.Target_RightArm))
                            {
                                game.m_Zombie.m_LeftArmDamageInfo.m_iHealth = 0;
                                iBloods = 10;
                                // bDoGibSound makes the hit play the head-hit sound instead of flesh.
                                bDoGibSound = true;
                                game.StartCoroutine_Auto(game.SpawnBlood(collisionInfo.gameObject.transform.parent.transform, game.m_Zombie, 20));
                                game.DisableZombieCollisions(collisionInfo.gameObject.transform.parent);
                                if (!RuntimeServices.ToBool(game.m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastOffArm]))
                                {
                                    game.CompleteAchievement(ZGAchievement.BlastOffArm);
                                }
                            }
                        }
                        if (game.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            game.TryIncrementBodyPartHit(ZGGame.Target_RightArm);
                        }
                        game.m_bHitRightArm = true;
                    }
                    else if (collisionInfo.gameObject.transform.parent.gameObject == zombieRightArm || collisionInfo.gameObject.transform.parent.gameObject == zombieRightForearm || collisionInfo.gameObject == zombieRightHand)
                    {
                        game.PlayAnimation(game.m_Zombie, "rifle_rightarm");
                        // Mirrors the left-arm branch: a right-side hit credits the LeftArm target
                        // and flag, and the blow-off needs the LeftArm target in BodyParts.
                        if (collisionInfo.gameObject.transform.parent.gameObject == zombieRightArm || collisionInfo.gameObject.transform.parent.gameObject == zombieRightForearm)
                        {
                            game.m_Zombie.m_RightArmDamageInfo.m_iRifleShots++;
                            if (game.m_Weapon == game.m_Rifle && collisionInfo.gameObject.transform.parent.gameObject == zombieRightArm && UnityEngine.Random.value > 0.5f && (game.m_iMode != ZGGame.Mode_BodyParts || game.m_iTarget == ZGGame.Target_LeftArm))
                            {
                                game.m_Zombie.m_RightArmDamageInfo.m_iHealth = 0;
                                iBloods = 10;
                                bDoGibSound = true;
                                game.StartCoroutine_Auto(game.SpawnBlood(collisionInfo.gameObject.transform.parent.transform, game.m_Zombie, 20));
                                game.DisableZombieCollisions(collisionInfo.gameObject.transform.parent);
                                if (!RuntimeServices.ToBool(game.m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastOffArm]))
                                {
                                    game.CompleteAchievement(ZGAchievement.BlastOffArm);
                                }
                            }
                        }
                        if (game.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            game.TryIncrementBodyPartHit(ZGGame.Target_LeftArm);
                        }
                        game.m_bHitLeftArm = true;
                    }
                    else if (collisionInfo.gameObject.transform.parent.gameObject == zombieLeftLeg || collisionInfo.gameObject.transform.parent.gameObject == zombieLeftThigh)
                    {
                        game.PlayAnimation(game.m_Zombie, "rifle_leftleg");
                        game.m_Zombie.m_LeftLegDamageInfo.m_iRifleShots++;
                        if (game.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            game.TryIncrementBodyPartHit(ZGGame.Target_RightLeg);
                        }
                        game.m_bHitRightLeg = true;
                    }
                    else if (collisionInfo.gameObject.transform.parent.gameObject == zombieRightLeg || collisionInfo.gameObject.transform.parent.gameObject == zombieRightThigh)
                    {
                        game.PlayAnimation(game.m_Zombie, "rifle_rightleg");
                        game.m_Zombie.m_RightLegDamageInfo.m_iRifleShots++;
                        if (game.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            game.TryIncrementBodyPartHit(ZGGame.Target_LeftLeg);
                        }
                        game.m_bHitLeftLeg = true;
                    }
                    else if (collisionInfo.gameObject.transform.parent.gameObject == zombieLeftFoot)
                    {
                        if (game.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            game.TryIncrementBodyPartHit(ZGGame.Target_RightLeg);
                        }
                        game.m_bHitRightLeg = true;
                    }
                    else if (collisionInfo.gameObject.transform.parent.gameObject == zombieRightFoot)
                    {
                        if (game.m_iMode == ZGGame.Mode_BodyParts)
                        {
                            game.TryIncrementBodyPartHit(ZGGame.Target_LeftLeg);
                        }
                        game.m_bHitLeftLeg = true;
                    }
                    // A body hit costs a bullet in Influence and Hardcore every time, and in
                    // BodyParts only when m_bZombieHit is false.
                    if ((game.m_iMode == ZGGame.Mode_BodyParts && !game.m_bZombieHit) || game.m_iMode == ZGGame.Mode_Influence || game.m_iMode == ZGGame.Mode_Hardcore)
                    {
                        game.m_iBullets--;
                        game.UpdateCountLabels();
                    }
                    game.SpawnDecal(collisionInfo.gameObject, game.m_Bullet);
                    game.PlaySFXSound(!bDoGibSound ? game.m_FleshHitSounds : game.m_HeadHitSounds);
                    if (game.IsZombieMale(game.m_Zombie))
                    {
                        game.PlayZombieSound(game.m_MaleZombiePainSounds);
                    }
                    else
                    {
                        game.PlayZombieSound(game.m_FemaleZombiePainSounds);
                    }
                    // The bullet-position spray uses iBloods: 10 by default, 5 after a jaw hit.
                    game.StartCoroutine_Auto(game.SpawnBlood(game.m_Bullet.transform, game.m_Zombie, iBloods));
                    game.PunchCameraPosition(false);
                    game.StartCoroutine_Auto(game.ShowTutorial(-1));
                    game.SetState(ZGGame.State_KillShot);
                    // A body hit breaks the kill streak except in BodyParts mode. It also marks
                    // the run as having missed, which lowers the next LimitedAmmo bonus.
                    if (game.m_iMode != ZGGame.Mode_BodyParts)
                    {
                        game.m_iZombiesInARow = 0;
                    }
                    game.m_bMissedAShot = true;
                    // The return to aiming is left to a coroutine started by name, so that a later
                    // headshot can stop it by name.
                    game.StartCoroutine("StartMissBackToAiming");
                    game.CheckAchievements();
                    YieldDefault(1);
                    return false;
                }

                // Shared miss tail, reached from state 2 after a ground miss or from the early
                // break for a ground hit far past the zombie. It charges a bullet in BodyParts,
                // Influence and Hardcore, and resets the streak in every mode.
                if (game.m_iMode == ZGGame.Mode_BodyParts || game.m_iMode == ZGGame.Mode_Influence || game.m_iMode == ZGGame.Mode_Hardcore)
                {
                    game.m_iBullets--;
                    game.UpdateCountLabels();
                }
                game.m_iZombiesInARow = 0;
                game.m_bMissedAShot = true;
                game.CheckAchievements();
                YieldDefault(1);
                return false;
            }
        }
    }
    /// <summary>
    /// Coroutine that returns the game to aiming after a short delay, and is started and stopped by
    /// name from the shot-resolution code.
    /// </summary>
    [Serializable]
    internal sealed class StartMissBackToAimingGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ZGGame game;
        public StartMissBackToAimingGenerator(ZGGame self_)
        {
            game = self_;
        }
        /// <summary>
        /// Each call builds a new enumerator for the same game, so each run starts from the default
        /// state.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new ZGGame.StartMissBackToAimingGenerator.Enumerator(game);
        }
        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal ZGGame game;
            public Enumerator(ZGGame self_)
            {
                game = self_;
            }
            /// <summary>
            /// The first step yields a wait and moves to state 2. State 2 sets the aiming state and
            /// finishes, and state 1 returns false.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                case 1:
                    return false;
                case 2:
                    game.SetState(ZGGame.State_BackToAiming);
                    YieldDefault(1);
                    return false;
                default:
                    {
                        // The wait is 0.5 seconds only when the zombie was neither killed, hit nor
                        // touched, otherwise 1 second. Example: after a body hit m_bZombieTouched
                        // is true, so the wait is 1 second.
                        return Yield(2, new UnityEngine.WaitForSeconds((!game.m_bZombieKilled && !game.m_bZombieHit && !game.m_bZombieTouched) ? 0.5f : 1));
                    }
                }
            }
        }
    }
    [Serializable]
    internal sealed partial class StartSearchZombieGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ZGGame game;

        public StartSearchZombieGenerator(ZGGame self_)
        {
            game = self_;
        }

        /// <summary>
        /// Each call builds a new enumerator bound to the same game, starting from the default
        /// state.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new ZGGame.StartSearchZombieGenerator.Enumerator(game);
        }

        [Serializable]
        internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {

            /// <summary>
            /// These values are fields instead of locals because a generator enumerator must keep
            /// them across the steps between yields.
            /// </summary>
            internal int i;
            internal float fLevelRatio;
            internal float fWindLevelRatio;
            internal float fMinDistance;
            internal float fMaxDistance;
            internal float fDistanceRatio;
            internal float fMinWind;
            internal float fMaxWind;
            internal bool bNeedNewZombie;
            internal bool bShowGrenadeMessage;
            internal bool bDifficultLevel;
            internal bool bRandomLeft;
            internal float fAngle;
            internal float fTargetFOV;
            internal float fZoomOutTime;
            internal iTween.EaseType easeType;
            internal float fZombieY;
            internal UnityEngine.Vector3 vZombiePos;
            /// <summary>
            /// The game instance whose state this enumerator reads and changes.
            /// </summary>
            internal ZGGame game;
            
            public Enumerator(ZGGame self_)
            {
                game = self_;
            }
        }
    }
}
