/*
 * Fades a grid mesh's color back toward its starting color each frame while the grid is switched
 * on and the renderer is enabled. In every other case, it snaps the color to the Transparent
 * color.
 */
using UnityEngine;

public class GridColorizator : MonoBehaviour
{
	public Color Default;
	public Color Transparent;
	public MeshRenderer meshRenderer;
	public float speed = 0.1f;
	private bool gridIsOn = true;
	
	void Start () {
		// Overwrites the Inspector value with the material's own color.
		Default = meshRenderer.material.color;
	}

	public void BTN_gridIsOn() {
		gridIsOn = true;
	}

	public void BTN_gridIsOff() {
		gridIsOn = false;
	}

	void Update () {
		if (gridIsOn) {
		if(meshRenderer.enabled){
			// Using deltaTime*speed as the lerp factor moves the color a small part of the
			// remaining gap each frame, so it eases in.
			meshRenderer.material.color = Color.Lerp (meshRenderer.material.color, Default, Time.deltaTime * speed);
		}
		else{
			meshRenderer.material.color = Transparent;
		}
		} else {
			meshRenderer.material.color = Transparent;
		}
	}
}
