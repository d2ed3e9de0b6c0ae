// Stand-in for the absent Flurry analytics SDK: an event goes to the log, as nothing sends it here.
namespace Analytics {

	public static class Flurry {

		public static void LogEvent (string eventName) {
			UnityEngine.Debug.Log ("Flurry event: " + eventName);
		}
	}
}
