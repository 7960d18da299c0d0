/// <summary>
/// Game events for the analytics service, in the category / action / label / value form.
/// </summary>
public static class AnalyticsUtil
{
	public static void OnStartScene(string sceneName)
	{
		Analytics.Flurry.Instance.LogEvent("Scene : " + sceneName);
	}

	public static void Event(string category, string action, string label, long value = 0)
	{
		Analytics.Flurry.Instance.LogEvent(string.Format("{0} : {1} : {2} : {3}", category, action, label, value));
	}
}
