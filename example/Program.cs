// The start: does Unity's part for the game's scripts (the stand-in servers, the first scene, the
// player loop, scene loading, touches and pause/resume) and plays the game from typed commands.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		StandInServer server = StandInServer.Start(System.IO.Path.Combine(Application.persistentDataPath, "server.json"));
		Host.Start(server.BaseUrl);
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null) {
			if (!Commands.Run(line)) {
				break;
			}
		}
		Engine.Quit();
		server.Stop();
		return 0;
	}
}

public static class Host
{
	/// <summary>
	/// Points the WWW setting at the stand-in servers, registers the scene makers and makes the
	/// first scene. The save folder and the system language come from their settings.
	/// </summary>
	public static void Start(string serverUrl)
	{
		Environment.SetEnvironmentVariable("STANDIN_WWW_BASE", serverUrl);
		Scenes.Register();
		Engine.Boot(Scenes.Boot);
		Engine.Frame();
	}
}
