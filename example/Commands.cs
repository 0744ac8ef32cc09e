// The typed commands: the touch screen and the phone, as a user drives them.
using System.Globalization;
using UnityEngine;

public static class Commands
{
	/// <summary>
	/// Returns false only for "quit", which ends the input loop; blank lines, lines starting with
	/// "#" and unknown words all return true, so a script keeps running past them.
	/// </summary>
	public static bool Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) {
			return true;
		}
		// The line splits at the first space only, so the argument keeps its own spaces: "slide
		// bgm 0.5" gives the word "slide" and the argument "bgm 0.5".
		string[] words = line.Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		Engine.Print("> " + line);
		switch (words[0]) {
		case "click": Click(arg); break;
		case "type": Type(arg); break;
		case "slide": Slide(arg); break;
		// The invariant culture makes "wait 1.5" read as one and a half whatever the machine's
		// locale is.
		case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
		case "back": Engine.KeyDown(KeyCode.Escape); break;
		case "pause": Engine.Pause(true); break;
		case "resume": Engine.Pause(false); break;
		case "show": Show(); break;
		case "quit": return false;
		// An unknown word returns here, before the frame below, so nothing advances.
		default: Engine.Print("unknown command: " + words[0]); return true;
		}
		Engine.Frame();
		return true;
	}

	/// <summary>
	/// The active object of that name ("PARENT/NAME", or a longer path of parents, where names
	/// repeat); null when there is none.
	/// </summary>
	public static GameObject Find(string path)
	{
		// Matching runs from the last part up the parents: "boxGroup/yes" matches an object named
		// yes whose parent is boxGroup, whatever lies above. The first match in AllActive order
		// wins.
		string[] parts = path.Split('/');
		foreach (GameObject go in Engine.AllActive()) {
			Transform t = go.transform;
			int i = parts.Length - 1;
			// Stops at the root (t becomes null), so a path longer than the object's depth cannot
			// match.
			while (i >= 0 && t != null && t.name == parts[i]) {
				t = t.parent;
				i--;
			}
			if (i < 0) {
				return go;
			}
		}
		return null;
	}

	static void Click(string path)
	{
		GameObject target = Find(path);
		if (target == null) {
			Engine.Print("no active object named " + path);
			return;
		}
		// An active lock over the button takes the touch, as its collider would.
		for (int i = 0; i < target.transform.childCount; i++) {
			GameObject child = target.transform.GetChild(i).gameObject;
			// Only direct children count, and the first active one in child order is taken.
			if (child.activeSelf && (child.name == target.name + "_lock" || child.name == "lock")) {
				target = child;
				break;
			}
		}
		target.SendMessage("OnClick", null);
	}

	static void Type(string text)
	{
		UIInput input = Object.FindObjectOfType<UIInput>();
		if (input == null) {
			Engine.Print("no active text field");
			return;
		}
		input.value = text;
	}

	static void Slide(string arg)
	{
		string[] words = arg.Split(' ');
		// Exactly two words are needed, a path and a number, such as "bgm 0.8"; anything else is
		// reported as no slider.
		GameObject target = words.Length == 2 ? Find(words[0]) : null;
		UISlider[] sliders = target != null ? target.GetComponents<UISlider>() : new UISlider[0];
		if (sliders.Length == 0) {
			Engine.Print("no active slider named " + arg);
			return;
		}
		sliders[0].value = float.Parse(words[1], CultureInfo.InvariantCulture);
	}

	static void Show()
	{
		BCSceneManager.Instance.LogStack();
		foreach (GameObject go in Engine.AllActive()) {
			// A direct child of an object carrying Popup counts as an open popup, since only
			// active objects are listed.
			if (go.transform.parent != null && go.transform.parent.GetComponents<Popup>().Length > 0) {
				Engine.Print("popup: " + go.name);
			}
			foreach (UILabel label in go.GetComponents<UILabel>()) {
				Engine.Print("label " + go.name + ": " + label.text);
			}
		}
		Engine.Print(string.Format("gold {0}, day {1}, step {2}", Prefs.getPrefsGold(), Prefs.getPrefsInt(Prefs.PLAY_DAY), Prefs.getPrefsInt(Prefs.PLAY_STEP)));
	}
}
