/*
 * Runs ZGGame's timed sequences as resumable state machines that Unity drives as coroutines. These
 * cover revealing a newly spawned zombie, leaving for the main menu or the in-game menu, and
 * posting a score online; the file also declares the enumerator fields of FadeToLevelGenerator.
 * Each enumerator's MoveNext switches on _state, does one step of work, and calls Yield with the
 * next state and the object Unity waits on, such as a WaitForSeconds or a web request. State 1
 * returns false and ends the sequence. The zombie sequence writes spawn angle, distance and wind
 * into shared ZGGame fields, and in Progression mode into m_PlayerInfo. Its later steps read those
 * fields back to drive iTween camera, FOV and label animations whose durations match the waits,
 * while the menu and score sequences hide or restore UI and then start ZGGame.SetState as a
 * separate coroutine.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class ZGGame : DTMonoBehaviour
{
    internal sealed partial class StartSearchZombieGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Steps through the zombie reveal. State 0 hides the HUD and may wait out a playing
            /// voice line (state 2), then SpawnZombie zooms in and moves to state 3. State 3 turns
            /// toward the zombie, state 4 adds camera noise and a moan, state 5 pulls back and
            /// counts up the distance, and state 6 shows the wind readout. States 7 and 8 slide the
            /// labels aside, and state 9 hands control to aiming.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        // State 1 is reached only after state 9 finishes, so any further MoveNext
                        // call just reports the end.
                        return false;
                    case 2:
                        // Reached after state 0 waited for the previous voice clip to finish, so
                        // the new search voice does not overlap it.
                        return SpawnZombie();
                    case 3:
                        {
                            // True for the very first zombie; otherwise a coin flip on
                            // Random.value.
                            this.bRandomLeft = this.game.m_bFirstZombie || UnityEngine.Random.value > 0.5f;
                            // DeltaAngle gives the shortest signed turn from the current yaw to
                            // -m_fSpawnAngle, so the rotation never goes the long way round.
                            // Example: yaw 350 and spawn angle -20 give target 20, DeltaAngle(350,
                            // 20) = 30, so fAngle = 380, a 30° turn instead of -330°.
                            this.fAngle = this.game.m_Camera.transform.rotation.eulerAngles.y + Mathf.DeltaAngle(this.game.m_Camera.transform.rotation.eulerAngles.y, -this.game.m_fSpawnAngle);
                            // Looks at a point 2 units above the zombie's root, so the camera
                            // frames the body rather than the feet.
                            iTween.LookTo(this.game.m_Camera.gameObject, iTween.Hash("looktarget", this.game.m_Zombie.transform.position + new Vector3(0f, 2f, 0f), "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo));
                            iTween.RotateTo(this.game.m_Player.gameObject, iTween.Hash("y", this.fAngle, "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo));
                            // Maps spawn distance linearly onto the FOV range, so farther zombies
                            // get the farthest-zoom FOV. Example: min 50, max 150, distance 100
                            // gives ratio 0.5; with closest FOV 10 and farthest 30 that yields 20.
                            // When min equals max the divisor becomes 1, avoiding a division by
                            // zero.
                            this.fTargetFOV = this.game.m_fClosestZoomFOV + (this.game.m_fSpawnDistance - this.game.m_fMinSpawnDistance) / (this.game.m_fMaxSpawnDistance == this.game.m_fMinSpawnDistance ? 1 : this.game.m_fMaxSpawnDistance - this.game.m_fMinSpawnDistance) * (this.game.m_fFarthestZoomFOV - this.game.m_fClosestZoomFOV);
                            // Starts from m_fClosestZoomFOV because the tween started in
                            // SpawnZombie ends on that value 1.5 s earlier.
                            iTween.ValueTo(this.game.gameObject, iTween.Hash("from", this.game.m_fClosestZoomFOV, "to", this.fTargetFOV, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutExpo));
                            this.game.PlaySFXSound(this.game.m_CamMoveSound);
                            // The 1.5 s wait equals the look, rotate and FOV tween time, so state
                            // 4 begins once the camera has settled.
                            return Yield(4, new WaitForSeconds(1.5f));
                        }
                    case 4:
                        {
                            // Camera noise runs for exactly the 1 s moan wait and is switched off
                            // at the start of state 5.
                            this.game.DoCameraNoise(true);
                            // The moan clip set is chosen by the zombie's sex as reported by
                            // IsZombieMale.
                            if (this.game.IsZombieMale(this.game.m_Zombie))
                            {
                                this.game.PlaySFXSound(this.game.m_MaleZombieMoanSounds);
                            }
                            else
                            {
                                this.game.PlaySFXSound(this.game.m_FemaleZombieMoanSounds);
                            }
                            return Yield(5, new WaitForSeconds(1f));
                        }
                    case 5:
                        {
                            this.game.DoCameraNoise(false);
                            // One shared duration for the FOV, move, look and distance tweens
                            // makes them all finish together.
                            this.fZoomOutTime = 1.5f;
                            this.easeType = iTween.EaseType.easeInOutQuad;
                            // Zooms back to a fixed FOV of 45 from whatever fTargetFOV state 3
                            // computed.
                            iTween.ValueTo(this.game.gameObject, iTween.Hash("from", this.fTargetFOV, "to", 45, "time", this.fZoomOutTime, "onupdate", "OnFOVUpdate", "easetype", this.easeType));
                            iTween.MoveTo(this.game.m_Camera.gameObject, iTween.Hash("position", this.game.m_vCameraPos, "time", this.fZoomOutTime, "easetype", this.easeType));
                            // The look target uses the camera's own height, so the camera ends
                            // level with the zombie's position instead of pitched toward it.
                            iTween.LookTo(this.game.m_Camera.gameObject, iTween.Hash("looktarget", new Vector3(this.game.m_Zombie.transform.position.x, this.game.m_vCameraPos.y, this.game.m_Zombie.transform.position.z), "time", this.fZoomOutTime, "easetype", this.easeType));
                            this.game.PlaySFXSound(this.game.m_CamMoveSound);
                            this.game.m_DistanceLabel.gameObject.SetActiveRecursively(true);
                            this.game.m_DistanceText.gameObject.SetActiveRecursively(true);
                            // Places the distance label relative to screen centre, offset by 160
                            // scaled by m_fScreenRatioV and m_fInchRatio and truncated to an int.
                            this.game.m_DistanceLabel.transform.position = this.game.GetScreenPos(0, (int)(160 * this.game.m_fScreenRatioV * this.game.m_fInchRatio), this.game.m_DistanceLabel.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_CENTER);
                            // The value text keeps a fixed offset from the label, scaled by
                            // m_fInchRatio so the spacing follows screen density.
                            this.game.m_DistanceText.transform.position = this.game.m_DistanceLabel.transform.position + new Vector3(0f, this.game.m_fDistanceValueOffsetY * this.game.m_fInchRatio, 0f);
                            // Starts the readout at "0" so the first frame before OnDistanceUpdate
                            // fires does not show a stale value.
                            this.game.m_DistanceText.Text = "0";
                            // The readout counts up from 0 during the 1.5 s pull-back, and the
                            // wait of fZoomOutTime + 0.5 (2 s) lets it finish.
                            iTween.ValueTo(this.game.gameObject, iTween.Hash("from", 0, "to", this.game.m_fSpawnDistance, "time", this.fZoomOutTime, "onupdate", "OnDistanceUpdate", "easetype", iTween.EaseType.easeInOutExpo));
                            return Yield(6, new WaitForSeconds(this.fZoomOutTime + 0.5f));
                        }
                    case 6:
                        {
                            // The wind arrow appears only when there is wind; MoveLabelsAside
                            // later checks this same active flag.
                            this.game.m_WindLabel.gameObject.SetActiveRecursively(true);
                            this.game.m_WindIndicator.gameObject.SetActiveRecursively(this.game.m_fWindStrength > 0);
                            this.game.m_WindText.gameObject.SetActiveRecursively(true);
                            // All wind widgets are placed from the distance label's position, so
                            // the whole block stacks under it.
                            this.game.m_WindLabel.transform.position = this.game.m_DistanceLabel.transform.position + new Vector3(0f, this.game.m_fWindLabelOffsetY * this.game.m_fInchRatio, 0f);
                            this.game.m_WindIndicator.transform.position = this.game.m_DistanceLabel.transform.position + new Vector3(0f, this.game.m_fWindIndicatorOffsetY * this.game.m_fInchRatio, 0f);
                            this.game.m_WindText.transform.position = this.game.m_DistanceLabel.transform.position + new Vector3(0f, this.game.m_fWindValueOffsetY * this.game.m_fInchRatio, 0f);
                            // Shows "None" for zero or negative strength; otherwise "0km" is the
                            // starting value the strength tween counts up from.
                            this.game.m_WindText.Text = (this.game.m_fWindStrength <= 0 ? "None" : "0km");
                            // With no wind there is nothing to animate, so the sequence jumps to
                            // state 8 after 1 s instead of the 2 s used below.
                            if (this.game.m_fWindStrength <= 0)
                            {
                                this.game.PlaySFXSound(this.game.m_MessageBoxSound);
                                return Yield(8, new WaitForSeconds(1f));
                            }
                            // In Influence mode the strength and angle tweens and their sound are
                            // skipped, but the 2 s wait still applies.
                            if (this.game.m_iMode != ZGGame.Mode_Influence)
                            {
                                this.game.PlaySFXSound(this.game.m_WindIndicatorSound);
                                iTween.ValueTo(this.game.gameObject, iTween.Hash("from", 0, "to", this.game.m_fWindStrength, "time", 1, "onupdate", "OnWindStrengthUpdate", "easetype", iTween.EaseType.easeInOutQuad));
                                // The angle swings from m_fLastWindAngle, saved in SpawnZombie
                                // before the new angle was picked, and easeOutElastic makes the
                                // arrow overshoot and settle.
                                iTween.ValueTo(this.game.gameObject, iTween.Hash("from", this.game.m_fLastWindAngle, "to", this.game.m_fWindAngle, "time", 1.5f, "onupdate", "OnWindAngleUpdate", "easetype", iTween.EaseType.easeOutElastic));
                            }
                            // The 2 s wait covers the longer 1.5 s angle tween with margin.
                            return Yield(7, new WaitForSeconds(2f));
                        }
                    // States 7 and 8 differ only in how long the preceding wait was; both slide
                    // the labels into their corner positions.
                    case 7:
                    case 8:
                        return MoveLabelsAside();
                    case 9:
                        {
                            // The previous zombie was kept in m_LastZombie while the new one was
                            // framed and is released only now.
                            this.game.UnloadLastZombie();
                            this.game.ShowHud(true);
                            this.game.UpdateCountLabels();
                            // SpawnZombie clears this flag on every spawn, so the message shows
                            // only if the flag is set between spawn and this state.
                            if (this.bShowGrenadeMessage)
                            {
                                this.game.ShowMessageBox("Grenade Training!");
                            }
                            this.game.m_Weapon.SetState(ZGWeapon.State_Draw);
                            // Runs once per BodyParts session: the first time through, it resets
                            // the targets and selects the first body part, then clears the flag.
                            if (this.game.m_bFirstBodyPartsHit && this.game.m_iMode == ZGGame.Mode_BodyParts)
                            {
                                this.game.m_Targets.Reset();
                                this.game.GoToNextBodyPart();
                                this.game.m_bFirstBodyPartsHit = false;
                            }
                            // The weapon is put into its draw state just before the game switches
                            // to aiming.
                            this.game.SetState(ZGGame.State_Aiming);
                            // The tutorial starts if either aim tutorial is unseen; touch and
                            // non-touch both call ShowTutorial(0).
                            if (!this.game.m_PlayerInfo.m_bSeenAimTutorial || !this.game.m_PlayerInfo.m_bSeenNewAimTutorial)
                            {
                                if (this.game.m_bIsTouch)
                                {
                                    this.game.StartCoroutine_Auto(this.game.ShowTutorial(0));
                                }
                                else
                                {
                                    this.game.StartCoroutine_Auto(this.game.ShowTutorial(0));
                                }
                            }
                            // Clears the per-zombie hit and outcome flags so the new zombie's hits
                            // and voice choices start fresh; m_bForceMissVoice is set true
                            // instead.
                            this.game.m_bFirstZombie = false;
                            this.game.m_bZombieKilled = false;
                            this.game.m_bFirstGameModeZombie = false;
                            this.game.m_bHitLeftArm = false;
                            this.game.m_bHitRightArm = false;
                            this.game.m_bHitLeftLeg = false;
                            this.game.m_bHitRightLeg = false;
                            this.game.m_bHitTorso = false;
                            this.game.m_bForceMissVoice = true;
                            this.game.m_bMissedAShot = false;
                            // Parks the enumerator in state 1 so later MoveNext calls return
                            // false.
                            YieldDefault(1);
                            return false;
                        }
                    case 0:
                    default:
                        {
                            // Working values live in enumerator fields so they survive between
                            // MoveNext calls; state 0 zeroes them so a restarted run does not see
                            // old values.
                            i = default(int);
                            fLevelRatio = default(float);
                            fWindLevelRatio = default(float);
                            fMinDistance = default(float);
                            fMaxDistance = default(float);
                            fDistanceRatio = default(float);
                            fMinWind = default(float);
                            fMaxWind = default(float);
                            this.game.ShowHud(false);
                            // Waits for the rest of the playing clip plus 0.5 s. Example: a 3 s
                            // clip at time 1.2 gives a 2.3 s wait, after which state 2 spawns the
                            // zombie.
                            if (this.game.m_VoiceSoundSource.isPlaying)
                            {
                                return Yield(2, new WaitForSeconds(this.game.m_VoiceSoundSource.clip.length - this.game.m_VoiceSoundSource.time + 0.5f));
                            }
                            // With no voice playing, the spawn happens in this same MoveNext call.
                            return SpawnZombie();
                        }
                }
            }

            /// <summary>
            /// Chooses voice, weapon, spawn angle, distance and wind, stores them on the game,
            /// loads and places the next zombie, and starts the first zoom. Returns Yield(3, …), so
            /// MoveNext can return its result directly.
            /// </summary>
            private bool SpawnZombie()
            {
                // True only for the first zombie of a game mode when a zombie already exists,
                // which selects the "new zombie" voice set.
                this.bNeedNewZombie = this.game.m_bFirstGameModeZombie && this.game.m_Zombie != null;
                if (this.bNeedNewZombie)
                {
                    this.game.PlayVoiceSound(this.game.m_NewZombieVoices);
                }
                else
                {
                    // Plays a search line when one is forced or when Random.value is below 0.75,
                    // which is about three spawns in four; the force flag is consumed here.
                    if (this.game.m_bForceSearchVoice || !(UnityEngine.Random.value >= 0.75f))
                    {
                        this.game.PlayVoiceSound(this.game.m_SearchVoices);
                        this.game.m_bForceSearchVoice = false;
                    }
                }
                this.bShowGrenadeMessage = false;
                // In Progression mode a grenade is not kept across zombies: the pre-grenade weapon
                // returns along with its matching gameplay table. The rifle and the bow use
                // per-mode tables, and anything else gets the grenade params.
                if (this.game.m_iMode == ZGGame.Mode_Progression && this.game.m_Weapon == this.game.m_Grenade)
                {
                    this.game.SetWeapon(this.game.m_PreGrenadeWeapon);
                    if (this.game.m_Weapon == this.game.m_Rifle)
                    {
                        this.game.SetGameplayParams(this.game.m_GameplayParams[this.game.m_iMode]);
                    }
                    else
                    {
                        if (this.game.m_Weapon == this.game.m_Bow)
                        {
                            this.game.SetGameplayParams(this.game.m_GameplayParamsBow[this.game.m_iMode]);
                        }
                        else
                        {
                            this.game.SetGameplayParams(this.game.m_GameplayParamsGrenade);
                        }
                    }
                }
                // The new angle is 90° to 180° away from the previous one on a random side, so
                // consecutive zombies never appear within 90° of each other. Example: previous
                // angle 30 gives a value in [120, 210] or [-150, -60]. The angle is not wrapped,
                // but the later cos and sin calls accept any value.
                this.game.m_fSpawnAngle = UnityEngine.Random.value <= 0.5f ? UnityEngine.Random.Range(this.game.m_fSpawnAngle + 90, this.game.m_fSpawnAngle + 180) : UnityEngine.Random.Range(this.game.m_fSpawnAngle - 180, this.game.m_fSpawnAngle - 90);
                if (this.game.m_iMode == ZGGame.Mode_Progression)
                {
                    // Once a Progression level has saved spawn parameters, they are reused, so
                    // retrying a level replays the same distance and wind.
                    if (this.game.m_PlayerInfo.m_bHasPreviousSpawnParams)
                    {
                        this.game.m_fSpawnDistance = this.game.m_PlayerInfo.m_fSpawnDistance;
                        this.game.m_fWindStrength = this.game.m_PlayerInfo.m_fWindStrength;
                    }
                    else
                    {
                        // Every fifth level (0, 5, 10, …) uses the harder curve, which has a
                        // steeper ramp and a narrower band near the top of the range.
                        this.bDifficultLevel = this.game.m_PlayerInfo.m_iProgressionLevel % 5 == 0;
                        if (this.bDifficultLevel)
                        {
                            // Level is capped at NbProgressionLevels - 1, then scaled by 1.5 /
                            // NbProgressionLevels and clamped to 1, so the ratio saturates two
                            // thirds of the way through. Example with NbProgressionLevels 60:
                            // level 20 gives 20 × 1.5 / 60 = 0.5.
                            this.fLevelRatio = Mathf.Min(UnityBuiltins.parseFloat(Mathf.Min(this.game.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1)) * 1.5f / UnityBuiltins.parseFloat(ZGGame.NbProgressionLevels), 1f);
                            // Eases out with a square: 0.5 becomes 1 - 0.5² = 0.75. Wind uses a
                            // cube of that result: 1 - 0.25³ ≈ 0.984.
                            this.fLevelRatio = 1 - Mathf.Pow(1 - this.fLevelRatio, 2);
                            this.fWindLevelRatio = 1 - Mathf.Pow(1 - this.fLevelRatio, 3);
                            // Distance is drawn from the upper half of the band the ratio unlocks.
                            // With min 50, max 150 and ratio 0.75, the range is 87.5 to 125.
                            this.fMinDistance = this.game.m_fMinSpawnDistance + this.fLevelRatio * (this.game.m_fMaxSpawnDistance - this.game.m_fMinSpawnDistance) * 0.5f;
                            this.fMaxDistance = this.game.m_fMinSpawnDistance + this.fLevelRatio * (this.game.m_fMaxSpawnDistance - this.game.m_fMinSpawnDistance);
                            this.game.m_fSpawnDistance = UnityEngine.Random.Range(this.fMinDistance, this.fMaxDistance);
                            // Where the chosen distance sits between min and max as 0 to 1; it is
                            // computed after the random pick.
                            this.fDistanceRatio = (this.game.m_fSpawnDistance - this.game.m_fMinSpawnDistance) / (this.game.m_fMaxSpawnDistance - this.game.m_fMinSpawnDistance);
                            // Wind uses the same half-band scheme on the wind ratio, between
                            // m_fMinWindStrength and m_fMaxWindStrength.
                            this.fMinWind = this.game.m_fMinWindStrength + this.fWindLevelRatio * (this.game.m_fMaxWindStrength - this.game.m_fMinWindStrength) * 0.5f;
                            this.fMaxWind = this.game.m_fMinWindStrength + this.fWindLevelRatio * (this.game.m_fMaxWindStrength - this.game.m_fMinWindStrength);
                            this.game.m_fWindStrength = UnityEngine.Random.Range(this.fMinWind, this.fMaxWind);
                        }
                        else
                        {
                            // Normal levels use the same capped ratio but gentler exponents: 1.5
                            // for distance and 2 for wind. Example: ratio 0.5 gives 1 - 0.5^1.5 ≈
                            // 0.646 and a wind ratio of 1 - 0.354² ≈ 0.875.
                            this.fLevelRatio = Mathf.Min(UnityBuiltins.parseFloat(Mathf.Min(this.game.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1)) * 1.5f / UnityBuiltins.parseFloat(ZGGame.NbProgressionLevels), 1f);
                            this.fLevelRatio = 1 - Mathf.Pow(1 - this.fLevelRatio, 1.5f);
                            this.fWindLevelRatio = 1 - Mathf.Pow(1 - this.fLevelRatio, 2);
                            // The lower bound is only a quarter of the unlocked band, so normal
                            // levels spread wider. With min 50, max 150 and ratio 0.646, the range
                            // is about 66.2 to 114.6.
                            this.fMinDistance = this.game.m_fMinSpawnDistance + this.fLevelRatio * (this.game.m_fMaxSpawnDistance - this.game.m_fMinSpawnDistance) * 0.25f;
                            this.fMaxDistance = this.game.m_fMinSpawnDistance + this.fLevelRatio * (this.game.m_fMaxSpawnDistance - this.game.m_fMinSpawnDistance);
                            this.game.m_fSpawnDistance = UnityEngine.Random.Range(this.fMinDistance, this.fMaxDistance);
                            this.fDistanceRatio = (this.game.m_fSpawnDistance - this.game.m_fMinSpawnDistance) / (this.game.m_fMaxSpawnDistance - this.game.m_fMinSpawnDistance);
                            this.fMinWind = this.game.m_fMinWindStrength + this.fWindLevelRatio * (this.game.m_fMaxWindStrength - this.game.m_fMinWindStrength) * 0.25f;
                            this.fMaxWind = this.game.m_fMinWindStrength + this.fWindLevelRatio * (this.game.m_fMaxWindStrength - this.game.m_fMinWindStrength);
                            this.game.m_fWindStrength = UnityEngine.Random.Range(this.fMinWind, this.fMaxWind);
                        }
                        // Saves the picked distance and strength so a retry of this level uses
                        // them through the branch above.
                        this.game.m_PlayerInfo.m_fSpawnDistance = this.game.m_fSpawnDistance;
                        this.game.m_PlayerInfo.m_fWindStrength = this.game.m_fWindStrength;
                    }
                }
                else
                {
                    if (this.game.m_iMode == ZGGame.Mode_Influence)
                    {
                        // Influence mode draws distance uniformly and sets the speeds of the wind
                        // variation by lerping on m_iInfluenceLevel / NbInfluenceLevels, so higher
                        // levels vary faster.
                        this.game.m_fSpawnDistance = UnityEngine.Random.Range(this.game.m_fMinSpawnDistance, this.game.m_fMaxSpawnDistance);
                        this.game.m_fVaryingWindAngleSpeed = Mathf.Lerp(this.game.m_fMinVaryingWindAngleSpeed, this.game.m_fMaxVaryingWindAngleSpeed, UnityBuiltins.parseFloat(this.game.m_iInfluenceLevel) / ZGGame.NbInfluenceLevels);
                        this.game.m_fVaryingWindStrengthSpeed = Mathf.Lerp(this.game.m_fMinVaryingWindStrengthSpeed, this.game.m_fMaxVaryingWindStrengthSpeed, UnityBuiltins.parseFloat(this.game.m_iInfluenceLevel) / ZGGame.NbInfluenceLevels);
                        // A random sample point scaled by the strength speed picks a spot along
                        // the noise curve for this zombie.
                        this.game.m_fVaryingWindStrengthValue = UnityEngine.Random.value * 9999 * this.game.m_fVaryingWindStrengthSpeed;
                        // PerlinNoise returns roughly 0 to 1, so strength lands roughly between
                        // the min and max wind strength.
                        this.game.m_fWindStrength = this.game.m_fMinWindStrength + Mathf.PerlinNoise(this.game.m_fVaryingWindStrengthValue, 0f) * (this.game.m_fMaxWindStrength - this.game.m_fMinWindStrength);
                    }
                    else
                    {
                        // Any other mode draws distance and wind uniformly over their full ranges.
                        this.game.m_fSpawnDistance = UnityEngine.Random.Range(this.game.m_fMinSpawnDistance, this.game.m_fMaxSpawnDistance);
                        this.game.m_fWindStrength = UnityEngine.Random.Range(this.game.m_fMinWindStrength, this.game.m_fMaxWindStrength);
                    }
                }
                // Wind strength is kept whole. Mathf.RoundToInt rounds halves to even, so 3.6
                // becomes 4 and 2.5 becomes 2.
                this.game.m_fWindStrength = Mathf.RoundToInt(this.game.m_fWindStrength);
                // The old angle is kept for the elastic angle tween in state 6.
                this.game.m_fLastWindAngle = this.game.m_fWindAngle;
                if (this.game.m_iMode == ZGGame.Mode_Progression)
                {
                    if (this.game.m_PlayerInfo.m_bHasPreviousSpawnParams)
                    {
                        // The angle is reused together with the distance and strength saved
                        // earlier, so a retried level matches.
                        this.game.m_fWindAngle = this.game.m_PlayerInfo.m_fWindAngle;
                    }
                    else
                    {
                        this.game.m_fWindAngle = UnityEngine.Random.value * 360;
                        this.game.m_PlayerInfo.m_fWindAngle = this.game.m_fWindAngle;
                    }
                }
                else
                {
                    if (this.game.m_iMode == ZGGame.Mode_Influence)
                    {
                        this.game.m_fVaryingWindAngleValue = UnityEngine.Random.value * 9999 * this.game.m_fVaryingWindAngleSpeed;
                        // The noise value is scaled to 0–360 degrees; its sample point comes from
                        // the angle speed set above.
                        this.game.m_fWindAngle = Mathf.PerlinNoise(this.game.m_fVaryingWindAngleValue, 0f) * 360;
                    }
                    else
                    {
                        this.game.m_fWindAngle = UnityEngine.Random.value * 360;
                    }
                }
                // Wind becomes an XZ vector of length m_fWindStrength pointing at angle + 90° from
                // +X. Example: angle 0 gives (0, 0, strength), pointing along +Z.
                this.game.m_vWind = new Vector3(Mathf.Cos((this.game.m_fWindAngle + 90) * Mathf.Deg2Rad) * this.game.m_fWindStrength, 0f, Mathf.Sin((this.game.m_fWindAngle + 90) * Mathf.Deg2Rad) * this.game.m_fWindStrength);
                // Set only after distance, strength and angle are all stored, so the reuse
                // branches above always find a complete set.
                if (this.game.m_iMode == ZGGame.Mode_Progression && !this.game.m_PlayerInfo.m_bHasPreviousSpawnParams)
                {
                    this.game.m_PlayerInfo.m_bHasPreviousSpawnParams = true;
                }
                // The outgoing zombie stays loaded until state 9 calls UnloadLastZombie.
                this.game.m_LastZombie = this.game.m_Zombie;
                // The prefab index comes from m_ZombiePrefabsHat's random value, unboxed to an
                // int.
                this.game.m_Zombie = this.game.LoadZombie(RuntimeServices.UnboxInt32(this.game.m_ZombiePrefabsHat.GetRandomValue()));
                // Places the zombie on a circle of radius m_fSpawnDistance around the origin,
                // using the same +90° convention as the wind. Angle 0 puts it at (0, 0, distance).
                this.game.m_Zombie.transform.position = new Vector3(Mathf.Cos((this.game.m_fSpawnAngle + 90) * Mathf.Deg2Rad), 0f, Mathf.Sin((this.game.m_fSpawnAngle + 90) * Mathf.Deg2Rad)) * this.game.m_fSpawnDistance;
                // Vector3 is a struct, so the position is copied, its y is forced to ZombiePosY,
                // and it is written back.
                this.fZombieY = ZGGame.ZombiePosY;
                this.vZombiePos = this.game.m_Zombie.transform.position;
                this.vZombiePos.y = this.fZombieY;
                this.game.m_Zombie.transform.position = this.vZombiePos;
                // The zombie faces the camera's ground position at its own height, so it turns
                // without tilting.
                this.game.m_Zombie.transform.LookAt(new Vector3(this.game.m_Camera.transform.position.x, ZGGame.ZombiePosY, this.game.m_Camera.transform.position.z));
                // The first zoom goes from the base FOV to the closest FOV; state 3 continues from
                // that value toward fTargetFOV.
                iTween.ValueTo(this.game.gameObject, iTween.Hash("from", this.game.m_fBaseFOV, "to", this.game.m_fClosestZoomFOV, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutQuad));
                this.game.PlaySFXSound(this.game.m_CamMoveSound);
                return Yield(3, new WaitForSeconds(1.5f));
            }

            /// <summary>
            /// Slides distance and wind widgets to their fixed corner positions over 0.25 s, then
            /// waits that long and continues in state 9.
            /// </summary>
            private bool MoveLabelsAside()
            {
                iTween.MoveTo(this.game.m_DistanceLabel.gameObject, iTween.Hash("x", this.game.m_fDistancePosX, "y", this.game.m_fDistanceLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                iTween.MoveTo(this.game.m_DistanceText.gameObject, iTween.Hash("x", this.game.m_fDistancePosX, "y", this.game.m_fDistanceValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                iTween.MoveTo(this.game.m_WindLabel.gameObject, iTween.Hash("x", this.game.m_fWindPosX, "y", this.game.m_fWindLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                // The indicator moves only when active, which state 6 set only for wind strength
                // above zero.
                if (this.game.m_WindIndicator.gameObject.active)
                {
                    iTween.MoveTo(this.game.m_WindIndicator.gameObject, iTween.Hash("x", this.game.m_fWindPosX, "y", this.game.m_fWindIndicatorPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                }
                iTween.MoveTo(this.game.m_WindText.gameObject, iTween.Hash("x", this.game.m_fWindPosX, "y", this.game.m_fWindValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                return Yield(9, new WaitForSeconds(0.25f));
            }
        }
    }

    /// <summary>
    /// Leaves gameplay for the main menu. It hides the tutorial, moves the HUD buttons to y -12,
    /// holsters the weapon and waits 0.5 s. It then starts the MainMenu state, shows an
    /// interstitial ad and notifies the native side.
    /// </summary>
    [Serializable]
    internal sealed class OnMainMenuGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal ZGGame game;
        public OnMainMenuGenerator(ZGGame self_) { game = self_; }
        /// <summary>
        /// Each GetEnumerator call returns a fresh enumerator starting at state 0, so the generator
        /// can be run more than once.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ZGGame.OnMainMenuGenerator.Enumerator(game);
        }
        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal ZGGame game;
            public Enumerator(ZGGame self_) { game = self_; }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        {
                            // SetState runs as its own coroutine and is not waited on; this
                            // sequence ends right after starting it.
                            game.StartCoroutine_Auto(game.SetState(ZGGame.State_MainMenu, true));
                            AdmobHelpInstance.ShowInterstitial();
                            NativeInterfaceHelper.OnMainMenu();
                            YieldDefault(1);
                            return false;
                        }
                    case 0:
                    default:
                        {
                            // ShowTutorial(-1) is started before the buttons slide and the weapon
                            // holsters.
                            game.StartCoroutine_Auto(game.ShowTutorial(-1));
                            iTween.MoveTo(game.m_ButtonMenu.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
                            iTween.MoveTo(game.m_ButtonSwitchWeapon.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
                            iTween.MoveTo(game.m_WeaponIndicator.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
                            game.m_Weapon.SetState(ZGWeapon.State_Holstered);
                            game.ShowHud(false);
                            // The 0.5 s wait outlasts the 0.25 s button slides before the state
                            // change in state 2.
                            return Yield(2, new WaitForSeconds(0.5f));
                        }
                }
            }
        }
    }

    /// <summary>
    /// Same exit steps as the main-menu sequence, but ends in the InGameMenu state without an ad or
    /// native call.
    /// </summary>
    [Serializable]
    internal sealed class GoToInGameMenuGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal ZGGame game;
        public GoToInGameMenuGenerator(ZGGame self_) { game = self_; }
        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ZGGame.GoToInGameMenuGenerator.Enumerator(game);
        }
        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal ZGGame game;
            public Enumerator(ZGGame self_) { game = self_; }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        {
                            game.StartCoroutine_Auto(game.SetState(ZGGame.State_InGameMenu, true));
                            YieldDefault(1);
                            return false;
                        }
                    case 0:
                    default:
                        {
                            game.StartCoroutine_Auto(game.ShowTutorial(-1));
                            iTween.MoveTo(game.m_ButtonMenu.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
                            iTween.MoveTo(game.m_ButtonSwitchWeapon.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
                            iTween.MoveTo(game.m_WeaponIndicator.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
                            game.m_Weapon.SetState(ZGWeapon.State_Holstered);
                            game.ShowHud(false);
                            return Yield(2, new WaitForSeconds(0.5f));
                        }
                }
            }
        }
    }

    /// <summary>
    /// Posts the score and shows progress on the results sheet. It yields System.Object because it
    /// waits on both WaitForSeconds and the web request in m_HSController.m_www. Success goes to
    /// the online highscores; failure shows an error for 3 s and restores the form.
    /// </summary>
    [Serializable]
    internal sealed class PostScoreGenerator : Boo.Lang.GenericGenerator<System.Object>
    {
        internal ZGGame game;
        public PostScoreGenerator(ZGGame self_) { game = self_; }
        public override System.Collections.Generic.IEnumerator<System.Object> GetEnumerator()
        {
            return new ZGGame.PostScoreGenerator.Enumerator(game);
        }
        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<System.Object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Holds the name field found in state 2 so its text can be read for posting.
            /// </summary>
            internal UITextField nameField;
            internal ZGGame game;
            public Enumerator(ZGGame self_) { game = self_; }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        {
                            // The name is read from the results sheet's "Name" child after the 0.2
                            // s pause, while that field is hidden.
                            nameField = game.m_SheetResults.transform.Find("Name").GetComponent(typeof(UITextField)) as UITextField;
                            // postScore receives the name, zombie count and mode; the sequence
                            // then yields m_www so Unity resumes it once that request completes.
                            game.m_HSController.postScore(nameField.Text, game.m_iZombies, game.m_iMode);
                            return Yield(3, game.m_HSController.m_www);
                        }
                    case 3:
                        {
                            // An empty or null error string counts as success.
                            if (string.IsNullOrEmpty(game.m_HSController.m_www.error))
                            {
                                (game.m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText)) as SpriteText).Text = "Score posted!";
                                // "Score posted!" shows for 1 s before state 5 switches to
                                // highscores.
                                return Yield(5, new WaitForSeconds(1f));
                            }
                            game.PlaySFXSound(game.m_ErrorSound);
                            (game.m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText)) as SpriteText).Text = "There was an error posting the score to the server.";
                            // The error message stays for 3 s, then state 4 restores the form.
                            return Yield(4, new WaitForSeconds(3f));
                        }
                    case 4:
                        {
                            game.PlayWritingSound();
                            // Re-enables the name field and every button hidden in state 0 and
                            // hides the message, so the player can try again.
                            game.m_SheetResults.transform.Find("Name").gameObject.SetActiveRecursively(true);
                            game.m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActiveRecursively(true);
                            game.m_SheetResults.transform.Find("ButtonAbort").gameObject.SetActiveRecursively(true);
                            game.m_SheetResults.transform.Find("ButtonAchievements").gameObject.SetActiveRecursively(true);
                            game.m_SheetResults.transform.Find("ButtonHighscores").gameObject.SetActiveRecursively(true);
                            game.m_SheetResults.transform.Find("ButtonRetry").gameObject.SetActiveRecursively(true);
                            game.m_SheetResults.transform.Find("Message").gameObject.SetActiveRecursively(false);
                            YieldDefault(1);
                            return false;
                        }
                    case 5:
                        {
                            // Marks the score as posted and points the highscore view at the
                            // online list for this mode.
                            game.m_bScorePosted = true;
                            game.m_iHighscoreMode = game.m_iMode;
                            game.m_bHighscoreModeLocal = false;
                            game.m_bDirectOnlineScore = true;
                            game.StartCoroutine_Auto(game.SetState(ZGGame.State_Highscores, true));
                            YieldDefault(1);
                            return false;
                        }
                    case 0:
                    default:
                        {
                            // Hides the form and buttons and shows "Posting score..." for 0.2 s
                            // before the request goes out in state 2.
                            game.PlayWritingSound();
                            game.m_SheetResults.transform.Find("Name").gameObject.SetActiveRecursively(false);
                            game.m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActiveRecursively(false);
                            game.m_SheetResults.transform.Find("ButtonAbort").gameObject.SetActiveRecursively(false);
                            game.m_SheetResults.transform.Find("ButtonAchievements").gameObject.SetActiveRecursively(false);
                            game.m_SheetResults.transform.Find("ButtonHighscores").gameObject.SetActiveRecursively(false);
                            game.m_SheetResults.transform.Find("ButtonRetry").gameObject.SetActiveRecursively(false);
                            game.m_SheetResults.transform.Find("Message").gameObject.SetActiveRecursively(true);
                            (game.m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText)) as SpriteText).Text = "Posting score...";
                            return Yield(2, new WaitForSeconds(0.2f));
                        }
                }
            }
        }
    }

    [Serializable]
    internal sealed partial class FadeToLevelGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal ZGGame game;
        /// <summary>
        /// Stores the owning ZGGame, which each new enumerator receives.
        /// </summary>
        public FadeToLevelGenerator(ZGGame self_) { game = self_; }
        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ZGGame.FadeToLevelGenerator.Enumerator(game);
        }
        [Serializable]
        internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Enumerator fields keep these values across MoveNext calls of the fade sequence.
            /// </summary>
            internal string szLevel;
            internal int iAlpha;
            internal Color c;
            internal ZGGame game;
            public Enumerator(ZGGame self_) { game = self_; }
        }
    }
}
