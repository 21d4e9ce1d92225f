/*
 * Tests the SupersonicWisdom SDK running under the engine host, mostly by searching EngineHost.Log
 * for the lines it writes: startup without network, level start, complete and fail tracking, a
 * forced next level, tracking authorization, the privacy page, config values, custom events,
 * consent flags, the cross-promotion cache and data-use limits. StartSdk runs three frames so
 * startup can finish, Call reaches nonpublic members by reflection, and CrossPromoFile builds
 * paths inside the cache folder, which the cache tests delete afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SupersonicWisdomSDK;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SupersonicWisdomTests : EngineTest
    {
        private static SupersonicWisdom StartSdk()
        {
            var sdk = Make<SupersonicWisdom>();
            EngineHost.Run(3);
            return sdk;
        }

        /// <summary>
        /// The trailing comma makes custom2 match exactly, so a level of "4" cannot also match a
        /// line logging "40".
        /// </summary>
        private static bool Tracked(string evt, string custom1, string custom2) =>
            EngineHost.Log.Any(l => l.Contains($"Event {evt}, custom1: {custom1}, custom2: {custom2},"));

        /// <summary>
        /// Pass null as target for static members such as GetNextCrossPromoAsset.
        /// </summary>
        private static object Call(object target, string method, params object[] args) =>
            typeof(SupersonicWisdom).GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).Invoke(target, args);

        /// <summary>
        /// Creates the cross_promo folder on every call so a file can be written there in any test.
        /// </summary>
        private static string CrossPromoFile(string name) =>
            Path.Combine(Directory.CreateDirectory(Path.Combine(UnityEngine.Device.Application.persistentDataPath, "cross_promo")).FullName, name);

        /// <summary>
        /// All three calls must hand back to their actions within one second, whatever consent the
        /// test stored.
        /// </summary>
        private static void CallsBack()
        {
            int called = 0;
            SupersonicWisdom.NotifyLevelCompleted(3, () => called++);
            SupersonicWisdom.NotifyLevelFailed(3, () => called++);
            SupersonicWisdom.OpenPrivacy(() => called++);
            EngineHost.RunFor(1f);
            Assert.Equal(3, called);
        }

        [Fact]
        public void StartsOfflineThenTellsLoadedAndReadyListeners()
        {
            var calls = new List<string>();
            SupersonicWisdom.Api.AddOnLoadedListener((success, error) => calls.Add($"loaded {success} {error}"));
            SupersonicWisdom.Api.AddOnReadyListener(() => calls.Add("ready"));
            StartSdk();
            // With no network the loaded listener gets false and NetworkError before the ready
            // listener runs.
            Assert.Equal(new[] { "loaded False NetworkError", "ready" }, calls);
            Assert.Contains("IronSource.Agent.init(YOUR_IRONSOURCE_APP_KEY, banner, interstitial, rewardedvideo)", EngineHost.Log);
            Assert.True(Tracked("SessionStart", "0", ""));
        }

        [Fact]
        public void LevelStartedTracksProgressStart()
        {
            StartSdk();
            SupersonicWisdom.NotifyLevelStarted(5);
            // custom1 is logged as the literal text null.
            Assert.True(Tracked("ProgressStart", "null", "5"));
        }

        [Fact]
        public void LevelCompletedTracksCompletionThenNextStartAfterItsDelayAndCallsAction()
        {
            StartSdk();
            bool called = false;
            SupersonicWisdom.NotifyLevelCompleted(3, () => called = true);
            // Completion, the level event and the action all happen within 0.5 seconds, but the
            // next level's start is logged only after a further delay ending before 0.8 seconds.
            EngineHost.RunFor(0.5f);
            Assert.True(Tracked("ProgressComplete", "null", "3"));
            Assert.Contains("AppsFlyer.trackRichEvent(af_level_achieved, af_level=3)", EngineHost.Log);
            Assert.True(called);
            Assert.False(Tracked("ProgressStart", "null", "4"));
            EngineHost.RunFor(0.3f);
            Assert.True(Tracked("ProgressStart", "null", "4"));
        }

        [Fact]
        public void ForcedLevelFromConfigIsNextAndItsKeyIsRemoved()
        {
            // Config forces level 10 after level 3 instead of 4, and once used the key reads as
            // the default -1.
            PlayerPrefs.SetString("SupersonicWisdomConfig", "{\"forceLevel\": 10}");
            StartSdk();
            SupersonicWisdom.NotifyLevelCompleted(3, null);
            EngineHost.RunFor(1f);
            Assert.True(Tracked("ProgressStart", "null", "10"));
            Assert.False(Tracked("ProgressStart", "null", "4"));
            Assert.Equal(-1, SupersonicWisdom.GetConfigValue("forceLevel", -1));
        }

        [Fact]
        public void LevelFailedGoesToTheSupervisorAndCallsAction()
        {
            StartSdk();
            bool called = false;
            SupersonicWisdom.NotifyLevelFailed(2, () => called = true);
            EngineHost.Run(5);
            Assert.Contains("[SupersonicWisdom] Supervisor: LevelFailed for LevelFailed", EngineHost.Log);
            Assert.True(called);
        }

        [Fact]
        public void AttAuthorizationReportsTheStatusTheUserStateHolds()
        {
            var sdk = StartSdk();
            sdk.IOSTrackingAuthorizationChangeMessage("2");
            SwAttAuthorizationStatus? reported = null;
            SupersonicWisdom.RequestAttAuthorization(status => reported = status);
            EngineHost.Run(3);
            Assert.Equal(SwAttAuthorizationStatus.Denied, reported);
        }

        [Fact]
        public void OpenPrivacyOpensThePrivacyPageAndCallsAction()
        {
            StartSdk();
            bool called = false;
            SupersonicWisdom.OpenPrivacy(() => called = true);
            EngineHost.Run(3);
            Assert.True(SwUiWebView.SwPrivacy.IsOpen);
            Assert.True(Tracked("webViewDidLoad", "", ""));
            Assert.True(called);
        }

        [Fact]
        public void ConfigValuesComeFromTheConfigElseTheDefaults()
        {
            // sound as the string false still reads as a bool, a missing key gives its default,
            // bad holds text that is no int and so falls back to 4, and GetGroup returns the ab
            // group.
            PlayerPrefs.SetString("SupersonicWisdomConfig",
                "{\"lives\":3,\"sound\":\"false\",\"speed\":1.5,\"skin\":\"red\",\"bad\":\"many\",\"ab\":{\"id\":\"t1\",\"group\":\"B\",\"key\":\"k\",\"value\":\"v\"}}");
            StartSdk();
            Assert.Equal(3, SupersonicWisdom.GetConfigValue("lives", 1));
            Assert.False(SupersonicWisdom.GetConfigValue("sound", true));
            Assert.Equal(1.5f, SupersonicWisdom.GetConfigValue("speed", 1f));
            Assert.Equal("red", SupersonicWisdom.GetConfigValue("skin", "blue"));
            Assert.Equal(7, SupersonicWisdom.GetConfigValue("missing", 7));
            Assert.Equal(4, SupersonicWisdom.GetConfigValue("bad", 4));
            Assert.Equal("B", SupersonicWisdom.GetGroup());
        }

        [Fact]
        public void EventsAreTrackedWithTheirFields()
        {
            StartSdk();
            SupersonicWisdom.TrackEvent("shop", "coins", "50");
            SupersonicWisdom.TrackDesignEvent("skin", "red");
            SupersonicWisdom.TrackGameAdEvent(SwAdEvent.Show, SwAdType.RewardedVideo, "ironsource");
            // An empty event name must log nothing, as checked last.
            SupersonicWisdom.TrackEvent("");
            Assert.True(Tracked("shop", "coins", "50"));
            // Design events use a fixed event name with their two fields; ad events get an Ad
            // prefix on both event and type.
            Assert.True(Tracked("DesignConsequentConvDetail", "skin", "red"));
            Assert.True(Tracked("AdShow", "AdRewardedVideo", "ironsource"));
            Assert.DoesNotContain(EngineHost.Log, l => l.Contains("Event , "));
        }

        [Fact]
        public void GdprTrackingFollowsTheStoredConsent()
        {
            // Consent to analytics only under gdpr turns on just analytics tracking and leaves
            // selling allowed.
            PlayerPrefs.SetString("SupersonicWisdomConsent", "{\"region\":\"gdpr\",\"options\":[\"analytics\"]}");
            StartSdk();
            Assert.False(SupersonicWisdom.IsAdvertisingTrackingEnabled());
            Assert.True(SupersonicWisdom.IsAnalyticsTrackingEnabled());
            Assert.False(SupersonicWisdom.IsMarketingTrackingEnabled());
            Assert.False(SupersonicWisdom.IsSellingDisabled());
            CallsBack();
        }

        [Fact]
        public void CcpaDoNotSellDisablesSellingButNotTracking()
        {
            // Under ccpa, do_not_sell stops selling while advertising tracking stays on.
            PlayerPrefs.SetString("SupersonicWisdomConsent", "{\"region\":\"ccpa\",\"options\":[\"do_not_sell\"]}");
            StartSdk();
            Assert.True(SupersonicWisdom.IsSellingDisabled());
            Assert.True(SupersonicWisdom.IsAdvertisingTrackingEnabled());
            CallsBack();
        }

        [Fact]
        public void CacheCleanupDeletesUnusedVideosButKeepsSkipMarkersAndDownloadsInProgress()
        {
            // The skip marker and the partial .download for md5 must stay, while the finished
            // video for another 32-character name is deleted on startup; finally removes the
            // folder so later tests begin empty.
            string md5 = new string('e', 32), stale = CrossPromoFile(new string('f', 32) + ".mp4");
            var kept = new[] { CrossPromoFile(md5 + "._skipped"), CrossPromoFile(md5 + ".mp4.download") };
            foreach (var file in kept.Append(stale)) File.WriteAllText(file, "");
            try
            {
                StartSdk();
                Assert.Equal(kept, Directory.GetFiles(Path.GetDirectoryName(stale)).OrderBy(f => f));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(stale), true);
            }
        }

        [Fact]
        public void NextCrossPromoAssetRotatesOverTheCachedAssetsThatWereNotSkipped()
        {
            var sdk = StartSdk();
            var assetType = typeof(SupersonicWisdom).GetNestedType("SwCrossPromoAsset", BindingFlags.NonPublic);
            var details = Activator.CreateInstance(typeof(SupersonicWisdom).GetNestedType("SwCrossPromoDetails", BindingFlags.NonPublic));
            // Four assets c, a, d and b get 32-character names; all but c have a cached video and
            // d is marked skipped, so rotation gives a, b and back to a.
            var assets = Array.CreateInstance(assetType, 4);
            string[] md5s = { "c", "a", "d", "b" };
            for (int i = 0; i < 4; i++)
            {
                md5s[i] = new string(md5s[i][0], 32);
                assets.SetValue(Activator.CreateInstance(assetType), i);
                EngineHost.SetField(assets.GetValue(i), "md5", md5s[i]);
                if (i > 0) File.WriteAllText(CrossPromoFile(md5s[i] + ".mp4"), "");
            }
            File.WriteAllText(CrossPromoFile(md5s[2] + "._skipped"), "skipped");
            EngineHost.SetField(details, "assets", assets);
            EngineHost.SetField(details, "enabled", true);
            EngineHost.SetField(sdk, "_crossPromoDetails", details);
            try
            {
                Call(sdk, "InitCrossPromo");
                // next is a lazy query, so each enumeration calls GetNextCrossPromoAsset again;
                // Take(2) below asks afresh after b is skipped too and gets a twice.
                var next = Enumerable.Range(0, 3).Select(_ => Call(null, "GetNextCrossPromoAsset", "")).Select(a => assetType.GetField("md5").GetValue(a));
                Assert.Equal(new[] { md5s[1], md5s[3], md5s[1] }, next);
                File.WriteAllText(CrossPromoFile(md5s[3] + "._skipped"), "skipped");
                Assert.Equal(new[] { md5s[1], md5s[1] }, next.Take(2));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(CrossPromoFile("")), true);
            }
        }

        [Theory]
        [InlineData("analytics", "LDU")]
        [InlineData("advertising", "")]
        public void FirstGdprSaveLimitsFacebookDataUseOnlyWithoutAdvertisingConsent(string option, string limits)
        {
            // Consent without advertising must produce the LDU limit and advertising consent an
            // empty list, once SaveGdprPreferences runs with a null argument after 1.1 seconds.
            PlayerPrefs.SetString("SupersonicWisdomConsent", $"{{\"region\":\"gdpr\",\"options\":[\"{option}\"]}}");
            var sdk = StartSdk();
            EngineHost.RunFor(1.1f);
            Call(sdk, "SaveGdprPreferences", new object[] { null });
            Assert.Contains($"FB.Mobile.SetDataProcessingOptions({limits})", EngineHost.Log);
        }
    }
}
