/*
 * Reads a named counter from PlayerPrefs, reports its current value as a Firebase user property,
 * then saves it incremented and returns the old value.
 */
using UnityEngine;
using Firebase.Analytics;

class AdUtil
{
    public static int UpdateIntProp(string strPropName)
    {
        int iRetVal = PlayerPrefs.GetInt(strPropName, 0);
        FirebaseAnalytics.SetUserProperty(strPropName, iRetVal.ToString());

        int iAfter = iRetVal + 1;
        PlayerPrefs.SetInt(strPropName, iAfter);
        PlayerPrefs.Save();

        return iRetVal;
    }
}
