/*
 * Singleton set in Awake that logs a skin_hold_try Firebase Analytics event, with the SHOT value's
 * ToString text as its status parameter.
 */
using Firebase.Analytics;
using TalvoRa.SDK.AnalyticsTwo;
using UnityEngine;

public class MyFirebaseManager : MonoBehaviour
{
    public static MyFirebaseManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void LogSkinHoldTryEvent(SHOT status)
    {
        FirebaseAnalytics.LogEvent("skin_hold_try", new Parameter("status", status.ToString()));
    }
}
