using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using Google.Play.Review;
using Firebase;


public class AdManager : MonoBehaviour
{
    public static AdManager Instance;

    [HideInInspector]
    public int adsPurchaseCheck;


    private bool canWatchAds;

    public float ABcooldown;
    public int ABlevel;
    private float timer;
    private bool inGameAds;

    private bool isWatching;
    public bool noAdsInLevel;
    public UnityEvent RewardHasEarned = new UnityEvent();
    private void Awake()
    {
        Instance = this;



    }

    public void HandlePurchase()
    {


    }

    public void ResetInterstitialTimer()
    {
        timer = 0;
    }

    #region ---UNITY METHODS---

    private void OnApplicationPause(bool pause)
    {
        OnApplicationPauseOnAds(pause);

    }

    private void OnApplicationPauseOnAds(bool isPaused)
    {
  
    }

    private void Update()
    {

    }

    private void BannerCreation()
    {



    }
    private void OnEnable()
    {
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;

    }

    private void RewardedVideoCreation()
    {



    }

    private void OnDisable()
    {
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
  

    }

    #endregion

    #region ---SDK LOGIC

    private void InGame() { inGameAds = true; }
    private void NotInGame(bool b) { inGameAds = false; }
    void GetValues()
    {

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
    void InterstitialAdClosedEvent() { Debug.LogWarning("InterstitialAdClosedEvent"); timer = 0; }
    void InterstitialAdReadyEvent() { }
    void InterstitialAdOpenedEvent() { Debug.Log("InterstitialAdOpenedEvent"); }

    public void InterstitialLoader()
    {



    }

    public void ShowInterstitial()
    {



    }

    //REWARDED VIDEOS EVENTS
    void ResetIsWatching() { isWatching = false; }
    void RewardedVideoAdOpenedEvent() { Debug.Log("RewardedVideoAdOpenedEvent"); }
    void RewardedVideoAdClosedEvent()
    {   
        Debug.Log("RewardedVideoAdClosedEvent"); 

    }
    void RewardedVideoAvailabilityChangedEvent(bool available) { Debug.Log("RewardedVideoAvailabilityChangedEvent " + available); }
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement) { RewardHasEarned.Invoke(); }
    void RewardedVideoAdShowFailedEvent(IronSourceError error) { Debug.Log("RewardedVideoAdShowFailedEvent " + error.getErrorMessage()); }
    void RewardedVideoAdStartedEvent() { Debug.Log("RewardedVideoAdStartedEvent"); }
    void RewardedVideoAdEndedEvent() { Debug.Log("RewardedVideoAdEndedEvent"); }
    void RewardedVideoAdClickedEvent(IronSourcePlacement placement) { Debug.Log("RewardedVideoAdClickedEvent"); }

    //Button Click to show ads .
    public void ShowRewardedVideo(string placement)
    {




    }

    #endregion
}
