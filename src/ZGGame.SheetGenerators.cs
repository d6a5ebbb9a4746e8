/*
 * Nested generator types on ZGGame that run timed menu and gameplay sequences one step at a time.
 * Each Enumerator builds its inner iterator on the first MoveNext, passes every value that
 * iterator yields to Yield, and once the iterator runs out calls YieldDefault and returns false.
 * The highscores sequence fills the list either from local scores or from a server reply split on
 * '~' into name and score pairs. The hide-sheet sequence stores the current state in
 * m_iPreviousState before overwriting it, and the resume sequence later reads that value to choose
 * what follows. The shot-result sequence picks voice lines, waits for them, and moves the game to
 * its next state.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public partial class ZGGame : DTMonoBehaviour
{
	internal sealed partial class ShowHighscoresGenerator : Boo.Lang.GenericGenerator<UnityEngine.WWW>
	{
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Inner iterator, created lazily by MoveNext; it holds the progress of ShowScores
			/// between calls.
			/// </summary>
			private IEnumerator<UnityEngine.WWW> m_Steps;

			/// <summary>
			/// The first call creates the iterator. Each call advances it once and passes the
			/// yielded WWW to Yield. When the iterator is finished, YieldDefault is called and
			/// false ends the enumeration.
			/// </summary>
			public override bool MoveNext()
			{
				if (this.m_Steps == null)
				{
					this.m_Steps = this.ShowScores();
				}
				if (this.m_Steps.MoveNext())
				{
					return this.Yield(2, this.m_Steps.Current);
				}
				this.YieldDefault(1);
				return false;
			}

			private IEnumerator<UnityEngine.WWW> ShowScores()
			{
				// Work fields are reset so that values from an earlier run do not carry over into
				// this one.
				this.i = 0;
				this.szName = null;
				this.szScore = null;
				this.highscoreItem = null;
				// bMenu switches between the two views: true shows the mode list and hides the
				// score list, false does the reverse.
				this.game.m_bHighscoresMenu = this.bMenu;
				this.game.m_HighscoresModeList.gameObject.SetActiveRecursively(this.bMenu);
				this.game.m_HighscoresList.gameObject.SetActiveRecursively(!this.bMenu);
				// The score list is emptied and scrolled to the top before refilling, so rows from
				// the previous mode do not remain.
				this.game.m_HighscoresList.ClearList(true);
				this.game.m_HighscoresList.ScrollListTo(0f);
				((SpriteText)this.game.m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = string.Empty;
				// In menu view the sequence stops here and loads no scores.
				if (!this.bMenu)
				{
					if (this.game.m_bHighscoreModeLocal)
					{
						// Local scores are drawn from the current index order; index 0 becomes
						// rank "1)", index 1 becomes "2)", and so on.
						this.scores = this.game.GetLocalScores(this.game.m_iHighscoreMode);
						if (this.scores.length > 0)
						{
							for (this.i = 0; this.i < this.scores.length; this.i++)
							{
								this.szScore = "" + this.scores[this.i];
								this.highscoreItem = UnityEngine.Object.Instantiate(this.game.m_HighscoreLocalItemPrefab);
								((SpriteText)this.highscoreItem.transform.Find("Score").GetComponent(typeof(SpriteText))).Text = this.szScore;
								((SpriteText)this.highscoreItem.transform.Find("Rank").GetComponent(typeof(SpriteText))).Text = (this.i + 1) + ")";
								this.game.m_HighscoresList.AddItem(this.highscoreItem);
							}
						}
						else
						{
							((SpriteText)this.game.m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = "No score yet.";
						}
					}
					else
					{
						((SpriteText)this.game.m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = "Loading scores...";
						// getScores starts the request. Its m_www is yielded out, and its error
						// and text are read only after the caller resumes this enumerator.
						this.game.m_HSController.getScores(this.game.m_iHighscoreMode);
						yield return this.game.m_HSController.m_www;
						// A non-empty error string means the request failed; the list stays empty
						// and only the message is shown.
						if (!string.IsNullOrEmpty(this.game.m_HSController.m_www.error))
						{
							this.game.PlaySFXSound(this.game.m_ErrorSound);
							((SpriteText)this.game.m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = "There was an error getting the scores from the server.";
						}
						else
						{
							((SpriteText)this.game.m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = string.Empty;
							this.szHighscores = this.game.m_HSController.m_www.text;
							// The reply is split on the '~' character. For example,
							// "Ann~120~Bob~90" gives four parts, which become two rows.
							this.datas = this.szHighscores.Split("~"[0]);
							// A reply with no '~' splits into a single element, including an empty
							// reply, so it is treated as having no scores.
							if (this.datas.GetLength(0) > 1)
							{
								// Integer division pairs the parts as name then score. Five parts
								// give two rows, and the unpaired last part is ignored.
								for (this.i = 0; this.i < (this.datas.GetLength(0) / 2); this.i++)
								{
									this.szName = this.datas[this.i * 2 + 0];
									this.szScore = this.datas[this.i * 2 + 1];
									this.highscoreItem = UnityEngine.Object.Instantiate(this.game.m_HighscoreItemPrefab);
									((SpriteText)this.highscoreItem.transform.Find("Rank").GetComponent(typeof(SpriteText))).Text = (this.i + 1) + ")";
									((SpriteText)this.highscoreItem.transform.Find("Name").GetComponent(typeof(SpriteText))).Text = this.szName;
									((SpriteText)this.highscoreItem.transform.Find("Score").GetComponent(typeof(SpriteText))).Text = this.szScore;
									this.game.m_HighscoresList.AddItem(this.highscoreItem);
								}
							}
							else
							{
								((SpriteText)this.game.m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = "No score yet.";
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Generator for lowering the sheet; it only stores the game reference and creates enumerators
	/// that run LowerSheet.
	/// </summary>
	[System.Serializable]
	internal sealed class HideSheetGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal ZGGame m_Game;

		public HideSheetGenerator(ZGGame self_)
		{
			this.m_Game = self_;
		}

		/// <summary>
		/// Each call returns a new enumerator, so the sequence starts over from the beginning every
		/// time it is enumerated.
		/// </summary>
		override public System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ZGGame.HideSheetGenerator.Enumerator(this.m_Game);
		}

		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal ZGGame m_Game;

			/// <summary>
			/// Inner iterator for LowerSheet, created on the first MoveNext.
			/// </summary>
			private IEnumerator<UnityEngine.WaitForSeconds> m_Steps;

			public Enumerator(ZGGame self_)
			{
				this.m_Game = self_;
			}

			public override bool MoveNext()
			{
				if (this.m_Steps == null)
				{
					this.m_Steps = this.LowerSheet();
				}
				if (this.m_Steps.MoveNext())
				{
					return this.Yield(2, this.m_Steps.Current);
				}
				this.YieldDefault(1);
				return false;
			}

			private IEnumerator<UnityEngine.WaitForSeconds> LowerSheet()
			{
				this.m_Game.m_iPreviousState = this.m_Game.m_iState;
				// The title moves to y = 16 over 0.2 s, while x and z stay unchanged.
				iTween.MoveTo(this.m_Game.m_Title, iTween.Hash("position", new Vector3(this.m_Game.m_Title.transform.position.x, 16, this.m_Game.m_Title.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
				this.m_Game.PlayWritingSound();
				this.m_Game.PlayPaperSound();
				// Buttons for the state being left are disabled before the state changes to
				// State_SheetDown.
				this.m_Game.EnableButtons(false, this.m_Game.m_iState);
				this.m_Game.m_iState = ZGGame.State_SheetDown;
				// This wait matches the 0.2 s title tween, so the sheet starts moving only after
				// the title has finished.
				yield return new UnityEngine.WaitForSeconds(0.2f);
				// The sheet moves to y = -29. When the tween completes, iTween sends the
				// "OnSheetDown" message to the game's GameObject.
				iTween.MoveTo(this.m_Game.m_Sheet.gameObject, iTween.Hash("position", new Vector3(this.m_Game.m_Sheet.transform.position.x, -29, this.m_Game.m_Sheet.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", this.m_Game.gameObject, "oncomplete", "OnSheetDown"));
			}
		}
	}

	[System.Serializable]
	internal sealed class OnSheetDownGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal ZGGame m_Game;

		public OnSheetDownGenerator(ZGGame self_)
		{
			this.m_Game = self_;
		}

		override public System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ZGGame.OnSheetDownGenerator.Enumerator(this.m_Game);
		}

		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal ZGGame m_Game;

			private IEnumerator<UnityEngine.WaitForSeconds> m_Steps;

			public Enumerator(ZGGame self_)
			{
				this.m_Game = self_;
			}

			/// <summary>
			/// Same lazy pattern as the other enumerators; here it drives ResumeGame.
			/// </summary>
			public override bool MoveNext()
			{
				if (this.m_Steps == null)
				{
					this.m_Steps = this.ResumeGame();
				}
				if (this.m_Steps.MoveNext())
				{
					return this.Yield(2, this.m_Steps.Current);
				}
				this.YieldDefault(1);
				return false;
			}

			private IEnumerator<UnityEngine.WaitForSeconds> ResumeGame()
			{
				// Returning from the in-game menu draws the weapon and goes straight back to
				// aiming without yielding. The tutorial starts if either aim-tutorial flag is
				// still false.
				if (this.m_Game.m_iPreviousState == ZGGame.State_InGameMenu)
				{
					this.m_Game.m_Weapon.SetState(ZGWeapon.State_Draw);
					if (!this.m_Game.m_PlayerInfo.m_bSeenAimTutorial || !this.m_Game.m_PlayerInfo.m_bSeenNewAimTutorial)
					{
						if (this.m_Game.m_bIsTouch)
						{
							this.m_Game.StartCoroutine_Auto(this.m_Game.ShowTutorial(0));
						}
						else
						{
							this.m_Game.StartCoroutine_Auto(this.m_Game.ShowTutorial(0));
						}
					}
					this.m_Game.SetState(ZGGame.State_Aiming);
					this.m_Game.ShowHud(true);
				}
				else if (this.m_Game.m_iPreviousState == ZGGame.State_Rate)
				{
					// Coming back from the rate prompt returns to searching without restarting the
					// game mode.
					this.m_Game.SetState(ZGGame.State_Searching);
				}
				else
				{
					// In every other case a new game mode starts, and searching begins 0.5 s
					// later.
					this.m_Game.StartGameMode();
					yield return new UnityEngine.WaitForSeconds(0.5f);
					this.m_Game.SetState(ZGGame.State_Searching);
				}
			}
		}
	}

	[System.Serializable]
	internal sealed class OnBackToAimingDoneGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal ZGGame m_Game;

		public OnBackToAimingDoneGenerator(ZGGame self_)
		{
			this.m_Game = self_;
		}

		override public System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ZGGame.OnBackToAimingDoneGenerator.Enumerator(this.m_Game);
		}

		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// The voice clip whose length controls the waits that follow. It is reset at the start
			/// of each run, because the body-parts branch only sets it on a hit.
			/// </summary>
			internal AudioClip m_Clip;

			internal string m_LevelName;

			/// <summary>
			/// Starting alpha for the black screen. It is written into the material color before
			/// the fade begins.
			/// </summary>
			internal int m_iAlpha;

			internal Color m_Color;

			internal ZGGame m_Game;

			private IEnumerator<UnityEngine.WaitForSeconds> m_Steps;

			public Enumerator(ZGGame self_)
			{
				this.m_Game = self_;
			}

			public override bool MoveNext()
			{
				if (this.m_Steps == null)
				{
					this.m_Steps = this.HandleShotResult();
				}
				if (this.m_Steps.MoveNext())
				{
					return this.Yield(2, this.m_Steps.Current);
				}
				this.YieldDefault(1);
				return false;
			}

			private IEnumerator<UnityEngine.WaitForSeconds> HandleShotResult()
			{
				this.m_Clip = null;
				// Player info is saved before the outcome is handled, so progress is stored even
				// if a scene load follows.
				this.m_Game.SavePlayerInfo();
				// A finished mode plays a done voice, holsters the weapon and hides the HUD, then
				// either loads the ending or shows results.
				if (this.m_Game.IsModeDone())
				{
					this.m_Clip = this.m_Game.PlayVoiceSound(this.m_Game.m_DoneVoices);
					this.m_Game.m_Weapon.SetState(ZGWeapon.State_Holstered);
					this.m_Game.ShowHud(false);
					yield return new UnityEngine.WaitForSeconds(0.5f);
					if (this.m_Game.m_iMode == ZGGame.Mode_Progression)
					{
						// This waits for the done voice plus 0.5 s; a 2 s clip gives a 2.5 s wait.
						yield return new UnityEngine.WaitForSeconds(this.m_Clip.length + 0.5f);
						this.m_Game.m_BlackScreen.SetActiveRecursively(true);
						// The black screen is made fully transparent and then faded to alpha 1
						// over 0.5 s, which the next wait covers.
						this.m_iAlpha = 0;
						this.m_Color = this.m_Game.m_BlackScreen.GetComponent<Renderer>().material.color;
						this.m_Color.a = this.m_iAlpha;
						this.m_Game.m_BlackScreen.GetComponent<Renderer>().material.color = this.m_Color;
						iTween.FadeTo(this.m_Game.m_BlackScreen, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
						yield return new UnityEngine.WaitForSeconds(0.5f);
						this.m_Game.m_LoadingLabel.SetActiveRecursively(true);
						yield return new UnityEngine.WaitForSeconds(0.2f);
						// The ending flags are set and saved before LoadLevel, so they persist
						// after the scene changes.
						this.m_Game.m_PlayerInfo.m_bSeenEnding = true;
						this.m_Game.m_PlayerInfo.m_bEverSeenEnding = true;
						this.m_Game.SavePlayerInfo();
						this.m_LevelName = "Ending";
						Application.LoadLevel(this.m_LevelName);
					}
					else
					{
						// The posted flag is cleared before the local score is recorded, and then
						// the game switches to results.
						this.m_Game.m_bScorePosted = false;
						this.m_Game.PostLocalScore();
						this.m_Game.SavePlayerInfo();
						this.m_Game.SetState(ZGGame.State_Results);
					}
					yield break;
				}
				else if (this.m_Game.m_bZombieKilled)
				{
					if (this.m_Game.m_iMode == ZGGame.Mode_Progression)
					{
						// In progression mode a kill checks achievements, picks a grenade or
						// regular hit voice, and adds one ammo before updating the count labels.
						this.m_Game.CheckAchievements();
						this.m_Game.SavePlayerInfo();
						if (this.m_Game.m_Weapon == this.m_Game.m_Grenade)
						{
							this.m_Clip = this.m_Game.PlayVoiceSound(this.m_Game.m_GrenadeHitVoices);
						}
						else
						{
							this.m_Clip = this.m_Game.PlayVoiceSound(this.m_Game.m_HitVoices);
						}
						this.m_Game.ShowMessageBox("Get 1 Ammmo!");
						this.m_Game.m_PlayerInfo.m_ammos = this.m_Game.m_PlayerInfo.m_ammos + 1;
						this.m_Game.UpdateCountLabels();
						// The wait is the clip length plus 0.5 s, with a minimum of 1 s. A 0.3 s
						// clip gives 1 s, and a 1.2 s clip gives 1.7 s.
						yield return new UnityEngine.WaitForSeconds(Mathf.Max(this.m_Clip.length + 0.5f, 1f));
					}
					else if (this.m_Game.m_iMode == ZGGame.Mode_LimitedAmmo)
					{
						this.m_Clip = this.m_Game.PlayVoiceSound(this.m_Game.m_HitVoices);
						yield return new UnityEngine.WaitForSeconds(Mathf.Max(this.m_Clip.length + 0.5f, 1f));
					}
					else if (this.m_Game.m_iMode == ZGGame.Mode_BodyParts)
					{
						if (this.m_Game.m_bZombieHit)
						{
							this.m_Game.m_bFirstBodyPartsHit = true;
							this.m_Clip = this.m_Game.PlayVoiceSound(this.m_Game.m_BodyPartsHitVoices);
						}
						else if (this.m_Game.m_bForceMissVoice || Random.value < 0.25f)
						{
							// The miss voice plays when forced or with a 25% chance, and the force
							// flag is cleared once used.
							this.m_Game.PlayVoiceSound(this.m_Game.m_BodyPartsMissVoices);
							this.m_Game.m_bForceMissVoice = false;
						}
						// Only the hit branch sets m_Clip; a kill without a body-part hit waits 1 s.
						yield return new UnityEngine.WaitForSeconds(Mathf.Max((this.m_Clip != null ? this.m_Clip.length : 0) + 0.5f, 1f));
					}
					else
					{
						this.m_Clip = this.m_Game.PlayVoiceSound(this.m_Game.m_HitVoices);
						yield return new UnityEngine.WaitForSeconds(Mathf.Max(this.m_Clip.length + 0.5f, 1f));
					}
					// Once the progression level reaches 3, the rate prompt is shown a single
					// time. Its flag is set first, and the distance and wind HUD elements are
					// hidden.
					if (this.m_Game.m_PlayerInfo.m_iProgressionLevel >= 3 && !this.m_Game.m_PlayerInfo.m_bSeenRate)
					{
						this.m_Game.m_PlayerInfo.m_bSeenRate = true;
						this.m_Game.m_DistanceLabel.gameObject.SetActiveRecursively(false);
						this.m_Game.m_DistanceText.gameObject.SetActiveRecursively(false);
						this.m_Game.m_WindLabel.gameObject.SetActiveRecursively(false);
						this.m_Game.m_WindIndicator.gameObject.SetActiveRecursively(false);
						this.m_Game.m_WindText.gameObject.SetActiveRecursively(false);
						this.m_Game.SetState(ZGGame.State_Rate);
					}
					else
					{
						this.m_Game.SetState(ZGGame.State_Searching);
					}
				}
				else if (this.m_Game.m_bZombieHit)
				{
					// A hit that did not kill plays a body-parts hit voice, waits, returns to
					// aiming and moves to the next body part.
					this.m_Clip = this.m_Game.PlayVoiceSound(this.m_Game.m_BodyPartsHitVoices);
					yield return new UnityEngine.WaitForSeconds(Mathf.Max(this.m_Clip.length + 0.5f, 1f));
					this.m_Game.SetState(ZGGame.State_Aiming);
					this.m_Game.GoToNextBodyPart();
				}
				else
				{
					if (this.m_Game.m_bForceMissVoice || Random.value < 0.25f)
					{
						// The miss voice comes from the body-parts set in that mode, otherwise
						// from the grenade set when the grenade is equipped, otherwise from the
						// regular miss set.
						this.m_Game.PlayVoiceSound((this.m_Game.m_iMode != ZGGame.Mode_BodyParts) ? ((this.m_Game.m_Weapon != this.m_Game.m_Grenade) ? this.m_Game.m_MissVoices : this.m_Game.m_GrenadeMissVoices) : this.m_Game.m_BodyPartsMissVoices);
						this.m_Game.m_bForceMissVoice = false;
					}
					this.m_Game.SetState(ZGGame.State_Aiming);
				}
				// The HUD is shown again only when the result leads back to aiming; the searching
				// and rate paths leave it unchanged.
				if (this.m_Game.m_iState == ZGGame.State_Aiming)
				{
					this.m_Game.ShowHud(true);
				}
			}
		}
	}

	[System.Serializable]
	internal sealed partial class HandleCollisionsGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		/// <summary>
		/// Game instance that is passed to each enumerator this generator creates.
		/// </summary>
		internal ZGGame game;

		public HandleCollisionsGenerator(ZGGame self_)
		{
			this.game = self_;
		}

		/// <summary>
		/// A new enumerator is created for every enumeration, so its fields always start from their
		/// default values.
		/// </summary>
		override public System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ZGGame.HandleCollisionsGenerator.Enumerator(this.game);
		}

		[System.Serializable]
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int i;

			internal Collision collisionInfo;

			internal Collision currentCollision;

			internal bool bFoundHead;

			internal GameObject zombieHead;

			internal int j;

			internal float fClosestDistance;

			internal float fDist;

			internal GameObject zombieJaw;

			internal GameObject zombieUpperTorso;
			
			internal GameObject zombieLowerTorso;

			internal GameObject zombieHip;

			internal GameObject zombieLeftArm;

			internal GameObject zombieLeftForearm;

			internal GameObject zombieLeftHand;

			internal GameObject zombieRightArm;

			internal GameObject zombieRightForearm;

			internal GameObject zombieRightHand;

			internal GameObject zombieLeftLeg;

			internal GameObject zombieLeftThigh;

			internal GameObject zombieLeftFoot;

			internal GameObject zombieRightLeg;

			internal GameObject zombieRightThigh;

			internal GameObject zombieRightFoot;

			internal Vector3 vBestPos;

			internal int iBulletsToAdd;

			internal string szMessage;

			internal bool bDoGibSound;

			internal int iBloods;

			internal ZGGame game;

			/// <summary>
			/// Only the game reference is set here; every other field keeps its default of null,
			/// zero or false.
			/// </summary>
			public Enumerator(ZGGame self_)
			{
				this.game = self_;
			}
		}
	}
}
