// Stand-in for Unity's UI (not Unity): the widgets hold their state; nothing is drawn.
namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
		public bool raycastTarget = true;
		public float fillAmount = 1f;
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Button : Behaviour {
	}
}
