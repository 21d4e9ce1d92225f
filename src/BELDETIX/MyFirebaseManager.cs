using TalvoRa.SDK.AnalyticsTwo;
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
    }
}
