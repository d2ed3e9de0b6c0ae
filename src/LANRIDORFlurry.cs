using UnityEngine;
using Analytics;

public class LANRIDORFlurry : MonoBehaviour {

	/// <summary>
	/// Sends the text to the analytics service as an event.
	/// </summary>
	public void pSetEventStr (string eventStr) {
		Flurry.LogEvent (eventStr);
	}
}
