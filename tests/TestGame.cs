// The fixture every test uses: a new process's state (save folder, engine, statics), and for job tests the
// stand-in server with the example's scenes booted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TestGame : IDisposable
{
	// Every writable static of the game, the stand-ins and the start as a new process has it.
	static readonly List<KeyValuePair<FieldInfo, object>> statics = Snapshot();

	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "standin-test-" + Guid.NewGuid().ToString("N"));
	StandInServer server;

	public TestGame()
	{
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("STANDIN_DATA_PATH", DataPath);
		Environment.SetEnvironmentVariable("STANDIN_CACHE_PATH", Path.Combine(DataPath, "cache"));
		Environment.SetEnvironmentVariable("STANDIN_WWW_BASE", null);
		NewProcess();
	}

	// A new process's engine and statics; the save folder stays.
	void NewProcess()
	{
		Engine.Reset();
		foreach (KeyValuePair<FieldInfo, object> s in statics) {
			if (s.Value is IDictionary) {
				((IDictionary)s.Value).Clear();
			} else if (s.Value is IList && !(s.Value is Array)) {
				((IList)s.Value).Clear();
			}
			s.Key.SetValue(null, s.Value);
		}
	}

	/// <summary>
	/// Starts a new stand-in server and boots the example's first scene against it.
	/// </summary>
	public void Start()
	{
		server = StandInServer.Start();
		Host.Start(server.BaseUrl);
	}

	/// <summary>
	/// Quits and starts the game again on the same device (save folder) and server, as a new process.
	/// </summary>
	public void Restart()
	{
		List<Exception> thrown = new List<Exception>(Engine.Exceptions);
		Engine.Quit();
		NewProcess();
		Engine.Exceptions.AddRange(thrown);
		Host.Start(server.BaseUrl);
	}

	/// <summary>
	/// Runs the typed commands one by one, as the start does.
	/// </summary>
	public void Run(params string[] commands)
	{
		foreach (string line in commands) {
			Commands.Run(line);
		}
	}

	/// <summary>
	/// The text of the active label at that path (see Commands.Find); null when there is none.
	/// </summary>
	public string Text(string path)
	{
		GameObject go = Commands.Find(path);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	// The scene stack from the top.
	public static string Stack()
	{
		BCSceneManager.Instance.LogStack();
		return Engine.Output[Engine.Output.Count - 1].Trim();
	}

	public static bool Printed(string line)
	{
		return Engine.Output.Contains(line);
	}

	public static int Int(string key)
	{
		return Prefs.getPrefsInt(key);
	}

	public void Dispose()
	{
		List<Exception> thrown = new List<Exception>(Engine.Exceptions);
		Engine.Reset();
		if (server != null) {
			server.Stop();
		}
		try {
			Directory.Delete(DataPath, true);
		} catch (IOException) {
		}
		Assert.Empty(thrown);
	}

	// Collections that start empty are cleared again; others keep their contents.
	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		List<KeyValuePair<FieldInfo, object>> list = new List<KeyValuePair<FieldInfo, object>>();
		HashSet<Type> seen = new HashSet<Type>();
		foreach (Assembly a in new Assembly[] { typeof(Prefs).Assembly, typeof(GameObject).Assembly, typeof(Host).Assembly }) {
			foreach (Type type in a.GetTypes()) {
				for (Type t = type; t != null && t.Assembly != typeof(object).Assembly; t = t.BaseType) {
					if (t.ContainsGenericParameters || !seen.Add(t)) {
						continue;
					}
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!f.IsLiteral && !f.IsInitOnly) {
							object v = f.GetValue(null);
							bool keep = v is ICollection && !(v is Array) && ((ICollection)v).Count > 0;
							if (!keep) {
								list.Add(new KeyValuePair<FieldInfo, object>(f, v));
							}
						}
					}
				}
			}
		}
		return list;
	}
}
