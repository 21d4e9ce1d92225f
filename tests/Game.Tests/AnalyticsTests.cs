using System.Globalization;
using System.Linq;
using UnityEngine;
using VELMELIX.Save;
using Xunit;

namespace Game.Tests
{
    public class AnalyticsTests : EngineTest
    {
        private static float Sent(string eventName)
        {
            string start = $"TalvoRaAnalytics.NewDesignEvent({eventName}, ";
            string line = EngineHost.Log.Single(l => l.StartsWith(start));
            return float.Parse(line.Substring(start.Length).TrimEnd(')'), CultureInfo.CurrentCulture);
        }

        private static void MakeLevel()
        {
            Make<AnalyticsManager>();
            Make<SceneGoManager>();
            Make<PlayerGAHandler>();
        }

        [Fact]
        public void LevelTimerRunsOnlyWhilePlayableAndAFailReportsTheLevel()
        {
            SaveSystem.Level = 7;
            MakeLevel();
            EngineHost.RunFor(1f);
            PlayerGAHandler.playable = true;
            EngineHost.RunFor(2f);
            PlayerGAHandler.LevelFinished(false);
            Assert.InRange(Sent("TimeSpentOnLevel:Lose"), 1.95f, 2.05f);
            Assert.Contains("TalvoRaAnalytics.NewProgressionEvent(Fail, 7)", EngineHost.Log);
        }

        [Fact]
        public void CollectedBlocksAreCountedAndSentAtTheLevelEnd()
        {
            MakeLevel();
            PlayerGAHandler.IncreaseCollectCount();
            PlayerGAHandler.IncreaseCollectCount();
            PlayerGAHandler.IncreaseCollectCount();
            PlayerGAHandler.LevelFinished(true);
            Assert.Equal(3f, Sent("PlayerCollectedBlockCount"));
            Assert.Equal(0f, Sent("TimeSpentOnStage:1"));
        }
    }
}
