// Stand-in for UnityEngine Sprite, Texture2D, AudioClip, TextAsset, ParticleSystem and GUIText (Unity engine):
// blank placeholders with a name.
namespace UnityEngine {

public class Texture2D : Object { }

public class Sprite : Object {
	public Texture2D texture { get; private set; }
	// A blank sprite (on a blank texture) of that name.
	public Sprite(string name) {
		this.name = name;
		texture = new Texture2D { name = name };
	}
}

public class AudioClip : Object {
	public float length { get { return 1f; } }
	public AudioClip(string name) { this.name = name; }
}

public class TextAsset : Object {
	public string text { get; private set; }
	public TextAsset(string text) { this.text = text; }
}

public class ParticleSystem : Component {
	public void Play() { }
}

public class GUIText : Behaviour {
	public string text { get; set; }
}
}
