/// <summary>
/// Build switches: Unity Ads test mode and the extra analytics events.
/// </summary>
public class ConsoleConfigSettings
{
    public static bool sbAdTest = true;
    public static bool sbGoogleAnalytics = true;
}
