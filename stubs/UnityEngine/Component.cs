// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour and Transform (Unity engine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Component : Object {
	internal GameObject go;

	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go.transform; } }
	public override string name { get { return go.name; } set { go.name = value; } }
	public T GetComponent<T>() { return go.GetComponent<T>(); }
	public T[] GetComponents<T>() { return go.GetComponents<T>(); }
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
	public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
	public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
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

	public Transform parent { get { return parentT; } }
	public Transform root { get { return parentT == null ? this : parentT.root; } }
	public void SetParent(Transform p) { Engine.Reparent(this, p); }
	public int childCount { get { return children.Count; } }
	public Transform GetChild(int index) { return children[index]; }

	// Direct child by name; a missing child is made empty and active, standing in for what the scene data would hold.
	public Transform Find(string n) {
		if (go.destroyed) return null;
		Transform c = children.Find(x => x.name == n);
		if (c == null) {
			c = new GameObject(n).transform;
			c.SetParent(this);
		}
		return c;
	}
}
}
