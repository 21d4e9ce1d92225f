/*
 * Drives IronSource banner, interstitial and rewarded-video ads, and suppresses them once the
 * "noads" product is owned. Awake publishes the static Instance, starts the SDK, reads ownership
 * into adsPurchaseCheck and preloads an interstitial. OnEnable ties it to game flow: Playable
 * marks play as active and loads a banner, OnBeforeNewLevel tries an interstitial, and
 * OnLevelFinish clears the in-game flag. An interstitial is shown only past several gates,
 * including a cooldown timer that Update advances and that a close event resets. A rewarded video
 * pays out through RewardHasEarned only while the isWatching flag set by ShowRewardedVideo is
 * still on.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using Google.Play.Review;
using Firebase;
using VELMELIX.Controllers.UI;
using VELMELIX.Core;


public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Overwritten by every Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static AdManager Instance;

    /// <summary>
    /// Holds 1 when "noads" is owned and 0 otherwise, as set by GetValues. Every ad path compares
    /// against these two values.
    /// </summary>
    [HideInInspector]
    public int adsPurchaseCheck;


    private bool canWatchAds;

    /// <summary>
    /// Seconds that must pass on timer before ShowInterstitial lets another interstitial through.
    /// </summary>
    public float ABcooldown;
    /// <summary>
    /// Minimum saved level before interstitials may appear.
    /// </summary>
    public int ABlevel;
    /// <summary>
    /// Seconds since start, since the last interstitial close, or since ResetInterstitialTimer.
    /// Because it starts at 0, the first interstitial also waits a full ABcooldown.
    /// </summary>
    private float timer;
    /// <summary>
    /// True from Playable until OnLevelFinish; while set, interstitials are blocked.
    /// </summary>
    private bool inGameAds;

    /// <summary>
    /// Set when a rewarded video is shown and cleared on close or reward, so only one view is in
    /// flight and only that view can pay out.
    /// </summary>
    private bool isWatching;
    public bool noAdsInLevel;
    /// <summary>
    /// Listeners run once per rewarded view that reports a reward while isWatching is set.
    /// </summary>
    public UnityEvent RewardHasEarned = new UnityEvent();
    private void Awake()
    {
        Instance = this;
        // Registers banner, interstitial and rewarded-video units in one call, before any load or
        // show below.
        IronSource.Agent.init("YOUR_IRONSOURCE_APP_KEY", IronSourceAdUnits.BANNER, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.REWARDED_VIDEO);
        // Must precede InterstitialLoader. Otherwise adsPurchaseCheck still holds its default 0
        // and an interstitial would be loaded even for owners.
        GetValues();
        InterstitialLoader();
    }

    /// <summary>
    /// Re-reads ownership after a purchase and removes a banner already shown. Later banner and
    /// interstitial calls skip themselves because they read the same field.
    /// </summary>
    public void HandlePurchase()
    {
        GetValues();
        if (adsPurchaseCheck == 1)
        {
            IronSource.Agent.destroyBanner();
        }
    }

    /// <summary>
    /// Restarts the cooldown, so the next interstitial must wait another ABcooldown seconds.
    /// </summary>
    public void ResetInterstitialTimer()
    {
        timer = 0;
    }

    #region ---UNITY METHODS---

    /// <summary>
    /// Forwards pause and resume to the SDK.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        OnApplicationPauseOnAds(pause);

    }

    private void OnApplicationPauseOnAds(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
    }

    private void Update()
    {
        // Uses scaled time, so the cooldown does not advance while Time.timeScale is 0.
        timer += Time.deltaTime;
    }

    private void BannerCreation()
    {
        // Runs on every Playable event, so a banner load is requested each time play becomes
        // active, unless no-ads is owned.
        if (adsPurchaseCheck == 0)
        {
            IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
        }
    }
    private void OnEnable()
    {
        // Two handlers on Playable: the in-game flag is set first, then the banner is requested.
        GameManager.Playable += InGame;
        GameManager.Playable += BannerCreation;
        // Each level transition is a chance for an interstitial; ShowInterstitial decides whether
        // one is actually shown.
        GameManager.OnBeforeNewLevel += ShowInterstitial;
        WinLoseController.OnLevelFinish += NotInGame;
        IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
        IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
        IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
        IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
        IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
        // The rewarded subscriptions are made in a helper, but OnDisable removes them inline, so
        // both lists must be kept in step.
        RewardedVideoCreation();
    }

    private void RewardedVideoCreation()
    {
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdClickedEvent += RewardedVideoAdClickedEvent;
    }

    /// <summary>
    /// Mirrors OnEnable so the static events stop holding and calling this object once it is
    /// disabled.
    /// </summary>
    private void OnDisable()
    {
        GameManager.Playable -= InGame;
        GameManager.Playable -= BannerCreation;
        GameManager.OnBeforeNewLevel -= ShowInterstitial;
        WinLoseController.OnLevelFinish -= NotInGame;
        IronSourceEvents.onBannerAdLoadedEvent -= BannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent -= BannerAdLoadFailedEvent;
        IronSourceEvents.onBannerAdClickedEvent -= BannerAdClickedEvent;
        IronSourceEvents.onBannerAdScreenPresentedEvent -= BannerAdScreenPresentedEvent;
        IronSourceEvents.onBannerAdScreenDismissedEvent -= BannerAdScreenDismissedEvent;
        IronSourceEvents.onBannerAdLeftApplicationEvent -= BannerAdLeftApplicationEvent;
        IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent -= InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;
        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent -= RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdClickedEvent -= RewardedVideoAdClickedEvent;
    }

    #endregion

    #region ---SDK LOGIC

    private void InGame() { inGameAds = true; }
    /// <summary>
    /// The bool from OnLevelFinish is ignored; any level end clears the flag.
    /// </summary>
    private void NotInGame(bool b) { inGameAds = false; }
    void GetValues()
    {
        // Called from Awake and again from HandlePurchase, so the field reflects ownership as of
        // the latest of those calls.
        adsPurchaseCheck = Dinero.IAP.ProductManager.Instance.IsOwned("noads") ? 1 : 0;
    }

    #endregion

    #region ----Ironsource Functions-----------------------

    //BANNER EVENTS
    void BannerAdLoadedEvent() { Debug.Log("BannerAdLoadedEvent"); }
    void BannerAdLoadFailedEvent(IronSourceError error) { Debug.Log("BannerAdLoadFailedEvent " + error.getErrorMessage()); }
    void BannerAdClickedEvent() { Debug.Log("BannerAdClickedEvent"); }
    void BannerAdScreenPresentedEvent() { Debug.Log("BannerAdScreenPresentedEvent"); }
    void BannerAdScreenDismissedEvent() { Debug.Log("BannerAdScreenDismissedEvent"); }
    void BannerAdLeftApplicationEvent() { Debug.Log("BannerAdLeftApplicationEvent"); }

    //INTERSTITIAL EVENTS
    void InterstitialAdLoadFailedEvent(IronSourceError error) { Debug.Log("InterstitialAdLoadFailedEvent " + error.getErrorMessage()); }
    void InterstitialAdShowSucceededEvent() { Debug.Log("InterstitialAdShowSucceededEvent"); }
    void InterstitialAdShowFailedEvent(IronSourceError error) { Debug.Log("InterstitialAdShowFailedEvent " + error.getErrorMessage());}
    void InterstitialAdClickedEvent() { Debug.Log("InterstitialAdClickedEvent"); }
    /// <summary>
    /// Zeroing here makes the cooldown count from when the player closes the ad, not from when it
    /// opened.
    /// </summary>
    void InterstitialAdClosedEvent() { Debug.LogWarning("InterstitialAdClosedEvent"); timer = 0; }
    void InterstitialAdReadyEvent() { Debug.Log("InterstitialAdReadyEvent"); }
    void InterstitialAdOpenedEvent() { Debug.Log("InterstitialAdOpenedEvent"); }

    public void InterstitialLoader()
    {
        // Owners of no-ads never request interstitial loads.
        if (adsPurchaseCheck == 0)
        {
            IronSource.Agent.loadInterstitial();
        }
    }

    public void ShowInterstitial()
    {
        // Any single gate blocks the ad. For example, with ABcooldown 30 and timer 12 it returns;
        // with ABlevel 3 and a saved Level of 2 it also returns.
        if (adsPurchaseCheck == 1 || noAdsInLevel || inGameAds || timer < ABcooldown || VELMELIX.Save.SaveSystem.Level < ABlevel)
        {
            return;
        }
        // If nothing is loaded yet, no ad is shown this time and the call falls through to request
        // one.
        if (IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
        }
        // Requests the next interstitial whether or not one was just shown, so one is ready for
        // the following transition.
        InterstitialLoader();
    }

    //REWARDED VIDEOS EVENTS
    void ResetIsWatching() { isWatching = false; }
    void RewardedVideoAdOpenedEvent() { Debug.Log("RewardedVideoAdOpenedEvent"); }
    void RewardedVideoAdClosedEvent()
    {   
        Debug.Log("RewardedVideoAdClosedEvent"); 
        ResetIsWatching();
    }
    void RewardedVideoAvailabilityChangedEvent(bool available) { Debug.Log("RewardedVideoAvailabilityChangedEvent " + available); }
    /// <summary>
    /// Clears the flag before invoking, so a repeated reward callback for the same view pays
    /// nothing. If the close callback arrives first, isWatching is already false and no reward is
    /// invoked.
    /// </summary>
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement) { if (isWatching) { ResetIsWatching(); RewardHasEarned.Invoke(); } }
    void RewardedVideoAdShowFailedEvent(IronSourceError error) { Debug.Log("RewardedVideoAdShowFailedEvent " + error.getErrorMessage()); }
    void RewardedVideoAdStartedEvent() { Debug.Log("RewardedVideoAdStartedEvent"); }
    void RewardedVideoAdEndedEvent() { Debug.Log("RewardedVideoAdEndedEvent"); }
    void RewardedVideoAdClickedEvent(IronSourcePlacement placement) { Debug.Log("RewardedVideoAdClickedEvent"); }

    //Button Click to show ads .
    public void ShowRewardedVideo(string placement)
    {
        // Returns without feedback while a view is in flight or no video is available.
        if (isWatching || !IronSource.Agent.isRewardedVideoAvailable())
        {
            return;
        }
        // Set before showing so the reward callback sees it.
        isWatching = true;
        IronSource.Agent.showRewardedVideo(placement);
    }

    #endregion
}
