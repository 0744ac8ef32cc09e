// Stand-in for UnityEngine Debug, attributes, enums, AndroidJavaClass and GUIUtility (Unity engine).
using System;

namespace UnityEngine {

public static class Debug {
	public static void Log(object message) { Engine.Print(Text(message)); }
	public static void LogWarning(object message) { Engine.Print("Warning: " + Text(message)); }
	public static void LogError(object message) { Engine.Print("Error: " + Text(message)); }
	/// <summary>
	/// The context is ignored.
	/// </summary>
	public static void LogError(object message, Object context) { LogError(message); }
	static string Text(object message) { return message == null ? "Null" : message.ToString(); }
}

public sealed class HideInInspector : Attribute { }

public sealed class ExecuteInEditMode : Attribute { }

public enum SystemLanguage { Chinese, English, Japanese, Korean, ChineseSimplified, ChineseTraditional }

public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

public enum KeyCode { Escape }

public class AndroidJavaClass {
	readonly string className;
	public AndroidJavaClass(string className) { this.className = className; }
	public void CallStatic(string methodName, params object[] args) {
		Engine.Print("java: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
	}
}

public static class GUIUtility {
	/// <summary>
	/// Does nothing here, unlike Unity, which scales GUI.matrix around the pivot.
	/// </summary>
	public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
}
}
