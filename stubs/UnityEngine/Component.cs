// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour and Transform (Unity engine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Component : Object {
	internal GameObject go;

	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go == null ? null : go.transform; } }
	public override string name {
		get { return go != null ? go.name : base.name; }
		set { if (go != null) go.name = value; else base.name = value; }
	}
	public T GetComponent<T>() { return go == null ? default(T) : go.GetComponent<T>(); }
	public T[] GetComponents<T>() { return go == null ? new T[0] : go.GetComponents<T>(); }
	public void SendMessage(string methodName, object value = null) { if (go != null) go.SendMessage(methodName, value); }
}

public class Behaviour : Component {
	bool on = true;
	// Toggling runs OnEnable/OnDisable when the object is active.
	public bool enabled {
		get { return on; }
		set { if (on == value) return; on = value; Engine.Sync(this as MonoBehaviour); }
	}
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, live, started;

	public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
	public void StopAllCoroutines() { Engine.StopRoutines(this); }
	public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
	public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
	public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
	public void CancelInvoke() { Engine.CancelInvokes(this, null); }
}

// Positions are plain sums of local positions (no rotation or scale).
public class Transform : Component {
	internal Transform parentT;
	internal readonly List<Transform> children = new List<Transform>();

	public Vector3 localPosition { get; set; }
	public Vector3 localScale { get; set; } = Vector3.one;
	public Vector3 position {
		get { return parentT == null ? localPosition : parentT.position + localPosition; }
		set { localPosition = parentT == null ? value : value - parentT.position; }
	}

	public Transform parent { get { return parentT; } set { SetParent(value); } }
	public void SetParent(Transform p) { Engine.Reparent(this, p); }
	public int childCount { get { return children.Count; } }
	public Transform GetChild(int index) { return children[index]; }

	// Direct child by name ("a/b" walks down); a missing child is made empty and active,
	// standing in for what the scene data would hold.
	public Transform Find(string n) {
		if (go == null || go.destroyed) return null;
		Transform t = this;
		foreach (string part in n.Split('/')) {
			if (part.Length == 0) continue;
			Transform c = t.children.Find(x => x.name == part);
			if (c == null) {
				c = new GameObject(part).transform;
				c.SetParent(t);
			}
			t = c;
		}
		return t;
	}
}
}
