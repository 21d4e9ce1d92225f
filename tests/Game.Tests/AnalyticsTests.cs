/*
 * Checks what the analytics layer reports when a level ends. Each test builds a level from the
 * analytics, scene and player handler components, then reads numbers back out of logged design
 * events. Sent finds the log line for one event and parses the value after the event name, so each
 * event it reads must be logged exactly once per test.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using VELMELIX.Save;
using Xunit;
using static Game.Tests.BlockScene;

namespace Game.Tests
{
    public class AnalyticsTests : EngineTest
    {
        private static float Sent(string eventName)
        {
            string start = $"TalvoRaAnalytics.NewDesignEvent({eventName}, ";
            string line = EngineHost.Log.Single(l => l.StartsWith(start));
            // TrimEnd removes the closing parenthesis before parsing. Single throws if the event
            // was logged zero times or more than once.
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
            // The first second passes while playable is false and must not count. The Lose time
            // therefore comes out near 2 seconds, not 3.
            EngineHost.RunFor(1f);
            PlayerGAHandler.playable = true;
            EngineHost.RunFor(2f);
            PlayerGAHandler.LevelFinished(false);
            Assert.InRange(Sent("TimeSpentOnLevel:Lose"), 1.95f, 2.05f);
            Assert.Contains("TalvoRaAnalytics.NewProgressionEvent(Fail, 7)", EngineHost.Log);
        }

        [Fact]
        public void BlocksThePlayerCollectsAndPlacesAreSentAtTheLevelEnd()
        {
            MakeLevel();
            var red = Atlas(Color.red);
            Character(red, Vector3.zero);
            // The red player picks up three red blocks at the origin, then walks onto a bridge
            // with two stairs and places two of them. The expected results are collected 3, placed
            // 2, and a reported stage time of 0.
            for (var i = 0; i < 3; i++) Block(red);
            EngineHost.Run(10);
            Bridge(new Vector3(0f, 0f, 5f));
            EngineHost.HoldKey("up", true);
            EngineHost.Run(40);
            PlayerGAHandler.LevelFinished(true);
            Assert.Equal((3f, 2f, 0f), (Sent("PlayerCollectedBlockCount"), Sent("PlayerPlacedBlockCount"), Sent("TimeSpentOnStage:1")));
        }
    }
}
