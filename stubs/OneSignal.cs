// Stand-in for the absent OneSignal push SDK: only the types that src/OneSignalPlatform.cs names.
// Nothing calls that interface.
public class OneSignal {

	public enum LOG_LEVEL { NONE }

	public delegate void NotificationReceived (string message);
}
