using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host example: `dotnet run --project play [--phone] [save folder] &lt; commands`. Starts the
/// highscore server, loads the game scene and plays the commands read from standard input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		bool bPhone = false;
		foreach (string arg in args)
		{
			if (arg == "--phone")
				bPhone = true;
			else
			{
				Directory.CreateDirectory(arg);
				Engine.SetDataPath(Path.GetFullPath(arg));
			}
		}
		// Without --phone a desktop with a mouse; with it an Android phone with touch input.
		if (bPhone)
		{
			Engine.SetPlatform(RuntimePlatform.Android);
			Engine.SetScreen(800, 480, 240);
		}
		else
			Engine.SetScreen(800, 480, 0);
		HighscoreServer server = new HighscoreServer(0);
		Host host = new Host(server, Console.Out);
		string line;
		while (!host.Quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			string result = host.Execute(line);
			if (result != null)
				Console.Write(result);
		}
		server.Stop();
		return 0;
	}
}
