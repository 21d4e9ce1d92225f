/*
 * Tests UIPump's wait, grow and shrink in unscaled time, stopping it during the wait, and
 * UIRotateAround turning a fixed amount per frame.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UIEffectsTests : EngineTest
    {
        [Fact]
        public void PumpWaitsThenScalesTowardPumpScaleAndBackInUnscaledTime()
        {
            var pump = Make<UIPump>(null, ("waitForPumpSeconds", 1f), ("pumpScale", 2f), ("pumpDuration", 1f));
            EngineHost.RunFor(0.95f);
            Assert.Equal(Vector3.one, pump.transform.localScale);
            EngineHost.RunFor(0.1f);
            // Freezing timeScale after the wait shows the pump keeps going on unscaled time.
            Time.timeScale = 0f;
            EngineHost.RunFor(0.4f);
            var grown = pump.transform.localScale.x;
            Assert.InRange(grown, 1.2f, 2f);
            EngineHost.RunFor(0.5f);
            Assert.True(pump.transform.localScale.x > 1.9f);
            EngineHost.RunFor(0.8f);
            Assert.True(pump.transform.localScale.x < 1.5f);
        }

        [Fact]
        public void PumpStoppedBeforeTheWaitNeverScales()
        {
            var pump = Make<UIPump>(null, ("waitForPumpSeconds", 0.5f), ("pumpScale", 2f), ("pumpDuration", 0.2f));
            EngineHost.RunFor(0.2f);
            pump.StopCoroutine();
            EngineHost.RunFor(1f);
            Assert.Equal(Vector3.one, pump.transform.localScale);
        }

        [Fact]
        public void RotateAroundTurnsByAxisSpeedTimesFrameTimeEachFrame()
        {
            var spinner = Make<UIRotateAround>(null, ("axis", Vector3.up), ("speed", 90f));
            // Ten frames of 0.1 seconds at 90 degrees per second turn the object 90 degrees on y.
            EngineHost.Run(10, 0.1f);
            Assert.Equal(90f, spinner.transform.eulerAngles.y, 2);
        }
    }
}
