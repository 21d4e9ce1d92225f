// Stand-in for the Facebook SDK (Facebook.Unity): init completes on the device; other calls are logged, nothing is sent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
        {
            Debug.Log("FB.Init()");
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Debug.Log("FB.ActivateApp()");

        /// <summary>
        /// onHideUnity is never called here, unlike in the SDK, which calls it when its own screens
        /// cover or uncover the game.
        /// </summary>
        public static void GetAppLink(Action<AppLinkResult> callback)
        {
            Debug.Log("FB.GetAppLink()");
            // The callback always gets this error and a null Url.
            callback(new AppLinkResult { Error = "no network" });
        }

        public static class Mobile
        {
            public static void SetAdvertiserTrackingEnabled(bool enabled) => Debug.Log($"FB.Mobile.SetAdvertiserTrackingEnabled({enabled})");

            public static void SetAdvertiserIDCollectionEnabled(bool enabled) => Debug.Log($"FB.Mobile.SetAdvertiserIDCollectionEnabled({enabled})");

            public static void SetAutoLogAppEventsEnabled(bool enabled) => Debug.Log($"FB.Mobile.SetAutoLogAppEventsEnabled({enabled})");

            public static void SetDataProcessingOptions(IEnumerable<string> options) =>
                Debug.Log($"FB.Mobile.SetDataProcessingOptions({string.Join(",", options)})");

            public static void SetDataProcessingOptions(IEnumerable<string> options, int country, int state) =>
                Debug.Log($"FB.Mobile.SetDataProcessingOptions({string.Join(",", options)}, {country}, {state})");
        }

        public static class Events
        {
            public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters) =>
                Debug.Log($"FB.Events.LogAppEvent({logEvent}, {JsonMapper.ToJson(parameters)})");
        }
    }

    public class AppLinkResult
    {
        public string Url;
        public string Error;
    }
}
