// Stand-in for Unity's Grayscale image effect (not Unity): the effect is the renderer's, and
// GameManager only declares a field of it.
namespace UnityStandardAssets.ImageEffects {

	public class Grayscale : UnityEngine.MonoBehaviour {
	}
}
