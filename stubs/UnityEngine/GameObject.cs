// Stand-in for UnityEngine.GameObject (Unity engine): a node of the object hierarchy holding components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public sealed class GameObject : Object {
	internal readonly List<Component> comps = new List<Component>();
	internal bool self = true, dying;
	internal string scene;

	public GameObject() : this("New Game Object") { }
	public GameObject(string name) {
		this.name = name;
		comps.Add(new Transform { go = this });
		Engine.AddRoot(this);
	}

	public Transform transform { get { return (Transform)comps[0]; } }
	public GameObject gameObject { get { return this; } }
	public bool activeSelf { get { return self; } }
	public bool activeInHierarchy {
		get { return !destroyed && self && (transform.parentT == null || transform.parentT.go.activeInHierarchy); }
	}

	public void SetActive(bool value) {
		if (self == value || destroyed) return;
		self = value;
		Engine.Refresh(this);
	}

	public T AddComponent<T>() where T : Component { return (T)Engine.Add(this, typeof(T)); }

	// A missing concrete component is added: the stand-in for what the scene data would hold.
	public T GetComponent<T>() {
		foreach (Component c in comps) if (c is T) return (T)(object)c;
		return destroyed || typeof(T).IsAbstract ? default(T) : (T)(object)Engine.Add(this, typeof(T));
	}

	public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }

	// Inactive ones included (the only use).
	public T[] GetComponentsInChildren<T>(bool includeInactive) {
		return comps.OfType<T>().Concat(transform.children.SelectMany(t => t.go.GetComponentsInChildren<T>(true))).ToArray();
	}

	public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value); }

	// Active objects only.
	public static GameObject Find(string name) { return Engine.AllActive().FirstOrDefault(g => g.name == name); }
}
}
