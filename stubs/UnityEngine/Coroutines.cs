// Stand-in for Unity's yield instructions (Unity engine): Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation.
using System.Collections;

namespace UnityEngine {

// Returned by StartCoroutine; yielding it waits until that routine ends.
public sealed class Coroutine {
	internal MonoBehaviour owner;
	internal IEnumerator body;
	internal bool done;
	internal int frame;
	internal float wake = -1f;
	internal Coroutine wait;
}

// Waits in game time (scaled by Time.timeScale).
public sealed class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// Resumes on the next frame.
public sealed class WaitForEndOfFrame { }

// Scene loads finish at once.
public class AsyncOperation {
	public bool isDone { get { return true; } }
}
}
