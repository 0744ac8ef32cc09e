// What the scene files would hold: objects, wired fields and buttons, made in code for the scene makers.
using UnityEngine;

public static class Build
{
	/// <summary>
	/// A new object under parent (a root when parent is null).
	/// </summary>
	public static GameObject Node(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent.transform);
		}
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
	{
		return Node(parent, name, active).AddComponent<T>();
	}

	public static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Add<UILabel>(parent, name);
		label.text = text;
		return label;
	}

	/// <summary>
	/// A button of an EventManager screen: its ClickEventReceiver sends the touch to the screen.
	/// </summary>
	public static GameObject Button(GameObject parent, string name, MonoBehaviour screen, bool active = true)
	{
		GameObject go = Node(parent, name, active);
		go.AddComponent<ClickEventReceiver>().Reciver = screen.gameObject;
		return go;
	}

	/// <summary>
	/// An NGUI button whose onClick calls target.method(button).
	/// </summary>
	public static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method, bool active = true)
	{
		GameObject go = Node(parent, name, active);
		OnClick(go, target, method);
		return go;
	}

	public static void OnClick(GameObject button, MonoBehaviour target, string method)
	{
		EventDelegate ed = new EventDelegate(target, method);
		if (ed.parameters.Length > 0) {
			ed.parameters[0] = new EventDelegate.Parameter();
			ed.parameters[0].obj = button;
			ed.parameters[0].expectedType = typeof(GameObject);
		}
		EventDelegate.Add(button.GetComponent<UIButton>().onClick, ed);
	}

	public static Sprite[] Sprites(params string[] names)
	{
		Sprite[] sprites = new Sprite[names.Length];
		for (int i = 0; i < names.Length; i++) {
			sprites[i] = new Sprite(names[i]);
		}
		return sprites;
	}

	/// <summary>
	/// A scene's root: named as the scene (BCSceneManager finds it by name), carrying BCScene.
	/// </summary>
	public static GameObject Scene(string name)
	{
		GameObject go = Node(null, name);
		go.AddComponent<BCScene>();
		return go;
	}

	/// <summary>
	/// An NGUI button whose onClick runs call (handlers with other arguments, or not on a script).
	/// </summary>
	public static GameObject Button(GameObject parent, string name, System.Action call, bool active = true)
	{
		GameObject go = Node(parent, name, active);
		EventDelegate.Add(go.AddComponent<UIButton>().onClick, new EventDelegate(call));
		return go;
	}
}
