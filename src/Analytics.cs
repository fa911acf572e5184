using UnityEngine;
using Firebase.Analytics;

public class Analytics : MonoBehaviour
{
    /// <summary>
    /// Sends how many tries the level took.
    /// </summary>
    public void AnalyticsNeedTryForThreeTriangles(int Level, int AmountTry)
    {
        FirebaseAnalytics.LogEvent("NeedTryForThreeTriangles", new Parameter("Level", Level), new Parameter("AmountTry", AmountTry));
    }
}
