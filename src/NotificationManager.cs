/// <summary>
/// Keeps whether notifications are on in Prefs, on by default.
/// </summary>
public static class NotificationManager
{
	const string NOTIFICATIONS_KEY = "NotificationsEnabled";

	public static bool notificationsEnabled
	{
		get { return Prefs.GetBool(NOTIFICATIONS_KEY, true); }
		set { Prefs.SetBool(NOTIFICATIONS_KEY, value); }
	}
}
