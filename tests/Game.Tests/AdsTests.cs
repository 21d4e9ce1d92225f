/*
 * Tests the ad manager against scripted mediation stubs, and reads results back as counts of
 * prefixed lines in the engine log. The constructor and Dispose both call Clear. As a result, each
 * test starts and ends with rewarded video and interstitials unavailable and the "noads" product
 * unowned, so a flag set in one test cannot carry into the next. The tests change stub readiness,
 * raise mediation events by name and advance engine time. They then assert how many show calls
 * reached the log.
 */
using System;
using System.Linq;
using Dinero.IAP;
using UnityEngine;
using VELMELIX.Save;
using Xunit;

namespace Game.Tests
{
    public class AdsTests : EngineTest, IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so Clear runs before each one.
        /// </summary>
        public AdsTests() => Clear();

        /// <summary>
        /// This is an explicit interface implementation. It resets the shared stub flags first,
        /// then calls the inherited Dispose, so the reset happens before the base teardown runs.
        /// </summary>
        void IDisposable.Dispose()
        {
            Clear();
            Dispose();
        }

        private static void Clear()
        {
            IronSourceMediation.SetRewardAvailable(false);
            IronSourceMediation.SetInterstitialReady(false);
            ProductManager.Instance.SetOwned("noads", false);
        }

        /// <summary>
        /// Counts log lines that start with the given prefix. A short prefix such as
        /// "IronSource.Agent.showInterstitial" matches every outcome of that call, while the longer
        /// "...(): shown" form matches only successful shows.
        /// </summary>
        private static int Logged(string start) => EngineHost.Log.Count(l => l.StartsWith(start));

        [Fact]
        public void RewardedVideoPaysOnceOnlyWhenOneIsShownAndCompleted()
        {
            var ads = Make<AdManager>();
            int rewards = 0;
            ads.RewardHasEarned.AddListener(() => rewards++);
            EngineHost.Step();
            // No reward is available yet, so the request must not reach the agent at all, and a
            // rewarded event that arrives anyway must pay nothing.
            ads.ShowRewardedVideo("SkinProgress");
            IronSourceEvents.Raise("onRewardedVideoAdRewardedEvent", new IronSourcePlacement());
            Assert.Equal(0, Logged("IronSource.Agent.showRewardedVideo"));
            Assert.Equal(0, rewards);

            IronSourceMediation.SetRewardAvailable(true);
            // Two rewarded events followed by one closed event must still give exactly one payout,
            // so the listener count ends at 1, not 2.
            ads.ShowRewardedVideo("SkinProgress");
            IronSourceEvents.Raise("onRewardedVideoAdRewardedEvent", new IronSourcePlacement());
            IronSourceEvents.Raise("onRewardedVideoAdRewardedEvent", new IronSourcePlacement());
            IronSourceEvents.Raise("onRewardedVideoAdClosedEvent");
            Assert.Equal(1, Logged("IronSource.Agent.showRewardedVideo(SkinProgress): shown"));
            Assert.Equal(1, rewards);
        }

        [Fact]
        public void InterstitialShowsFromABlevelOnceTheCooldownHasPassedSinceTheLastClosed()
        {
            // Sets a cooldown of 10 seconds and a first eligible level of 3. At the starting
            // level, even after 11 seconds, no show call of any outcome is logged.
            var ads = Make<AdManager>(null, ("ABcooldown", 10f), ("ABlevel", 3));
            IronSourceMediation.SetInterstitialReady(true);
            EngineHost.RunFor(11f);
            ads.ShowInterstitial();
            Assert.Equal(0, Logged("IronSource.Agent.showInterstitial"));

            // Level 3 meets ABlevel, so this call shows. The closed event restarts the cooldown.
            // After 9 seconds a further call is refused and the count stays 1; after 2 more
            // seconds (11 in total) the next call shows and the count becomes 2.
            SaveSystem.Level = 3;
            ads.ShowInterstitial();
            IronSourceEvents.Raise("onInterstitialAdClosedEvent");
            // Readiness is set again before the later calls, so the refusal at 9 seconds can only
            // come from the cooldown.
            IronSourceMediation.SetInterstitialReady(true);
            EngineHost.RunFor(9f);
            ads.ShowInterstitial();
            Assert.Equal(1, Logged("IronSource.Agent.showInterstitial(): shown"));
            EngineHost.RunFor(2f);
            ads.ShowInterstitial();
            Assert.Equal(2, Logged("IronSource.Agent.showInterstitial(): shown"));
        }

        [Fact]
        public void NoInterstitialOnceTheStoreReportsTheNoAdsPurchase()
        {
            var ads = Make<AdManager>();
            // A purchase notice while "noads" is not owned leaves interstitials on, so the
            // following call shows one.
            ads.HandlePurchase();
            IronSourceMediation.SetInterstitialReady(true);
            ads.ShowInterstitial();
            Assert.Equal(1, Logged("IronSource.Agent.showInterstitial(): shown"));

            // Once "noads" is owned, HandlePurchase turns interstitials off. No further show call
            // of any outcome is logged, and the banner is destroyed exactly once.
            ProductManager.Instance.SetOwned("noads", true);
            ads.HandlePurchase();
            IronSourceMediation.SetInterstitialReady(true);
            ads.ShowInterstitial();
            Assert.Equal(1, Logged("IronSource.Agent.showInterstitial"));
            Assert.Equal(1, Logged("IronSource.Agent.destroyBanner"));
        }

        [Fact]
        public void PauseReachesIronSourceAndTheNotificationHandlerAsksForUtmAndSigns()
        {
            // Pausing the app must reach both the mediation agent and the notification handler.
            // The handler requests UTM parameters exactly once and logs the Sign3 call with
            // argument 5.
            Make<AdManager>();
            Make<NotificationHandler>();
            EngineHost.Step();
            EngineHost.ApplicationPause(true);
            Assert.Contains("IronSource.Agent.onApplicationPause(True)", EngineHost.Log);
            Assert.Equal(1, Logged("InstallReferrerManager.RequestUtmParams(1)"));
            Assert.Contains("TripleDeterrenceManager.Sign3(5)", EngineHost.Log);
        }
    }
}
