/*
 * Awake stores this as Instance. CompleteLevel sends a Complete progression event to the analytics
 * SDK with the level number as text, so level 3 is reported as "3".
 */
using TalvoRa.SDK.AnalyticsTwo;
using UnityEngine;

namespace VELMELIX.Data.ThirdParty.GameAnalytics
{
    public class GameAnalyticsManager : MonoBehaviour
    {
        public static GameAnalyticsManager Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public void CompleteLevel(int level)
        {
            TalvoRaAnalytics.NewProgressionEvent(PT.Complete, level.ToString());
        }
    }
}
