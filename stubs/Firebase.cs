// Stand-in for the analytics service, which is not on these machines: an event is written through Debug.Log.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal string Text;
        public Parameter(string parameterName, long parameterValue) { Text = parameterName + "=" + parameterValue; }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log($"{Time.time,8:F2}  analytics: {name} " + string.Join(" ", parameters.Select(p => p.Text)));
        }
    }
}
