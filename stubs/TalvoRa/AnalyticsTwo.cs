// Stand-in for the TalvoRa analytics SDK: progression and design events are logged, not sent.
using UnityEngine;

namespace TalvoRa.SDK.AnalyticsTwo
{
    public enum PT
    {
        Fail,
        Complete
    }

    public enum SHOT
    {
        Stage_Successful,
        Stage_Unsuccessful
    }

    public static class TalvoRaAnalytics
    {
        public static void NewProgressionEvent(PT status, string progression) => Debug.Log($"TalvoRaAnalytics.NewProgressionEvent({status}, {progression})");

        public static void NewDesignEvent(string eventName, float value) => Debug.Log($"TalvoRaAnalytics.NewDesignEvent({eventName}, {value})");
    }
}
