// Stand-in for NGUI's widgets (UILabel, UISprite, UI2DSprite, UIAtlas, UIButton, UISlider, UIInput, UIGrid): they hold their state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : MonoBehaviour {
	public string spriteName;
	public UIAtlas atlas;

	public void MakePixelPerfect() { }
}

public class UI2DSprite : MonoBehaviour {
	public Sprite sprite2D;
}

public class UIButton : MonoBehaviour {
	public string normalSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// Engine message (SendMessage("OnClick")): a disabled button ignores the click.
	void OnClick() {
		if (enabled) EventDelegate.Execute(onClick);
	}
}

public class UISlider : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	// 0..1; setting a different value runs onChange.
	public float value {
		get { return mValue; }
		set {
			float v = System.Math.Clamp(value, 0f, 1f);
			if (v == mValue) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIInput : MonoBehaviour {
	public string value = "";
}

public class UIGrid : MonoBehaviour {
	// Lays the children out; positions are not used by the stand-in, so nothing to do.
	public void Reposition() { }
}
