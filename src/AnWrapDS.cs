using Firebase.Analytics;

/// <summary>
/// Analytics events go through Firebase.
/// </summary>
public class AnWrapDS
{
    public static void FirebaseLog(string strEvent)
    {
        FirebaseAnalytics.LogEvent(strEvent);
    }

    public static void anEvent(string strEvent)
    {
        FirebaseLog(strEvent);
    }
}
