/*
 * Counts frames over windows of about one second of real time and shows the last count as FPS in
 * the top-left corner; F1 toggles the label.
 */
using UnityEngine;

public class FpsCounter : MonoBehaviour {
	
	int frame = 0;
	double frameStartTime = 0.0;
	float fps;
	bool bShow;

	// Use this for initialization
	void Start () {
		frameStartTime = Time.realtimeSinceStartup;
		bShow = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		++frame;
		
		// Real time ignores Time.timeScale, so slow motion does not skew counts.
		if(Time.realtimeSinceStartup > frameStartTime + 1.0)
		{
			fps = frame;
			frame = 0;
			frameStartTime = Time.realtimeSinceStartup;
		}

		if (Input.GetKeyDown (KeyCode.F1)) {
			if (bShow) {
				bShow = false;	
			} else {
				bShow = true;
			}
		}
	}
	
	void OnGUI() {
		if (bShow) {
			GUI.Label (new Rect (0, 0, 200, 20), "FPS : " + fps.ToString ("f2"));
		}
	}
}
