/// <summary>
/// Values that outlive a scene reload, so a continued game keeps its level and score.
/// </summary>
public class CVarSaved
{
    public static bool bContinue = false;
    public static int iLevelWas = 1;
    public static int iScoreWas = 0;
    public static int iCakeWas = 3;
}
