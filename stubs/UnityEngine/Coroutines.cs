// Stand-in for Unity's yield instructions (Unity engine): Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation.
using System.Collections;

namespace UnityEngine {

public class YieldInstruction { }

// Returned by StartCoroutine; yielding it waits until that routine ends.
public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner;
	internal IEnumerator body;
	internal bool done;
	internal int frame;
	internal float wake = -1f;
	internal Coroutine wait;
}

// Waits in game time (scaled by Time.timeScale).
public sealed class WaitForSeconds : YieldInstruction {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// Resumes on the next frame.
public sealed class WaitForEndOfFrame : YieldInstruction { }

// Scene loads finish at once.
public class AsyncOperation : YieldInstruction {
	public bool isDone { get { return true; } }
	public float progress { get { return 1f; } }
}
}
