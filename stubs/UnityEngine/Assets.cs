// Stand-in for UnityEngine Sprite, Texture2D, AudioClip, TextAsset, ParticleSystem and GUIText (Unity engine):
// blank placeholders with a name.
namespace UnityEngine {

public class Texture2D : Object {
	public int width { get; private set; }
	public int height { get; private set; }
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
}

public class Sprite : Object {
	public Texture2D texture { get; private set; }
	// A blank sprite (on a blank 1x1 texture) of that name.
	public Sprite(string name) {
		this.name = name;
		texture = new Texture2D(1, 1) { name = name };
	}
}

public class AudioClip : Object {
	public float length { get; private set; }
	public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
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
