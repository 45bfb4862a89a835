// Stand-in for Firebase Analytics: events and user properties are written to the console.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";
        public const string EventPostScore = "post_score";

        /// <summary>
        /// Only prints; real Firebase sends the event.
        /// </summary>
        public static void LogEvent(string name)
        {
            Console.WriteLine("[Firebase] event " + name);
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            Console.WriteLine("[Firebase] event " + name + " " + parameterName + "=" + parameterValue);
        }

        public static void SetUserProperty(string name, string property)
        {
            Console.WriteLine("[Firebase] user property " + name + "=" + property);
        }
    }
}
