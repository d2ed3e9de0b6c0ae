/*
 * Contract for a platform-specific OneSignal backend covering log levels, push registration, tags,
 * pause notices and id lookup; GetTags and IdsAvailable return nothing, so their results must
 * arrive another way.
 */
using System.Collections.Generic;

public interface OneSignalPlatform {
	void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);
	void RegisterForPushNotifications();
	void SendTag(string tagName, string tagValue);
	void SendTags(IDictionary<string, string> tags);
	void GetTags();
	void DeleteTag(string key);
	void DeleteTags(IList<string> keys);
	void OnApplicationPause(bool paused);
	void IdsAvailable();
	void FireNotificationReceivedEvent(string jsonString, OneSignal.NotificationReceived notificationReceived);
}
