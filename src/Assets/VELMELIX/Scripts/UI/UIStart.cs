/*
 * Runs the start screen: the level label, the rewarded-video button state, a boosted start after a
 * rewarded ad, and a no-ads start. The ready and loading objects always show opposite states.
 * canStart matches the ready state, so FastStart shows an ad only while the button is enabled.
 * Players with Speed2 above level 0 get the button enabled without listening to ad events. Others
 * follow the ad SDK's ready, show-fail and availability events, stored as delegates so OnDisable
 * can remove the same instances. When the ad ends, StartWithSpeed boosts every character, slides
 * the UI and starts the mid counter.
 */
using System;
using System.Collections;
using VELMELIX.Controllers.Playables;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;

namespace VELMELIX.UI
{
    public class UIStart : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI levelText;
        [SerializeField] private GameObject rvReadyObj;
        [SerializeField] private GameObject loadingObj;

        //Type refers to the orders in the game scene hierarchy
        [SerializeField] private GameObject rvReadyObjType1;
        [SerializeField] private GameObject loadingObjType1;
        [SerializeField] private GameObject rvReadyObjType21;
        [SerializeField] private GameObject loadingObjType21;
        [SerializeField] private GameObject rvReadyObjType22;
        [SerializeField] private GameObject loadingObjType22;

        private bool canStart;
        private Action onRewardedVideoReady;
        private Action<IronSourceError> onRewardedVideoShowFail;

        public static event Action OnBoost;

        private void OnEnable()
        {
            if (UpgradeController.GetLevel(ItemType.Speed2) > 0)
            {
                ToggleRVButton(true);
            }
            else
            {
                // The lambda is stored in a field and subscribed in one expression, so this exact
                // delegate can be removed later.
                IronSourceEvents.Instance.RewardedVideoOnReadyEvent += onRewardedVideoReady = () => ToggleRVButton(true);
                IronSourceEvents.Instance.RewardedVideoOnShowFailEvent += onRewardedVideoShowFail = msg =>
                {
                    // The flag can only be set on levels 1, 4, 7 and so on. Because the key check
                    // stops repeats, this analytics event is sent at most once.
                    if (((LevelController.Level - 1) % 3 == 0) && !PlayerPrefs.HasKey("3RvFail"))
                    {
                        PlayerPrefs.SetInt("3RvFail", 1);

                        //GA
                        Talentify
                            .Track()
                            .SetProperty("RvFail", "FirstTimeReward")
                            .SendEvent(TalentifyAnalyticsEvents.EVENT_TOTAL_GAMEPLAY);
                    }

                    ToggleRVButton(false);
                };

                IronSourceEvents.Instance.RewardedVideoOnAvailabilityChangedEvent += ToggleRVButton;
            }
        }

        private void OnDisable()
        {
            // Removing handlers that were never added, as on the Speed2 path, leaves these events
            // unchanged.
            IronSourceEvents.Instance.RewardedVideoOnAvailabilityChangedEvent -= ToggleRVButton;
            IronSourceEvents.Instance.RewardedVideoOnReadyEvent -= onRewardedVideoReady;
            IronSourceEvents.Instance.RewardedVideoOnShowFailEvent -= onRewardedVideoShowFail;
        }

        private void ToggleRVButton(bool available)
        {
            Debug.Log($"READY IS ACTIVE {!available}");
            canStart = available;
            rvReadyObj.SetActive(available);
            rvReadyObjType1.SetActive(available);
            rvReadyObjType21.SetActive(available);
            rvReadyObjType22.SetActive(available);
            loadingObj.SetActive(!available);
            loadingObjType1.SetActive(!available);
            loadingObjType21.SetActive(!available);
            loadingObjType22.SetActive(!available);
        }

        private void Start()
        {
            Assert.IsNotNull(levelText, $"{nameof(levelText)} is null");
            levelText.text = $"LEVEL {LevelController.Level}";

            // FindObjectOfType skips inactive objects, so the analytics and Done tween run only
            // when an active UICounter exists.
            var counter = FindObjectOfType<UICounter>();
            if (counter)
            {
                //GA
                Talentify
                    .Track()
                    .SetProperty("Level", LevelController.Level)
                    .SetProperty("Counter", 0)
                    .SetProperty("CurrencyAmount", CurrencyController.Currency)
                    .SetProperty("CounterMultipliedAmount", 0)
                    .SendEvent(TalentifyAnalyticsEvents.EVENT_LEVEL_DETAILS);
                counter.Done();
            }

            // FastStart is bound to an event that is raised elsewhere by this name.
            GalleVex.Presentation.Events.SubscribeEvent("NoSelfGanho", FastStart);
            // Start runs after OnEnable, so the current reward availability overrides the button
            // state set there.
            ToggleRVButton(IronSourceMediation.IsRewardAvailable());
            ActivateCounter();
        }

        public void ActivateCounter()
        {
            // Passing true also finds an inactive counter, so a hidden counter is switched on.
            var uiCounter = FindObjectOfType<UICounter>(true);
            if (uiCounter)
                uiCounter.gameObject.SetActive(true);
        }

        private void FastStart()
        {
            if (canStart) StartCoroutine(WaitForVideoToEnd());
        }

        private IEnumerator WaitForVideoToEnd()
        {
            // This clears canStart, so further FastStart calls are ignored until an ad event
            // re-enables the button.
            ToggleRVButton(false);

            IronSourceMediation.Instance.ShowRewardedAd(VideoEnded);

            MusicPlayer.Instance.Stop();
            yield break;
        }

        private void VideoEnded()
        {
            StartWithSpeed();
        }

        public void StartWithSpeed()
        {
            foreach (var character in FindObjectsOfType<ActionController>())
            {
                // StartWithSpeed passes true here, while StartLevelWithNoAds passes false.
                character.OnSpeedUpdate(true);
            }

            GetComponent<UISlide>().Out(); //For the main UI
            levelText.GetComponent<UISlide>().In(); //For the the lvl number
            FindObjectOfType<MidCounterController>().StartCounter();
            OnBoost?.Invoke();
        }

        public void NoAdsInLevelButton()
        {
            // Either of these keys skips the confirmation popup.
            if (PlayerPrefs.HasKey("withAdOnly") || PlayerPrefs.HasKey("allAdFree"))
            {
                StartLevelWithNoAds();
                return;
            }

            PlayerPrefs.SetInt("firstClickY/N", 1); //Mark that UI opened
            // The popup's confirm action starts the level without ads.
            this.Popup("UIElements/ConfirmationPanel", _ => true, () => { StartLevelWithNoAds(); });
        }

        private void StartLevelWithNoAds()
        {
            foreach (var character in FindObjectsOfType<ActionController>())
            {
                character.OnSpeedUpdate(false);
            }

            UpgradeController.Upgrade(ItemType.Speed2, 0);

            //GA
            Talentify
                .Track()
                .SetProperty("Level", LevelController.Level)
                .SetProperty("MandatoryAd", PlayerPrefs.HasKey("allAdFree") ? "ForceFree" : "PermanentOnly")
                .SetProperty("PermanentOnlyAdsPrice" ,PlayerPrefs.HasKey("withAdOnly") ? 99999 : 0)
                .SendEvent(TalentifyAnalyticsEvents.EVENT_PERMANENT_ONLY);
        }
    }
}
