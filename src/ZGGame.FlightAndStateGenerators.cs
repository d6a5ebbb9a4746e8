/*
 * Runs ZGGame's shot launch and screen changes as Boo-style generator state machines that carry
 * their progress in _state across MoveNext calls. StartBulletFlightGenerator's enumerator switches
 * to the catch-up state and waits. It then places a grenade or bullet at rest with gravity off and
 * tweens the camera and skybox behind it, with OnCatchUpDone as the camera tween's callback.
 * SetStateGenerator's enumerator records the old and new state, applies per-state effects such as
 * launch force or the return tween, and can wait while an old sheet or gift drops. It then raises
 * the new sheet and updates sheets, buttons, lists and touch areas. ShowHighscoresGenerator hands
 * a bMenu flag to its enumerator, and all of them read and write shared fields on the ZGGame
 * instance in game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ZGGame : DTMonoBehaviour
{
    internal sealed partial class StartBulletFlightGenerator
    {
        internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// vDir, fCatchUpTime, vCamOffset and fChargeRatio are cleared at state 0 and filled
            /// after the wait. They are fields rather than locals, so their values persist across
            /// the yield.
            /// </summary>
            internal Vector3 vDir;
            internal float fCatchUpTime;
            internal Vector3 vCamOffset;
            internal float fChargeRatio;
            /// <summary>
            /// Read on every step with no null check, so it must be assigned before the first
            /// MoveNext.
            /// </summary>
            internal ZGGame game;
            public override bool MoveNext()
            {
                // State 0 is the first call and state 2 is the resume after the wait. Every other
                // value, including the 1 stored by YieldDefault at the end, returns false and ends
                // the enumeration.
                switch (_state)
                {
                    case 0:
                        this.vDir = default(Vector3);
                        this.fCatchUpTime = default(float);
                        this.vCamOffset = default(Vector3);
                        this.fChargeRatio = default(float);
                        // The state switch is requested before the wait, so it takes effect while
                        // the projectile has not yet been placed.
                        this.game.SetState(ZGGame.State_CatchUp);
                        // With the rifle the wait is 0.4 s, and with any other weapon it is 0.1 s.
                        // Yield stores 2 in _state, so the next MoveNext falls to case 2 and then
                        // runs the code after the switch.
                        return Yield(2, new WaitForSeconds(this.game.m_Weapon != this.game.m_Rifle ? 0.1f : 0.4f));
                    case 2:
                        break;
                    default:
                        return false;
                }
                this.game.m_fBulletTime = 0;
                // The grenade branch uses its own projectile and light. The else branch handles
                // every other weapon with m_Bullet.
                if (this.game.m_Weapon == this.game.m_Grenade)
                {
                    this.game.m_GrenadeProjectile.SetActiveRecursively(true);
                    this.game.m_GrenadeLight.gameObject.SetActiveRecursively(true);
                    // Gravity is zeroed so the placed grenade does not fall during the catch-up.
                    // It stays zero until something sets it again, for example the State_BulletCam
                    // branch of SetStateGenerator, which applies the launch force at the same
                    // time.
                    Physics.gravity = new Vector3(0f, 0f, 0f);
                    // Making the body non-kinematic and clearing both velocities means no motion
                    // from a previous throw carries into this one.
                    this.game.m_GrenadeProjectile.GetComponent<Rigidbody>().isKinematic = false;
                    this.game.m_GrenadeProjectile.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    this.game.m_GrenadeProjectile.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                    // Charge ratio is how long fire was held against the weapon's full fire time.
                    // Mathf.Lerp clamps it to 0..1, so a ratio of 1.5 acts as 1. For example, with
                    // a held time of 0.5 and a full time of 1, the ratio is 0.5.
                    this.fChargeRatio = (this.game.m_fFireTime / this.game.m_Weapon.m_fFireTime);
                    // x and y scale the aim by the impulse vector, and z is interpolated between
                    // the minimum and full forward impulse. For example, with a min z of 100, a
                    // full z of 500 and a ratio of 0.5, z is 300.
                    this.vDir = new Vector3((this.game.m_fAimX * this.game.m_vBulletImpulse.x), (this.game.m_fAimY * this.game.m_vBulletImpulse.y), Mathf.Lerp(this.game.m_vBulletImpulseMin.z, this.game.m_vBulletImpulse.z, this.fChargeRatio));
                    // Only the direction is kept here, so the spawn point below lies exactly one
                    // unit from m_vBulletPos along the aim before RotateFromViewAngle is applied.
                    this.vDir.Normalize();
                    this.game.m_GrenadeProjectile.transform.position = this.game.RotateFromViewAngle(this.game.m_vBulletPos + this.vDir * 1f);
                    // MovePosition is given the same point just written to the transform, so the
                    // rigidbody's own position agrees with it.
                    this.game.m_GrenadeProjectile.GetComponent<Rigidbody>().MovePosition(this.game.m_GrenadeProjectile.transform.position);
                    (this.game.m_GrenadeProjectile.GetComponent(typeof(DontGoThroughThings)) as DontGoThroughThings).Reset();
                    // The grenade catch-up is 0.1 s, shorter than the bullet's 0.15 s, and the
                    // same value times the camera, skybox and sound fades.
                    this.fCatchUpTime = 0.1f;
                    // The camera offset passes through the same RotateFromViewAngle as the spawn
                    // point, so the camera sits behind the projectile relative to the current view
                    // angle.
                    this.vCamOffset = this.game.RotateFromViewAngle(this.game.m_vBulletCamOffset);
                    // The camera move is the only tween here with a completion callback, so
                    // OnCatchUpDone on the game object fires once, after fCatchUpTime.
                    iTween.MoveTo(this.game.m_Camera.gameObject, iTween.Hash(new object[]
                    {
                        "position",
                        this.game.m_GrenadeProjectile.transform.position + this.vCamOffset,
                        "time",
                        this.fCatchUpTime,
                        "easetype",
                        iTween.EaseType.easeInQuad,
                        "oncompletetarget",
                        this.game.gameObject,
                        "oncomplete",
                        "OnCatchUpDone"
                    }));
                    // The skybox is sent to the same target over the same time and easing as the
                    // camera, so the two stay together during the catch-up.
                    iTween.MoveTo(this.game.m_SkyBox, iTween.Hash(new object[]
                    {
                        "position",
                        this.game.m_GrenadeProjectile.transform.position + this.vCamOffset,
                        "time",
                        this.fCatchUpTime,
                        "easetype",
                        iTween.EaseType.easeInQuad
                    }));
                    // Bounce count, timers and the exploded flag are cleared so that each throw
                    // starts its own bounce and fuse tracking.
                    this.game.m_iGrenadeBounce = 0;
                    this.game.m_fGrenadeTimer = 0;
                    this.game.m_fGrenadeBounceTime = 0;
                    this.game.m_bGrenadeExploded = false;
                }
                else
                {
                    // Gravity and velocities are reset here as in the grenade branch. The bullet
                    // body's isKinematic flag is not changed here.
                    this.game.m_Bullet.SetActiveRecursively(true);
                    Physics.gravity = new Vector3(0f, 0f, 0f);
                    this.game.m_Bullet.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    this.game.m_Bullet.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                    // The bullet starts with zero width and height and grows to m_fBulletScale
                    // over the catch-up time through the ScaleTo tween below.
                    this.game.m_Bullet.transform.localScale = new Vector3(0f, 0f, 1f);
                    // Copying the camera rotation makes the bullet sprite face the camera at the
                    // moment it appears.
                    this.game.m_Bullet.transform.rotation = this.game.m_Camera.transform.rotation;
                    // Only the bow scales its forward impulse by charge. Every other non-grenade
                    // weapon uses a ratio of 1, so z equals m_vBulletImpulse.z.
                    this.fChargeRatio = 1f;
                    if (this.game.m_Weapon == this.game.m_Bow)
                    {
                        this.fChargeRatio = (this.game.m_fFireTime / this.game.m_Weapon.m_fFireTime);
                    }
                    this.vDir = new Vector3((this.game.m_fAimX * this.game.m_vBulletImpulse.x), (this.game.m_fAimY * this.game.m_vBulletImpulse.y), Mathf.Lerp(this.game.m_vBulletImpulseMin.z, this.game.m_vBulletImpulse.z, this.fChargeRatio));
                    this.vDir.Normalize();
                    this.game.m_Bullet.transform.position = this.game.RotateFromViewAngle(this.game.m_vBulletPos + this.vDir * 1f);
                    this.game.m_Bullet.GetComponent<Rigidbody>().MovePosition(this.game.m_Bullet.transform.position);
                    (this.game.m_Bullet.GetComponent(typeof(DontGoThroughThings)) as DontGoThroughThings).Reset();
                    // The bullet sprite uses frame 0 for the rifle and frame 1 for any other
                    // weapon in this branch.
                    this.game.SetSpriteFrame(this.game.GetPackedSprite(this.game.m_Bullet, "Bullet").gameObject, (this.game.m_Weapon == this.game.m_Rifle) ? 0 : 1);
                    // The bullet's 0.15 s drives its scale, camera, skybox and sound tweens alike.
                    this.fCatchUpTime = 0.15f;
                    this.vCamOffset = this.game.RotateFromViewAngle(this.game.m_vBulletCamOffset);
                    iTween.ScaleTo(this.game.m_Bullet.gameObject, iTween.Hash(new object[]
                    {
                        "scale",
                        new Vector3(this.game.m_fBulletScale, this.game.m_fBulletScale, 1f),
                        "time",
                        this.fCatchUpTime,
                        "easetype",
                        iTween.EaseType.easeInQuad
                    }));
                    iTween.MoveTo(this.game.m_Camera.gameObject, iTween.Hash(new object[]
                    {
                        "position",
                        this.game.m_Bullet.transform.position + this.vCamOffset,
                        "time",
                        this.fCatchUpTime,
                        "easetype",
                        iTween.EaseType.easeInQuad,
                        "oncompletetarget",
                        this.game.gameObject,
                        "oncomplete",
                        "OnCatchUpDone"
                    }));
                    iTween.MoveTo(this.game.m_SkyBox, iTween.Hash(new object[]
                    {
                        "position",
                        this.game.m_Bullet.transform.position + this.vCamOffset,
                        "time",
                        this.fCatchUpTime,
                        "easetype",
                        iTween.EaseType.easeInQuad
                    }));
                    // The catch-up sound plays only in the bullet branch, and the grenade path
                    // gets none.
                    this.game.PlaySFXSound(this.game.m_CatchUpSound);
                }
                // The flight sound starts silent and fades up to full volume over the catch-up
                // time, fCatchUpTime, so it matches the camera move for either projectile.
                this.game.m_BulletSound.Play();
                this.game.m_BulletSound.volume = 0f;
                iTween.AudioTo(this.game.m_BulletSound.gameObject, iTween.Hash(new object[]
                {
                    "volume",
                    1,
                    "time",
                    this.fCatchUpTime,
                    "easetype",
                    iTween.EaseType.easeInQuad
                }));
                // YieldDefault stores state 1 and the method then returns false, so the
                // enumeration ends here, and any later MoveNext also hits the default case and
                // returns false.
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Generator for a state change. Every enumeration creates a new Enumerator, so running it again
    /// applies the transition again from the start.
    /// </summary>
    [Serializable]
    internal sealed class SetStateGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// The target state, copied into each new Enumerator by GetEnumerator.
        /// </summary>
        internal int newState;

        internal ZGGame game;

        /// <summary>
        /// Both values are stored so that each enumeration can rebuild a fresh Enumerator with
        /// them.
        /// </summary>
        public SetStateGenerator(int iState, ZGGame self_)
        {
            this.newState = iState;
            this.game = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(this.newState, this.game);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// These fields hold values for MoveNext; because they are fields, they persist between
            /// its calls across the waits. index counts achievement rows, impulse and ratio build
            /// the launch force, duration times the camera return, sheetY is the sheet's target
            /// height, item is the current list row and result is the results text.
            /// </summary>
            internal int index;

            internal Vector3 impulse;

            internal float ratio;

            internal float duration;

            internal float sheetY;

            internal UIListItemContainer item;

            internal string result;

            internal int newState;

            internal ZGGame game;

            public Enumerator(int iState, ZGGame self_)
            {
                this.newState = iState;
                this.game = self_;
            }

            /// <summary>
            /// Case 0 switches state and applies the immediate effects. It may wait 0.2 s and go to
            /// case 2 to drop a sheet, or to case 4 to drop the gift, each followed by a 0.3 s wait
            /// to cases 3 or 5. Every path that does not end early reaches the shared code after
            /// the switch.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        this.index = 0;
                        this.impulse = default(Vector3);
                        this.ratio = 0f;
                        // The previous state is saved before overwriting, because the sheet and
                        // gift checks below decide from it whether an old panel must be lowered
                        // first.
                        this.game.m_iPreviousState = this.game.m_iState;
                        this.game.m_iState = this.newState;
                        // Entering bullet-cam launches the projectile that
                        // StartBulletFlightGenerator placed at rest.
                        if (this.game.m_iState == ZGGame.State_BulletCam)
                        {
                            if (this.game.m_Weapon == this.game.m_Grenade)
                            {
                                // The ratio and impulse repeat StartBulletFlightGenerator's
                                // formula but are not normalized here, so the impulse length sets
                                // the force while its direction matches the spawn offset formula.
                                this.ratio = (this.game.m_fFireTime / this.game.m_Weapon.m_fFireTime);
                                this.impulse = new Vector3((this.game.m_fAimX * this.game.m_vBulletImpulse.x), (this.game.m_fAimY * this.game.m_vBulletImpulse.y), Mathf.Lerp(this.game.m_vBulletImpulseMin.z, this.game.m_vBulletImpulse.z, this.ratio));
                                this.impulse = this.game.RotateFromViewAngle(this.impulse);
                                this.game.m_GrenadeProjectile.GetComponent<Rigidbody>().AddForce(this.impulse);
                                // The torque z is drawn by the integer overload of Random.Range,
                                // giving a whole value from -10 to 9.
                                this.game.m_GrenadeProjectile.GetComponent<Rigidbody>().AddTorque(this.game.RotateFromViewAngle(new Vector3(60f, 0f, UnityEngine.Random.Range(-10, 10))));
                                // For the grenade, gravity is always switched on at launch.
                                Physics.gravity = new Vector3(0f, this.game.m_fGravity, 0f);
                                this.game.m_bFollowingBullet = true;
                            }
                            else
                            {
                                this.ratio = 1f;
                                if (this.game.m_Weapon == this.game.m_Bow)
                                {
                                    this.ratio = (this.game.m_fFireTime / this.game.m_Weapon.m_fFireTime);
                                }
                                this.impulse = new Vector3((this.game.m_fAimX * this.game.m_vBulletImpulse.x), (this.game.m_fAimY * this.game.m_vBulletImpulse.y), Mathf.Lerp(this.game.m_vBulletImpulseMin.z, this.game.m_vBulletImpulse.z, this.ratio));
                                this.impulse = this.game.RotateFromViewAngle(this.impulse);
                                this.game.m_Bullet.GetComponent<Rigidbody>().AddForce(this.impulse);
                                // In Mode_Influence the bullet keeps the zero gravity set during
                                // catch-up. In any other mode gravity is restored.
                                if (this.game.m_iMode != ZGGame.Mode_Influence)
                                {
                                    Physics.gravity = new Vector3(0f, this.game.m_fGravity, 0f);
                                }
                                this.game.m_bFollowingBullet = true;
                            }
                        }
                        else if (this.game.m_iState == ZGGame.State_BackToAiming)
                        {
                            // The weapon is reset with whether a zombie was killed, before the
                            // camera starts its return.
                            this.game.m_Weapon.Reset(this.game.m_bZombieKilled);
                            this.game.PlaySFXSound((!this.game.m_bZombieKilled && !this.game.m_bZombieHit && !this.game.m_bZombieTouched) ? this.game.m_BackToAimingFastSound : this.game.m_BackToAimingSound);
                            // When no zombie was killed, hit or touched, the faster sound and a
                            // 0.5 s return are used. Otherwise the return takes 1 s.
                            this.duration = (!this.game.m_bZombieKilled && !this.game.m_bZombieHit && !this.game.m_bZombieTouched) ? 0.5f : 1f;
                            // A grenade has no bullet sprite to shrink, so only other weapons
                            // scale m_Bullet's x and y to 0 over 0.2 s.
                            if (this.game.m_Weapon != this.game.m_Grenade)
                            {
                                iTween.ScaleTo(this.game.m_Bullet.gameObject, iTween.Hash(new object[]
                                {
                                    "x",
                                    0,
                                    "y",
                                    0,
                                    "time",
                                    0.2f,
                                    "easetype",
                                    iTween.EaseType.easeInQuad
                                }));
                            }
                            // The camera returns to m_vCameraPos over the chosen duration, and the
                            // skybox follows with the same timing. OnBackToAimingDone fires when
                            // the camera arrives.
                            iTween.MoveTo(this.game.m_Camera.gameObject, iTween.Hash(new object[]
                            {
                                "position",
                                this.game.m_vCameraPos,
                                "time",
                                this.duration,
                                "easetype",
                                iTween.EaseType.easeInQuad,
                                "oncompletetarget",
                                this.game.gameObject,
                                "oncomplete",
                                "OnBackToAimingDone"
                            }));
                            iTween.MoveTo(this.game.m_SkyBox, iTween.Hash(new object[]
                            {
                                "position",
                                this.game.m_vCameraPos,
                                "time",
                                this.duration,
                                "easetype",
                                iTween.EaseType.easeInQuad
                            }));
                        }
                        else if (this.game.m_iState == ZGGame.State_Searching)
                        {
                            if (this.game.m_iMode == ZGGame.Mode_Progression)
                            {
                                // The level shown is clamped to the last one and made 1-based. For
                                // example, with 20 levels, a stored level of 0 shows "1/20", and a
                                // stored level of 25 shows "20/20".
                                this.game.ShowMessageBox("Level\n" + (Mathf.Min(this.game.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1) + 1) + "/" + ZGGame.NbProgressionLevels);
                            }
                            this.game.m_bWaitForSearchZombie = true;
                        }
                        // Menu, achievement, highscore, results and confirmation states show the
                        // banner and lower the title to y 6, or 7.5 on tablets. Every other state
                        // hides the banner and moves the title to y 16.
                        if (this.game.m_iState == ZGGame.State_MainMenu || this.game.m_iState == ZGGame.State_ChallengesMenu || this.game.m_iState == ZGGame.State_InGameMenu || this.game.m_iState == ZGGame.State_Achievements || this.game.m_iState == ZGGame.State_Highscores ||
                            this.game.m_iState == ZGGame.State_Results || this.game.m_iState == ZGGame.State_Confirmation)
                        {
                            AdmobHelp.Instance.ShowBanner();
                            iTween.MoveTo(this.game.m_Title, iTween.Hash(new object[]
                            {
                                "position",
                                new Vector3(this.game.m_Title.transform.position.x, (!this.game.m_bIsTablet ? 6f : 7.5f), this.game.m_Title.transform.position.z),
                                "time",
                                0.5f,
                                "easetype",
                                iTween.EaseType.easeOutQuad
                            }));
                        }
                        else
                        {
                            AdmobHelp.Instance.HideBanner();
                            iTween.MoveTo(this.game.m_Title, iTween.Hash(new object[]
                            {
                                "position",
                                new Vector3(this.game.m_Title.transform.position.x, 16, this.game.m_Title.transform.position.z),
                                "time",
                                0.2f,
                                "easetype",
                                iTween.EaseType.easeInQuad
                            }));
                        }
                        // The sheet check comes first, so if the previous state passes it, the
                        // gift path below is skipped. Buttons of the previous sheet are disabled
                        // before it is lowered.
                        if (this.game.IsSheetState(this.game.m_iPreviousState))
                        {
                            this.game.PlayWritingSound();
                            this.game.PlayPaperSound();
                            this.game.EnableButtons(false, this.game.m_iPreviousState);
                            // This pause before lowering the old sheet resumes at case 2.
                            return Yield(2, new WaitForSeconds(0.2f));
                        }
                        if (this.game.m_iPreviousState == ZGGame.State_Gift)
                        {
                            this.game.PlayWritingSound();
                            this.game.PlayPaperSound();
                            // The gift path resumes at case 4 after the same 0.2 s.
                            return Yield(4, new WaitForSeconds(0.2f));
                        }
                        break;
                    case 2:
                        // The old sheet drops to y -29 over 0.2 s.
                        iTween.MoveTo(this.game.m_Sheet.gameObject, iTween.Hash(new object[]
                        {
                            "position",
                            new Vector3(this.game.m_Sheet.transform.position.x, -29, this.game.m_Sheet.transform.position.z),
                            "time",
                            0.2f,
                            "easetype",
                            iTween.EaseType.easeInQuad
                        }));
                        if (this.game.IsSheetState(this.game.m_iState))
                        {
                            // If the new state also uses a sheet, the camera tilts 2 degrees on x.
                            // The RotateTo after the switch later brings x back to 0 when the new
                            // sheet rises.
                            iTween.RotateAdd(this.game.m_Camera.gameObject, iTween.Hash(new object[]
                            {
                                "amount",
                                new Vector3(2f, 0f, 0f),
                                "time",
                                0.2f,
                                "easetype",
                                iTween.EaseType.easeInQuad
                            }));
                        }
                        // A 0.3 s wait lets the drop finish, then case 3 breaks out to the shared
                        // code that raises the new sheet.
                        return Yield(3, new WaitForSeconds(0.3f));
                    case 3:
                        break;
                    case 4:
                        // This mirrors case 2 but lowers the gift panel instead of the sheet, then
                        // resumes at case 5.
                        iTween.MoveTo(this.game.m_Gift.gameObject, iTween.Hash(new object[]
                        {
                            "position",
                            new Vector3(this.game.m_Gift.transform.position.x, -29, this.game.m_Gift.transform.position.z),
                            "time",
                            0.2f,
                            "easetype",
                            iTween.EaseType.easeInQuad
                        }));
                        if (this.game.IsSheetState(this.game.m_iState))
                        {
                            iTween.RotateAdd(this.game.m_Camera.gameObject, iTween.Hash(new object[]
                            {
                                "amount",
                                new Vector3(2f, 0f, 0f),
                                "time",
                                0.2f,
                                "easetype",
                                iTween.EaseType.easeInQuad
                            }));
                        }
                        return Yield(5, new WaitForSeconds(0.3f));
                    case 5:
                        break;
                    default:
                        return false;
                }
                // The shared code runs once per transition, either straight from case 0 or after
                // the drop sequence.
                if (this.game.IsSheetState(this.game.m_iState))
                {
                    this.game.PlayPaperSound();
                    this.game.m_Sheet.gameObject.SetActiveRecursively(true);
                    // The sheet rests at y -11.3, or -10.3 on tablets. OnSheetUp fires when the
                    // 0.5 s rise ends.
                    this.sheetY = (!this.game.m_bIsTablet ? -11.3f : -10.3f);
                    iTween.MoveTo(this.game.m_Sheet.gameObject, iTween.Hash(new object[]
                    {
                        "position",
                        new Vector3(this.game.m_Sheet.transform.position.x, this.sheetY, this.game.m_Sheet.transform.position.z),
                        "time",
                        0.5f,
                        "easetype",
                        iTween.EaseType.easeOutQuad,
                        "oncompletetarget",
                        this.game.gameObject,
                        "oncomplete",
                        "OnSheetUp"
                    }));
                    // The camera's x rotation is set back to 0 while its y and z are kept, which
                    // cancels any tilt added during the drop.
                    iTween.RotateTo(this.game.m_Camera.gameObject, iTween.Hash(new object[]
                    {
                        "rotation",
                        new Vector3(0, this.game.m_Camera.transform.rotation.eulerAngles.y, this.game.m_Camera.transform.rotation.eulerAngles.z),
                        "time",
                        0.5f,
                        "easetype",
                        iTween.EaseType.easeOutQuad
                    }));
                }
                else if (this.game.m_iState == ZGGame.State_Gift)
                {
                    this.game.PlayPaperSound();
                    this.game.m_Gift.enabled = true;
                    // Twitter and Facebook buttons are deactivated only when their lock flags are
                    // set. Nothing here reactivates them.
                    if (this.game.m_PlayerInfo.m_bLockTwitter)
                    {
                        this.game.m_Twitter.active = false;
                    }
                    if (this.game.m_PlayerInfo.m_bLockFacebook)
                    {
                        this.game.m_Facebook.active = false;
                    }
                    // Exactly one of m_Video and m_WatchVideo is active. A nonzero m_isCanWatch
                    // selects m_Video, and 0 selects m_WatchVideo.
                    if (this.game.m_isCanWatch != 0)
                    {
                        this.game.m_Video.active = true;
                        this.game.m_WatchVideo.active = false;
                    }
                    else
                    {
                        this.game.m_Video.active = false;
                        this.game.m_WatchVideo.active = true;
                    }
                }
                // Each of these ten sheets is active only when newState is its own state, so at
                // most one of them stays active and the rest are switched off.
                this.game.m_SheetMainMenu.gameObject.SetActiveRecursively(this.newState == ZGGame.State_MainMenu);
                this.game.m_SheetChallengesMenu.gameObject.SetActiveRecursively(this.newState == ZGGame.State_ChallengesMenu);
                this.game.m_SheetInGameMenu.gameObject.SetActiveRecursively(this.newState == ZGGame.State_InGameMenu);
                this.game.m_SheetAchievements.gameObject.SetActiveRecursively(this.newState == ZGGame.State_Achievements);
                this.game.m_SheetHighscores.gameObject.SetActiveRecursively(this.newState == ZGGame.State_Highscores);
                this.game.m_SheetResults.gameObject.SetActiveRecursively(this.newState == ZGGame.State_Results);
                this.game.m_SheetHint.gameObject.SetActiveRecursively(this.newState == ZGGame.State_Hint);
                this.game.m_SheetRate.gameObject.SetActiveRecursively(this.newState == ZGGame.State_Rate);
                this.game.m_SheetNewWeaponHint.gameObject.SetActiveRecursively(this.newState == ZGGame.State_NewWeaponHint);
                this.game.m_SheetConfirmation.gameObject.SetActiveRecursively(this.newState == ZGGame.State_Confirmation);
                // The main and in-game menus refresh their option displays each time they are
                // entered.
                if (this.newState == ZGGame.State_MainMenu)
                {
                    this.game.UpdateMainMenuOptions();
                }
                else if (this.newState == ZGGame.State_InGameMenu)
                {
                    this.game.UpdateInGameMenuOptions();
                }
                // The buttons are activated in every state and only their height differs below.
                // The indicator is deactivated and then UpdateWeaponIndicator is called.
                this.game.m_ButtonMenu.gameObject.SetActiveRecursively(true);
                this.game.m_ButtonSwitchWeapon.gameObject.SetActiveRecursively(true);
                this.game.m_WeaponIndicator.gameObject.SetActiveRecursively(false);
                this.game.UpdateWeaponIndicator();
                // Aiming slides the buttons and indicator to y -9 with an ease-out. Any other
                // state moves them to y -12 with an ease-in over the same 0.25 s.
                if (this.game.m_iState == ZGGame.State_Aiming)
                {
                    iTween.MoveTo(this.game.m_ButtonMenu.gameObject, iTween.Hash(new object[]
                    {
                        "position",
                        new Vector3(this.game.m_ButtonMenu.transform.position.x, -9, this.game.m_ButtonMenu.transform.position.z),
                        "time",
                        0.25f,
                        "easetype",
                        iTween.EaseType.easeOutQuad
                    }));
                    iTween.MoveTo(this.game.m_ButtonSwitchWeapon.gameObject, iTween.Hash(new object[]
                    {
                        "position",
                        new Vector3(this.game.m_ButtonSwitchWeapon.transform.position.x, -9, this.game.m_ButtonSwitchWeapon.transform.position.z),
                        "time",
                        0.25f,
                        "easetype",
                        iTween.EaseType.easeOutQuad
                    }));
                    iTween.MoveTo(this.game.m_WeaponIndicator.gameObject, iTween.Hash(new object[]
                    {
                        "position",
                        new Vector3(this.game.m_WeaponIndicator.transform.position.x, -9, this.game.m_WeaponIndicator.transform.position.z),
                        "time",
                        0.25f,
                        "easetype",
                        iTween.EaseType.easeOutQuad
                    }));
                    // The rifle and bow take their gameplay params from arrays indexed by m_iMode,
                    // while the grenade uses a single set for every mode.
                    if (this.game.m_Weapon == this.game.m_Rifle)
                    {
                        this.game.SetGameplayParams(this.game.m_GameplayParams[this.game.m_iMode]);
                    }
                    else if (this.game.m_Weapon == this.game.m_Bow)
                    {
                        this.game.SetGameplayParams(this.game.m_GameplayParamsBow[this.game.m_iMode]);
                    }
                    else
                    {
                        this.game.SetGameplayParams(this.game.m_GameplayParamsGrenade);
                    }
                }
                else
                {
                    iTween.MoveTo(this.game.m_ButtonMenu.gameObject, iTween.Hash(new object[]
                    {
                        "position",
                        new Vector3(this.game.m_ButtonMenu.transform.position.x, -12, this.game.m_ButtonMenu.transform.position.z),
                        "time",
                        0.25f,
                        "easetype",
                        iTween.EaseType.easeInQuad
                    }));
                    iTween.MoveTo(this.game.m_ButtonSwitchWeapon.gameObject, iTween.Hash(new object[]
                    {
                        "position",
                        new Vector3(this.game.m_ButtonSwitchWeapon.transform.position.x, -12, this.game.m_ButtonSwitchWeapon.transform.position.z),
                        "time",
                        0.25f,
                        "easetype",
                        iTween.EaseType.easeInQuad
                    }));
                    iTween.MoveTo(this.game.m_WeaponIndicator.gameObject, iTween.Hash(new object[]
                    {
                        "position",
                        new Vector3(this.game.m_WeaponIndicator.transform.position.x, -12, this.game.m_WeaponIndicator.transform.position.z),
                        "time",
                        0.25f,
                        "easetype",
                        iTween.EaseType.easeInQuad
                    }));
                }
                if (this.newState == ZGGame.State_ChallengesMenu)
                {
                    // Each lock overlay is active only while its challenge mode is not unlocked.
                    this.game.m_SheetChallengesMenu.transform.Find("LimitedAmmoLock").gameObject.SetActiveRecursively(!this.game.IsGameModeUnlocked(ZGGame.Mode_LimitedAmmo));
                    this.game.m_SheetChallengesMenu.transform.Find("BodyPartsLock").gameObject.SetActiveRecursively(!this.game.IsGameModeUnlocked(ZGGame.Mode_BodyParts));
                    this.game.m_SheetChallengesMenu.transform.Find("InfluenceLock").gameObject.SetActiveRecursively(!this.game.IsGameModeUnlocked(ZGGame.Mode_Influence));
                    this.game.m_SheetChallengesMenu.transform.Find("HardcoreLock").gameObject.SetActiveRecursively(!this.game.IsGameModeUnlocked(ZGGame.Mode_Hardcore));
                    this.game.m_SheetChallengesMenu.transform.Find("HeadshotsLock").gameObject.SetActiveRecursively(!this.game.IsGameModeUnlocked(ZGGame.Mode_HeadShots));
                    this.game.m_SheetChallengesMenu.transform.Find("GrenadeLock").gameObject.SetActiveRecursively(!this.game.IsGameModeUnlocked(ZGGame.Mode_Grenade));
                    // Entering the challenges menu clears all six seen-hint flags.
                    this.game.m_bSeenLimitedAmmoHint = false;
                    this.game.m_bSeenBodyPartsHint = false;
                    this.game.m_bSeenInfluenceHint = false;
                    this.game.m_bSeenHardcoreHint = false;
                    this.game.m_bSeenHeadshotsHint = false;
                    this.game.m_bSeenGrenadeHint = false;
                }
                else if (this.newState == ZGGame.State_Achievements)
                {
                    // The list is emptied and scrolled to the top, then rebuilt with one new row
                    // for each index from 0 to ZGAchievement.Max - 1.
                    this.game.m_AchievementsList.ClearList(true);
                    this.game.m_AchievementsList.ScrollListTo(0f);
                    this.index = 0;
                    while (this.index < ZGAchievement.Max)
                    {
                        this.item = UnityEngine.Object.Instantiate<UIListItemContainer>(this.game.m_AchievementItemPrefab);
                        (this.item.transform.Find("Name").GetComponent(typeof(SpriteText)) as SpriteText).Text = ZGAchievement.m_Hints[this.index].ToString();
                        // Boo's ToBool converts the stored entry, and frame 0 is shown for a
                        // completed achievement and frame 1 otherwise.
                        this.game.SetSpriteFrame(this.item.transform.Find("Checkbox").gameObject, Boo.Lang.Runtime.RuntimeServices.ToBool(this.game.m_PlayerInfo.m_completedAchievements[this.index]) ? 0 : 1);
                        this.game.m_AchievementsList.AddItem(this.item);
                        this.index++;
                    }
                }
                else if (this.newState == ZGGame.State_Highscores)
                {
                    // The coroutine receives the negation of m_bDirectOnlineScore, and the flag is
                    // then cleared, so a true value only affects this one entry into highscores.
                    this.game.StartCoroutine_Auto(this.game.ShowHighscores(!this.game.m_bDirectOnlineScore));
                    this.game.m_bDirectOnlineScore = false;
                }
                else if (this.newState == ZGGame.State_Results)
                {
                    this.result = string.Empty;
                    if (this.game.m_iMode == ZGGame.Mode_BodyParts)
                    {
                        // The plural "s" is added only when the count is above 1. For example, 0
                        // gives "0 Hit", 1 gives "1 Hit" and 2 gives "2 Hits". Mode_Grenade counts
                        // kills, and every other mode counts headshots.
                        this.result = this.game.m_iZombies + " Hit" + (this.game.m_iZombies <= 1 ? string.Empty : "s");
                    }
                    else if (this.game.m_iMode == ZGGame.Mode_Grenade)
                    {
                        this.result = this.game.m_iZombies + " Kill" + (this.game.m_iZombies <= 1 ? string.Empty : "s");
                    }
                    else
                    {
                        this.result = this.game.m_iZombies + " Headshot" + (this.game.m_iZombies <= 1 ? string.Empty : "s");
                    }
                    // The name field and post button appear only while the score is unposted and
                    // at least one zombie counts. The message appears only after posting.
                    this.game.m_SheetResults.transform.Find("Name").gameObject.SetActiveRecursively((!this.game.m_bScorePosted && this.game.m_iZombies > 0));
                    this.game.m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActiveRecursively((!this.game.m_bScorePosted && this.game.m_iZombies > 0));
                    this.game.m_SheetResults.transform.Find("Message").gameObject.SetActiveRecursively(this.game.m_bScorePosted);
                    (this.game.m_SheetResults.transform.Find("Result").GetComponent(typeof(SpriteText)) as SpriteText).Text = this.result;
                }
                // Touch areas are set only on touch devices. The aim area is active only in
                // Aiming. The influence area is active in bullet-cam or the influence tutorial,
                // except in Mode_Hardcore. The arrow is always hidden here.
                if (this.game.m_bIsTouch)
                {
                    this.game.m_AimArea.SetActiveRecursively((this.newState == ZGGame.State_Aiming));
                    this.game.m_InfluenceArea.SetActiveRecursively((((this.newState == ZGGame.State_BulletCam || this.newState == ZGGame.State_InfluenceTutorial) && this.game.m_iMode != ZGGame.Mode_Hardcore)));
                    this.game.m_InfluenceArrow.SetActiveRecursively(false);
                }
                // The stored state 1 reaches the default case on any later MoveNext, so the
                // transition runs only once per enumerator.
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed partial class ShowHighscoresGenerator : Boo.Lang.GenericGenerator<WWW>
    {
        /// <summary>
        /// This flag is passed as a bool value into every Enumerator, so changing it later does not
        /// affect an enumerator that already exists.
        /// </summary>
        internal bool bMenu;

        internal ZGGame game;

        /// <summary>
        /// bMenu is stored here and handed to each new Enumerator.
        /// </summary>
        public ShowHighscoresGenerator(bool bMenu, ZGGame self_)
        {
            this.bMenu = bMenu;
            this.game = self_;
        }

        public override IEnumerator<WWW> GetEnumerator()
        {
            // Each enumeration gets a fresh Enumerator that starts from its first state.
            return new Enumerator(this.bMenu, this.game);
        }

        [Serializable]
        internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
        {
            /// <summary>
            /// As in the other generators, these are fields of the enumerator, so their values
            /// persist between MoveNext calls.
            /// </summary>
            internal int i;

            internal string szName;

            internal string szScore;

            internal UIListItemContainer highscoreItem;

            internal UnityScript.Lang.Array scores;

            internal string szHighscores;

            internal string[] datas;

            internal bool bMenu;

            internal ZGGame game;

            public Enumerator(bool bMenu, ZGGame self_)
            {
                this.bMenu = bMenu;
                this.game = self_;
            }
        }
    }
}
