// Stand-in for UnityEngine.GameObject (Unity engine): a node of the object hierarchy holding components.
using System;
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

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent(Type type) { return Engine.Add(this, type); }

	// A missing concrete component is added: the stand-in for what the scene data would hold.
	public T GetComponent<T>() { return (T)(object)Get(typeof(T)); }
	internal Component Get(Type t) {
		foreach (Component c in comps) if (t.IsInstanceOfType(c)) return c;
		if (destroyed || t.IsAbstract || t.ContainsGenericParameters || !typeof(Component).IsAssignableFrom(t)) return null;
		return AddComponent(t);
	}

	public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }

	public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
		List<T> list = new List<T>();
		Collect(list, includeInactive);
		return list.ToArray();
	}
	void Collect<T>(List<T> list, bool includeInactive) {
		if (!includeInactive && !activeInHierarchy) return;
		list.AddRange(comps.OfType<T>());
		foreach (Transform t in transform.children) t.go.Collect(list, includeInactive);
	}

	public void SendMessage(string methodName, object value = null) { Engine.SendMessage(this, methodName, value); }

	// Active objects only; "a/b" walks from an object named a to its child b.
	public static GameObject Find(string name) { return Engine.FindObject(name); }
}
}
