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
            /// This coroutine runs the start of each round: spawn, close-up, pull-back with
            /// distance, wind, slide-out, then aiming. State 2 spawns after a voice wait, and state
            /// 1 means finished.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return SpawnZombie();
                    case 3:
                        {
                            this.hj = this.hq.m_bFirstZombie || UnityEngine.Random.value > 0.5f;
                            // The target yaw is the camera's current yaw plus the shortest signed
                            // turn to -m_fSpawnAngle, so RotateTo never spins the long way round.
                            // Yaw -a faces the point (-sin a, 0, cos a), which is where
                            // SpawnZombie puts the zombie. Example: yaw 350 and m_fSpawnAngle -20
                            // give DeltaAngle(350, 20) = 30, so the target is 380, a 30 degree
                            // turn instead of 330.
                            this.hk = this.hq.m_Camera.transform.rotation.eulerAngles.y + Mathf.DeltaAngle(this.hq.m_Camera.transform.rotation.eulerAngles.y, -this.hq.m_fSpawnAngle);
                            // During the close-up the camera looks 2 units above the zombie's
                            // feet, while the player object turns over the same 1.5 s.
                            iTween.LookTo(this.hq.m_Camera.gameObject, iTween.Hash("looktarget", this.hq.m_Zombie.transform.position + new Vector3(0f, 2f, 0f), "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo));
                            iTween.RotateTo(this.hq.m_Player.gameObject, iTween.Hash("y", this.hk, "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo));
                            // The close-up field of view is interpolated by where the spawn
                            // distance lies between the minimum and maximum. When min equals max,
                            // the divisor is 1 instead of 0. Example: distances 100 to 500, spawn
                            // 300 and FOVs 30 closest to 10 farthest give 0.5, so 20.
                            this.hl = this.hq.m_fClosestZoomFOV + (this.hq.m_fSpawnDistance - this.hq.m_fMinSpawnDistance) / (this.hq.m_fMaxSpawnDistance == this.hq.m_fMinSpawnDistance ? 1 : this.hq.m_fMaxSpawnDistance - this.hq.m_fMinSpawnDistance) * (this.hq.m_fFarthestZoomFOV - this.hq.m_fClosestZoomFOV);
                            iTween.ValueTo(this.hq.gameObject, iTween.Hash("from", this.hq.m_fClosestZoomFOV, "to", this.hl, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutExpo));
                            this.hq.PlaySFXSound(this.hq.m_CamMoveSound);
                            return Yield(4, new WaitForSeconds(1.5f));
                        }
                    case 4:
                        {
                            this.hq.DoCameraNoise(true);
                            if (this.hq.IsZombieMale(this.hq.m_Zombie))
                            {
                                this.hq.PlaySFXSound(this.hq.m_MaleZombieMoanSounds);
                            }
                            else
                            {
                                this.hq.PlaySFXSound(this.hq.m_FemaleZombieMoanSounds);
                            }
                            return Yield(5, new WaitForSeconds(1f));
                        }
                    case 5:
                        {
                            this.hq.DoCameraNoise(false);
                            this.hm = 1.5f;
                            this.hn = iTween.EaseType.easeInOutQuad;
                            iTween.ValueTo(this.hq.gameObject, iTween.Hash("from", this.hl, "to", 45, "time", this.hm, "onupdate", "OnFOVUpdate", "easetype", this.hn));
                            iTween.MoveTo(this.hq.m_Camera.gameObject, iTween.Hash("position", this.hq.m_vCameraPos, "time", this.hm, "easetype", this.hn));
                            // The target uses the camera's own height, so the view ends level.
                            iTween.LookTo(this.hq.m_Camera.gameObject, iTween.Hash("looktarget", new Vector3(this.hq.m_Zombie.transform.position.x, this.hq.m_vCameraPos.y, this.hq.m_Zombie.transform.position.z), "time", this.hm, "easetype", this.hn));
                            this.hq.PlaySFXSound(this.hq.m_CamMoveSound);
                            this.hq.m_DistanceLabel.gameObject.SetActiveRecursively(true);
                            this.hq.m_DistanceText.gameObject.SetActiveRecursively(true);
                            // The distance label sits 160 units from screen centre, scaled by the
                            // screen and inch ratios, and the value keeps a scaled offset from it.
                            this.hq.m_DistanceLabel.transform.position = this.hq.GetScreenPos(0, (int)(160 * this.hq.m_fScreenRatioV * this.hq.m_fInchRatio), this.hq.m_DistanceLabel.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_CENTER);
                            this.hq.m_DistanceText.transform.position = this.hq.m_DistanceLabel.transform.position + new Vector3(0f, this.hq.m_fDistanceValueOffsetY * this.hq.m_fInchRatio, 0f);
                            this.hq.m_DistanceText.Text = "0";
                            // The readout counts up from 0 during the 1.5 s pull-back, and the
                            // wait of hm + 0.5 (2 s) lets it finish.
                            iTween.ValueTo(this.hq.gameObject, iTween.Hash("from", 0, "to", this.hq.m_fSpawnDistance, "time", this.hm, "onupdate", "OnDistanceUpdate", "easetype", iTween.EaseType.easeInOutExpo));
                            return Yield(6, new WaitForSeconds(this.hm + 0.5f));
                        }
                    case 6:
                        {
                            this.hq.m_WindLabel.gameObject.SetActiveRecursively(true);
                            // The indicator is shown only for positive wind, and MoveLabelsAside
                            // moves it only when it is active.
                            this.hq.m_WindIndicator.gameObject.SetActiveRecursively(this.hq.m_fWindStrength > 0);
                            this.hq.m_WindText.gameObject.SetActiveRecursively(true);
                            // The wind widgets are placed relative to the distance label while it
                            // is still centred, before MoveLabelsAside slides everything aside.
                            this.hq.m_WindLabel.transform.position = this.hq.m_DistanceLabel.transform.position + new Vector3(0f, this.hq.m_fWindLabelOffsetY * this.hq.m_fInchRatio, 0f);
                            this.hq.m_WindIndicator.transform.position = this.hq.m_DistanceLabel.transform.position + new Vector3(0f, this.hq.m_fWindIndicatorOffsetY * this.hq.m_fInchRatio, 0f);
                            this.hq.m_WindText.transform.position = this.hq.m_DistanceLabel.transform.position + new Vector3(0f, this.hq.m_fWindValueOffsetY * this.hq.m_fInchRatio, 0f);
                            this.hq.m_WindText.Text = (this.hq.m_fWindStrength <= 0 ? "None" : "0km");
                            // With no wind there is nothing to animate, so a 1 s pause leads
                            // straight to the slide-out.
                            if (this.hq.m_fWindStrength <= 0)
                            {
                                this.hq.PlaySFXSound(this.hq.m_MessageBoxSound);
                                return Yield(8, new WaitForSeconds(1f));
                            }
                            // Influence mode skips the count-up tweens and the indicator sound,
                            // but still waits the full 2 s.
                            if (this.hq.m_iMode != ZGGame.Mode_Influence)
                            {
                                this.hq.PlaySFXSound(this.hq.m_WindIndicatorSound);
                                iTween.ValueTo(this.hq.gameObject, iTween.Hash("from", 0, "to", this.hq.m_fWindStrength, "time", 1, "onupdate", "OnWindStrengthUpdate", "easetype", iTween.EaseType.easeInOutQuad));
                                iTween.ValueTo(this.hq.gameObject, iTween.Hash("from", this.hq.m_fLastWindAngle, "to", this.hq.m_fWindAngle, "time", 1.5f, "onupdate", "OnWindAngleUpdate", "easetype", iTween.EaseType.easeOutElastic));
                            }
                            return Yield(7, new WaitForSeconds(2f));
                        }
                    case 7:
                    case 8:
                        // The wind path (7) and the no-wind path (8) share the same slide-out.
                        return MoveLabelsAside();
                    case 9:
                        {
                            this.hq.UnloadLastZombie();
                            this.hq.ShowHud(true);
                            this.hq.UpdateCountLabels();
                            if (this.hh)
                            {
                                this.hq.ShowMessageBox("Grenade Training!");
                            }
                            this.hq.m_Weapon.SetState(ZGWeapon.State_Draw);
                            // In Body Parts mode this runs once while the flag is set, then clears
                            // it.
                            if (this.hq.m_bFirstBodyPartsHit && this.hq.m_iMode == ZGGame.Mode_BodyParts)
                            {
                                this.hq.m_Targets.Reset();
                                this.hq.GoToNextBodyPart();
                                this.hq.m_bFirstBodyPartsHit = false;
                            }
                            this.hq.SetState(ZGGame.State_Aiming);
                            if (!this.hq.m_PlayerInfo.m_bSeenAimTutorial || !this.hq.m_PlayerInfo.m_bSeenNewAimTutorial)
                            {
                                if (this.hq.m_bIsTouch)
                                {
                                    this.hq.StartCoroutine_Auto(this.hq.ShowTutorial(0));
                                }
                                else
                                {
                                    this.hq.StartCoroutine_Auto(this.hq.ShowTutorial(0));
                                }
                            }
                            // m_bFirstGameModeZombie is read in SpawnZombie, so these per-zombie
                            // flags are cleared only once the intro has run.
                            this.hq.m_bFirstZombie = false;
                            this.hq.m_bZombieKilled = false;
                            this.hq.m_bFirstGameModeZombie = false;
                            this.hq.m_bHitLeftArm = false;
                            this.hq.m_bHitRightArm = false;
                            this.hq.m_bHitLeftLeg = false;
                            this.hq.m_bHitRightLeg = false;
                            this.hq.m_bHitTorso = false;
                            this.hq.m_bForceMissVoice = true;
                            this.hq.m_iMissedAShot = false;
                            // This ends the generator, so any further MoveNext returns false.
                            YieldDefault(1);
                            return false;
                        }
                    case 0:
                    default:
                        {
                            gy = default(int);
                            gz = default(float);
                            ha = default(float);
                            hb = default(float);
                            hc = default(float);
                            hd = default(float);
                            he = default(float);
                            hf = default(float);
                            this.hq.ShowHud(false);
                            if (this.hq.m_VoiceSoundSource.isPlaying)
                            {
                                // If a voice line is still playing, this waits for its remaining
                                // length plus 0.5 s, so the voice picked in SpawnZombie starts
                                // after a gap. Example: a 3 s clip at 1.2 s waits 2.3 s.
                                return Yield(2, new WaitForSeconds(this.hq.m_VoiceSoundSource.clip.length - this.hq.m_VoiceSoundSource.time + 0.5f));
                            }
                            return SpawnZombie();
                        }
                }
            }

            private bool SpawnZombie()
            {
                // The new-zombie voice plays only for the first zombie of a game mode when an
                // earlier zombie exists. Otherwise the search voice plays when forced, or when
                // Random.value is below 0.75.
                this.hg = this.hq.m_bFirstGameModeZombie && this.hq.m_Zombie != null;
                if (this.hg)
                {
                    this.hq.PlayVoiceSound(this.hq.m_NewZombieVoices);
                }
                else
                {
                    if (this.hq.m_bForceSearchVoice || !(UnityEngine.Random.value >= 0.75f))
                    {
                        this.hq.PlayVoiceSound(this.hq.m_SearchVoices);
                        this.hq.m_bForceSearchVoice = false;
                    }
                }
                this.hh = false;
                // In Progression a grenade never carries into a new round. The weapon from before
                // the grenade comes back with its matching gameplay params, and grenade params are
                // used when it is neither rifle nor bow.
                if (this.hq.m_iMode == ZGGame.Mode_Progression && this.hq.m_Weapon == this.hq.m_Grenade)
                {
                    this.hq.SetWeapon(this.hq.m_PreGrenadeWeapon);
                    if (this.hq.m_Weapon == this.hq.m_Rifle)
                    {
                        this.hq.SetGameplayParams(this.hq.m_GameplayParams[this.hq.m_iMode]);
                    }
                    else
                    {
                        if (this.hq.m_Weapon == this.hq.m_Bow)
                        {
                            this.hq.SetGameplayParams(this.hq.m_GameplayParamsBow[this.hq.m_iMode]);
                        }
                        else
                        {
                            this.hq.SetGameplayParams(this.hq.m_GameplayParamsGrenade);
                        }
                    }
                }
                // The new spawn direction is always 90 to 180 degrees from the previous one, on a
                // random side. m_fSpawnAngle is never wrapped here, so it can drift past 360 over
                // many rounds; cos, sin and DeltaAngle all accept that.
                this.hq.m_fSpawnAngle = UnityEngine.Random.value <= 0.5f ? UnityEngine.Random.Range(this.hq.m_fSpawnAngle + 90, this.hq.m_fSpawnAngle + 180) : UnityEngine.Random.Range(this.hq.m_fSpawnAngle - 180, this.hq.m_fSpawnAngle - 90);
                if (this.hq.m_iMode == ZGGame.Mode_Progression)
                {
                    // Once stored in m_PlayerInfo, the distance, wind and wind angle are reused
                    // unchanged for as long as m_bHasPreviousSpawnParams stays set.
                    if (this.hq.m_PlayerInfo.m_bHasPreviousSpawnParams)
                    {
                        this.hq.m_fSpawnDistance = this.hq.m_PlayerInfo.m_fSpawnDistance;
                        this.hq.m_fWindStrength = this.hq.m_PlayerInfo.m_fWindStrength;
                    }
                    else
                    {
                        this.hi = this.hq.m_PlayerInfo.m_iProgressionLevel % 5 == 0;
                        if (this.hi)
                        {
                            // This is the difficulty factor. The level is capped at
                            // NbProgressionLevels - 1, scaled by 1.5 / NbProgressionLevels and
                            // clamped to 1, so it stops rising at about two thirds of the level
                            // count. Every fifth level, including level 0, uses a steeper curve
                            // and a narrower, farther range. Example with 30 levels at level 10:
                            // the raw 0.5 becomes 0.75 for distance and about 0.984 for wind, and
                            // the distance is drawn from 37.5% to 75% of the span above the
                            // minimum.
                            this.gz = Mathf.Min(UnityBuiltins.parseFloat(Mathf.Min(this.hq.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1)) * 1.5f / UnityBuiltins.parseFloat(ZGGame.NbProgressionLevels), 1f);
                            this.gz = 1 - Mathf.Pow(1 - this.gz, 2);
                            this.ha = 1 - Mathf.Pow(1 - this.gz, 3);
                            this.hb = this.hq.m_fMinSpawnDistance + this.gz * (this.hq.m_fMaxSpawnDistance - this.hq.m_fMinSpawnDistance) * 0.5f;
                            this.hc = this.hq.m_fMinSpawnDistance + this.gz * (this.hq.m_fMaxSpawnDistance - this.hq.m_fMinSpawnDistance);
                            this.hq.m_fSpawnDistance = UnityEngine.Random.Range(this.hb, this.hc);
                            this.hd = (this.hq.m_fSpawnDistance - this.hq.m_fMinSpawnDistance) / (this.hq.m_fMaxSpawnDistance - this.hq.m_fMinSpawnDistance);
                            this.he = this.hq.m_fMinWindStrength + this.ha * (this.hq.m_fMaxWindStrength - this.hq.m_fMinWindStrength) * 0.5f;
                            this.hf = this.hq.m_fMinWindStrength + this.ha * (this.hq.m_fMaxWindStrength - this.hq.m_fMinWindStrength);
                            this.hq.m_fWindStrength = UnityEngine.Random.Range(this.he, this.hf);
                        }
                        else
                        {
                            // Other levels use a gentler curve, and their range starts at a
                            // quarter of the top. Example with 30 levels at level 10: 0.5 becomes
                            // about 0.646 for distance and 0.875 for wind, and the distance is
                            // drawn from about 16% to 65% of the span above the minimum.
                            this.gz = Mathf.Min(UnityBuiltins.parseFloat(Mathf.Min(this.hq.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1)) * 1.5f / UnityBuiltins.parseFloat(ZGGame.NbProgressionLevels), 1f);
                            this.gz = 1 - Mathf.Pow(1 - this.gz, 1.5f);
                            this.ha = 1 - Mathf.Pow(1 - this.gz, 2);
                            this.hb = this.hq.m_fMinSpawnDistance + this.gz * (this.hq.m_fMaxSpawnDistance - this.hq.m_fMinSpawnDistance) * 0.25f;
                            this.hc = this.hq.m_fMinSpawnDistance + this.gz * (this.hq.m_fMaxSpawnDistance - this.hq.m_fMinSpawnDistance);
                            this.hq.m_fSpawnDistance = UnityEngine.Random.Range(this.hb, this.hc);
                            this.hd = (this.hq.m_fSpawnDistance - this.hq.m_fMinSpawnDistance) / (this.hq.m_fMaxSpawnDistance - this.hq.m_fMinSpawnDistance);
                            this.he = this.hq.m_fMinWindStrength + this.ha * (this.hq.m_fMaxWindStrength - this.hq.m_fMinWindStrength) * 0.25f;
                            this.hf = this.hq.m_fMinWindStrength + this.ha * (this.hq.m_fMaxWindStrength - this.hq.m_fMinWindStrength);
                            this.hq.m_fWindStrength = UnityEngine.Random.Range(this.he, this.hf);
                        }
                        // These are stored so the branch above can restore the same values.
                        this.hq.m_PlayerInfo.m_fSpawnDistance = this.hq.m_fSpawnDistance;
                        this.hq.m_PlayerInfo.m_fWindStrength = this.hq.m_fWindStrength;
                    }
                }
                else
                {
                    if (this.hq.m_iMode == ZGGame.Mode_Influence)
                    {
                        this.hq.m_fSpawnDistance = UnityEngine.Random.Range(this.hq.m_fMinSpawnDistance, this.hq.m_fMaxSpawnDistance);
                        this.hq.m_fVaryingWindAngleSpeed = Mathf.Lerp(this.hq.m_fMinVaryingWindAngleSpeed, this.hq.m_fMaxVaryingWindAngleSpeed, UnityBuiltins.parseFloat(this.hq.m_iInfluenceLevel) / ZGGame.NbInfluenceLevels);
                        this.hq.m_fVaryingWindStrengthSpeed = Mathf.Lerp(this.hq.m_fMinVaryingWindStrengthSpeed, this.hq.m_fMaxVaryingWindStrengthSpeed, UnityBuiltins.parseFloat(this.hq.m_iInfluenceLevel) / ZGGame.NbInfluenceLevels);
                        // A random sample point along the noise line is picked here. PerlinNoise
                        // gives roughly 0 to 1, so the strength lands roughly between the minimum
                        // and maximum. The speeds are lerped by m_iInfluenceLevel /
                        // NbInfluenceLevels, reaching the maximum when the level equals
                        // NbInfluenceLevels.
                        this.hq.m_fVaryingWindStrengthValue = UnityEngine.Random.value * 9999 * this.hq.m_fVaryingWindStrengthSpeed;
                        this.hq.m_fWindStrength = this.hq.m_fMinWindStrength + Mathf.PerlinNoise(this.hq.m_fVaryingWindStrengthValue, 0f) * (this.hq.m_fMaxWindStrength - this.hq.m_fMinWindStrength);
                    }
                    else
                    {
                        this.hq.m_fSpawnDistance = UnityEngine.Random.Range(this.hq.m_fMinSpawnDistance, this.hq.m_fMaxSpawnDistance);
                        this.hq.m_fWindStrength = UnityEngine.Random.Range(this.hq.m_fMinWindStrength, this.hq.m_fMaxWindStrength);
                    }
                }
                // Rounding applies to every mode's pick, including the remembered value.
                // Mathf.RoundToInt rounds halves to even, so anything up to 0.5 becomes 0 and
                // state 6 treats it as no wind.
                this.hq.m_fWindStrength = Mathf.RoundToInt(this.hq.m_fWindStrength);
                // This must be saved before a new angle is chosen, because state 6 swings the
                // indicator from this value to the new m_fWindAngle.
                this.hq.m_fLastWindAngle = this.hq.m_fWindAngle;
                if (this.hq.m_iMode == ZGGame.Mode_Progression)
                {
                    if (this.hq.m_PlayerInfo.m_bHasPreviousSpawnParams)
                    {
                        this.hq.m_fWindAngle = this.hq.m_PlayerInfo.m_fWindAngle;
                    }
                    else
                    {
                        this.hq.m_fWindAngle = UnityEngine.Random.value * 360;
                        this.hq.m_PlayerInfo.m_fWindAngle = this.hq.m_fWindAngle;
                    }
                }
                else
                {
                    if (this.hq.m_iMode == ZGGame.Mode_Influence)
                    {
                        this.hq.m_fVaryingWindAngleValue = UnityEngine.Random.value * 9999 * this.hq.m_fVaryingWindAngleSpeed;
                        this.hq.m_fWindAngle = Mathf.PerlinNoise(this.hq.m_fVaryingWindAngleValue, 0f) * 360;
                    }
                    else
                    {
                        this.hq.m_fWindAngle = UnityEngine.Random.value * 360;
                    }
                }
                // This uses the same +90 convention as the spawn position. The vector's length is
                // the rounded wind strength, and angle 0 blows along +Z. Example: angle 0 and
                // strength 3 give about (0, 0, 3).
                this.hq.m_vWind = new Vector3(Mathf.Cos((this.hq.m_fWindAngle + 90) * Mathf.Deg2Rad) * this.hq.m_fWindStrength, 0f, Mathf.Sin((this.hq.m_fWindAngle + 90) * Mathf.Deg2Rad) * this.hq.m_fWindStrength);
                if (this.hq.m_iMode == ZGGame.Mode_Progression && !this.hq.m_PlayerInfo.m_bHasPreviousSpawnParams)
                {
                    this.hq.m_PlayerInfo.m_bHasPreviousSpawnParams = true;
                }
                // The previous zombie stays loaded through the camera move and is unloaded only in
                // state 9.
                this.hq.m_LastZombie = this.hq.m_Zombie;
                this.hq.m_Zombie = this.hq.LoadZombie(RuntimeServices.UnboxInt32(this.hq.m_ZombiePrefabsHat.GetRandomValue()));
                // The +90 makes angle 0 point along +Z, with positive angles turning toward -X, to
                // match yaw -angle in state 3. Example: angle 90 at distance 200 gives (-200, 0,
                // 0) before the height is set.
                this.hq.m_Zombie.transform.position = new Vector3(Mathf.Cos((this.hq.m_fSpawnAngle + 90) * Mathf.Deg2Rad), 0f, Mathf.Sin((this.hq.m_fSpawnAngle + 90) * Mathf.Deg2Rad)) * this.hq.m_fSpawnDistance;
                this.ho = ZGGame.ZombiePosY;
                this.hp = this.hq.m_Zombie.transform.position;
                this.hp.y = this.ho;
                this.hq.m_Zombie.transform.position = this.hp;
                // The look target is held at ZombiePosY, so the zombie turns only about the
                // vertical axis.
                this.hq.m_Zombie.transform.LookAt(new Vector3(this.hq.m_Camera.transform.position.x, ZGGame.ZombiePosY, this.hq.m_Camera.transform.position.z));
                // The round's FOV runs base to closest here, then to the distance-based value in
                // state 3, then to 45 in state 5. Each step waits out its 1.5 s, so these tweens
                // do not overlap on OnFOVUpdate.
                iTween.ValueTo(this.hq.gameObject, iTween.Hash("from", this.hq.m_fBaseFOV, "to", this.hq.m_fClosestZoomFOV, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutQuad));
                this.hq.PlaySFXSound(this.hq.m_CamMoveSound);
                return Yield(3, new WaitForSeconds(1.5f));
            }

            private bool MoveLabelsAside()
            {
                iTween.MoveTo(this.hq.m_DistanceLabel.gameObject, iTween.Hash("x", this.hq.m_fDistancePosX, "y", this.hq.m_fDistanceLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                iTween.MoveTo(this.hq.m_DistanceText.gameObject, iTween.Hash("x", this.hq.m_fDistancePosX, "y", this.hq.m_fDistanceValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                iTween.MoveTo(this.hq.m_WindLabel.gameObject, iTween.Hash("x", this.hq.m_fWindPosX, "y", this.hq.m_fWindLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                if (this.hq.m_WindIndicator.gameObject.active)
                {
                    iTween.MoveTo(this.hq.m_WindIndicator.gameObject, iTween.Hash("x", this.hq.m_fWindPosX, "y", this.hq.m_fWindIndicatorPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                }
                iTween.MoveTo(this.hq.m_WindText.gameObject, iTween.Hash("x", this.hq.m_fWindPosX, "y", this.hq.m_fWindValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                return Yield(9, new WaitForSeconds(0.25f));
            }
        }
    }

    /// <summary>
    /// This coroutine leaves play for the main menu. It hides the tutorial and HUD, slides the
    /// buttons off-screen, holsters the weapon, then switches state.
    /// </summary>
    [Serializable]
    internal sealed class OnMainMenuGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal ZGGame game;
        public OnMainMenuGenerator(ZGGame self_) { game = self_; }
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
                            game.StartCoroutine_Auto(game.SetState(ZGGame.State_MainMenu, true));
                            // The interstitial and the native hook run only on this exit, not on
                            // the in-game menu exit.
                            AdmobHelpInstance.ShowInterstitial();
                            NativeInterfaceHelper.OnMainMenu();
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
                            // The 0.5 s wait outlasts the 0.25 s slide, so the buttons are gone
                            // before the state changes.
                            return Yield(2, new WaitForSeconds(0.5f));
                        }
                }
            }
        }
    }

    /// <summary>
    /// This is the same exit sequence, but it ends in the in-game menu with no interstitial.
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
    /// This coroutine posts the score from the results sheet. It hides the sheet's controls during
    /// the request, then opens the online highscores on success or restores the controls on
    /// failure.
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
                            nameField = (game.m_SheetResults.transform.Find("Name") as Transform).GetComponent(typeof(UITextField)) as UITextField;
                            // This sends the name from the sheet's Name field with the zombie
                            // count and the current mode.
                            game.m_HSController.postScore(nameField.Text, game.m_iZombies, game.m_iMode);
                            // Yielding the WWW resumes the coroutine when the request completes,
                            // with or without error.
                            return Yield(3, game.m_HSController.m_www);
                        }
                    case 3:
                        {
                            // A null or empty error means success.
                            if (string.IsNullOrEmpty(game.m_HSController.m_www.error))
                            {
                                ((game.m_SheetResults.transform.Find("Message") as Transform).GetComponent(typeof(SpriteText)) as SpriteText).Text = "Score posted!";
                                return Yield(5, new WaitForSeconds(1f));
                            }
                            game.PlaySFXSound(game.m_ErrorSound);
                            ((game.m_SheetResults.transform.Find("Message") as Transform).GetComponent(typeof(SpriteText)) as SpriteText).Text = "There was an error posting the score to the server.";
                            // The error shows for 3 s, then the controls return so the player can
                            // try again.
                            return Yield(4, new WaitForSeconds(3f));
                        }
                    case 4:
                        {
                            game.PlayWritingSound();
                            (game.m_SheetResults.transform.Find("Name") as Transform).gameObject.SetActiveRecursively(true);
                            (game.m_SheetResults.transform.Find("ButtonPostScore") as Transform).gameObject.SetActiveRecursively(true);
                            (game.m_SheetResults.transform.Find("ButtonAbort") as Transform).gameObject.SetActiveRecursively(true);
                            (game.m_SheetResults.transform.Find("ButtonAchievements") as Transform).gameObject.SetActiveRecursively(true);
                            (game.m_SheetResults.transform.Find("ButtonHighscores") as Transform).gameObject.SetActiveRecursively(true);
                            (game.m_SheetResults.transform.Find("ButtonRetry") as Transform).gameObject.SetActiveRecursively(true);
                            (game.m_SheetResults.transform.Find("Message") as Transform).gameObject.SetActiveRecursively(false);
                            YieldDefault(1);
                            return false;
                        }
                    case 5:
                        {
                            // This records the post and opens the online list for the mode just
                            // played.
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
                            game.PlayWritingSound();
                            (game.m_SheetResults.transform.Find("Name") as Transform).gameObject.SetActiveRecursively(false);
                            (game.m_SheetResults.transform.Find("ButtonPostScore") as Transform).gameObject.SetActiveRecursively(false);
                            (game.m_SheetResults.transform.Find("ButtonAbort") as Transform).gameObject.SetActiveRecursively(false);
                            (game.m_SheetResults.transform.Find("ButtonAchievements") as Transform).gameObject.SetActiveRecursively(false);
                            (game.m_SheetResults.transform.Find("ButtonHighscores") as Transform).gameObject.SetActiveRecursively(false);
                            (game.m_SheetResults.transform.Find("ButtonRetry") as Transform).gameObject.SetActiveRecursively(false);
                            (game.m_SheetResults.transform.Find("Message") as Transform).gameObject.SetActiveRecursively(true);
                            ((game.m_SheetResults.transform.Find("Message") as Transform).GetComponent(typeof(SpriteText)) as SpriteText).Text = "Posting score...";
                            // The short wait lets "Posting score..." appear before the request
                            // starts.
                            return Yield(2, new WaitForSeconds(0.2f));
                        }
                }
            }
        }
    }

    [Serializable]
    internal sealed partial class FadeToLevelGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal ZGGame ia;
        public FadeToLevelGenerator(ZGGame self_) { ia = self_; }
        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ZGGame.FadeToLevelGenerator.Enumerator(ia);
        }
        [Serializable]
        internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal string ib;
            internal int ic;
            internal Color id;
            internal ZGGame ie;
            public Enumerator(ZGGame self_) { ie = self_; }
        }
    }
}
