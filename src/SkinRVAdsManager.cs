/*
 * Singleton bridge between IronSource rewarded-video events and skin UI: it rebroadcasts
 * availability changes, reports readiness on demand, and asks AdManager to show a SkinProgress
 * rewarded video.
 */
using System;
using UnityEngine;

public class SkinRVAdsManager : MonoBehaviour
{
    public static SkinRVAdsManager Instance { get; private set; }

    public event Action<bool> skinRvStatusUpdatedEvent;

    public bool IsReady => IronSourceMediation.IsRewardAvailable();

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        // Subscribed only while enabled, so a disabled manager neither receives nor forwards
        // availability changes.
        IronSourceEvents.Instance.RewardedVideoOnAvailabilityChangedEvent += OnAvailabilityChanged;
    }

    private void OnDisable()
    {
        IronSourceEvents.Instance.RewardedVideoOnAvailabilityChangedEvent -= OnAvailabilityChanged;
    }

    private void OnAvailabilityChanged(bool available)
    {
        skinRvStatusUpdatedEvent?.Invoke(available);
    }

    public void ShowSkinRvAd()
    {
        AdManager.Instance.ShowRewardedVideo("SkinProgress");
    }
}
