using TalvoRa.SDK.AnalyticsTwo;
using Firebase.Analytics;
using UnityEngine;

public class MyFirebaseManager : MonoBehaviour
{
    public static MyFirebaseManager contoled { get; private set; }

    private void Awake()
    {
        contoled = this;
    }

    public void LogSkinHoldTryEvent(SHOT status)
    {
        FirebaseAnalytics.LogEvent("SkinHoldTry", new Parameter("Status", status.ToString()));
    }
}
