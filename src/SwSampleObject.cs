/*
 * Hooks this object into the Supersonic Wisdom and IronSource SDK callbacks and starts IronSource.
 * Awake registers two Supersonic Wisdom listeners and one handler for each banner, interstitial
 * and rewarded-video event, and OnDestroy detaches them again. Start initialises the IronSource
 * agent with a key held in a static field; because Unity runs Awake before Start, the handlers are
 * in place before init runs. The Supersonic Wisdom handlers are empty. Every IronSource handler
 * only prints its own event name to the console, so the class logs the ad lifecycle without acting
 * on it.
 */
using UnityEngine;
using SupersonicWisdomSDK;

public class SwSampleObject : MonoBehaviour
{
    void Awake()
    {
        SupersonicWisdom.Api.AddOnReadyListener(OnSupersonicReadyEvent);
        SupersonicWisdom.Api.AddOnLoadedListener(OnSupersonicLoadedEvent);
        // Banner callbacks are wired one handler per event, and each handler only prints its name.
        IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;
        IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
        IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
        IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
        IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
        // Interstitial callbacks use the same one-handler-per-event pattern.
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
        // Rewarded-video callbacks, including the availability change and the reward itself, use
        // the same pattern.
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAdClickedEvent += RewardedVideoAdClickedEvent;
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;

    }

    /// <summary>
    /// Removes the IronSource handlers added in Awake, because the static events would otherwise
    /// keep calling into this object after it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        SupersonicWisdom.OnReadyEvent -= OnSupersonicReadyEvent;
        SupersonicWisdom.OnLoadedEvent -= OnSupersonicLoadedEvent;
        IronSourceEvents.onBannerAdLeftApplicationEvent -= BannerAdLeftApplicationEvent;
        IronSourceEvents.onBannerAdScreenDismissedEvent -= BannerAdScreenDismissedEvent;
        IronSourceEvents.onBannerAdScreenPresentedEvent -= BannerAdScreenPresentedEvent;
        IronSourceEvents.onBannerAdClickedEvent -= BannerAdClickedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent -= BannerAdLoadFailedEvent;
        IronSourceEvents.onBannerAdLoadedEvent -= BannerAdLoadedEvent;
        IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent -= InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent -= RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAdClickedEvent -= RewardedVideoAdClickedEvent;
        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
    }

    void Start()
    {
        // Runs in Start, after Awake has subscribed to every IronSource event.
        IronSource.Agent.init(AppLovinSimple.sdkKey);
    }
    /// <summary>
    /// Receives whether the Supersonic Wisdom remote config loaded, along with an error value; the
    /// body is empty, so the result is not acted on.
    /// </summary>
    void OnSupersonicLoadedEvent(bool success, SwRemoteConfigError error)
    {
    }
    /// <summary>
    /// Does nothing when Supersonic Wisdom reports ready.
    /// </summary>
    void OnSupersonicReadyEvent()
    {
    }
    void BannerAdLeftApplicationEvent()
    {
        print("BannerAdLeftApplicationEvent");
    }
    void BannerAdScreenDismissedEvent()
    {
        print("BannerAdScreenDismissedEvent");

    }
    void BannerAdScreenPresentedEvent()
    {
        print("BannerAdScreenPresentedEvent");

    }
    void BannerAdClickedEvent()
    {
        print("BannerAdClickedEvent");

    }
    /// <summary>
    /// The error argument is not read, so only the event name reaches the log.
    /// </summary>
    void BannerAdLoadFailedEvent(IronSourceError error)
    {
        print("BannerAdLoadFailedEvent");

    }
    void BannerAdLoadedEvent()
    {
        print("BannerAdLoadedEvent");

    }
    void InterstitialAdClosedEvent()
    {
        print("InterstitialAdClosedEvent");
    }

    void InterstitialAdOpenedEvent()
    {
        print("InterstitialAdOpenedEvent");

    }
    void InterstitialAdClickedEvent()
    {
        print("InterstitialAdClickedEvent");
    }
    /// <summary>
    /// The error details are dropped here as well; only the event name is printed.
    /// </summary>
    void InterstitialAdShowFailedEvent(IronSourceError error)
    {
        print("InterstitialAdShowFailedEvent");

    }
    void InterstitialAdShowSucceededEvent()
    {
        print("InterstitialAdShowSucceededEvent");

    }
    /// <summary>
    /// The load error is not inspected, and no retry is made here.
    /// </summary>
    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
        print("InterstitialAdLoadFailedEvent");

    }
    void InterstitialAdReadyEvent()
    {
        print("InterstitialAdReadyEvent");
    }
    /// <summary>
    /// The show error is not read; the handler prints the event name only.
    /// </summary>
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {

        print("RewardedVideoAdShowFailedEvent");


    }

    /// <summary>
    /// The placement argument is not read, so no reward is granted by this handler.
    /// </summary>
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        print("RewardedVideoAdRewardedEvent");

    }

    void RewardedVideoAdEndedEvent()
    {
        print("RewardedVideoAdEndedEvent");
    }

    void RewardedVideoAdStartedEvent()
    {
        print("RewardedVideoAdStartedEvent");
    }

    /// <summary>
    /// Prints on every change without logging whether a video is now available.
    /// </summary>
    void RewardedVideoAvailabilityChangedEvent(bool isAvailable)
    {
        print("RewardedVideoAvailabilityChangedEvent");
    }

    void RewardedVideoAdClosedEvent()
    {
        print("RewardedVideoAdClosedEvent");
    }

    /// <summary>
    /// The clicked placement is ignored; only the event name is printed.
    /// </summary>
    void RewardedVideoAdClickedEvent(IronSourcePlacement placement)
    {
        print("RewardedVideoAdClickedEvent");
    }

    void RewardedVideoAdOpenedEvent()
    {
        print("RewardedVideoAdOpenedEvent");
    }

}
