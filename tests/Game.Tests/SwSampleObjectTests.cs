/*
 * Checks that SwSampleObject subscribes to SupersonicWisdom's private static OnReadyEvent and
 * OnLoadedEvent when created, initialises IronSource with AppLovinSimple.sdkKey after one frame,
 * and logs each public static IronSourceEvents event by its name without the leading On.
 */
using System;
using System.Linq;
using System.Reflection;
using SupersonicWisdomSDK;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SwSampleObjectTests : EngineTest
    {
        [Fact]
        public void RegistersItsHandlersOnAwakeAndInitialisesIronSourceWithAppLovinsKeyOnStart()
        {
            var sample = Make<SwSampleObject>();
            foreach (var name in new[] { "OnReadyEvent", "OnLoadedEvent" })
            {
                var listeners = (Delegate)typeof(SupersonicWisdom).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                Assert.Contains(listeners.GetInvocationList(), d => d.Target == (object)sample);
            }
            EngineHost.Step();
            Assert.Contains($"IronSource.Agent.init({AppLovinSimple.sdkKey})", EngineHost.Log);

            foreach (var evt in typeof(IronSourceEvents).GetEvents(BindingFlags.Static | BindingFlags.Public))
            {
                var parameter = evt.EventHandlerType.GetMethod("Invoke").GetParameters().FirstOrDefault()?.ParameterType;
                // Each event gets at most one argument, built by parameter type: true, an
                // IronSourceError or an IronSourcePlacement.
                object[] args = parameter == null ? new object[0]
                    : new object[] { parameter == typeof(bool) ? (object)true : parameter == typeof(IronSourceError) ? new IronSourceError(1, "none") : new IronSourcePlacement() };
                IronSourceEvents.Raise(evt.Name, args);
                Assert.Equal(evt.Name.Substring(2), EngineHost.Log.Last());
            }
        }
    }
}
