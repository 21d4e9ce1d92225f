/*
 * Scene singleton that forwards progression and design events to the analytics SDK's static calls;
 * Instance is set in Awake, so it is null before then.
 */
using TalvoRa.SDK.AnalyticsTwo;
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
    public static AnalyticsManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void LogGAEventForProgression(PT status, string level)
    {
        TalvoRaAnalytics.NewProgressionEvent(status, level);
    }

    public void LogGAEvent(string eventName, float value)
    {
        TalvoRaAnalytics.NewDesignEvent(eventName, value);
    }
}
