using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game as the host example plays it: a fresh save folder, a seeded Random, the highscore server
/// and the host's scene. Commands are the host's (`click ButtonPlay`, `wait 2`, ...).
/// </summary>
public class TestGame : IDisposable
{
	public readonly string SaveDir;
	public readonly HighscoreServer Server;
	public Host Host;

	public TestGame(bool bPhone = false, string saveDir = null, int seed = 1)
	{
		SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "zgtest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(SaveDir);
		Engine.SetDataPath(SaveDir);
		Engine.SetPlatform(bPhone ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer);
		Engine.SetScreen(800, 480, bPhone ? 240 : 0);
		Engine.Seed(seed);
		Server = new HighscoreServer(0);
		Host = new Host(Server, null);
	}

	public ZGGame Game { get { return Host.Game; } }
	public ZGPlayerInfo Player { get { return ZGPlayerInfo.GetInstance(); } }
	public List<string> Log { get { return Host.Log; } }

	/// <summary>Runs the commands; a command that finds nothing to act on fails the test.</summary>
	public void Do(params string[] lines)
	{
		foreach (string line in lines)
		{
			string result = Host.Execute(line);
			Assert.True(result == null, line + ": " + result);
		}
	}

	/// <summary>A player who has seen every first-time hint and tutorial, at that progression level.</summary>
	public void SeenHints(int iLevel)
	{
		ZGPlayerInfo p = Player;
		p.m_iProgressionLevel = iLevel;
		p.m_bSeenProgressionHint = p.m_bSeenNewWeapon = true;
		p.m_bSeenAimTutorial = p.m_bSeenNewAimTutorial = p.m_bSeenFireTutorial = p.m_bSeenNewFireTutorial = true;
		p.m_bSeenInfluenceTutorial = p.m_bSeenNewInfluenceTutorial = true;
	}

	/// <summary>Runs the game until it reaches that state (at most 30 s).</summary>
	public void Until(string state)
	{
		for (int i = 0; i < 60 && State != state; i++)
			Do("wait 0.5");
		Assert.Equal(state, State);
	}

	/// <summary>Start button, then the main menu is up and answers.</summary>
	public void ToMainMenu()
	{
		Do("click ButtonStart", "wait 2");
	}

	public T Get<T>(string field)
	{
		return (T)Field(field).GetValue(Field(field).IsStatic ? null : Game);
	}

	public void Set(string field, object value)
	{
		Field(field).SetValue(Field(field).IsStatic ? null : Game, value);
	}

	static FieldInfo Field(string name)
	{
		return typeof(ZGGame).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
	}

	/// <summary>Calls a ZGGame method by name (any visibility); coroutines are started on the game.</summary>
	public object Call(string method, params object[] args)
	{
		MethodInfo m = typeof(ZGGame).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.First(x => x.Name == method && x.GetParameters().Length == args.Length);
		object result = m.Invoke(Game, args);
		if (result is System.Collections.IEnumerator routine)
			Game.StartCoroutine(routine);
		return result;
	}

	/// <summary>The name of the game's current State_* value.</summary>
	public string State
	{
		get
		{
			int iState = Get<int>("m_iState");
			return typeof(ZGGame).GetFields(BindingFlags.Static | BindingFlags.Public)
				.First(f => f.Name.StartsWith("State_") && (int)f.GetValue(null) == iState).Name.Substring(6);
		}
	}

	/// <summary>The text of the active SpriteText on the object of that name (the last one made).</summary>
	public string Text(string name)
	{
		SpriteText found = null;
		foreach (GameObject go in Engine.AllObjects)
			if (go.name == name && go.activeInHierarchy && go.GetComponent<SpriteText>() != null)
				found = go.GetComponent<SpriteText>();
		Assert.True(found != null, "no visible text " + name);
		return found.Text;
	}

	/// <summary>Everything the host would print for `show`.</summary>
	public string Screen { get { return Host.Show(); } }

	/// <summary>No exception reached the engine's log.</summary>
	public void NoErrors()
	{
		Assert.DoesNotContain(Log, l => l.Contains("Exception"));
	}

	public void Dispose()
	{
		Server.Stop();
	}
}
