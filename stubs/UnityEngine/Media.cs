// Stand-in for the Unity engine (not Unity): renderers, materials, sprites and audio hold their
// state; nothing is drawn or heard.
namespace UnityEngine {

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer {
	}

	public class LineRenderer : Renderer {
		readonly Vector3[] positions = new Vector3[2];

		public void SetPosition (int index, Vector3 position) {
			positions [index] = position;
		}

		public Vector3 GetPosition (int index) {
			return positions [index];
		}
	}

	public class Material : Object {
		public Color color = new Color (1f, 1f, 1f, 1f);
		public Vector2 mainTextureScale = new Vector2 (1f, 1f);
		public Vector2 mainTextureOffset;

		public void SetTextureOffset (string propertyName, Vector2 offset) {
			mainTextureOffset = offset;
		}
	}

	/// <summary>A blank placeholder: there is no art here.</summary>
	public class Sprite : Object {
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}
}
