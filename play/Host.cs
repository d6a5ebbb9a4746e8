using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the engine's part for one game: runs its frames, turns typed commands into input and
/// prints what the screen shows. The program and the tests drive the same host.
/// </summary>
public class Host
{
	public ZGGame Game;
	public readonly List<string> Log = new List<string>();
	public bool Quit;
	HighscoreServer m_Server;
	TextWriter m_Out;

	// Starts from an empty world. Every engine log line is kept in Log and, when output is given,
	// written there as it comes.
	public Host(HighscoreServer server, TextWriter output)
	{
		m_Server = server;
		m_Out = output;
		Engine.LogSink = Write;
		Load();
	}

	// Loads the game scene and shows its first frame, so every behaviour has started before input.
	void Load()
	{
		Engine.Reset();
		Game = Scene.Build(m_Server);
		Engine.Frame();
	}

	void Write(string line)
	{
		Log.Add(line);
		if (m_Out != null)
			m_Out.WriteLine(line);
	}

	/// <summary>
	/// Executes one command line. Input commands run two frames so the game sees them. Returns
	/// what `show` prints, a note when a command found nothing to act on, or null.
	/// </summary>
	public string Execute(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return null;
		string arg = line.Trim().Substring(words[0].Length).Trim();
		string result = null;
		switch (words[0])
		{
		case "wait":
			Engine.Run(Number(words[1]));
			break;
		case "click":
			UIButton button = Find<UIButton>(arg, true);
			if (button == null)
				result = "no button " + arg + " on screen\n";
			else if (!button.Click())
				result = arg + " does not answer\n";
			Frames();
			break;
		case "select":
			UIScrollList list = Find<UIScrollList>(words[1], false);
			if (list == null)
				result = "no active list " + words[1] + "\n";
			else
				list.Select((int) Number(words[2]));
			Frames();
			break;
		case "type":
			UITextField field = Find<UITextField>(null, false);
			if (field == null)
				result = "no active text field\n";
			else
				field.Text = arg;
			Frames();
			break;
		case "mouse":
			Engine.SetMousePosition(Number(words[1]), Number(words[2]));
			Frames();
			break;
		case "down":
		case "up":
			Engine.SetMouseButton(words[0] == "down");
			Frames();
			break;
		case "key":
		case "release":
			Engine.SetKey(arg, words[0] == "key");
			Frames();
			break;
		case "back":
			Engine.PressKey(KeyCode.Escape);
			Frames();
			break;
		case "touch":
			Engine.SetTouch((int) Number(words[1]), Number(words[2]), Number(words[3]));
			Frames();
			break;
		case "lift":
			Engine.LiftTouch((int) Number(words[1]));
			Frames();
			break;
		case "show":
			return Show();
		case "quit":
			Quit = true;
			return null;
		default:
			return "unknown command: " + words[0] + "\n";
		}
		// A level load ends this scene; here it is reported and the game scene is loaded again.
		if (Engine.PendingLevel != null)
		{
			Write("level " + Engine.PendingLevel + " shown; loading the game scene again");
			Load();
		}
		if (Engine.QuitRequested)
			Quit = true;
		return result;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	void Frames()
	{
		for (int i = 0; i < 2 && Engine.PendingLevel == null && !Engine.QuitRequested; i++)
			Engine.Frame();
	}

	// The active component of that type (and name), the one on top when there are several: the
	// last created.
	T Find<T>(string name, bool bOnScreen) where T : Component
	{
		T found = null;
		foreach (GameObject go in Engine.AllObjects)
		{
			T component = go.GetComponent<T>();
			if (component != null && go.activeInHierarchy && (!bOnScreen || OnScreen(go)) && (name == null || go.name == name))
				found = component;
		}
		return found;
	}

	// Inside the 2D camera's view; the gift panel's content shows only while the panel is enabled.
	bool OnScreen(GameObject go)
	{
		if (go.transform.parent == Game.m_Gift.transform && !Game.m_Gift.enabled)
			return false;
		Vector3 vPos = Game.m_Camera2D.WorldToScreenPoint(go.transform.position);
		return vPos.x >= 0 && vPos.x <= Screen.width && vPos.y >= 0 && vPos.y <= Screen.height;
	}

	static bool InZombie(Transform t)
	{
		for (; t; t = t.parent)
			if (t.GetComponent<ZGFlashAnimatorZombie>())
				return true;
		return false;
	}

	static object Get(object target, string field)
	{
		return typeof(ZGGame).GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	/// <summary>
	/// The screen as text: state, sheet, every visible text, the buttons and sprites on screen, the
	/// message box, ammo and weapon.
	/// </summary>
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		int iState = (int) Get(Game, "m_iState");
		string szState = iState.ToString();
		foreach (FieldInfo f in typeof(ZGGame).GetFields(BindingFlags.Static | BindingFlags.Public))
			if (f.Name.StartsWith("State_") && (int) f.GetValue(null) == iState)
				szState = f.Name.Substring(6);
		sb.Append("state: " + szState + "\n");
		string szSheet = "none";
		foreach (Transform page in Game.m_Sheet.transform)
			if (page.gameObject.activeInHierarchy)
				szSheet = page.name;
		if (Game.m_Gift.enabled)
			szSheet += ", gift panel";
		sb.Append("sheet: " + szSheet + "\n");
		StringBuilder sprites = new StringBuilder();
		StringBuilder buttons = new StringBuilder();
		foreach (GameObject go in Engine.AllObjects)
		{
			if (!go.activeInHierarchy || go == Game.m_MessageBox)
				continue;
			string szName = go.transform.parent && go.transform.parent.GetComponent<UIListItemContainer>() ? go.transform.parent.name + "/" + go.name : go.name;
			SpriteText text = go.GetComponent<SpriteText>();
			if (text != null && !string.IsNullOrEmpty(text.Text))
				sb.Append("  " + szName + ": " + text.Text.Replace("\n", " | ") + "\n");
			if (go.GetComponent<UIButton>() != null && OnScreen(go))
				buttons.Append(" " + szName);
			PackedSprite sprite = go.GetComponent<PackedSprite>();
			if (sprite != null && OnScreen(go) && !InZombie(go.transform))
				sprites.Append(" " + szName + "=" + sprite.GetFrame());
		}
		sb.Append("buttons:" + buttons + "\n");
		sb.Append("sprites:" + sprites + "\n");
		if (Game.m_MessageBox.activeInHierarchy)
			sb.Append("message: " + Game.m_MessageBox.GetComponent<SpriteText>().Text.Replace("\n", " | ") + "\n");
		sb.Append("ammo: " + ZGPlayerInfo.GetInstance().m_ammos + "\n");
		ZGWeapon weapon = Get(Game, "m_Weapon") as ZGWeapon;
		sb.Append("weapon: " + (weapon != null ? weapon.name : "none") + "\n");
		return sb.ToString();
	}
}
