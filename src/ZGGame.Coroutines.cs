/*
 * Coroutines that run timed transitions on the main game object: fading a black screen in before
 * loading the ending or intro scene, holstering and swapping weapons, and sliding the HUD away
 * before entering the gift state. Each method does its first steps at once and the rest after its
 * WaitForSeconds yields, so it only takes effect when started with StartCoroutine. The fades reset
 * the screen's alpha to 0 first and wait as long as the tween runs, so the scene loads on a fully
 * black screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Boo.Lang.Runtime;

public partial class ZGGame : DTMonoBehaviour
{
	public IEnumerator LoadEnding()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonWatchEnding").gameObject);
		// The ending can only be replayed once the player has seen it; otherwise the button just
		// plays the message box sound.
		if (m_PlayerInfo.m_bEverSeenEnding) {
			PlayWritingSound();
			m_BlackScreen.SetActiveRecursively(true);
			// Alpha is forced to 0 before FadeTo so every fade starts from transparent, whatever
			// alpha an earlier fade left behind.
			Color color = m_BlackScreen.GetComponent<Renderer>().material.color;
			color.a = 0;
			m_BlackScreen.GetComponent<Renderer>().material.color = color;
			iTween.FadeTo(m_BlackScreen, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
			// The 0.5 s wait matches the tween time, so the loading label appears only once the
			// screen is black.
			yield return new WaitForSeconds(0.5f);
			m_LoadingLabel.SetActiveRecursively(true);
			yield return new WaitForSeconds(0.2f);
			string strEndingLevelName = "Ending";
			Application.LoadLevel(strEndingLevelName);
		} else {
			PlaySFXSound(m_MessageBoxSound);
		}
	}
	public IEnumerator LoadIntro()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonWatchIntro").gameObject);
		PlayWritingSound();
		m_BlackScreen.SetActiveRecursively(true);
		Color color = m_BlackScreen.GetComponent<Renderer>().material.color;
		color.a = 0;
		m_BlackScreen.GetComponent<Renderer>().material.color = color;
		iTween.FadeTo(m_BlackScreen, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
		yield return new WaitForSeconds(0.5f);
		m_LoadingLabel.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.2f);
		string strIntroLevelName = "Intro";
		Application.LoadLevel(strIntroLevelName);
	}
	public IEnumerator SwitchWeapon()
	{
		PlaySFXSound(m_MessageBoxSound);
		SetState(State_SwitchWeapon);
		m_Weapon.SetState(ZGWeapon.State_Holstered);
		yield return new WaitForSeconds(1f);
		// Toggles between the two weapons: the rifle becomes the bow, and any other weapon becomes
		// the rifle.
		SetWeapon((m_Weapon == m_Rifle) ? m_Bow : m_Rifle);
		UpdateWeaponIndicator();
		m_Weapon.SetState(ZGWeapon.State_Draw);
		SetState(State_Aiming);
		// The weapon is turned into a string by runtime concatenation with an empty string before
		// being passed to the native side.
		NativeInterfaceHelper.DoSwitchWeapon(RuntimeServices.op_Addition(m_Weapon, string.Empty));
	}
	public IEnumerator StartGift()
	{
		m_Crosshair.SetActiveRecursively(false);
		m_RulerH.active = false;
		m_RulerV.active = false;
		m_RulerBarV.active = false;
		m_RulerBarH.active = false;
		m_RulerValueH.gameObject.active = false;
		m_RulerValueV.gameObject.active = false;
		StartCoroutine_Auto(ShowTutorial(-1));
		iTween.MoveTo(m_ButtonMenu.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(m_ButtonSwitchWeapon.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(m_WeaponIndicator.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		m_Weapon.SetState(ZGWeapon.State_Holstered);
		ShowHud(false);
		// The 0.5 s wait outlasts the 0.25 s slide of the buttons to y = -12.
		yield return new WaitForSeconds(0.5f);
		// The state change is started as its own coroutine rather than yielded, so the following
		// lines run without waiting for it.
		StartCoroutine_Auto(SetState(State_Gift, true));
		m_Gift.enabled = true;
		NativeInterfaceHelper.DoGift();
	}
}
