// Stand-in for IronSource (ads mediation): calls are logged, no ad ever loads; events reach their handlers when a test raises them here.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class IronSource
{
    public static IronSourceIAgent Agent { get; } = new IronSourceIAgent();
}

public class IronSourceIAgent
{
    public void init(string appKey, params string[] adUnits) => Debug.Log($"IronSource.Agent.init({string.Join(", ", new[] { appKey }.Concat(adUnits))})");

    public void onApplicationPause(bool isPaused) => Debug.Log($"IronSource.Agent.onApplicationPause({isPaused})");

    public void validateIntegration() => Debug.Log("IronSource.Agent.validateIntegration()");

    public void setMetaData(string key, string value) => Debug.Log($"IronSource.Agent.setMetaData({key}, {value})");

    public void setConsent(bool consent) => Debug.Log($"IronSource.Agent.setConsent({consent})");

    /// <summary>
    /// The size is ignored, and neither a loaded nor a load-failed banner event is raised, while
    /// the SDK raises one of them.
    /// </summary>
    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position) => Debug.Log($"IronSource.Agent.loadBanner({position}): no banner loaded");

    public void destroyBanner() => Debug.Log("IronSource.Agent.destroyBanner()");

    public void loadInterstitial() => Debug.Log("IronSource.Agent.loadInterstitial(): no interstitial loaded");

    /// <summary>
    /// loadInterstitial never makes this true, as the SDK does once an ad loads; only
    /// IronSourceMediation.SetInterstitialReady sets it.
    /// </summary>
    public bool isInterstitialReady() => IronSourceMediation.interstitialReady;

    /// <summary>
    /// Only clears the ready flag: no opened, show-succeeded or closed event is raised, unlike the
    /// SDK, which raises them as the ad shows and closes.
    /// </summary>
    public void showInterstitial()
    {
        Debug.Log($"IronSource.Agent.showInterstitial(): {(IronSourceMediation.interstitialReady ? "shown" : "no ad loaded")}");
        IronSourceMediation.interstitialReady = false;
    }

    public bool isRewardedVideoAvailable() => IronSourceMediation.IsRewardAvailable();

    /// <summary>
    /// When an ad is available, the only event raised is RewardedVideoOnAvailabilityChangedEvent
    /// with false, through SetRewardAvailable; no started, rewarded or closed event follows, as it
    /// would in the SDK.
    /// </summary>
    public void showRewardedVideo(string placementName)
    {
        Debug.Log($"IronSource.Agent.showRewardedVideo({placementName}): {(isRewardedVideoAvailable() ? "shown" : "no ad available")}");
        if (isRewardedVideoAvailable()) IronSourceMediation.SetRewardAvailable(false);
    }
}

public class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize();
}

public enum IronSourceBannerPosition
{
    BOTTOM
}

public static class IronSourceAdUnits
{
    public const string BANNER = "banner";
    public const string INTERSTITIAL = "interstitial";
    public const string REWARDED_VIDEO = "rewardedvideo";
}

public class IronSourceEvents
{
    public static event Action onBannerAdLeftApplicationEvent, onBannerAdScreenDismissedEvent, onBannerAdScreenPresentedEvent, onBannerAdClickedEvent, onBannerAdLoadedEvent;
    public static event Action<IronSourceError> onBannerAdLoadFailedEvent, onInterstitialAdLoadFailedEvent, onInterstitialAdShowFailedEvent, onRewardedVideoAdShowFailedEvent;
    public static event Action onInterstitialAdReadyEvent, onInterstitialAdShowSucceededEvent, onInterstitialAdClickedEvent, onInterstitialAdOpenedEvent, onInterstitialAdClosedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent, onRewardedVideoAdClickedEvent;
    public static event Action onRewardedVideoAdEndedEvent, onRewardedVideoAdStartedEvent, onRewardedVideoAdClosedEvent, onRewardedVideoAdOpenedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;

    public event Action RewardedVideoOnReadyEvent;
    public event Action<IronSourceError> RewardedVideoOnShowFailEvent;
    public event Action<bool> RewardedVideoOnAvailabilityChangedEvent;

    public static IronSourceEvents Instance { get; } = new IronSourceEvents();

    public static void Raise(string eventName, params object[] args)
    {
        Debug.Log($"IronSourceEvents: {eventName}");
        FieldInfo field = typeof(IronSourceEvents).GetField(eventName, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
        if (!(field.GetValue(Instance) is Delegate handlers))
        {
            return;
        }

        foreach (Delegate handler in handlers.GetInvocationList())
        {
            if (!(handler.Target is UnityEngine.Object owner) || owner)
            {
                handler.DynamicInvoke(args);
            }
        }
    }
}

public class IronSourceError
{
    private readonly int _code;
    private readonly string _description;

    public IronSourceError(int errorCode, string errorDescription)
    {
        _code = errorCode;
        _description = errorDescription;
    }

    public string getErrorMessage() => _description;
}

public class IronSourcePlacement
{
}

public class IronSourceImpressionData
{
}

public static class ISPostEventDelegateClass
{
    public static event Action<string> OnPostEventDelegate;
}

public class IronSourceMediation
{
    private static bool _rewardAvailable;
    internal static bool interstitialReady;

    public static IronSourceMediation Instance { get; } = new IronSourceMediation();

    public static bool IsRewardAvailable() => _rewardAvailable;

    public static void SetRewardAvailable(bool available)
    {
        _rewardAvailable = available;
        IronSourceEvents.Raise(nameof(IronSourceEvents.RewardedVideoOnAvailabilityChangedEvent), available);
    }

    public static void SetInterstitialReady(bool ready)
    {
        interstitialReady = ready;
        if (ready) IronSourceEvents.Raise(nameof(IronSourceEvents.onInterstitialAdReadyEvent));
    }

    public void ShowRewardedAd(Action onFinished)
    {
        Debug.Log($"IronSourceMediation.ShowRewardedAd(): {(_rewardAvailable ? "rewarded" : "no ad available")}");
        if (!_rewardAvailable)
        {
            IronSourceEvents.Raise(nameof(IronSourceEvents.RewardedVideoOnShowFailEvent), new IronSourceError(509, "No ads to show"));
            return;
        }

        _rewardAvailable = false;
        onFinished();
    }
}
