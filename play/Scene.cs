/*
 * Assembles the whole game scene at run time and returns the ZGGame that drives it. Build creates
 * the game object early and stores it in s_Game, because the button, page and list helpers wire
 * their callbacks to it. Prefab copies (zombies, effects, list items) hang under the s_Prefabs
 * root made just before it. Objects that must start hidden are only queued through Hidden while
 * building, and are switched off together at the end, once their children exist. Page resets the
 * s_iSlot counter that PageButton advances, so each page's buttons must be added right after that
 * page is created and before the next page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds the game scene in code, as the editor's scene file did: every object ZGGame's fields and
/// Find paths need, with blank placeholder art (sprites with no image, texts, boxes).
/// </summary>
public static class Scene
{
	/// <summary>
	/// Root for the zombie, effect and list item prefabs. Build sets it before Zombie, Effects and
	/// the Item calls that pass it.
	/// </summary>
	static GameObject s_Prefabs;
	/// <summary>
	/// The game being built. Button and List point handlers at it and Page parents pages under its
	/// m_Sheet, so it must be set before any of them runs.
	/// </summary>
	static ZGGame s_Game;
	/// <summary>
	/// Objects queued by Hidden. Build deactivates them at its end and then empties the list, so a
	/// later Build starts with an empty list.
	/// </summary>
	static List<GameObject> s_Hidden = new List<GameObject>();
	/// <summary>
	/// Next free button slot on the current page. Page sets it to 0, and PageButton turns it into a
	/// position and then increments it.
	/// </summary>
	static int s_iSlot;

	/// <summary>
	/// Builds and returns the game. The server is read only for its Port, which goes into the
	/// HSController's two request URLs.
	/// </summary>
	public static ZGGame Build(HighscoreServer server)
	{
		// Awake waits until every field is set.
		Engine.Loading = true;
		// Prefabs live under a prefab root, so they never run; their copies do.
		s_Prefabs = Node("Prefabs", null, 0, 0, 0);
		Engine.MakePrefab(s_Prefabs);

		// Made before any Button, List or Page call, all of which read s_Game.
		ZGGame game = s_Game = Node("Game", null, 0, 0, 0).AddComponent<ZGGame>();

		// The 3D world: the zombie stands on the ground at ZombiePosY, the shot leaves at head height.
		float fGround = ZGGame.ZombiePosY;
		// Camera 2 above the ground. The shot starts 1.75 above it, the height at which Zombie
		// centres the head over the feet, so a level shot meets a head standing at ZombiePosY.
		game.m_vCameraPos = new Vector3(0, fGround + 2, 0);
		game.m_vBulletPos = new Vector3(0, fGround + 1.75f, 0);
		game.m_vBulletCamOffset = new Vector3(0, 0.25f, -1.5f);
		game.m_Camera = Node("Camera", null, 0, 0, 0).AddComponent<Camera>();
		game.m_Camera.transform.position = game.m_vCameraPos;
		game.m_Camera.fieldOfView = 45;
		// A child of the main camera, so it follows its position, with the same 45 degree field of
		// view as the main camera and m_fBaseFOV.
		game.m_CameraBG = Node("CameraBG", game.m_Camera.gameObject, 0, 0, 0).AddComponent<Camera>();
		game.m_CameraBG.fieldOfView = 45;
		game.m_Player = Node("Player", null, 0, 0, 0);
		game.m_SkyBox = Node("SkyBox", null, 0, 0, 0);
		game.m_SkyBox.transform.position = game.m_vCameraPos;
		// The box is 1 high and centred half a unit below the ground line, so its top face lies
		// exactly at ZombiePosY. For example, ZombiePosY 0 gives a centre at -0.5 and a top at 0.
		game.m_Ground = Node("Ground", null, 0, fGround - 0.5f, 0);
		// Reaches 2000 each way from the origin, well past the largest spawn distance of 250 in
		// the parameter sets below.
		Box(game.m_Ground, new Vector3(4000, 1, 4000));

		game.m_Bullet = Node("Bullet", null, 0, 0, 0);
		game.m_Bullet.AddComponent<Rigidbody>();
		// The collider is longest along z (0.3 against 0.1).
		Box(game.m_Bullet, new Vector3(0.1f, 0.1f, 0.3f));
		game.m_Bullet.AddComponent<ZGBulletCollider>();
		game.m_Bullet.AddComponent<DontGoThroughThings>();
		Sprite("Bullet", game.m_Bullet);
		// Only queued here; the object stays active until the end of Build.
		Hidden(game.m_Bullet);
		game.m_GrenadeProjectile = Node("GrenadeProjectile", null, 0, 0, 0);
		game.m_GrenadeProjectile.AddComponent<Rigidbody>();
		// Box returns the collider, so its material can be set in the same expression.
		Box(game.m_GrenadeProjectile, new Vector3(0.2f, 0.2f, 0.2f)).material.bounciness = 0.5f;
		game.m_GrenadeProjectile.AddComponent<ZGGrenadeCollider>();
		game.m_GrenadeProjectile.AddComponent<DontGoThroughThings>();
		Hidden(game.m_GrenadeProjectile);
		game.m_GrenadeLight = Node("GrenadeLight", null, 0, 0, 0);
		Hidden(game.m_GrenadeLight);
		// Sits on the ground line with a single 12-frame animation named explode. Animator also
		// adds the PackedSprite to this node.
		game.m_Explosion = Animator(Node("Explosion", null, 0, fGround, 0), new string[] { "explode" }, new int[] { 12 });
		Hidden(game.m_Explosion);

		// The zombies: indices 0, 1 and 7 to 11 are male (IsZombieMale).
		game.m_ZombiePrefabs = new GameObject[12];
		// Twelve prefabs, Zombie0 to Zombie11, all built with the same parts; only the index in
		// the name differs.
		for (int i = 0; i < game.m_ZombiePrefabs.Length; i++)
			game.m_ZombiePrefabs[i] = Zombie(i);
		// Read from a resource embedded in ZGGame's assembly. If that resource is absent, the
		// stream is null and the StreamReader constructor throws, so Build stops here.
		game.m_AnimContainer = new TextAsset(new StreamReader(typeof(ZGGame).Assembly.GetManifestResourceStream("ZGAnimations.txt")).ReadToEnd());
		game.m_EffectContainer = Node("EffectContainer", s_Prefabs, 0, 0, 0).transform;
		// Effects numbers its nodes from 1, so these are Blood1 and Blood2 under the prefab root.
		game.m_BloodPrefabs = Effects("Blood", 2);
		// A one-element array, of which only BloodSplash1 is kept.
		game.m_BloodSplashPrefab = Effects("BloodSplash", 1)[0];
		game.m_RockPrefabs = Effects("Rock", 2);
		game.m_DirtPlumePrefabs = Effects("DirtPlume", 1);
		// Only the first and only dirt plume gets a Renderer.
		game.m_DirtPlumePrefabs[0].gameObject.AddComponent<Renderer>();
		game.m_ExplosionRockPrefabs = Effects("ExplosionRock", 2);

		// Gameplay parameters per mode id: 0 Progression, 1 HeadShots, 2 LimitedAmmo, 3 Influence,
		// 4 BodyParts, 5 Hardcore, 6 Grenade (its own set; the entry is never read).
		game.m_GameplayParams = new GameplayParams[] {
			Params(50, 250, 0, 10, -1, 1000, 5000, 5000, 5), Params(50, 200, 0, 10, -1, 1000, 5000, 5000, 5),
			Params(50, 200, 0, 10, -1, 1000, 5000, 5000, 5), Params(100, 250, 2, 10, 0, 1000, 5000, 5000, 15),
			Params(40, 100, 0, 5, -1, 1000, 5000, 5000, 5), Params(80, 200, 0, 10, -1, 1000, 5000, 5000, 0),
			Params(50, 250, 0, 10, -1, 1000, 5000, 5000, 5) };
		// Same mode order as the rifle sets. Compared with the rifle, the bow has shorter spawn
		// ranges, a lower top wind, gravity -3 instead of -1, and impulses of 600, 3000 and 1000
		// instead of 1000, 5000 and 5000. As with the rifle, Influence (index 3) has minimum wind
		// 2, gravity 0 and influence 15, and Hardcore (index 5) has influence 0.
		game.m_GameplayParamsBow = new GameplayParams[] {
			Params(40, 150, 0, 8, -3, 600, 3000, 1000, 5), Params(40, 150, 0, 8, -3, 600, 3000, 1000, 5),
			Params(40, 150, 0, 8, -3, 600, 3000, 1000, 5), Params(80, 200, 2, 8, 0, 600, 3000, 1000, 15),
			Params(30, 80, 0, 4, -3, 600, 3000, 1000, 5), Params(60, 150, 0, 8, -3, 600, 3000, 1000, 0),
			Params(40, 150, 0, 8, -3, 600, 3000, 1000, 5) };
		// Grenade throws spawn only 15 to 30 away, with wind up to 3 and gravity -9.81. The z
		// impulse is 3000 with a minimum of 1000.
		game.m_GameplayParamsGrenade = Params(15, 30, 0, 3, -9.81f, 1000, 3000, 1000, 5);

		// Tuning values.
		game.m_fBaseFOV = 45;
		// Aiming narrows the view from 45 to 15 degrees, and zoom works in the still narrower 8 to
		// 2 range.
		game.m_fAimFOV = 15;
		game.m_fClosestZoomFOV = 8;
		game.m_fFarthestZoomFOV = 2;
		game.m_fBulletScale = 1;
		game.m_fBulletRotationSpeed = 720;
		game.m_fGrenadeDistanceClose = 4;
		game.m_fGrenadeDistanceFar = 8;
		game.m_fMinVaryingWindAngleSpeed = 0.05f;
		game.m_fMaxVaryingWindAngleSpeed = 0.3f;
		game.m_fMinVaryingWindStrengthSpeed = 0.05f;
		game.m_fMaxVaryingWindStrengthSpeed = 0.3f;
		game.m_fRulerBarHRange = 5;
		game.m_fRulerBarYRange = 3;
		game.m_vCameraNoise = new Vector3(0.5f, 0.5f, 0);
		game.m_vCameraNoiseSpeed = new Vector3(0.5f, 0.7f, 0);
		// Pixels of the 800x480 reference screen, rescaled in Awake.
		game.m_fMaxAimingX = 200;
		game.m_fMaxAimingY = 200;
		game.m_fMaxTouchAimingX = 100;
		game.m_fMaxTouchAimingY = 100;
		game.m_fMaxTouchFireX = 100;
		game.m_fMaxTouchFireY = 100;
		game.m_fGunDownPos = 100;
		game.m_fAimAreaPosX = 120;
		game.m_fFireAreaPosX = 120;
		game.m_fFireAreaPosY = 120;
		game.m_fInfluenceAreaPosX = 120;
		// The touch fire test compares the fire area's screen position with this point.
		game.m_vFirePos = new Vector3(800 - 120, 120, 0);

		// The 2D camera shows 800x480 pixels as 33.3 x 20 world units.
		game.m_Camera2D = Node("Camera2D", null, 0, 0, -10).AddComponent<Camera>();
		// An orthographic size of 10 is half the view height, so 480 pixels span 20 units, or 24
		// pixels per unit. The camera sits at z -10 and faces +z, so HUD objects at z 0 are in
		// front of it. All HUD coordinates below are in these units.
		game.m_Camera2D.orthographic = true;
		game.m_Camera2D.orthographicSize = 10;
		game.m_ScreenPlacement = Node("ScreenPlacement", null, 0, 0, 0).AddComponent<EZScreenPlacement>();
		game.m_ScreenPlacement.renderCamera = game.m_Camera2D;
		game.m_UIManager = Node("UIManager", null, 0, 0, 0).AddComponent<UIManager>();
		game.m_HSController = Node("HSController", null, 0, 0, 0).AddComponent<HSController>();
		// Both URLs use the given server's port on the local machine, with the add and list paths.
		game.m_HSController.m_szAddScoreURL = "http://127.0.0.1:" + server.Port + "/add";
		game.m_HSController.m_szHighscoreURL = "http://127.0.0.1:" + server.Port + "/list";

		// The weapons, drawn in front of the 2D camera.
		GameObject weapons = Node("Weapons", null, 0, 0, 0);
		// Rifle and bow share the Weapons parent. Both derive from ZGWeapon, as the array in the
		// loop below requires.
		game.m_Rifle = Node("Rifle", weapons, 0, 0, 0).AddComponent<ZGRifle>();
		game.m_Bow = Node("Bow", weapons, 0, 0, 0).AddComponent<ZGBow>();
		game.m_Bow.gameObject.AddComponent<AudioSource>().clip = Clip("BowBend");
		// Its frame shows how far the string is drawn (SetBend).
		game.m_Bow.gameObject.AddComponent<PackedSprite>();
		// Holstered weapons are out of view, as the grenade's holster pose is.
		foreach (ZGWeapon weapon in new ZGWeapon[] { game.m_Rifle, game.m_Bow })
		{
			// y -16 is below the 2D view, whose lower edge is at y -10.
			weapon.m_vHolsterPosition = new Vector2(0, -16);
			// Clip names come from the node name, so the rifle gets RifleDraw, RifleRaise,
			// RifleCharge and RifleFire.
			weapon.m_DrawSound = Clip(weapon.name + "Draw");
			weapon.m_RaiseSound = Clip(weapon.name + "Raise");
			weapon.m_ChargeSound = Clip(weapon.name + "Charge");
			weapon.m_FireSound = Clip(weapon.name + "Fire");
		}
		game.m_Grenade = Node("Grenade", weapons, 0, 0, 0).AddComponent<ZGGrenade>();
		// The hand animator has an idle animation of 1 frame and a charge animation of 10 frames.
		game.m_Grenade.m_Anim = Animator(Node("GrenadeHand", game.m_Grenade.gameObject, 0, 0, 0), new string[] { "idle", "charge" }, new int[] { 1, 10 });
		game.m_Grenade.m_vIdlePos = new Vector2(8, -7);
		game.m_Grenade.m_vAimPos = new Vector2(6, -5);
		game.m_Grenade.m_vAimOffset = new Vector2(1, 1);
		game.m_Grenade.m_vFirePos = new Vector2(6, -2);
		// Holstered at y -16, out of view like the other weapons.
		game.m_Grenade.m_vHolsteredPos = new Vector2(8, -16);
		game.m_Grenade.m_EquipSound = Clip("GrenadeEquip");
		game.m_Grenade.m_AimSound = Clip("GrenadeAim");
		game.m_Grenade.m_PullSound = Clip("GrenadePull");
		game.m_Grenade.m_ThrowSound = Clip("GrenadeThrow");

		// The HUD.
		game.m_Title = Node("Title", null, 0, 16, 0);
		// Not a sheet button, so Button targets the game. The next line then retargets it to a
		// StartScreen on the same object, whose OnStart handles the press.
		UIButton start = Button("ButtonStart", null, 0, -6, "OnStart", false);
		start.scriptWithMethodToInvoke = start.gameObject.AddComponent<StartScreen>();
		game.m_ButtonMenu = Button("ButtonMenu", null, -14, -12, "GoToInGameMenu", false);
		game.m_ButtonSwitchWeapon = Button("ButtonSwitchWeapon", null, -11, -12, "OnSwitchWeapon", false);
		game.m_WeaponIndicator = Node("WeaponIndicator", null, 14, -12, 0);
		// The game deactivates the indicator and shows only its icons, so after the first menu its
		// tweens never run and it stays at y -12: the icons sit where the aiming HUD shows.
		foreach (string icon in new string[] { "RifleIcon", "BowIcon", "GrenadeIcon" })
			Sprite(icon, game.m_WeaponIndicator).transform.localPosition = new Vector3(0, 3, 0);
		// Text returns the SpriteText, so .gameObject gives the node used for the field and for
		// Hidden.
		game.m_MessageBox = Text("MessageBox", null, 0, 3, string.Empty).gameObject;
		game.m_MessageBox.AddComponent<Renderer>();
		Hidden(game.m_MessageBox);
		game.m_TutorialLabel = Sprite("TutorialLabel", null);
		Hidden(game.m_TutorialLabel);
		game.m_LabelsPanel = Node("LabelsPanel", null, 12, 9, 0);
		// Hidden returns its argument with the caller's type, so a sprite or text can be queued
		// and stored in one expression; it is the component's game object that gets queued.
		game.m_LabelA = Hidden(Sprite("LabelA", game.m_LabelsPanel));
		game.m_ValueA = Hidden(Text("ValueA", game.m_LabelsPanel, 2, 0, string.Empty));
		game.m_LabelB = Hidden(Sprite("LabelB", game.m_LabelsPanel));
		// One unit below LabelA, in the row of ValueB at y -1.
		game.m_LabelB.transform.localPosition = new Vector3(0, -1, 0);
		game.m_ValueB = Hidden(Text("ValueB", game.m_LabelsPanel, 2, -1, string.Empty));
		game.m_BodyPartLabel = Hidden(Text("BodyPartLabel", null, 0, 7, string.Empty));
		game.m_Debug = Text("Debug", null, -16, 9, string.Empty);
		game.m_DistanceLabel = Hidden(Text("DistanceLabel", null, -12, 9, "Distance"));
		game.m_DistanceText = Hidden(Text("Distance", null, -12, 8, string.Empty));
		game.m_WindLabel = Hidden(Text("WindLabel", null, -12, 7, "Wind"));
		// Only the indicator is queued; the WindArrow sprite added under it goes off with it.
		game.m_WindIndicator = Hidden(Node("WindIndicator", null, -12, 6, 0).transform);
		Sprite("WindArrow", game.m_WindIndicator.gameObject);
		game.m_WindText = Hidden(Text("Wind", null, -12, 5, string.Empty));
		game.m_RulerHPanel = Node("RulerHPanel", null, 0, 6, 0);
		game.m_RulerVPanel = Node("RulerVPanel", null, 15, 0, 0);
		// The ruler nodes are queued one by one, while their panels stay active.
		game.m_RulerH = Hidden(Node("RulerH", game.m_RulerHPanel, 0, 0, 0));
		game.m_RulerBarH = Hidden(Node("RulerBarH", game.m_RulerHPanel, 0, 0, 0));
		game.m_RulerValueH = Hidden(Text("RulerValueH", game.m_RulerHPanel, 0, -1, string.Empty));
		game.m_RulerV = Hidden(Node("RulerV", game.m_RulerVPanel, 0, 0, 0));
		game.m_RulerBarV = Hidden(Node("RulerBarV", game.m_RulerVPanel, 0, 0, 0));
		game.m_RulerValueV = Hidden(Text("RulerValueV", game.m_RulerVPanel, -1, 0, string.Empty));
		game.m_Crosshair = Node("Crosshair", null, 0, 0, 0);
		game.m_AimArea = Hidden(Node("AimArea", null, 0, 0, 0));
		game.m_FireArea = Hidden(Node("FireArea", null, 0, 0, 0));
		// Not queued itself, but a child of the hidden FireArea, so it goes off with it.
		game.m_FireAreaFill = Node("FireAreaFill", game.m_FireArea, 0, 0, 0);
		game.m_InfluenceArea = Hidden(Node("InfluenceArea", null, 0, 0, 0));
		game.m_InfluenceArrow = Hidden(Node("InfluenceArrow", null, 0, 0, 0));
		// The pivot node is made inline and is reachable only as the indicator's parent.
		game.m_InfluenceIndicator = Node("InfluenceIndicator", Node("InfluenceIndicatorPivot", null, 0, 0, 0), 0, 0, 0).transform;
		game.m_InfluenceIndicator.gameObject.AddComponent<Renderer>();
		game.m_Flash = Node("Flash", null, 0, 0, 0);
		game.m_Flash.AddComponent<Renderer>();
		game.m_BlackScreen = Hidden(Node("BlackScreen", null, 0, 0, 0));
		game.m_BlackScreen.AddComponent<Renderer>();
		game.m_LoadingLabel = Hidden(Text("LoadingLabel", null, 0, 0, "Loading...").gameObject);

		// The paper sheet and its pages. The buttons of the pages that EnableButtons walks are
		// UIActionBtn, switched on once the sheet is up; the others answer at once.
		game.m_Sheet = Node("Sheet", null, 0, -29, 0);
		// Page resets s_iSlot, so the PageButton calls that follow fill this page from slot 0.
		GameObject page = game.m_SheetMainMenu = Page("SheetMainMenu");
		PageButton("ButtonPlay", page, "OnProgression", true);
		PageButton("ButtonNewgame", page, "OnNewgame", true);
		PageButton("ButtonChallenges", page, "OnChallenges", true);
		PageButton("ButtonGameAchievements", page, "OnMainMenuAchievements", true);
		PageButton("ButtonGameHighscores", page, "OnMainMenuHighscores", true);
		PageButton("ButtonGift", page, "OnGift", true);
		PageButton("ButtonWatchIntro", page, "OnWatchIntro", true);
		PageButton("ButtonWatchEnding", page, "OnWatchEnding", true);
		PageButton("ButtonAchievements", page, "OnAchievements", true);
		PageButton("ButtonHighScores", page, "OnHighScores", true);
		PageButton("ButtonGplus", page, "OnGplus", true);
		PageButton("ButtonShare", page, "OnShare", true);
		PageButton("ButtonRate", page, "OnRate", true);
		PageButton("ButtonMore", page, "OnMore", true);
		PageButton("ButtonMoregames", page, "OnMoreGames", true);
		PageButton("ButtonRemoveAds", page, "OnRemoveAds", true);
		PageButton("ButtonExit", page, "OnExit", true);
		PageButton("ButtonBack", page, "OnBack", true);
		// The 18 buttons above take slots 0 to 17. The three option buttons take slots 18 to 20:
		// the second column at x 3, local y 13 to 11.
		Options(page, "OnMainMenu");
		page = game.m_SheetChallengesMenu = Page("SheetChallengesMenu");
		string[] modes = { "HeadShots", "LimitedAmmo", "Influence", "BodyParts", "Hardcore", "Grenade" };
		for (int i = 0; i < modes.Length; i++)
		{
			// The handler is On followed by the mode name, for example OnLimitedAmmo.
			UIButton button = PageButton("Button" + modes[i], page, "On" + modes[i], true);
			// The lock sits 2 units right of its button. For the HeadShots mode its name is spelt
			// HeadshotsLock, while the others keep the mode name, for example GrenadeLock.
			Sprite((modes[i] == "HeadShots" ? "Headshots" : modes[i]) + "Lock", page).transform.localPosition = button.transform.localPosition + new Vector3(2, 0, 0);
		}
		PageButton("ButtonBack", page, "OnBack", true);
		page = game.m_SheetInGameMenu = Page("SheetInGameMenu");
		PageButton("ButtonResume", page, "OnResume", true);
		PageButton("ButtonAbort", page, "OnAbort", true);
		PageButton("ButtonChallenges", page, "OnChallenges", true);
		PageButton("ButtonAchievements", page, "OnInGameMenuAchievements", true);
		PageButton("ButtonHighscores", page, "OnInGameMenuHighscores", true);
		PageButton("ButtonBack", page, "OnBack", true);
		Options(page, "OnInGameMenu");
		page = game.m_SheetAchievements = Page("SheetAchievements");
		PageButton("ButtonBack", page, "OnBack", true);
		// No handler: List wires nothing when the method is null.
		game.m_AchievementsList = List("AchievementsList", page, null);
		// An item prefab under the prefab root, with one Name text at x 0.
		game.m_AchievementItemPrefab = Item("AchievementItem", s_Prefabs, "Name");
		Sprite("Checkbox", game.m_AchievementItemPrefab.gameObject);
		page = game.m_SheetHighscores = Page("SheetHighscores");
		PageButton("ButtonBack", page, "OnBack", true);
		Text("Message", page, 0, 6, string.Empty);
		game.m_HighscoresList = List("ScoreList", page, null);
		// Texts at x 0, 3 and 6, since Item spaces them 3 units apart.
		game.m_HighscoreItemPrefab = Item("HighscoreItem", s_Prefabs, "Rank", "Name", "Score");
		game.m_HighscoreLocalItemPrefab = Item("HighscoreLocalItem", s_Prefabs, "Rank", "Score");
		game.m_HighscoresModeList = List("ModeList", page, "OnHighscoresModeSelected");
		// This array and modeIds are read together through i / 2, so both must keep the same
		// order.
		string[] modeNames = { "Headshots", "Limited Ammo", "Influence", "Body Parts", "Hardcore", "Grenade" };
		int[] modeIds = { ZGGame.Mode_HeadShots, ZGGame.Mode_LimitedAmmo, ZGGame.Mode_Influence, ZGGame.Mode_BodyParts, ZGGame.Mode_Hardcore, ZGGame.Mode_Grenade };
		// Two entries per mode: even i is local, odd i is online, and i / 2 picks the mode. For
		// example, i 5 gives "Influence (online)" with id ZGGame.Mode_Influence and m_bLocal
		// false.
		for (int i = 0; i < modeIds.Length * 2; i++)
		{
			// Made at the root with no parent, then handed to the mode list by AddItem.
			UIListItemContainer item = Item("Mode" + i, null, "Name");
			item.transform.Find("Name").GetComponent<SpriteText>().Text = modeNames[i / 2] + (i % 2 == 0 ? " (local)" : " (online)");
			HighscoresMode mode = item.gameObject.AddComponent<HighscoresMode>();
			mode.m_iMode = modeIds[i / 2];
			mode.m_bLocal = i % 2 == 0;
			game.m_HighscoresModeList.AddItem(item);
		}
		page = game.m_SheetResults = Page("SheetResults");
		Text("Result", page, 0, 6, string.Empty);
		Text("Message", page, 0, 5, string.Empty);
		// A text field node whose child text, named control_text, holds the prompt.
		GameObject name = Node("Name", page, 0, 4, 0);
		name.AddComponent<UITextField>();
		Text("control_text", name, 0, 0, "Enter name");
		PageButton("ButtonPostScore", page, "OnResultsMenuPostScore", true);
		PageButton("ButtonRetry", page, "OnResultsMenuRetry", true);
		PageButton("ButtonAbort", page, "OnResultsMenuAbort", true);
		PageButton("ButtonAchievements", page, "OnResultsMenuAchievements", true);
		PageButton("ButtonHighscores", page, "OnResultsMenuHighscores", true);
		page = game.m_SheetHint = Page("SheetHint");
		Text("Title", page, 0, 6, string.Empty);
		Text("Hint", page, 0, 4, string.Empty);
		// From here on the pages pass onSheet false, so Button adds plain UIButtons that target
		// the game.
		PageButton("ButtonOk", page, "OnHintOK", false);
		page = game.m_SheetRate = Page("SheetRate");
		PageButton("ButtonRate", page, "OnRateRate", false);
		PageButton("ButtonIgnore", page, "OnRateIgnore", false);
		page = game.m_SheetNewWeaponHint = Page("SheetNewWeaponHint");
		PageButton("ButtonOk", page, "OnNewWeaponOK", false);
		page = game.m_SheetConfirmation = Page("SheetConfirmation");
		Text("Message", page, 0, 5, string.Empty);
		PageButton("ButtonYes", page, "OnConfirmationYes", false);
		PageButton("ButtonNo", page, "OnConfirmationNo", false);
		PageButton("ButtonBack", page, "OnConfirmationBack", false);

		// The gift panel, which the game moves and enables itself.
		GameObject gift = Node("Gift", null, 0, -29, 0);
		// When enabled, GiftPanel moves this node to the origin and turns its children on.
		game.m_Gift = gift.AddComponent<GiftPanel>();
		game.m_Facebook = Button("ButtonFacebook", gift, -2, 2, "OnFacebook", false).gameObject;
		game.m_Twitter = Button("ButtonTwitter", gift, 2, 2, "OnGiftTwitter", false).gameObject;
		game.m_Video = Button("ButtonVideo", gift, 0, 0, "OnGiftWatchVideo", false).gameObject;
		// Holds the VideoNotReady sprite, not the video button.
		game.m_WatchVideo = Sprite("VideoNotReady", gift).gameObject;
		Button("ButtonClose", gift, 4, 4, "OnMainMenuGiftClose", false);
		// Every child, the close button included, is queued hidden, and GiftPanel.OnEnable turns
		// them back on.
		foreach (Transform child in gift.transform)
			Hidden(child.gameObject);

		// Sounds: every clip lasts one second.
		game.m_MusicSoundSource = Source("Music");
		// The music loops and starts playing during the build itself.
		game.m_MusicSoundSource.clip = Clip("Music");
		game.m_MusicSoundSource.loop = true;
		game.m_MusicSoundSource.Play();
		game.m_SFXSoundSource = Source("SFX");
		game.m_ZombieSoundSource = Source("ZombieSound");
		game.m_VoiceSoundSource = Source("Voice");
		// Set to loop, but not started here.
		game.m_WindSound = Source("WindSound");
		game.m_WindSound.clip = Clip("Wind");
		game.m_WindSound.loop = true;
		game.m_BulletSound = Source("BulletSound");
		game.m_BulletSound.clip = Clip("BulletFlight");
		game.m_BackToAimingSound = Clip("BackToAiming");
		game.m_BackToAimingFastSound = Clip("BackToAimingFast");
		game.m_BulletAwaySound = Clip("BulletAway");
		game.m_CamMoveSound = Clip("CamMove");
		game.m_CatchUpSound = Clip("CatchUp");
		game.m_ErrorSound = Clip("Error");
		game.m_MessageBoxSound = Clip("MessageBox");
		game.m_WindIndicatorSound = Clip("WindIndicator");
		game.m_ZombieFallSound = Clip("ZombieFall");
		game.m_ZombieSoftFallSound = Clip("ZombieSoftFall");
		game.m_GrenadeBounceLoudSound = Clip("GrenadeBounceLoud");
		game.m_GrenadeBounceQuietSound = Clip("GrenadeBounceQuiet");
		// Clips makes two clips named with the suffixes 1 and 2, here GroundHit1 and GroundHit2.
		game.m_GroundHitSounds = Clips("GroundHit");
		game.m_GroundArrowHitSounds = Clips("GroundArrowHit");
		game.m_FleshHitSounds = Clips("FleshHit");
		game.m_HeadHitSounds = Clips("HeadHit");
		game.m_MaleZombiePainSounds = Clips("MalePain");
		game.m_FemaleZombiePainSounds = Clips("FemalePain");
		game.m_PaperSounds = Clips("Paper");
		game.m_WritingSounds = Clips("Writing");
		game.m_GrenadeSounds = Clips("GrenadeExplosion");
		game.m_MaleZombieMoanSounds = Clips("MaleMoan");
		game.m_FemaleZombieMoanSounds = Clips("FemaleMoan");
		game.m_DoneVoices = Clips("VoiceDone");
		game.m_HitVoices = Clips("VoiceHit");
		game.m_MissVoices = Clips("VoiceMiss");
		game.m_BodyPartsHitVoices = Clips("VoiceBodyPartsHit");
		game.m_BodyPartsMissVoices = Clips("VoiceBodyPartsMiss");
		game.m_GrenadeHitVoices = Clips("VoiceGrenadeHit");
		game.m_GrenadeMissVoices = Clips("VoiceGrenadeMiss");
		game.m_GrenadeThrowGrunts = Clips("VoiceGrenadeThrow");
		game.m_NewZombieVoices = Clips("VoiceNewZombie");
		game.m_SearchVoices = Clips("VoiceSearch");
		game.m_RetryVoices = Clips("VoiceRetry");

		// An object's own flag says whether it shows, so a hidden part of the scene is hidden
		// with all its children once they are built.
		foreach (GameObject go in s_Hidden)
			go.SetActiveRecursively(false);
		// Emptied so the list holds no objects after the build.
		s_Hidden.Clear();
		Engine.Loading = false;
		return game;
	}

	/// <summary>
	/// Makes a named object at local position (x, y, z) under parent, or at the root when parent is
	/// null. Unity's bool conversion also treats a destroyed parent as absent.
	/// </summary>
	static GameObject Node(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent)
			go.transform.parent = parent.transform;
		// Set after parenting, so the coordinates are relative to the parent.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Accepts a Component, whose game object is queued, or a GameObject. Any other type queues
	/// null.
	/// </summary>
	static T Hidden<T>(T item)
	{
		s_Hidden.Add(item is Component ? (item as Component).gameObject : item as GameObject);
		return item;
	}

	/// <summary>
	/// Puts a SpriteText node at (x, y, 0) under parent and sets its text.
	/// </summary>
	static SpriteText Text(string name, GameObject parent, float x, float y, string text)
	{
		SpriteText spriteText = Node(name, parent, x, y, 0).AddComponent<SpriteText>();
		spriteText.Text = text;
		return spriteText;
	}

	/// <summary>
	/// A sprite node at its parent's origin; callers move it afterwards when needed.
	/// </summary>
	static PackedSprite Sprite(string name, GameObject parent)
	{
		return Node(name, parent, 0, 0, 0).AddComponent<PackedSprite>();
	}

	/// <summary>
	/// onSheet chooses UIActionBtn or UIButton. Only the plain kind gets s_Game as its target here;
	/// sheet buttons get only the method name.
	/// </summary>
	static UIButton Button(string name, GameObject parent, float x, float y, string method, bool onSheet)
	{
		GameObject go = Node(name, parent, x, y, 0);
		UIButton button = onSheet ? go.AddComponent<UIActionBtn>() : go.AddComponent<UIButton>();
		button.methodToInvoke = method;
		if (!onSheet)
			button.scriptWithMethodToInvoke = s_Game;
		return button;
	}

	/// <summary>
	/// Starts a new page under the sheet, queued hidden, and restarts slot numbering at 0.
	/// </summary>
	static GameObject Page(string name)
	{
		s_iSlot = 0;
		return Hidden(Node(name, s_Game.m_Sheet, 0, 0, 0));
	}

	// Buttons of a page fill two columns of the raised sheet's visible part.
	static UIButton PageButton(string name, GameObject page, string method, bool onSheet)
	{
		// Slot 15 gives x = 15 / 14 * 6 - 3 = 3 and y = 17 - 1 = 16. A 29th button (slot 28) would
		// start a third column at x 9.
		UIButton button = Button(name, page, s_iSlot / 14 * 6 - 3, 17 - s_iSlot % 14, method, onSheet);
		s_iSlot++;
		return button;
	}

	// The music, sounds and voices buttons of a menu page and their checkboxes.
	static void Options(GameObject page, string handler)
	{
		// Handlers join the prefix and the option, for example OnMainMenuMusic or
		// OnInGameMenuVoices.
		string[] options = { "Music", "Sounds", "Voices" };
		for (int i = 0; i < options.Length; i++)
		{
			UIButton button = PageButton("Button" + options[i], page, handler + options[i], true);
			// Each checkbox sits 2 units right of its button, as the mode locks do.
			Sprite("Checkbox" + options[i], page).transform.localPosition = button.transform.localPosition + new Vector3(2, 0, 0);
		}
	}

	// A list in the visible part of its page, below the buttons.
	static UIScrollList List(string name, GameObject page, string method)
	{
		// Placed at local y 10 on its page. A handler and target are set only when a method is
		// given.
		UIScrollList list = Node(name, page, 0, 10, 0).AddComponent<UIScrollList>();
		if (method != null)
		{
			list.scriptWithMethodToInvoke = s_Game;
			list.methodToInvoke = method;
		}
		return list;
	}

	/// <summary>
	/// Makes one text child per name, spaced 3 units apart along x and left empty.
	/// </summary>
	static UIListItemContainer Item(string name, GameObject parent, params string[] texts)
	{
		UIListItemContainer item = Node(name, parent, 0, 0, 0).AddComponent<UIListItemContainer>();
		for (int i = 0; i < texts.Length; i++)
			Text(texts[i], item.gameObject, i * 3, 0, string.Empty);
		return item;
	}

	static BoxCollider Box(GameObject go, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	static DTFlashAnimator2 Animator(GameObject go, string[] anims, int[] frames)
	{
		go.AddComponent<PackedSprite>();
		DTFlashAnimator2 animator = go.AddComponent<DTFlashAnimator2>();
		animator.m_AnimNames = anims;
		animator.m_AnimFrames = frames;
		return animator;
	}

	/// <summary>
	/// Makes count empty nodes under the prefab root, named with suffixes from 1, for example Rock1
	/// and Rock2.
	/// </summary>
	static Transform[] Effects(string name, int count)
	{
		Transform[] effects = new Transform[count];
		for (int i = 0; i < count; i++)
		{
			effects[i] = Node(name + (i + 1), s_Prefabs, 0, 0, 0).transform;
		}
		return effects;
	}

	/// <summary>
	/// fAimImpulse fills x and y of both impulse vectors, and fImpulse and fMinImpulse fill their
	/// z. For example, the rifle values 1000, 5000, 5000 give (1000, 1000, 5000) for both. The
	/// close bonus of 1 and the wind ratio of 0.2 are the same in every set.
	/// </summary>
	static GameplayParams Params(float fMinDistance, float fMaxDistance, float fMinWind, float fMaxWind, float fGravity,
								 float fAimImpulse, float fImpulse, float fMinImpulse, float fInfluence)
	{
		GameplayParams p = new GameplayParams();
		p.m_fMinSpawnDistance = fMinDistance;
		p.m_fMaxSpawnDistance = fMaxDistance;
		p.m_fMinWindStrength = fMinWind;
		p.m_fMaxWindStrength = fMaxWind;
		p.m_fGravity = fGravity;
		p.m_vBulletImpulse = new Vector3(fAimImpulse, fAimImpulse, fImpulse);
		p.m_vBulletImpulseMin = new Vector3(fAimImpulse, fAimImpulse, fMinImpulse);
		p.m_fInfluenceStrength = fInfluence;
		p.m_fInfluenceCloseBonus = 1;
		p.m_fWindStrengthRatio = 0.2f;
		return p;
	}

	static AudioSource Source(string name)
	{
		return Node(name, null, 0, 0, 0).AddComponent<AudioSource>();
	}

	static AudioClip Clip(string name)
	{
		// Every call makes a new clip, so no clip is shared between fields.
		return AudioClip.Create(name, 1);
	}

	static AudioClip[] Clips(string name)
	{
		return new AudioClip[] { Clip(name + "1"), Clip(name + "2") };
	}

	// A zombie standing at its origin and facing +z, head centred 1.75 above its feet. Arm, leg and
	// foot colliders sit on a child of their part, as HandleCollisions expects.
	static GameObject Zombie(int iZombie)
	{
		// Made under the prefab root with the zombie animator and a Parts node holding every body
		// part.
		GameObject zombie = Node("Zombie" + iZombie, s_Prefabs, 0, 0, 0);
		zombie.AddComponent<ZGFlashAnimatorZombie>();
		GameObject parts = Node("Parts", zombie, 0, 0, 0);
		// The head has a 0.36 square box at y 1.75, level with the shot height of m_vBulletPos.
		Part(parts, "zombie_head_angle1", typeof(ZGMovieClipHead), 0, 1.75f, 0.36f, 0.36f, false, typeof(ZGMovieClipDecalsHead));
		// Width 0, so Part gives the brow no collider.
		Part(parts, "zombie_brow_angle1", typeof(ZGMovieClipBrow), 0, 1.85f, 0, 0, false, null);
		Part(parts, "zombie_jaw_angle1", typeof(ZGMovieClipJaw), 0, 1.5f, 0.2f, 0.1f, false, null);
		Part(parts, "zombie_uppertorso", typeof(ZGMovieClipZombieType), 0, 1.275f, 0.5f, 0.35f, false, typeof(ZGMovieClipDecalsTorso));
		Part(parts, "zombie_lowertorso", typeof(ZGMovieClipZombieType), 0, 0.95f, 0.45f, 0.3f, false, typeof(ZGMovieClipDecalsLowerTorso));
		Part(parts, "zombie_hip", typeof(ZGMovieClipZombieType), 0, 0.725f, 0.45f, 0.15f, false, null);
		// side is -1 and then 1: left parts at negative x and right parts at positive x, with arms
		// at 0.35 and legs at 0.12 from the centre.
		for (int side = -1; side <= 1; side += 2)
		{
			bool left = side < 0;
			string s = left ? "left" : "right";
			Part(parts, "zombie_" + s + "upper_arm1", left ? typeof(ZGMovieClipLeftArm) : typeof(ZGMovieClipRightArm), side * 0.35f, 1.275f, 0.15f, 0.35f, true, left ? typeof(ZGMovieClipDecalsLeftArm) : typeof(ZGMovieClipDecalsRightArm));
			// For the forearm, hand, thigh and lower leg, only the left side has its own clip
			// type; the right side uses ZGMovieClipZombieType.
			Part(parts, "zombie_" + s + "lower_arm1", left ? typeof(ZGMovieClipLeftForearm) : typeof(ZGMovieClipZombieType), side * 0.35f, 0.95f, 0.12f, 0.3f, true, left ? typeof(ZGMovieClipDecalsLeftForearm) : typeof(ZGMovieClipDecalsRightForearm));
			Part(parts, "zombie_" + s + "_hand1", left ? typeof(ZGMovieClipLeftHand) : typeof(ZGMovieClipZombieType), side * 0.35f, 0.75f, 0.12f, 0.1f, false, null);
			Part(parts, "zombie_" + s + "upper_leg", left ? typeof(ZGMovieClipLeftThigh) : typeof(ZGMovieClipZombieType), side * 0.12f, 0.45f, 0.18f, 0.3f, true, left ? typeof(ZGMovieClipDecalsLeftLeg) : typeof(ZGMovieClipDecalsRightLeg));
			Part(parts, "zombie_" + s + "lower_leg", left ? typeof(ZGMovieClipLeftLeg) : typeof(ZGMovieClipZombieType), side * 0.12f, 0.175f, 0.15f, 0.25f, true, null);
			Part(parts, "zombie_" + s + "_foot", left ? typeof(ZGMovieClipLeftFoot) : typeof(ZGMovieClipRightFoot), side * 0.12f, 0.025f, 0.15f, 0.05f, true, null);
		}
		return zombie;
	}

	/// <summary>
	/// Adds a part at (x, y) with a sprite and the given clip component, an optional box collider
	/// and an optional decal group.
	/// </summary>
	static void Part(GameObject parts, string name, Type clip, float x, float y, float w, float h, bool colliderOnChild, Type decals)
	{
		GameObject part = Node(name, parts, x, y, 0);
		part.AddComponent<PackedSprite>();
		part.AddComponent(clip);
		// Zero width means no collider. Every box is 0.3 deep.
		if (w > 0)
			Box(colliderOnChild ? Node("collider", part, 0, 0, 0) : part, new Vector3(w, h, 0.3f));
		if (decals != null)
		{
			// 0.16 along z, just past the box's front face at 0.15 on the side the zombie faces.
			GameObject group = Node("decals", part, 0, 0, 0.16f);
			group.AddComponent(decals);
			Sprite("decal1", group).transform.localPosition = new Vector3(-0.05f, 0.05f, 0);
			Sprite("decal2", group).transform.localPosition = new Vector3(0.05f, -0.05f, 0);
			// The arrow sprite stays at the group's origin.
			Sprite("zarrow1", group);
		}
	}
}

/// <summary>The start screen's button: it calls the game's OnMenu and leaves with the start screen.</summary>
public class StartScreen : MonoBehaviour
{
	/// <summary>
	/// Deactivates its own object first, then calls OnMenu on the game instance.
	/// </summary>
	void OnStart()
	{
		gameObject.active = false;
		ZGGame.GetInstance().OnMenu();
	}
}

/// <summary>
/// The gift panel: comes to the middle of the screen and shows its content while enabled (the game
/// enables it for the gift sheet and moves it away when leaving).
/// </summary>
public class GiftPanel : MonoBehaviour
{
	/// <summary>
	/// Sets the world position, so the panel ends up at the origin whatever its parent.
	/// </summary>
	void OnEnable()
	{
		transform.position = new Vector3(0, 0, 0);
		Show(true);
	}

	void OnDisable()
	{
		Show(false);
	}

	/// <summary>
	/// Only the direct children are switched; grandchildren keep their own flags.
	/// </summary>
	void Show(bool bShow)
	{
		foreach (Transform child in transform)
			child.gameObject.SetActive(bShow);
	}
}
