// Stand-in for the Unity player loop (Unity engine): the host the start and the tests drive, plus object lifecycle,
// engine messages, coroutines, invokes and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	internal const float FrameTime = 1f / 30f;
	public static bool quitRequested;
	public static readonly List<string> Output = new List<string>();
	// Exceptions thrown by scripts (messages, coroutines, invokes, scene makers); printed and kept.
	public static readonly List<Exception> Exceptions = new List<Exception>();

	static readonly List<GameObject> roots = new List<GameObject>();
	static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
	static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
	static readonly List<Coroutine> routines = new List<Coroutine>();
	static readonly List<Invoker> invokes = new List<Invoker>();
	static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
	static readonly HashSet<KeyCode> keysQueued = new HashSet<KeyCode>();
	internal static readonly HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
	static int making, frame;
	static string makingScene;

	class Invoker { public MonoBehaviour owner; public string name; public float at, rate; }

	public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

	public static void Print(string line) {
		Console.Out.WriteLine(line);
		Output.Add(line);
	}

	public static void RegisterScene(string name, Action make) { scenes[name] = make; }
	public static void Boot(Action make) { Make(null, make); }
	public static void KeyDown(KeyCode key) { keysQueued.Add(key); }

	/// <summary>
	/// Each frame advances a fixed 1/30 s of game time, scaled by Time.timeScale, unlike Unity,
	/// where frame length follows the measured real time.
	/// </summary>
	public static void Frame() {
		frame++;
		Time.deltaTime = FrameTime * Time.timeScale;
		Time.now += (double)FrameTime * Time.timeScale;
		Time.real += FrameTime;
		keysNow.UnionWith(keysQueued);
		keysQueued.Clear();
		foreach (MonoBehaviour b in scripts.ToArray()) {
			if (b.live && !b.started) { b.started = true; Call(b, "Start", null, false); }
		}
		foreach (MonoBehaviour b in scripts.ToArray()) {
			if (b.live && b.started) Call(b, "Update", null, false);
		}
		foreach (Coroutine c in routines.ToArray()) {
			if (!c.done && (c.wait != null ? c.wait.done : frame > c.frame && Time.time >= c.wake)) Step(c);
		}
		routines.RemoveAll(c => c.done);
		foreach (Invoker i in invokes.ToArray()) {
			if (!invokes.Contains(i) || Time.time < i.at) continue;
			i.at += i.rate;
			Call(i.owner, i.name, null, false);
		}
		keysNow.Clear();
	}

	public static void Run(float seconds) {
		int n = (int)Math.Ceiling(seconds / FrameTime - 0.001);
		for (int i = 0; i < n && !quitRequested; i++) Frame();
	}

	public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused, true); }
	public static void Quit() { Broadcast("OnApplicationQuit", null, false); }

	static void Broadcast(string message, object arg, bool hasArg) {
		foreach (MonoBehaviour b in scripts.ToArray()) {
			if (b.awoken && b.go.activeInHierarchy) Call(b, message, arg, hasArg);
		}
	}

	public static void Reset() {
		making = 0;
		foreach (GameObject g in roots.ToArray()) DestroyNow(g);
		roots.Clear(); scripts.Clear(); pending.Clear(); routines.Clear(); invokes.Clear(); scenes.Clear();
		keysQueued.Clear(); keysNow.Clear(); Output.Clear(); Exceptions.Clear();
		Caching.cached.Clear();
		quitRequested = false; frame = 0; makingScene = null;
		Time.now = 0; Time.real = 0; Time.timeScale = 1f; Time.deltaTime = FrameTime;
	}

	internal static void Report(Exception e) {
		if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
		Exceptions.Add(e);
		Print("Exception: " + e);
	}

	// ---- scenes ----
	// Root objects made by a maker belong to its scene; scripts made during it wake only after it returns.
	static void Make(string scene, Action make) {
		string outer = makingScene;
		makingScene = scene;
		making++;
		try { make(); } catch (Exception e) { Report(e); }
		finally { making--; makingScene = outer; }
		if (making > 0) return;
		MonoBehaviour[] list = pending.ToArray();
		pending.Clear();
		foreach (MonoBehaviour b in list) Sync(b);
		foreach (GameObject g in roots.ToArray()) Refresh(g);
	}

	internal static void LoadScene(string name) {
		Action make;
		if (name != null && scenes.TryGetValue(name, out make)) Make(name, make);
		else Print("Error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
	}

	internal static void UnloadScene(string name) {
		foreach (GameObject g in roots.ToArray()) if (name != null && g.scene == name) DestroyNow(g);
	}

	// ---- objects ----
	internal static void AddRoot(GameObject g) {
		roots.Add(g);
		if (making > 0) g.scene = makingScene;
	}

	internal static Component Add(GameObject g, Type t) {
		Component c;
		try { c = (Component)Activator.CreateInstance(t, true); } catch (Exception e) { Report(e); return null; }
		c.go = g;
		g.comps.Add(c);
		MonoBehaviour b = c as MonoBehaviour;
		if (b != null) {
			scripts.Add(b);
			if (making > 0) pending.Add(b); else Sync(b);
		}
		return c;
	}

	// Brings a script in line with its object's activity: Awake once when first active, then OnEnable/OnDisable.
	internal static void Sync(MonoBehaviour b) {
		if (b == null || making > 0 || b.go.dying) return;
		bool act = b.go.activeInHierarchy;
		if (act && !b.awoken) {
			b.awoken = true;
			Call(b, "Awake", null, false);
			if (b == null || b.go.dying) return;
			act = b.go.activeInHierarchy;
		}
		bool want = act && b.enabled;
		if (want != b.live) {
			b.live = want;
			Call(b, want ? "OnEnable" : "OnDisable", null, false);
		}
	}

	internal static void Refresh(GameObject g) {
		if (making > 0 || g.destroyed || g.dying) return;
		bool act = g.activeInHierarchy;
		foreach (Component c in g.comps.ToArray()) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) continue;
			Sync(b);
			if (!act) StopRoutines(b);
		}
		foreach (Transform t in g.transform.children.ToArray()) Refresh(t.go);
	}

	internal static void Reparent(Transform t, Transform p) {
		// A null parent throws at p.children here, unlike Unity, where SetParent(null) makes the
		// transform a root.
		if (t.go.destroyed || ReferenceEquals(p, t.parentT)) return;
		Detach(t);
		t.parentT = p;
		p.children.Add(t);
		Refresh(t.go);
	}

	static void Detach(Transform t) {
		if (t.parentT != null) { t.parentT.children.Remove(t); t.parentT = null; }
		else roots.Remove(t.go);
	}

	// Immediate: OnDisable, children too, then gone from every lookup.
	internal static void DestroyNow(GameObject g) {
		// Takes effect at once, unlike Unity's Destroy, which completes after the current Update
		// loop; OnDestroy is not sent here, while Unity sends it.
		if (g.dying || g.destroyed) return;
		g.dying = true;
		MonoBehaviour[] bs = g.comps.OfType<MonoBehaviour>().ToArray();
		foreach (MonoBehaviour b in bs) if (b.live) { b.live = false; Call(b, "OnDisable", null, false); }
		foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.go);
		Detach(g.transform);
		foreach (Component c in g.comps) c.destroyed = true;
		foreach (MonoBehaviour b in bs) {
			scripts.Remove(b);
			pending.Remove(b);
			StopRoutines(b);
			CancelInvokes(b, null);
		}
		g.destroyed = true;
	}

	static IEnumerable<GameObject> Active(GameObject g) {
		if (g.destroyed || !g.activeInHierarchy) yield break;
		yield return g;
		foreach (Transform t in g.transform.children.ToArray())
			foreach (GameObject x in Active(t.go)) yield return x;
	}
	// Every active object, each root's tree in order (parents before children).
	public static IEnumerable<GameObject> AllActive() { return roots.ToArray().SelectMany(Active); }

	internal static Object FindOfType(Type type) {
		foreach (GameObject g in AllActive())
			foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) return c;
		return null;
	}

	// ---- messages ----
	// A message is the method of that name on the nearest class (from the script's own class up) that declares one,
	// public or private. With an argument, a one-parameter method is preferred.
	internal static MethodInfo Method(Type type, string name, bool hasArg) {
		var key = (type, name, hasArg);
		MethodInfo found;
		if (methods.TryGetValue(key, out found)) return found;
		for (Type t = type; t != null && found == null; t = t.BaseType) {
			MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= (hasArg ? 1 : 0)).ToArray();
			found = ms.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
		}
		methods[key] = found;
		return found;
	}

	// Returns whether the script has the method; an IEnumerator result runs as a coroutine.
	internal static bool Call(MonoBehaviour b, string name, object arg, bool hasArg) {
		MethodInfo m = Method(b.GetType(), name, hasArg);
		if (m == null) return false;
		try {
			object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
			if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
		} catch (Exception e) { Report(e); }
		return true;
	}

	internal static void SendMessage(GameObject g, string name, object value) {
		bool any = false;
		foreach (MonoBehaviour b in g.comps.OfType<MonoBehaviour>().ToArray()) any |= Call(b, name, value, true);
		if (!any) Print("Error: SendMessage " + name + " has no receiver!");
	}

	// ---- coroutines and invokes ----
	internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator e) {
		Coroutine c = new Coroutine { owner = b, body = e };
		if (!b.go.activeInHierarchy) {
			Print("Error: Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
			c.done = true;
			return c;
		}
		routines.Add(c);
		Step(c);
		return c;
	}

	// Runs the routine to its next yield and records what it waits for.
	static void Step(Coroutine c) {
		while (true) {
			bool more;
			try { more = c.body.MoveNext(); } catch (Exception e) { Report(e); more = false; }
			if (!more || c.done) { c.done = true; return; }
			object y = c.body.Current;
			c.frame = frame;
			c.wake = -1f;
			c.wait = y as Coroutine;
			if (c.wait != null && c.wait.done) continue;
			if (y is WaitForSeconds) c.wake = Time.time + ((WaitForSeconds)y).seconds;
			return;
		}
	}

	internal static void StopRoutines(MonoBehaviour b) {
		foreach (Coroutine c in routines) if (ReferenceEquals(c.owner, b)) c.done = true;
	}

	internal static void AddInvoke(MonoBehaviour b, string name, float time, float rate) {
		invokes.Add(new Invoker { owner = b, name = name, at = Time.time + time, rate = rate });
	}

	internal static void CancelInvokes(MonoBehaviour b, string name) {
		invokes.RemoveAll(i => ReferenceEquals(i.owner, b) && (name == null || i.name == name));
	}
}
}
