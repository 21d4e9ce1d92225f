using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using AppsFlyerSDK;
using Facebook.Unity;
using Firebase;
using SupersonicWisdomSDK.NativeSDK;
using SupersonicWisdomSDK.NativeSDK.Communication;
using SupersonicWisdomSDK.NativeSDK.Events;
using UnityEngine;
using UnityEngine.Networking;
using Application = UnityEngine.Device.Application;

namespace SupersonicWisdomSDK
{
    [ExecuteInEditMode]
    public partial class SupersonicWisdom : MonoBehaviour, IAppsFlyerConversionData
    {
        #region DevTools

        private bool IsDevtoolEnabled;

        private const int DevtoolsTapCount = 3;

        private SwDevtools _devtools;

        private void EnableDevtools(bool isEnabled)
        {
            IsDevtoolEnabled = isEnabled;
        }

        private void DevtoolsUpdate()
        {
            if (IsDevtoolEnabled == false)
            {
                return;
            }

            if (_devtools == null)
            {
                _devtools = new SwDevtools();
            }

            _devtools.Update();
        }

        private void OpenDevtools()
        {
            if (_devtools == null)
            {
                _devtools = new SwDevtools();
            }

            _devtools.Open();
        }

        private void CloseDevtools()
        {
            if (_devtools == null)
            {
                return;
            }

            _devtools.Close();
        }

        #endregion

        #region ATT

        private const string RequestAuthorizationEventName = "ATTConsentButton";
        private const string RequestAuthorizationClick = "click";
        private const string IdfaTestEventType = "IdfaTest";

        public static bool IsAttAuthorizationRequired
        {
            get
            {
                SwAttAuthorizationStatus attAuthorizationStatus = AppTrackingStatus;

                if (IsIdfaTest)
                {
                    return attAuthorizationStatus == SwAttAuthorizationStatus.NotDetermined;
                }

                if (attAuthorizationStatus == SwAttAuthorizationStatus.Restricted ||
                    attAuthorizationStatus == SwAttAuthorizationStatus.NotDetermined)
                {
                    return true;
                }

                if (attAuthorizationStatus == SwAttAuthorizationStatus.Authorized)
                {
                    return false;
                }

                SwUserState userState = _instance.UserState;

                if (attAuthorizationStatus == SwAttAuthorizationStatus.Denied)
                {
                    return userState.consentNeeded;
                }

                return false;
            }
        }

        public static bool IsAttAuthorizationMandatory
        {
            get
            {
                SwAttAuthorizationStatus attAuthorizationStatus = AppTrackingStatus;

                if (IsIdfaTest)
                {
                    return true;
                }

                switch (attAuthorizationStatus)
                {
                    case SwAttAuthorizationStatus.Restricted:
                    case SwAttAuthorizationStatus.NotDetermined:
                        return true;
                    case SwAttAuthorizationStatus.Denied:
                        SwUserState userState = _instance.UserState;
                        return userState.consentNeeded;
                    default:
                        return false;
                }
            }
        }

        public static SwAttAuthorizationStatus AttAuthorizationStatus
        {
            get
            {
                SwAttAuthorizationStatus attAuthorizationStatus = AppTrackingStatus;

                switch (attAuthorizationStatus)
                {
                    case SwAttAuthorizationStatus.NotDetermined:
                        return SwAttAuthorizationStatus.NotDetermined;
                    case SwAttAuthorizationStatus.Restricted:
                        return SwAttAuthorizationStatus.Restricted;
                    case SwAttAuthorizationStatus.Denied:
                        return SwAttAuthorizationStatus.Denied;
                    case SwAttAuthorizationStatus.Authorized:
                        return SwAttAuthorizationStatus.Authorized;
                }

                throw new ArgumentOutOfRangeException();
            }
        }

        public static void RequestAttAuthorization([Optional]Action<SwAttAuthorizationStatus> action)
        {
            RequestAttAuthorizationInternal(action);
        }

        internal static void RequestAttAuthorizationInternal([Optional]Action<SwAttAuthorizationStatus> action, bool isExternalApi = false)
        {
            _instance.StartCoroutine(RequestAttAuthorizationCoroutineInternal(action, isExternalApi));
        }

        public static IEnumerator RequestAttAuthorizationCoroutine([Optional]Action<SwAttAuthorizationStatus> action)
        {
            return RequestAttAuthorizationCoroutineInternal(action);
        }

        internal static IEnumerator RequestAttAuthorizationCoroutineInternal([Optional]Action<SwAttAuthorizationStatus> action, bool isExternalApi = false)
        {
            SwUiComponentName attBlockersiOSComponent =
                IsIdfaTest ? SwUiComponentName.PreIdfaTest : SwUiComponentName.PreIdfa;

            yield return _instance.ShowNotificationFeedback(SwUserStateChangeReason.AttAuthorizationRequest);
            UpdateUiComponent(attBlockersiOSComponent);

            if (!isExternalApi)
            {
                if (IsIdfaTest)
                {
                    yield return RequestTestAttAuthorizationCoroutineInternal(action);
                }
                else
                {
                    yield return _instance.RequestActionFromSupervisor(
                        SwUserAction.RequestAttAuthorization,
                        new SwUserState(
                            AppTrackingStatus,
                            DidInitializeIronSource,
                            _instance.CalculateCurrentAge(),
                            IsSellingDisabled(),
                            IsAttAuthorizationRequired,
                            false,
                            IsIdfaTest),
                        SwUserStateChangeReason.AttAuthorizationRequest,
                        true,
                        (requestStatus, result) =>
                        {
                            if (action != null)
                            {
                                action.Invoke(AttAuthorizationStatus);
                            }
                        });
                }
            }
            else if (action != null)
            {
                action.Invoke(AttAuthorizationStatus);
            }
        }

        internal static IEnumerator RequestTestAttAuthorizationCoroutineInternal([Optional]Action<SwAttAuthorizationStatus> action)
        {
            SwUserAction attTestAction =
                AppTrackingStatus == SwAttAuthorizationStatus.NotDetermined
                    ? SwUserAction.RequestAttAuthorization
                    : SwUserAction.Goto;
            string requestAuthorizationClick = attTestAction == SwUserAction.RequestAttAuthorization
                ? RequestAuthorizationClick
                : string.Empty;

            SwIdfaEvent idfaEvent = new SwIdfaEvent
            {
                event_name = RequestAuthorizationEventName,
                event_type = IdfaTestEventType,
                cross_promo_campaign_id = null,
                cross_promo_content_id = null,
                component_name = SwUiComponentName.PreIdfaTest.ToString().ToSnakeCase(),
                click = requestAuthorizationClick,
                goto_destination = SwUiComponentName.IDFA.ToString().ToSnakeCase(),
                production = false,
                name = null,
                title = null,
                message = null,
                approve_text = null,
                decline_text = null,
            };
            
            TrackIdfaEvent(idfaEvent);
            
            _instance.NativeAction(
                attTestAction,
                new SwUserState(
                    AppTrackingStatus,
                    DidInitializeIronSource,
                    _instance.CalculateCurrentAge(),
                    IsSellingDisabled(),
                    IsAttAuthorizationRequired,
                    false,
                    IsIdfaTest),
                SwUserStateChangeReason.AttAuthorizationRequest);
            
            ShowTemporaryIdfaTestWebPage();

            double responseSeconds = _instance.WebViewResponseSeconds("IDFA");

            while (responseSeconds >= 1)
            {
                yield return new WaitForSeconds(1);
                responseSeconds -= 1;
            }

            yield return new WaitForSeconds((float)responseSeconds);
            
            ClosePrivacyWebPage();
            
            SwIdfaEvent idfaResponseEvent = CopyIdfaEvent(idfaEvent, true);
            
            TrackIdfaEvent(idfaResponseEvent);

            if (action != null)
            {
                action.Invoke(AttAuthorizationStatus);
            }
        }

        #endregion

        #region Level completed / failed

        private IEnumerator NotifyGameStartInternal()
        {
            SidelineWebViewsIfNeeded();
            if (SwConfig.ShowBlockersTimings.AppStart)
            {
                yield return _instance.ShowNotificationFeedback(SwUserStateChangeReason.AppStart);
                yield return _instance.RequestActionFromSupervisor(
                    SwUserAction.LoadingIn,
                    new SwUserState(
                        AppTrackingStatus,
                        DidInitializeIronSource,
                        CalculateCurrentAge(),
                        IsSellingDisabled(),
                        IsAttAuthorizationRequired,
                        false,
                        IsIdfaTest),
                    SwUserStateChangeReason.AppStart,
                    false);
                SwUserState userState = UserState;
                yield return _instance.RequestActionFromSupervisor(SwUserAction.MrecIn, userState,
                    SwUserStateChangeReason.AppStart,
                    false);
            }

            AfterUserStateChangeInternal(SwUserStateChangeReason.AppStart);
        }

        public static IEnumerator NotifyLevelCompletedCoroutine(long level, [Optional]string levelName)
        {
            SwUserState userState = _instance.UserState;

            foreach (SwNativeAction nativeAction in userState.supervisor.actions)
            {
                if (nativeAction.name == "OpenWebView")
                {
                    ShowTemporaryWebPage();
                    break;
                }
            }

            yield return _instance.RunCoroutine(_instance.NotifyLevelCompletedInternal(level, levelName));
        }
        
        public static void NotifyLevelCompleted(long level, Action action, [Optional]string levelName)
        {
            _instance.RunCoroutine(_instance.NotifyLevelCompletedInternal(level, levelName, action));
        }

        private IEnumerator NotifyLevelCompletedInternal(long level, string levelName, [Optional]Action action)
        {
            CurrentTimelineEventType = GetCrossPromoGameAreaTimelineEventType();
            SwUserState userState = _instance.UserState;

            long newLevel;
            if (!Config.TryGetValue("forceLevel", out object forceLevelValue))
            {
                newLevel = level + 1;
            }
            else
            {
                newLevel = ProcessLongValue(forceLevelValue);
                RemoveConfigKey("forceLevel");
            }

            MarkExecutingTask ("NotifyLevelCompletedInternal");
            SetUserState();
            MarkExecutedTask ("NotifyLevelCompletedInternal");
            TrackGameProgressEvent(SwProgressEvent.Complete, level);
            TrackAppsFlyerLevelCompleteEvent(level);

            Log.Notice($"Wisdom notifies transition to new progress {newLevel}");

            WaitForSeconds(0.7f, () => TrackGameProgressEvent(SwProgressEvent.Start, newLevel));
            
            if (UserState.consentNeeded)
            {
                yield return RequestForInitialGdprConsent();
            }

            _instance.CoroutineCoordinator.QueueEnqueue(OriginQueue.Client_Instance, () =>
            {
                return _instance.ShowNotificationFeedback(SwUserStateChangeReason.LevelCompleted);
            });
            yield return _instance.RunCoroutine(
                _instance.RequestActionFromSupervisor(
                    SwUserAction.LevelEnd,
                    userState,
                    SwUserStateChangeReason.LevelCompleted,
                    false));
            yield return _instance.RunCoroutine(_instance.RequestActionFromSupervisor(
                SwUserAction.Goto,
                userState,
                SwUserStateChangeReason.UiDetermined,
                false));

            yield return new WaitForSeconds(0.1f);
            bool isCrossPromoEnabled = _crossPromoDetails.enabled && UserState.EnableCrossPromo;
            bool didAdShowOnLevelEnd = false;

            if (isCrossPromoEnabled && !didAdShowOnLevelEnd)
            {
                bool hasCrossPromo = HasCrossPromo(DefaultCrossPromoFormat);
                if (hasCrossPromo)
                {
                    _instance.ShowCrossPromo();
                }
                else
                {
                    bool crossPromoAvailable = false;
                    if (!crossPromoAvailable)
                    {
                        _instance.ShowFallbackNextProgression();
                    }
                }
            }

            if (action != null)
            {
                action.Invoke();
            }

            AfterUserStateChangeInternal(SwUserStateChangeReason.LevelUpdate);
            
            MarkExecutingTask("New Progression:LevelStart");

            yield return null;

            bool didWaitForOffer = UserState.OfferNext;
            bool isReadinessCheckDone = false;
            bool isFirstInterstitialDone = false;

            void OnReadinessCheck()
            {
                isReadinessCheckDone = true;
            }

            void OnFirstInterstitial()
            {
                isFirstInterstitialDone = true;
                IsBlocking = false;
                OnLevelCompletedLogic(level, levelName, false);
                SetUserState();
                MarkExecutedTask("New Progression:LevelStart");
                AfterUserStateChangeInternal();
            }

            bool isTimeoutDone = false;

            void OnTimeoutDone()
            {
                isTimeoutDone = true;
            }

            double timeout = _instance.InitWaitForNewProgressionAndCheckReadinessSeconds();
            WaitForSeconds((float)timeout, OnTimeoutDone);
            yield return WaitForNewProgressionAndCheckReadiness(OnReadinessCheck, OnFirstInterstitial);

            while (!isTimeoutDone && !(didWaitForOffer && isReadinessCheckDone) &&
                   !isFirstInterstitialDone)
            {
                yield return null;
            }
            
            yield return null;
            
            MarkExecutedTask("New Progression:LevelStart");
        }

        public static IEnumerator NotifyLevelFailedCoroutine(long level, [Optional]string levelName)
        {
            return _instance.NotifyLevelFailedInternal(level, levelName);
        }

        public static void NotifyLevelFailed(long level, Action action, [Optional]string levelName)
        {
            _instance.RunCoroutine(_instance.NotifyLevelFailedInternal(level, levelName, action));
        }

        private IEnumerator NotifyLevelFailedInternal(long level, string levelName, [Optional]Action action)
        {
            SwUserState userState = _instance.UserState;
            
            if (UserState.consentNeeded)
            {
                yield return RequestForInitialGdprConsent();
            }

            MarkExecutingTask("NotifyLevelFailedInternal");

            yield return _instance.RunCoroutine(_instance.ShowNotificationFeedback(SwUserStateChangeReason.LevelFailed));
            yield return _instance.RunCoroutine(_instance.RequestActionFromSupervisor(
                SwUserAction.LevelFailed,
                userState,
                SwUserStateChangeReason.LevelFailed,
                false));
            yield return _instance.RunCoroutine(_instance.RequestActionFromSupervisor(
                SwUserAction.Goto,
                UserState,
                SwUserStateChangeReason.LevelFailed,
                false));

            if (action != null)
            {
                action.Invoke();
            }

            AfterUserStateChangeInternal(SwUserStateChangeReason.LevelUpdate);
            
            yield return null;
            
            MarkExecutedTask("NotifyLevelFailedInternal");
        }

        #endregion

        #region Level started

        public static void NotifyLevelStarted(long level, [Optional]string levelName)
        {
            CurrentTimelineEventType = GetCrossPromoGameAreaTimelineEventType();
            _instance.NotifyLevelStartedInternal(level, levelName);
        }
        
        private void NotifyLevelStartedInternal(long level, string levelName)
        {
            SetUserState();
            string name = GetLevelName(level, levelName);
            TrackGameProgressEvent(SwProgressEvent.Start, level);
            AfterUserStateChangeInternal();
        }
        
        private static string GetLevelName(long level, string levelName)
        {
            return String.IsNullOrEmpty(levelName) ? level.ToString() : levelName;
        }

        #endregion

        #region AppsFlyer

        private const string AppsFlyerConversionDataKey = "AFConversionData";
        private const string AppsFlyerDevKey = "YOUR_APPSFLYER_DEV_KEY";

        private static bool _didInitAppsFlyer, _didAppsFlyerRespond;
        private static bool? _shouldAnonymizeAppsFlyer;
        private static bool _didApplyAppsFlyerAnonymize;

        private void InitAppsFlyer()
        {
            AppsFlyer.setIsDebug(EnableDebug);
            AppsFlyer.setAppID($"id{SwSettings.iOSAppID}");
            AppsFlyer.initSDK(AppsFlyerDevKey, SwSettings.iOSAppID, this);
            AppsFlyer.setCustomerUserID(UserId);
            AppsFlyer.setConsentData(_instance._consentDetails.AppsFlyerConsentData);
            AppsFlyer.startSDK();
            _didInitAppsFlyer = true;
            AnonymizeAppsFlyerIfNeeded();
        }

        private void OnAppsFlyerRequestResponse(object sender, EventArgs args)
        {
            _didAppsFlyerRespond = true;
            AppsFlyerTrackerCallbacks trackerCallbacks = (AppsFlyerTrackerCallbacks)sender;
            AppsFlyerRequestEventArgs appsFlyerRequestArgs = (AppsFlyerRequestEventArgs)args;
        }

        private static AppsFlyerRequestEventArgs ParseRequestCallback(string response)
        {
            Dictionary<string, object> dict = JsonMapper.ToObject<Dictionary<string, object>>(response);

            return new AppsFlyerRequestEventArgs
            {
                requestURL = dict["url"].ToString(),
                statusCode = int.Parse(dict["statusCode"].ToString()),
                errorDescription = dict["data"].ToString()
            };
        }

        private static void AdjustAppsFlyerCcpaTracking(bool doNotSell)
        {
            Log.Event($"Adjust AppsFlyer Ccpa Tracking. Do not sell: {doNotSell}");

            if (_shouldAnonymizeAppsFlyer != doNotSell || doNotSell && !_didApplyAppsFlyerAnonymize)
            {
                _shouldAnonymizeAppsFlyer = doNotSell;
                AnonymizeAppsFlyerIfNeeded();
            }
        }

        private static void AdjustAppsFlyerGdprTracking(bool trackingEnabled, bool forceChange = false)
        {
            Log.Event($"Adjust AppsFlyer Gdpr Tracking. Tracking enabled {trackingEnabled}");
            
            if (_shouldAnonymizeAppsFlyer != !trackingEnabled || forceChange)
            {
                _shouldAnonymizeAppsFlyer = !trackingEnabled;
                AnonymizeAppsFlyerIfNeeded();
            }
        }

        private static void AnonymizeAppsFlyerIfNeeded()
        {
            if (!_shouldAnonymizeAppsFlyer.HasValue || !_didInitAppsFlyer)
            {
                return;
            }

            _didApplyAppsFlyerAnonymize = true;
            Log.Event($"Anonymizing AppsFlyer = {_shouldAnonymizeAppsFlyer.Value}");
            AppsFlyer.anonymizeUser(_shouldAnonymizeAppsFlyer.Value);
        }

        private static void TrackAppsFlyerLevelCompleteEvent(long level)
        {
            if (!ShouldTrackCustomLevelAchievedToAF(level))
            {
                return;
            }

            Log.Notice($"Track {AFInAppEventNameLevelAchieved} AF {level}");
            Dictionary<string, string> eventValues = new Dictionary<string, string>
                {{AFInAppEventParameterLevel, level.ToString()}};
            AppsFlyer.trackRichEvent(AFInAppEventNameLevelAchieved, eventValues);
        }

        private static bool ShouldTrackCustomLevelAchievedToAF(long level)
        {
            SwCrossPromoDetails crossPromoDetails = _instance._crossPromoDetails;
            bool isConfigPresent = crossPromoDetails.assets != null && crossPromoDetails.assets.Length > 0;
            bool isCrossPromoActiveForUser = crossPromoDetails.enabled && _instance.UserState.EnableCrossPromo;
            if (!isConfigPresent || !isCrossPromoActiveForUser)
            {
                return true;
            }

            return level % AppsFlyerAchievedLevelFrequency == 0;
        }

        private void TrackAppsFlyerConversionDataFail(string error)
        {
            if (error == null)
            {
                AppsFlyerData = null;
                return;
            }

            Dictionary<string, object> safeDict = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> kvp in JsonMapper.ToObject(error))
            {
                safeDict.Add(kvp.Key, kvp.Value);
            }

            AppsFlyerData = safeDict;
        }

        #endregion

        #region Blockers Simulator

        private SwBlockingSimulator _blockingSimulator;

        private void InitBlockingSimulator()
        {
            _blockingSimulator = new SwBlockingSimulator();
            if (!_blockingSimulator.IsTestMode())
            {
                return;
            }

            IsDevtoolEnabled = true;
            _blockingSimulator.SimulateBlockers();
        }

        private static bool IsBlockingSimulatorEnabled => _instance._blockingSimulator.IsTestMode() &&
                                                  _instance._blockingSimulator.IsFeedbackNeeded();

        private static bool IsUserActionSimulated(SwUserAction userAction)
        {
            return _instance._blockingSimulator != null && _instance._blockingSimulator.IsTestMode() &&
                   _instance._blockingSimulator.IsUserActionSimulated(userAction);
        }

        #endregion

        #region Privacy

        private const string ConsentStorageKey = "SupersonicWisdomConsent";
        private const string ConsentEndPoint = "https://consent.wisdom-sdk.example/consent";
        private const string PrivacyPolicyUrl = "https://wisdom-sdk.example/privacy";

        private bool _isGdprConsentOptionsFromPlayerPerfs;
        private ConsentDetails _consentDetails;
        private bool _isConsentRequiredByRemote;
        private SwPrivacyPolicy _privacyPolicy;
        private string _consentUuid;

        public static void OpenPrivacy(Action action)
        {
            _instance.RunCoroutine(_instance.OpenPrivacyInternal(action));
        }

        public static IEnumerator OpenPrivacyCoroutine()
        {
            return _instance.OpenPrivacyInternal();
        }

        private IEnumerator OpenPrivacyInternal([Optional] Action action)
        {
            SwUserState userState = UserState;

            if (userState.consentNeeded)
            {
                yield return RequestForInitialGdprConsent();
            }

            yield return _instance.RequestActionFromSupervisor(SwUserAction.OpenUi, UserState,
                SwUserStateChangeReason.PrivacyButton, false, (requestStatus, result) =>
                {
                    if (requestStatus == SwSupervisorRequestStatus.Error)
                    {
                        TrackEvent(SwPrivacyPolicy.WebView.ToString().ToCamelCase() + DidLoadEventSuffix);
                    }

                    if (SwUiWebView.SwPrivacy.IsOpen)
                    {
                        TrackEvent(SwPrivacyPolicy.WebView.ToString().ToCamelCase() + DidLoadEventSuffix);
                        if (action != null)
                        {
                            action.Invoke();
                        }

                        return;
                    }

                    TrackEvent(SwPrivacyPolicy.IAB.ToString().ToCamelCase() + DidLoadEventSuffix);
                    Application.OpenURL(_instance._privacyPolicy.GetUrl());

                    if (action != null)
                    {
                        action.Invoke();
                    }
                });
        }

        private IEnumerator RequestForInitialGdprConsent()
        {
            MarkExecutingTask("Request An Initial Gdpr Consent");

            yield return new WaitUntil(IsInitialGdprConsentRequired);

            const SwUserStateChangeReason reason = SwUserStateChangeReason.LegalCheck;
            _userState = UserState.WithUpdateForReason(reason);
            AfterUserStateChangeInternal(reason);

            yield return ShowNotificationFeedback(SwUserStateChangeReason.AttAuthorizationRequest);

            UpdateUiComponent(UiImplicitlyRequestedByScenes() ? SwUiComponentName.GdprWisdom1 : SwUiComponentName.GdprWisdom2);

            yield return _instance.RequestActionFromSupervisor(
                            SwUserAction.ConsentCheck,
                            _instance.UserState.WithEnabledConsentResponse(),
                            reason,
                            false);

            yield return _instance.RequestActionFromSupervisor(SwUserAction.Goto,
                        UserState.WithUpdateForReason(SwUserStateChangeReason.UiDetermined),
                        SwUserStateChangeReason.UiDetermined,
                        false);
            
            MarkExecutedTask("Request An Initial Gdpr Consent");
            
            AfterUserStateChangeInternal();
        }
        
        private bool IsInitialGdprConsentRequired()
        {
            return UserState.consentNeeded;
        }
        
        public static bool IsAdvertisingTrackingEnabled()
        {
            SwUserState userState = _instance.UserState;

            if (!userState.consentNeeded || !userState.IsGdpr)
            {
                return true;
            }

            return IsConsentOptionEnabled(SwConsentOption.advertising);
        }

        public static bool IsAnalyticsTrackingEnabled()
        {
            SwUserState userState = _instance.UserState;

            if (!userState.consentNeeded || !userState.IsGdpr)
            {
                return true;
            }

            return IsConsentOptionEnabled(SwConsentOption.analytics);
        }

        public static bool IsMarketingTrackingEnabled()
        {
            SwUserState userState = _instance.UserState;

            if (!userState.consentNeeded || !userState.IsGdpr)
            {
                return true;
            }

            return IsConsentOptionEnabled(SwConsentOption.marketing);
        }

        public static bool IsSellingDisabled()
        {
            SwUserState userState = _instance.UserState;

            if (!userState.consentNeeded || !userState.IsCcpa)
            {
                return false;
            }

            return IsConsentOptionEnabled(SwConsentOption.do_not_sell);
        }

        private void SetConsentData()
        {
            List<SwConsentOption> consentData = new List<SwConsentOption>();

            if (IsAdvertisingTrackingEnabled())
            {
                consentData.Add(SwConsentOption.advertising);
            }

            if (IsAnalyticsTrackingEnabled())
            {
                consentData.Add(SwConsentOption.analytics);
            }

            if (IsMarketingTrackingEnabled())
            {
                consentData.Add(SwConsentOption.marketing);
            }

            if (IsSellingDisabled())
            {
                consentData.Add(SwConsentOption.do_not_sell);
            }

            AppsFlyer.setConsentData(new AppsFlyerConsent(consentData.Contains(SwConsentOption.marketing) || consentData.Contains(SwConsentOption.advertising) || !UserState.IsGdpr,
                consentData.Contains(SwConsentOption.marketing) || consentData.Contains(SwConsentOption.advertising) || !UserState.IsGdpr));
        }

        private void SaveGdprPreferences([Optional]SwConsentOption[] consentOptions)
        {
            bool isFirstSaveGdpr = ((int)_consentDetails.ConsentStatusFlag &
                                    (int)SwAppsFlyerConsent.ConsentStatus.GdprFirstSave) == 0;

            _consentDetails.SetGdprPreferences(consentOptions);
            
            PlayerPrefs.SetInt(nameof(_isGdprConsentOptionsFromPlayerPerfs), 1);
            
            StartCoroutine(SendConsentEvent(_consentDetails));
            
            SetConsentData();

            if (isFirstSaveGdpr)
            {
                Log.Notice("Adjust And Forward Init Consent");

                ResetChoiceSet();
                
                bool isAdvertisingConsentEnabled = IsAdvertisingTrackingEnabled();

                AdjustAppsFlyerGdprTracking(isAdvertisingConsentEnabled);
                AdjustIronSourceGdprTracking(isAdvertisingConsentEnabled);
                AdjustFacebookGdprTracking(isAdvertisingConsentEnabled, true);
                SetFacebookAdvertiserIDCollectionEnabled(isAdvertisingConsentEnabled);
            }
        }

        private void SaveCcpaPreferences([Optional]bool? doNotSell)
        {
            bool isFirstSaveCcpa = ((int)_consentDetails.ConsentStatusFlag &
                                    (int)SwAppsFlyerConsent.ConsentStatus.CcpaFirstSave) == 0;
            
            _consentDetails.SetCcpaPreferences(doNotSell);

            PlayerPrefs.SetInt(nameof(_isGdprConsentOptionsFromPlayerPerfs), 1);

            StartCoroutine(SendConsentEvent(_consentDetails));
            
            SetConsentData();
            
            if (isFirstSaveCcpa)
            {
                Log.Notice("Adjust And Forward Init Consent");
                ResetChoiceSet();
                AdjustIronSourceCcpaTracking(doNotSell ?? false);
            }
        }

        private IEnumerator SendConsentEvent(ConsentDetails consentDetails)
        {
            yield return new WaitUntil(() => _didInitCoroutineQueue);

            TrackConsentEvent(consentDetails.SwConsentEvent);
        }

        private static bool IsConsentOptionEnabled(SwConsentOption consentOption)
        {
            int index = Array.IndexOf(_instance._consentDetails.ChosenOptions, consentOption);

            return index > -1;
        }
        
        private bool IsThirdPartyInitAllowedBeforeRemoteConfig()
        {
            if (!UserState.consentNeeded || UserState.IsCcpa)
            {
                return true;
            }

            return IsConsentOptionEnabled(SwConsentOption.analytics);
        }
        
        private IEnumerator OpenGdprPrivacySettings()
        {
            yield return new WaitUntil(() => UserState.consentNeeded);

            if (!UserState.consentNeeded || !DidInitializeIronSource)
            {
                yield break;
            }

            if (UiImplicitlyRequestedByScenes())
            {
                MarkExecutingTask("OpenGdprSettings");

                InitIronSource();
                yield return ShowNotificationFeedback(SwUserStateChangeReason.AttAuthorizationRequest);

                UpdateUiComponent(SwUiComponentName.PrivacyPolicy);

                yield return _instance.RequestActionFromSupervisor(SwUserAction.ConsentChange, UserState,
                    SwUserStateChangeReason.PrivacyButton, false);

                MarkExecutedTask("OpenGdprSettings");

                AfterUserStateChangeInternal();
            }
            else
            {
                _instance.RunCoroutine(_instance.SetupWebViews());
            }
        }
        
        private IEnumerator OpenCcpaPrivacySettings()
        {
            yield return new WaitUntil(() => UserState.consentNeeded);

            if (!UserState.consentNeeded || !DidInitializeIronSource)
            {
                yield break;
            }

            if (UiImplicitlyRequestedByScenes())
            {
                MarkExecutingTask("OpenCcpaSettings");

                InitIronSource();
                yield return ShowNotificationFeedback(SwUserStateChangeReason.AttAuthorizationRequest);
                
                UpdateUiComponent(SwUiComponentName.DoNotSell);
                
                yield return _instance.RequestActionFromSupervisor(SwUserAction.ConsentChange, UserState,
                    SwUserStateChangeReason.PrivacyButton, false);

                MarkExecutedTask("OpenCcpaSettings");

                AfterUserStateChangeInternal();
            }
            else
            {
                _instance.RunCoroutine(_instance.SetupWebViews());
            }
        }

        private void OpenPrivacySettingsFallback()
        {
            _instance.RunCoroutine(_instance.SetupWebViews());
        }
        #endregion

        #region CrossPromo

        private const string SKIP_SUFFIX = "_skipped";
        internal const string DefaultCrossPromoFormat = "default";
        private const string CrossPromoVideosCacheDirectory = "cross_promo";

        private Dictionary<string, SwFormatState> _formatStates = new Dictionary<string, SwFormatState>();

        public static event OnCrossPromoReady OnCrossPromoReadyEvent;

        private void InitCrossPromo()
        {
            SplitCrossPromoToFormats();
            DeleteUnnecessaryCrossPromoVideos();
        }

        private static void UpdateCrossPromoAssets(SwFormatState formatState)
        {
            _instance.CoroutineCoordinator.QueueEnqueue(OriginQueue.Client_Instance, () => StartInitialDownload(formatState.Format));
            formatState.IsReady = true;
            if (OnCrossPromoReadyEvent != null)
            {
                OnCrossPromoReadyEvent(formatState.Format);
            }
        }

        private void DeleteUnnecessaryCrossPromoVideos()
        {
            string crossPromoDir = Path.Combine(Application.persistentDataPath, CrossPromoVideosCacheDirectory);

            if (!Directory.Exists(crossPromoDir))
            {
                Log.Notice("Cross promo is disabled");
                return;
            }

            string[] existingFiles = Directory.GetFiles(crossPromoDir);
            Log.Debug($"Cross promo dir contains {existingFiles.Length} files");

            HashSet<string> usedFiles = new HashSet<string>();

            foreach (SwFormatState formatState in _formatStates.Values)
            {
                foreach (SwCrossPromoAsset asset in _crossPromoDetails.assets)
                {
                    string path = asset.cachePath;
                    usedFiles.Add(path);
                }
            }

            foreach (string file in existingFiles)
            {
                if (!usedFiles.Contains(file) && file.EndsWith(CrossPromoFileExtension))
                {
                    try
                    {
                        File.Delete(file);
                        Log.Debug($"Cross promo deleted unused video {file}");
                        RemoveCachedSkippedFlags(file);
                    }
                    catch (Exception ex)
                    {
                        Log.Notice($"Failed to delete unused video {file}: {ex}");
                    }
                }
            }
        }

        private static bool IsCrossPromoGameInstalled(string gameId)
        {
            Ab abVariant = _instance.GetAbVariant();
            string json = abVariant == null ? _instance.UserState.ToJson() : abVariant.value;

            bool isInstalled = _instance._wisdomNative.crossPromoIsInstalled(gameId, json);

            return isInstalled;
        }

        private void SplitCrossPromoToFormats()
        {
            bool crossPromoEnabled = _crossPromoDetails.assets.Length > 0 && _crossPromoDetails.enabled;

            if (!crossPromoEnabled)
            {
                Log.Notice("Cross promo is not enabled");
                return;
            }

            string defaultFormat = crossPromoEnabled ? DefaultCrossPromoFormat : null;

            foreach (SwCrossPromoAsset asset in _crossPromoDetails.assets)
            {
                asset.cachePath = GetCrossPromoAssetCachePath(asset);
                string format = asset.format;
                if (String.IsNullOrEmpty(format))
                {
                    format = defaultFormat;
                }

                SwFormatState formatState;
                if (!_formatStates.TryGetValue(format, out formatState))
                {
                    formatState = new SwFormatState
                    {
                        Format = format,
                        Assets = new List<SwCrossPromoAsset>(),
                        Queue = new Queue<SwCrossPromoAsset>()
                    };
                    _formatStates[format] = formatState;
                }

                bool isGameInstalled = IsCrossPromoGameInstalled(asset.gameId);
                if (!isGameInstalled)
                {
                    formatState.Assets.Add(asset);
                }
                else
                {
                    Log.Notice($"Cross promo asset {asset.id} is presenting a game that is already installed");
                }
            }

            foreach (SwFormatState formatState in _formatStates.Values)
            {
                if (_crossPromoDetails.shuffle)
                {
                    Shuffle(formatState.Assets);
                }

                UpdateCrossPromoAssets(formatState);
            }
        }

        internal static SwCrossPromoAsset GetNextCrossPromoAsset(string format)
        {
            if (String.IsNullOrEmpty(format))
            {
                format = DefaultCrossPromoFormat;
            }

            SwFormatState formatState;
            bool hasFormatState = _instance._formatStates.TryGetValue(format, out formatState);
            if (!hasFormatState || !formatState.IsReady)
            {
                return null;
            }

            if (formatState.Queue.Count == 0)
            {
                SwCrossPromoAsset lastAsset = formatState.CurrentAsset;
                while (formatState.Queue.Count == 0)
                {
                    lastAsset = GetCrossPromoAsset(formatState, lastAsset);
                    if (lastAsset == null)
                    {
                        break;
                    }

                    formatState.Queue.Enqueue(lastAsset);
                }
            }

            if (formatState.Queue.Count == 0)
            {
                return null;
            }

            SwCrossPromoAsset result = formatState.Queue.Dequeue();
            formatState.CurrentAsset = result;
            return result;
        }

        private static SwCrossPromoAsset GetCrossPromoAsset(SwFormatState formatState, SwCrossPromoAsset currentAsset)
        {
            int currentIndex = formatState.Assets.IndexOf(currentAsset);
            if (currentIndex == -1)
            {
                return formatState.Assets.FirstOrDefault(asset => File.Exists(asset.cachePath) && !IsSkippedAsset(asset.md5));
            }

            int nextIndex = currentIndex;
            while (true)
            {
                nextIndex++;
                if (nextIndex >= formatState.Assets.Count)
                {
                    nextIndex = 0;
                }

                if (nextIndex == currentIndex)
                {
                    return File.Exists(currentAsset.cachePath) && !IsSkippedAsset(currentAsset.md5) ? currentAsset : null;
                }

                SwCrossPromoAsset nextAsset = formatState.Assets[nextIndex];
                if (!File.Exists(nextAsset.cachePath))
                {
                    continue;
                }

                if (IsSkippedAsset(nextAsset.md5))
                {
                    continue;
                }

                return nextAsset;
            }
        }

        internal static void ExhaustCrossPromoAsset(SwCrossPromoAsset asset, string format)
        {
            if (String.IsNullOrEmpty(format))
            {
                format = DefaultCrossPromoFormat;
            }

            SwFormatState formatState;
            if (_instance._formatStates.TryGetValue(format, out formatState))
            {
                formatState.Assets.Remove(asset);
            }
        }

        internal static IEnumerator StartInitialDownload(string format)
        {
            if (String.IsNullOrEmpty(format))
            {
                format = DefaultCrossPromoFormat;
            }

            SwFormatState formatState;
            bool hasFormatState = _instance._formatStates.TryGetValue(format, out formatState);
            if (!hasFormatState)
            {
                yield break;
            }

            formatState.DidStartDownload = true;

            int startIndex = Math.Min(_instance._crossPromoDetails.initialCacheSize, formatState.Assets.Count);
            for (int i = 0; i < startIndex; i++)
            {
                SwCrossPromoAsset asset = formatState.Assets[i];
                DownloadNextAssetIfNotCached(asset);
            }
        }

        private static void DownloadNextAssetIfNotCached(SwCrossPromoAsset asset)
        {
            if (File.Exists(asset.cachePath))
            {
                return;
            }

            if (IsSkippedAsset(asset.md5))
            {
                return;
            }

            DownloadAssetVideoLater(asset);
        }

        private static void DownloadAssetVideoLater(SwCrossPromoAsset asset)
        {
            _instance.RunCoroutine(DownloadAssetVideo(asset));
        }

        private static IEnumerator DownloadAssetVideo(SwCrossPromoAsset asset)
        {
            if (File.Exists(asset.cachePath))
            {
                Log.Debug($"Not downloading cached cross promo {asset.id}");
                yield break;
            }

            if (asset.isDownloading)
            {
                Log.Debug($"Not downloading already downloading cross promo {asset.id}");
                yield break;
            }

            asset.isDownloading = true;

            Log.Debug($"Downloading cross promo {asset.id} from {asset.fileUrl}");
            string cachePath = asset.cachePath;

            string cacheUrl = GetCrossPromoAssetCacheUrl(asset);

            using UnityWebRequest www = UnityWebRequest.Get(cacheUrl);
            www.downloadHandler = new DownloadHandlerFile(cachePath + UnityIPHCrossPromoFileNameSuffix, false);

            yield return www.SendWebRequest();

            bool success = www.result == UnityWebRequest.Result.Success;

            if (success)
            {
                string currentMd5 = asset.md5.ToUpper();
                string downloadedMd5 = Md5Util.GetMd5HashFromFile(cachePath + UnityIPHCrossPromoFileNameSuffix).ToUpper();
                if (currentMd5 != downloadedMd5)
                {
                    success = false;

                    Log.Notice(
                        $"Cross promo {asset.id} checksum mismatch, expected: {currentMd5}, actual: {downloadedMd5}.");
                }
            }
            
            if (success)
            {
                File.Move(cachePath + UnityIPHCrossPromoFileNameSuffix, cachePath);

                Log.Debug($"Downloaded and validated cross promo {asset.id} to {cachePath}");
                _instance.DeleteUnnecessaryCrossPromoVideos();
            }
            else
            {
                Log.Notice($"Failed to download cross promo {asset.id}");
            }

            asset.isDownloading = false;
        }

        internal static bool HasCrossPromo(string format)
        {
            if (String.IsNullOrEmpty(format))
            {
                format = DefaultCrossPromoFormat;
            }

            Ab abVariant = _instance.GetAbVariant();
            string json = abVariant == null ? _instance.UserState.ToJson() : abVariant.value;
            return _instance._wisdomNative.crossPromoHasContent(format, json);
        }

        private static string GetCrossPromoAssetCachePath(SwCrossPromoAsset asset)
        {
            string cacheDir = Path.Combine(Application.persistentDataPath, CrossPromoVideosCacheDirectory);
            string fullCachePath = Path.Combine(cacheDir, asset.md5 + CrossPromoFileExtension);
            return fullCachePath;
        }

        private static string GetCrossPromoAssetCacheUrl(SwCrossPromoAsset asset)
        {
            string redirectUrlPattern = $"{GetHttpUrl(DomainUrisConfig.GameCenterUrl)}/{CrossPromoCachedFolderName}/{asset.md5}{CrossPromoFileExtension}";
            string redirectUrl = String.IsNullOrEmpty(asset.fileUrl) ? redirectUrlPattern : asset.fileUrl;
            return redirectUrl;
        }

        private static void Shuffle<T>(IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; --i)
            {
                int j = Core.Random.Next(0, i + 1);
                T temp = list[i];
                list[i] = list[j];
                list[j] = temp;
            }
        }

        internal static void RemoveSkippedFilesFromPlaylist(string format)
        {
            if (String.IsNullOrEmpty(format))
            {
                format = DefaultCrossPromoFormat;
            }

            if (!_instance._formatStates.TryGetValue(format, out var formatState))
            {
                return;
            }

            var skippedFiles = formatState.Assets.Where(asset => IsSkippedAsset(asset.md5)).ToList();
            foreach (var file in skippedFiles)
            {
                formatState.Assets.Remove(file);
            }
        }

        internal static void MarkAssetAsSkipped(string md5)
        {
            var cacheDir = Path.Combine(Application.persistentDataPath, CrossPromoVideosCacheDirectory);
            var file = Path.Combine(cacheDir, $"{md5}.{SKIP_SUFFIX}");

            if (!File.Exists(file))
            {
                File.WriteAllText(file, "skipped");
            }
        }

        private static bool IsSkippedAsset(string md5)
        {
            var cacheDir = Path.Combine(Application.persistentDataPath, CrossPromoVideosCacheDirectory);
            var file = Path.Combine(cacheDir, $"{md5}.{SKIP_SUFFIX}");
            return File.Exists(file);
        }

        private static void RemoveCachedSkippedFlags(string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                return;
            }

            var md5 = ExtractMd5FromCachedFile(file);
            if (string.IsNullOrEmpty(md5))
            {
                return;
            }

            var cacheDir = Path.Combine(Application.persistentDataPath, CrossPromoVideosCacheDirectory);
            var existingFlags = Directory.GetFiles(cacheDir).Where(f => f.Contains(md5));

            foreach (var s in existingFlags)
            {
                try
                {
                    File.Delete(s);
                    Log.Debug($"Cross promo deleted skipped marker {s}");
                }
                catch (Exception ex)
                {
                    Log.Notice($"Failed to delete skipped marker {s}: {ex}");
                }
            }
        }

        private static string ExtractMd5FromCachedFile(string file)
        {
            var filename = Path.GetFileNameWithoutExtension(file);
            return filename?.Length == 32 ? filename : null;
        }

        #endregion

        #region Facebook

        public delegate void OnFacebookInitComplete();

        public delegate void OnFacebookUnityHide(bool isUnityShown);

        public static OnFacebookInitComplete OnFacebookInitCompleteEvent;

        public static OnFacebookUnityHide OnFacebookUnityHideEvent;

        private bool _didInitFacebook, _canInitFacebook, _didApplyAfterComplete;
        private bool? _facebookTrackingEnabled;
        private bool? _facebookDoNotSell;
        private bool _didAdjustFacebookGdprTrackingWithFinalValue;
        private bool _didAdjustFacebookCcpaTrackingWithFinalValue;
        private bool? _facebookAdvertiserIDCollectionEnabled;

        private const int FB_US_COUNTRY = 1, FB_CA_STATE = 1000;
        private const string FB_LIMIT_DATA_USAGE = "LDU";

        private void InitFacebook()
        {
            _didInitFacebook = false;

            if (!FB.IsInitialized)
            {
                Log.Notice("Init Facebook");

                const int DidBecomeActiveDelayInSec = 1;

                FB.Init(
                    () =>
                    {
                        Log.Notice("Facebook Init Completed");
                        WaitForSeconds(DidBecomeActiveDelayInSec, () =>
                        {
                            InitFacebookInternal(FB.IsInitialized);
                            _didInitFacebook = true;
                        });
                    },
                    FacebookUnityHide,
                    null);
            }
            else
            {
                InitFacebookInternal(FB.IsInitialized);
                _didInitFacebook = true;
            }
        }

        private void InitFacebookInternal(bool isAppResume = false)
        {
            FB.ActivateApp();
            FB.Mobile.SetAdvertiserTrackingEnabled(IsAdvertisingTrackingEnabled());

            WaitForSeconds(10, () =>
                {
                    FB.GetAppLink(appLink =>
                    {
                        Log.Notice("Facebook app link" + JsonMapper.ToJson(appLink));
                    });
                }
            );

            if (IsAdvertisingTrackingEnabled())
            {
                AfterFacebookInitComplete();
            }
            else
            {
                _didApplyAfterComplete = false;
            }
        }

        private void AfterFacebookInitComplete()
        {
            if (_didApplyAfterComplete)
            {
                return;
            }

            _didApplyAfterComplete = true;

            Log.Notice("After Facebook Init Complete");

            WaitForSeconds(3,
                () =>
                {
                    FB.Events.LogAppEvent("level_complete", null, new Dictionary<string, object>
                    {
                        {"level", _buildInLevel},
                        {"user_id", UserId}
                    });
                });

            if (OnFacebookInitCompleteEvent != null)
            {
                OnFacebookInitCompleteEvent();
            }
        }

        private void FacebookUnityHide(bool isUnityShown)
        {
            if (OnFacebookUnityHideEvent != null)
            {
                OnFacebookUnityHideEvent(isUnityShown);
            }
        }

        private void AdjustFacebookGdprTracking(bool trackingEnabled, bool forceChange = false)
        {
            Log.Event($"Adjust Facebook GDPR Tracking. Tracking Enabled = {trackingEnabled}");

            _facebookTrackingEnabled = trackingEnabled;

            if (_didInitFacebook)
            {
                AdjustFacebookGdprTrackingInternal(forceChange);
            }
        }

        private void AdjustFacebookCcpaTracking(bool doNotSell)
        {
            Log.Event($"Adjust Facebook CCPA Tracking. Do not sell = {doNotSell}");

            _facebookDoNotSell = doNotSell;

            if (_didInitFacebook)
            {
                AdjustFacebookCcpaTrackingInternal();
            }
        }

        private void AdjustFacebookGdprTrackingInternal(bool forceChange = false)
        {
            if (_facebookDoNotSell.HasValue)
            {
                if (!_facebookDoNotSell.Value)
                {
                    AdjustFacebookCcpaTrackingInternal();
                }

                return;
            }

            Log.Notice($"Adjust Facebook GDPR Tracking Internal. Tracking Enabled = {_facebookTrackingEnabled}");

            if (!_facebookTrackingEnabled.GetValueOrDefault(true))
            {
                FB.Mobile.SetDataProcessingOptions(forceChange ? new[] {FB_LIMIT_DATA_USAGE} : new string[] {});

                _didAdjustFacebookGdprTrackingWithFinalValue = true;
            }
            else
            {
                FB.Mobile.SetDataProcessingOptions(new string[] {});

                _didAdjustFacebookGdprTrackingWithFinalValue = false;
            }

            SetFacebookAdvertiserIDCollectionEnabled();
        }
        
        private static void SetFacebookAdvertiserIDCollectionEnabled(bool enabled = true)
        {
            FB.Mobile.SetAdvertiserIDCollectionEnabled(enabled);
            FB.Mobile.SetAutoLogAppEventsEnabled(enabled);
            FB.Mobile.SetAdvertiserTrackingEnabled(enabled);
        }

        private void AdjustFacebookCcpaTrackingInternal()
        {
            if (_facebookDoNotSell == null)
            {
                return;
            }

            bool doNotSell = _facebookDoNotSell.Value;

            Log.Notice($"Adjust Facebook CCPA Tracking Internal. Do not sell = {doNotSell}");

            if (doNotSell)
            {
                FB.Mobile.SetDataProcessingOptions(new[] {FB_LIMIT_DATA_USAGE}, FB_US_COUNTRY, FB_CA_STATE);

                _didAdjustFacebookCcpaTrackingWithFinalValue = true;
            }
            else
            {
                FB.Mobile.SetDataProcessingOptions(new string[] {});

                _didAdjustFacebookCcpaTrackingWithFinalValue = false;
            }
        }

        private void FacebookOnApplicationPause(bool isPaused)
        {
            if (isPaused)
            {
                return;
            }

            bool needtToAdjustGdpr = !_didAdjustFacebookGdprTrackingWithFinalValue && _facebookTrackingEnabled.HasValue;
            bool needtToAdjustCcpa = !_didAdjustFacebookCcpaTrackingWithFinalValue && _facebookDoNotSell.HasValue;

            if (needtToAdjustGdpr)
            {
                AdjustFacebookGdprTrackingInternal();
            }

            if (needtToAdjustCcpa)
            {
                AdjustFacebookCcpaTrackingInternal();
            }
        }

        #endregion

        #region Firebase

        internal delegate void OnFirebaseInit();

        internal static event OnFirebaseInit OnFirebaseInitEvent;

        private FirebaseApp _firebaseApp;
        private bool _didInitFirebase;
        private bool _didFinishInitFirebase;

        private IEnumerator InitFirebase()
        {
            yield return new WaitUntil(() => _didInitCoroutineQueue);
            
            const float timeoutSeconds = 5 * 60;

            if (_didInitFirebase)
            {
                yield break;
            }

            _didInitFirebase = true;

            Task<DependencyStatus> task = FirebaseApp.CheckAndFixDependenciesAsync();

            yield return new WaitUntil(() => task.IsCompleted);

            if (task.Result == DependencyStatus.Available)
            {
                _firebaseApp = FirebaseApp.DefaultInstance;

                Log.Notice("Init Firebase Completed");
                WaitForSeconds(timeoutSeconds, () => _didFinishInitFirebase = true);
                SetUserData();

                if (OnFirebaseInitEvent != null)
                {
                    OnFirebaseInitEvent();
                }
            }
        }

        #endregion

        #region GameAnalytics

        internal delegate void OnGameAnalyticsInit();

        internal static event OnGameAnalyticsInit OnGameAnalyticsInitEvent;

        internal static bool DidInitializeGameAnalytics;

        private Action<bool, string, string> _didIAPValidationComplete;
        private readonly Dictionary<string, SwInAppPurchaseValidator> _iapValidators = new Dictionary<string, SwInAppPurchaseValidator>();

        private static void AdjustGameAnalyticsTracking(bool trackingEnabled)
        {
            Log.Event($"Adjust GameAnalytics Tracking. {(trackingEnabled ? "Enabled" : "Disabled")}");

            _shouldGAReportEvents = trackingEnabled;
        }

        private void OnValidationCompleted(bool isSuccess, string validatorId, string result)
        {
            _instance?._didIAPValidationComplete?.Invoke(isSuccess, validatorId, result);
        }

        #endregion

        #region IronSource

        private long _lastInterstitialSecondsTimestamp;
        private bool _didRunInitIronSource;

        private const string InterstitialMinimumIntervalKey = "InterstitialsTimer";
        private const string InterstitialMinimumLevelKey = "InterstitialsLevels";

        public static bool CanShowInterstitial => _instance.CanShowInterstitialInternal();

        private int InterstitialMinimumLevel => GetConfigValue(InterstitialMinimumLevelKey, 1);

        private int InterstitialMinimumInterval
        {
            get
            {
                int configValue = GetConfigValue(InterstitialMinimumIntervalKey, 15);

                return configValue;
            }
        }

        private bool CanShowInterstitialInternal()
        {
#if IS_IRON_SOURCE_ENABLED
            if (IsBlockingSimulatorEnabled)
            {
                return false;
            }

            int currentLevel = (int) LevelNo;
            int minimumLevel = InterstitialMinimumLevel;

            if (currentLevel < minimumLevel)
            {
                return false;
            }

            const int MillisInSeconds = 1000;

            long timestamp = DateTimeOffset.Now.ToUnixTimeMilliseconds();

            int secondsPastSinceLastInterstitial = (int) ((timestamp - _lastInterstitialSecondsTimestamp) / MillisInSeconds);

            int minimumInterval = InterstitialMinimumInterval;

            if (secondsPastSinceLastInterstitial < minimumInterval)
            {
                return false;
            }

            return true;
#else
            return false;
#endif
        }

        private void ResetInterstitialTimer()
        {
            _lastInterstitialSecondsTimestamp = DateTimeOffset.Now.ToUnixTimeMilliseconds();
        }

        private void IronSourceOnApplicationPause(bool isPaused)
        {
#if IS_IRON_SOURCE_ENABLED
            Log.Notice($"IronSource Logic isPaused = {isPaused}");
            IronSource.Agent.onApplicationPause(isPaused);
#endif
        }

        private void InitIronSource()
        {
#if IS_IRON_SOURCE_ENABLED
            if (_didRunInitIronSource)
            {
                return;
            }
            _didRunInitIronSource = true;

            ISPostEventDelegateClass.OnPostEventDelegate += IronSourceLog;

            const string IronSourceKey = "YOUR_IRONSOURCE_APP_KEY";

            Log.Notice("IS INIT");

#if UNITY_ANDROID
            AdjustIronSourceCcpaTrackingAndroid(IsSellingDisabled());
#endif
            
            IronSource.Agent.init(IronSourceKey, IronSourceAdUnits.BANNER, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.REWARDED_VIDEO);
            IronSource.Agent.validateIntegration();

            _lastInterstitialSecondsTimestamp = DateTimeOffset.Now.ToUnixTimeMilliseconds();

            AdjustFbNetworkAdvertiserTracking();
#endif
        }

        private void OnIronSourceRewardedVideoAdClosed()
        {
        }
        
        private void OnInterstitialAdClosed()
        {
        }

        private void OnIronSourceInterstitialAdOpened()
        {
            UpdateUserStateAfterImpression(SwAdType.Interstitial);
        }

        private void OnIronSourceRewardedVideoAdOpened()
        {
            UpdateUserStateAfterImpression(SwAdType.RewardedVideo);
        }

        private void OnImpressionSuccessEvent(IronSourceImpressionData impData)
        {
            UpdateUserStateAfterImpressionSuccess(impData);
        }

        private static void AdjustIronSourceGdprTracking(bool trackingEnabled)
        {
            Log.Event($"Adjust IronSource GDPR Tracking. Tracking Enabled = {trackingEnabled}");

#if IS_IRON_SOURCE_ENABLED
            IronSource.Agent.setMetaData("do_not_sell", (!trackingEnabled).ToString());
            IronSource.Agent.setConsent(trackingEnabled);
#endif
        }

        private static void AdjustIronSourceCcpaTracking(bool doNotSell)
        {
            Log.Event($"Adjust IronSource CCPA Tracking. Do Not Sell = {doNotSell}");

#if IS_IRON_SOURCE_ENABLED
            IronSource.Agent.setMetaData("do_not_sell", doNotSell.ToString());
            IronSource.Agent.setConsent(!doNotSell);
#endif
        }

        #endregion

        #region iOS Callbacks

        public delegate void OnIOSNativeDialogClose(string buttonIndex);

        public delegate void OnIOSNativeMessageClose();

        internal delegate void OnIOSTrackingAuthorizationChange(
            SwAttAuthorizationStatus authorizationStatus);

        public delegate void OnAppStoreCloseMessage(bool error);

        public static event OnIOSNativeDialogClose OnIOSNativeDialogCloseEvent;

        public static event OnIOSNativeMessageClose OnIOSNativeMessageCloseEvent;

        internal static event OnIOSTrackingAuthorizationChange OnIOSTrackingAuthorizationChangeEvent;

        public static event OnAppStoreCloseMessage OnAppStoreCloseMessageEvent;

        public void IOSNativeDialogCloseMessage(string buttonIndex)
        {
#if SW_IOS_PLATFORM
            Log.Debug($"IOSNativeDialog, buttonIndex = {buttonIndex}");
            UMP_Dialog.SetClickListener(null);
            CleanupDialog();

            if (OnIOSNativeDialogCloseEvent != null)
            {
                OnIOSNativeDialogCloseEvent(buttonIndex);
            }
#endif
        }

        public void IOSNativeMessageCloseMessage()
        {
#if SW_IOS_PLATFORM
            Log.Debug("IOSNativeMessageClose");
            CleanupMessage();

            if (OnIOSNativeMessageCloseEvent != null)
            {
                OnIOSNativeMessageCloseEvent();
            }
#endif
        }

        public void IOSTrackingAuthorizationChangeMessage(string authorizationStatusString) {

            SwAttAuthorizationStatus attAuthorizationStatus =
                 authorizationStatusString.GetAttAuthorizationStatus(SwAttAuthorizationStatus.NotDetermined);

            if (OnIOSTrackingAuthorizationChangeEvent != null)
            {
                OnIOSTrackingAuthorizationChangeEvent(attAuthorizationStatus);
            }
        }

        public void AppStoreCloseNativeMessage(string message)
        {
            if (OnAppStoreCloseMessageEvent != null)
            {
                OnAppStoreCloseMessageEvent(false);
            }
        }

        #endregion

        #region Config

        public delegate void OnLoaded(bool success, SwRemoteConfigError remoteConfigError);

        public delegate void OnReady();

        private const string GeneralErrorMessage = "error";
        private const string ConfigStorageKey = "SupersonicWisdomConfig";
        private const string ConfigEndPoint = "https://config.wisdom-sdk.example/";
        private const int ConfigRequestTimeout = 2;
        private const string GroupPropertyNameV1 = "group";
        private const string AbNamePropertyNameV1 = "abName";
        private const string AbVariantPropertyNameV1 = "abVariant";
        private const string AbIdPropertyNameV2 = "id";
        private const string AbGroupPropertyNameV2 = "group";
        private const string AbKeyPropertyNameV2 = "key";
        private const string AbValuePropertyNameV2 = "value";
        private const string ConfigKey = "config";
        private const string AbKey = "ab";
        private const string ConsentKey = "consent";
        private const string ConsentRequiredKey = "required";
        private const string ConsentPrivacyPolicyKey = "type";
        private const string ApiVersion = "2";
        private string _group;
        private string _abKey, _abId, _abValue;
        private long _remoteConfigTime;
        private Dictionary<string, object> _abConfig;
        private bool _hasAbConfig;
        public static event OnLoaded OnLoadedEvent;
        private SwCrossPromoDetails _crossPromoDetails;
        private readonly bool _shouldAnonymizeConsentDecliner;

        private Dictionary<string, object> Config
        {
            get { return UserConfig; }
            set { UserConfig = value; }
        }

        public static event OnReady OnReadyEvent;

        public static string GetGroup()
        {
            return _instance._group;
        }

        private bool _didLoad;

        public static bool DidLoad => _instance._didLoad;

        private static bool HasConfigKey(string key)
        {
            return _instance.Config != null && _instance.Config.ContainsKey(key);
        }

        public static int GetConfigValue(string key, int defaultVal)
        {
            if (!HasConfigKey(key))
            {
                return defaultVal;
            }

            try
            {
                int val = _instance.Config[key].ParseInt();
                return val;
            }
            catch (Exception e)
            {
                Log.Error($"{GeneralErrorMessage} {e.Message}");
            }

            return defaultVal;
        }

        public static bool GetConfigValue(string key, bool bDefaultVal)
        {
            if (!HasConfigKey(key))
            {
                return bDefaultVal;
            }

            try
            {
                bool val = _instance.ProcessBoolValue(_instance.Config[key]).GetValueOrDefault(bDefaultVal);
                return val;
            }
            catch (Exception e)
            {
                Log.Error($"{GeneralErrorMessage}  {e.Message}");
            }

            return bDefaultVal;
        }

        public static float GetConfigValue(string key, float defaultVal)
        {
            if (!HasConfigKey(key))
            {
                return defaultVal;
            }

            try
            {
                float val = float.Parse(_instance.Config[key].ToString());
                return val;
            }
            catch (Exception e)
            {
                Log.Error($"{GeneralErrorMessage}  {e.Message}");
            }

            return defaultVal;
        }

        public static string GetConfigValue(string key, string defaultVal)
        {
            if (!HasConfigKey(key))
            {
                return defaultVal;
            }

            try
            {
                return _instance.Config[key].ToString();
            }
            catch (Exception e)
            {
                Log.Error($"{GeneralErrorMessage} {e.Message}");
            }

            return defaultVal;
        }

        private IEnumerator LoadRemoteConfig()
        {
            if (!_didCallLoadRemoteConfig)
            {
                yield break;
            }

            yield return new WaitUntil(() => _didInitCoroutineQueue);

            Log.Notice($"RC, url: {SwConfig.ConfigUrl}, requestTimestamp: {Core.UnixTimestampSeconds} seconds");

            ConfigRequest configRequest = new ConfigRequest
            {
                bundle = Application.identifier,
                gameId = SwConfig.iOSAppID,
                sysLang = Core.SystemLanguage,
                os = SwConfig.Platform,
                osver = SystemInfo.operatingSystem,
                session = SessionId,
                uuid = UserId,
                abid = GetAbId(),
                isNew = IsNewUser ? "true" : "false",
                apiVersion = ApiVersion,
                sdkVersion = WisdomSdkVersion,
                version = Application.version,
                device = SystemInfo.deviceModel,
                sdkVersionId = (int)SupersonicWisdom.GetSdkVersion()
            };
            string json = JsonUtility.ToJson(configRequest);

            Log.Notice($"RC, didDownloadBefore: {_initialSwConfig.DidDownloadRemoteConfig}, initialConfig: <color=#bb00ff>({_initialSwConfig.ApplyWith})</color>");
            SwRemoteConfigError nextSwRemoteConfigError;
            if (_initialSwConfig.DidDownloadRemoteConfig)
            {
                if (_initialSwConfig.ResponseForInit == null || _initialSwConfig.ResponseForInit.Length == 0)
                {
                    _didLoad = true;
                    Log.Event(
                        $"RC, fromCache: {Config.PrettyPrint()} <color=#bb00ff>({_initialSwConfig.ApplyWith})</color>");
                }

                nextSwRemoteConfigError = SwRemoteConfigError.None;
                _installDateInSeconds = _initialSwConfig.InstallSecInJson;
            }
            else
            {
                using UnityWebRequest webRequest = CreatePostRequest(GetHttpsUrl(SwConfig.ConfigUrl), json);
                yield return webRequest.SendWebRequest();
                nextSwRemoteConfigError = VerifyRemoteConfigRequest(webRequest);
                PlayerPrefs.SetString("lastConfigURL", SwConfig.ConfigUrl);
            }

            _didLoad = true;
            if (nextSwRemoteConfigError == SwRemoteConfigError.None)
            {
                SetInitialRemoteConfigTestInformation();
            }
            else
            {
                Log.Event(
                    $"RC, fallbackToConfigResponse: {Config.PrettyPrint()} <color=#bb00ff>({_initialSwConfig.ApplyWith})</color>");
                SetInitialRemoteConfigTestInformationFromCache();
                SetConfigWithSource(_initialSwConfig.Config, GameUsesConfig, ConfigContentSource.Cache);
            }

            OnSetAdaHandling();
            OnRemoteConfigReady(nextSwRemoteConfigError);
            WisdomRemoteConfig(nextSwRemoteConfigError);

            if (_didRunInitMain)
            {
                WaitForSeconds(ConfigRequestTimeout, 
                    () => InitMainIfNeeded(nextSwRemoteConfigError));
            }
        }

        private SwRemoteConfigError VerifyRemoteConfigRequest(UnityWebRequest webRequest)
        {
            if (webRequest.isNetworkError)
            {
                Log.Notice($"RC, webRequest.isNetworkError: {webRequest.error}");
                return SwRemoteConfigError.NetworkError;
            }

            if (webRequest.isHttpError)
            {
                Log.Notice($"RC, webRequest.isHttpError: {webRequest.error}");
                return SwRemoteConfigError.HttpError;
            }

            string currentResponse = webRequest.downloadHandler.text;
            Tuple<Dictionary<string, object>, SwRemoteConfigError> nextConfigurationAndError =
                ProcessResponse(currentResponse, SwRemoteConfigError.None);

            SetConfigWithSource(nextConfigurationAndError.Item1, GameUsesConfig,
                ConfigContentSource.ServerRequest);

            SwRemoteConfigError nextSwRemoteConfigError = nextConfigurationAndError.Item2;
            if (nextSwRemoteConfigError != SwRemoteConfigError.None)
            {
                return nextSwRemoteConfigError;
            }

            List<string> cachedFiles = new List<string>(CachedSwRemoteConfigs());

            const int NumberOfHistoricalStoredResponses = 10;

            int numberOfFilesToRemove = cachedFiles.Count - NumberOfHistoricalStoredResponses;

            NumberOfMergeOperations = 0;

            Dictionary<string, object> mergedConfigurationFromCache = null;

            foreach (string cachedFile in cachedFiles)
            {
                try
                {
                    Tuple<Dictionary<string, object>, SwRemoteConfigError> previousConfigurationAndError =
                        ProcessResponse(File.ReadAllText(cachedFile),
                            SwRemoteConfigError.None);

                    if (previousConfigurationAndError.Item2 != SwRemoteConfigError.None)
                    {
                        continue;
                    }

                    if (numberOfFilesToRemove > 0 && File.Exists(cachedFile))
                    {
                        File.Delete(cachedFile);
                        numberOfFilesToRemove--;
                        continue;
                    }

                    NumberOfMergeOperations++;
                    if (mergedConfigurationFromCache == null)
                    {
                        mergedConfigurationFromCache = previousConfigurationAndError.Item1;
                    }
                    else
                    {
                        mergedConfigurationFromCache =
                            MergeConfigFromResponses(mergedConfigurationFromCache,
                                previousConfigurationAndError.Item1);
                    }
                }
                catch (Exception e)
                {
                    Log.Notice($"RC, MergeConfiguration: {e.StackTrace}");
                }
            }

            if (mergedConfigurationFromCache != null)
            {
                Config = MergeConfigFromResponses(mergedConfigurationFromCache, nextConfigurationAndError.Item1);
            }

            GlobalCustom01 = $"api_{ApiVersion}|sdk_{WisdomSdkVersion}";

            if (UserState.consentNeeded && UserState.IsGdpr)
            {
                SaveGdprPreferences();
            }

            _isConsentRequiredByRemote = GetConfigValue(ConsentRequiredKey, true);
            
            if (UserState.consentNeeded && UserState.IsGdpr && !_isConsentRequiredByRemote && _privacyPolicy == SwPrivacyPolicy.Gdpr)
            {
                SaveGdprPreferences(); 
            }

            if (IsPrimarySourceRemote())
            {
                File.WriteAllText(GetRemoteConfigCacheFile(), currentResponse);
            }

            SetInitialRemoteConfigTestInformationFromWeb();

            SetConfigWithSource(nextConfigurationAndError.Item1, GameUsesConfig,
                ConfigContentSource.ServerRequest);

            return nextSwRemoteConfigError;
        }

        private Tuple<Dictionary<string, object>, SwRemoteConfigError> ProcessResponse(string currentResponse,
            SwRemoteConfigError requestError)
        {
            try
            {
                if (requestError != SwRemoteConfigError.None)
                {
                    return new Tuple<Dictionary<string, object>, SwRemoteConfigError>(null, requestError);
                }

                Dictionary<string, object> dict;
                if (!currentResponse.TryParseToJsonDictionary(out dict))
                {
                    const string privacyPolicy = "PRIVACY POLICY";
                    if (currentResponse.Length > privacyPolicy.Length)
                    {
                        if (currentResponse.ToUpper().Contains(privacyPolicy))
                        {
                            return new Tuple<Dictionary<string, object>, SwRemoteConfigError>(null,
                                SwRemoteConfigError.BadResponse);
                        }
                    }

                    Log.Notice($"RC, ParseToJsonDictionary: {currentResponse}");
                    requestError = SwRemoteConfigError.BadResponse;
                    return new Tuple<Dictionary<string, object>, SwRemoteConfigError>(dict, requestError);
                }

                if (!DoesAbTestExistInConfig(dict))
                {
                    Log.Notice($"RC, DoesAbTestExistInConfig");
                    requestError = SwRemoteConfigError.BadResponse;
                    return new Tuple<Dictionary<string, object>, SwRemoteConfigError>(dict, requestError);
                }

                ProcessConsent(dict, requestError);
                return new Tuple<Dictionary<string, object>, SwRemoteConfigError>(dict, requestError);
            }
            catch (Exception e)
            {
                requestError = SwRemoteConfigError.BadResponse;

                Log.Notice($"RC, ProcessResponse: {e.Message}, {e.StackTrace}, lastContent = {currentResponse}");
                return new Tuple<Dictionary<string, object>, SwRemoteConfigError>(null, requestError);
            }
        }

        private void ProcessConsent(IReadOnlyDictionary<string, object> config, SwRemoteConfigError requestError)
        {
            if (!HasConsentConfig(config))
            {
                return;
            }

            Consent consent = SupersonicWisdomSDK.Consent.CreateFromDict(config[ConsentKey] as Dictionary<string, object>);
            if (consent == null)
            {
                return;
            }

            _userState = UserState.WithExtendedProperties(isPrivacyPolicyMobileGameStats: consent.type == ConsentKey);
        }

        private bool DoesAbTestExistInConfig(IReadOnlyDictionary<string, object> config)
        {
            string abKey = SupersonicWisdom.AbKey;
            bool doesConfigContainAbTestV1 =
                ContainsAbTestV1(config) && config[AbKey] != null;
            bool doesConfigContainAbTestV2 =
                ContainsAbTests(config) && config[abKey] != null;
            if (!doesConfigContainAbTestV1 && !doesConfigContainAbTestV2)
            {
                return false;
            }

            Dictionary<string, object> dict;
            if (doesConfigContainAbTestV2)
            {
                dict = config[abKey] as Dictionary<string, object>;
                if (dict == null)
                {
                    return false;
                }
            }
            else
            {
                dict = (config[AbKey] as ArrayList)?.Cast<object>().FirstOrDefault() as Dictionary<string, object> ??
                       config[AbKey] as Dictionary<string, object>;
            }

            if (dict != null || doesConfigContainAbTestV1 || doesConfigContainAbTestV2)
            {
                if (doesConfigContainAbTestV1)
                {
                    ProcessAbV1(dict);
                }
                else if (doesConfigContainAbTestV2)
                {
                    ProcessAbV2(dict);
                }
            }

            return true;
        }

        private void ProcessAbV1(Dictionary<string, object> dict)
        {
            if (_group != null && _abKey != null && _abValue != null)
            {
                return;
            }

            _hasAbConfig = true;
            _group = dict[GroupPropertyNameV1] as string;
            _abKey = dict[AbNamePropertyNameV1] as string;
            _abValue = dict[AbVariantPropertyNameV1] as string;
        }
        
        private void ProcessAbV2(Dictionary<string, object> dict)
        {
            if (_group != null && _abKey != null && _abValue != null && IsV2Dictionary(dict))
            {
                return;
            }

            _hasAbConfig = true;
            _abConfig = dict;
            
            if (IsV2Dictionary(dict))
            {
                _abId = dict["id"] as string;
                _group = dict[AbGroupPropertyNameV2] as string;
                _abKey = dict[AbKeyPropertyNameV2] as string;
                _abValue = dict[AbValuePropertyNameV2] as string;
            }
            else
            {
                if (dict == null)
                {
                     Log.Notice($"Wisdom mloader did not return ab configurations");
                     return;
                }

                foreach (string key in dict.Keys)
                {
                    if (dict[key] != null)
                    {
                        _abKey = key;
                        _abValue = dict[key] as string;
                    }
                }
            }
        }

        private static bool IsV2Dictionary(Dictionary<string, object> dict)
        {
            bool result = dict != null &&
                          (dict.ContainsKey("key") && dict["key"] != null && dict.ContainsKey("value") &&
                           dict["value"] != null ||
                           !dict.ContainsKey("key") && !dict.ContainsKey("value"));
            return result;
        }

        private Dictionary<string, object> MergeConfigFromResponses(Dictionary<string, object> older,
            Dictionary<string, object> newer)
        {
            if (older == null && newer == null)
            {
                return null;
            }

            if (older == null)
            {
                return newer;
            }

            if (newer == null)
            {
                return older;
            }

            Dictionary<string, object> result = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> oldConfig in older)
            {
                result.Add(oldConfig.Key, oldConfig.Value);
            }

            foreach (KeyValuePair<string, object> newConfig in newer)
            {
                if (result.ContainsKey(newConfig.Key))
                {
                    result[newConfig.Key] = newConfig.Value;
                    continue;
                }

                result.Add(newConfig.Key, newConfig.Value);
            }

            return result;
        }

        private void FilterSkippedAssets()
        {
            foreach (SwFormatState formatState in _instance._formatStates.Values)
            {
                RemoveSkippedFilesFromPlaylist(formatState.Format);
            }
        }

        private void ResetSkippedAssets()
        {
            string cacheDir = Path.Combine(Application.persistentDataPath, CrossPromoVideosCacheDirectory);
            var skippedFiles = Directory.GetFiles(cacheDir)
                .Where(f => f.EndsWith($".{SKIP_SUFFIX}"));

            foreach (string skippedFile in skippedFiles)
            {
                File.Delete(skippedFile);
                Log.Debug($"Delete skipped flag {skippedFile}");
            }
        }

        #endregion

        #region Session

        private long _sessionStartTime;

        private const string AnalyticsEndPoint = "https://analytics.wisdom-sdk.example/event";

        private void StartSession(bool shouldTrack)
        {
            if (_sessionStartTime > 0)
            {
                return;
            }

            SwSessionEvent swSessionEvent = shouldTrack ? SwSessionEvent.Start : SwSessionEvent.Resume;

            _sessionStartTime = GetTotalSeconds(DateTime.Now);
            TrackSessionEvent(swSessionEvent);
            SetUserState();

            Log.Notice("Session Start");

            AfterUserStateChangeInternal();
        }

        private void FinishSession(bool shouldTrack)
        {
            if (_sessionStartTime == 0)
            {
                return;
            }

            SwSessionEvent swSessionEvent = shouldTrack ? SwSessionEvent.End : SwSessionEvent.Pause;

            long sessionDuration = GetTotalSeconds(DateTime.Now) - _sessionStartTime;
            _sessionStartTime = 0;
            TrackSessionEvent(swSessionEvent, sessionDuration);
            SetUserState();

            Log.Notice("Session End");
        }

        private void OnApplicationPause(bool isPaused)
        {
            if (isPaused)
            {
                FinishSession(false);
            }
            else
            {
                StartSession(false);
            }
            
            TrackEvent(isPaused ? "pause" : "resume");
        }

        private static long GetTotalSeconds(DateTime dateTime)
        {
            TimeSpan timeSpan = dateTime.ToUniversalTime() - new DateTime(1970, 1, 1);
            return (long)timeSpan.TotalSeconds;
        }

        #endregion

        #region Events

        private const string InfraEventType = "Infra";
        private const string SessionEventType = "Session";
        private const string AdEventType = "AdEvent";
        private const string ProgressEventType = "Progress";
        private const string DesignEventType = "Design";
        private const string ConsentEventType = "Consent";
        private const string IdfaPreflowEventType = "IdfaPreflow";
        private const string IdfaEventType = "Idfa";
        private const string WebViewTaskEventType = "WebViewTask";
        private const string CrossPromoEventType = "CrossPromo";
        private const string IapPurchaseRequestType = "IapPurchaseRequest";
        private const string IapPurchaseSuccessType = "IapPurchaseSuccess";
        private const string IapPurchaseFailureType = "IapPurchaseFailure";
        
        private const string UpdateConversionValueEventType = "UpdateCV";

        private readonly List<AnalyticsEvent> _bufferedAnalyticsEvents = new List<AnalyticsEvent>();

        private static readonly Dictionary<NetworkReachability, string> ConnectionDictionary =
            new Dictionary<NetworkReachability, string>
            {
                {NetworkReachability.NotReachable, "none"},
                {NetworkReachability.ReachableViaCarrierDataNetwork, "cellular"},
                {NetworkReachability.ReachableViaLocalAreaNetwork, "wifi"}
            };

        public static void TrackEvent(string evt, string custom1 = "", string custom2 = "", string custom3 = "")
        {
            if (string.IsNullOrEmpty(evt))
            {
                return;
            }

            _instance.TrackEventInternal(evt, custom1, custom2, custom3);
        }

        // ReSharper disable once UnusedParameter.Global
        internal static void TrackInfraEvent(string custom1, string cutsom2 = "", string custom3 = "")
        {
        }

        private static void TrackSessionEvent(SwSessionEvent sessionEvent, long sessionDuration = 0)
        {
            TrackEvent(sessionEvent.Value(), sessionDuration.ToString());
        }

        private static void TrackGameProgressEvent(SwProgressEvent progress, long levelNum)
        {
            TrackEvent(progress.Value(), GetGroup(), levelNum.ToString());
        }

        public static void TrackGameAdEvent(SwAdEvent adEvent, SwAdType adType, string sdk = "")
        {
            TrackEvent(adEvent.Value(), adType.Value(), sdk);
        }
        
        public static void TrackDesignEvent(string custom1, string custom2)
        {
            if (CustomUserState.TryGetValue("landingFormat", out _))
            {
                if (CustomUserState["landingFormat"].ToString() == custom2)
                {
                    TrackEvent(SwDesignEvent.NewConv.Value(), _instance.UserState.conversionValue.ToString(), custom2);
                    CustomUserState.Remove("landingFormat");
                }
                else
                {
                    TrackEvent(SwDesignEvent.ConsequentConvDetail.Value(), custom1, custom2);
                }
            }
            else
            {
                TrackEvent(SwDesignEvent.ConsequentConvDetail.Value(), custom1, custom2);
            }
        }

        internal static void TrackConsentEvent(SwConsentEvent consentEvent)
        {
            _instance.StartCoroutine(_instance.SendEvent(AnalyticsEndPoint, consentEvent, 2));
        }

        internal static void TrackIdfaPreFlowEvent(SwIdfaPreFlowEvent idfaPreFlowEvent, SwUiComponentName componentName)
        {
            SwPreIdfaEvent preIdfaEvent = new SwPreIdfaEvent
            {
                event_name = SwUIEvent.Load.Value(),
                event_type = IdfaPreflowEventType,
                cross_promo_campaign_id = null,
                cross_promo_content_id = null,
                component_name = componentName.ToString().ToSnakeCase(),
                production = false,
                id = "null",
                time = "null",
            };

            _instance.StartCoroutine(_instance.SendEvent(AnalyticsEndPoint, preIdfaEvent));
        }

        internal static void TrackIdfaEvent(SwIdfaEvent idfaEvent)
        {
            _instance.StartCoroutine(_instance.SendEvent(AnalyticsEndPoint, idfaEvent));
        }

        private static void TrackConversionValueEvent(int conversionValue, string json = "")
        {
            SwEvent updateCvEvent = new SwEvent
            {
                event_name = UpdateConversionValueEventType,
                event_type = nameof(conversionValue),
                custom1 = conversionValue.ToString(),
                custom2 = string.IsNullOrEmpty(json) ? null : json,
                production = NativeSDK.SupersonicWisdom.Instance.IsLive(),
            };

            _instance.StartCoroutine(_instance.SendEvent(AnalyticsEndPoint, updateCvEvent));
        }

        internal static void TrackCrossPromoEvent(SwCrossPromoEvent crossPromoEvent, string id, string campaign, string error = "")
        {
            SwCrossPromoEvent crossPromoEvent1 = new SwCrossPromoEvent()
            {
                cross_promo_content_id = id,
                cross_promo_campaign_id = campaign,
                is_cached = crossPromoEvent.is_cached,
                event_name = crossPromoEvent.event_name,
                error = error,
                event_type = CrossPromoEventType,
                auto_handling_version = "1",
                production = NativeSDK.SupersonicWisdom.Instance.IsLive()
            };

            _instance.StartCoroutine(_instance.SendEvent(AnalyticsEndPoint, crossPromoEvent1));
        }

        private IEnumerator SendEvent(string url, object data, int timeout = 1)
        {
            yield return new WaitUntil(GetIsMainThread);
            
            bool isNetworkEvent = url.Contains(AnalyticsEndPoint);

            if (isNetworkEvent && Application.internetReachability == NetworkReachability.NotReachable)
            {
                Log.Error($"Event {url} failed to send due to no internet");

                yield break;
            }

            using UnityWebRequest request = UnityWebRequest.Put(url, JsonUtility.ToJson(data));
            request.method = "POST";
            request.timeout = timeout;
            request.SetRequestHeader("Content-Type", "application/json");
            request.SetRequestHeader("accept", "application/json");
            yield return request.SendWebRequest();

            TrackEventErrorIfNeeded(AnalyticsEndPoint, request.url, data, request.responseCode, request.error,
                false);
        }

        private static void TrackEventErrorIfNeeded(string expectedEventUrl, string currentUrl, object eventData,
            long responseCode, string error, bool isNetworkError)
        {
            const long SuccessHttpResponse = (long)HttpStatusCode.OK;
            if (!string.IsNullOrEmpty(error))
            {
                Log.Error(
                    $"Error <color=#8f1797ff><b>{error}</b></color> raised by event <color=#8f1797ff><b>{eventData}</b></color> URL <color=#8f1797ff><b>{currentUrl}</b></color>");
                return;
            }

            if (responseCode == SuccessHttpResponse)
            {
                return;
            }

            if (isNetworkError)
            {
                Log.Error(
                    $"Error <color=#8f1797ff><b>{responseCode}</b></color> raised by event <color=#8f1797ff><b>{eventData}</b></color> URL <color=#8f1797ff><b>{currentUrl}</b></color>");
            }
        }

        private IEnumerator SendAnalyticsEvent(AnalyticsEvent analyticsEvent)
        {
            EventDetails eventDetails = new EventDetails
            {
                bundle = Application.identifier,
                eventName = analyticsEvent.EventName,
                os = SwConfig.Platform,
                osVer = SystemInfo.operatingSystem,
                version = Application.version,
                device = SystemInfo.deviceModel,
                session = analyticsEvent.SessionId,
                uuid = UserId,
                custom1 = analyticsEvent.Custom1,
                custom2 = analyticsEvent.Custom2,
                custom3 = analyticsEvent.Custom3,
                abId = GetAbId(),
                sdkVersion = WisdomSdkVersion,
                conversionData = "",
                installDate = IsNewUser ? ToIsoString(GetInstallDateTime()) : "",
                sdkVersionId = (int)GetSdkVersion(),
                idfv = _idfv,
                gameId = SwConfig.iOSAppID,
                extra = GetExtraEventDetails(),
                eventId = GetEventId(),
                clientTs = Core.UnixTimestampMilliseconds,
                unityVersion = GetUnityVersion(),
                attStatus = _instance.GetAttAuthorizationStatus().AuthorizationStatusCode()
            };

            if (string.IsNullOrEmpty(eventDetails.custom1))
            {
                eventDetails.custom1 = "null";
            }

            if (string.IsNullOrEmpty(eventDetails.custom2))
            {
                eventDetails.custom2 = "null";
            }

            if (string.IsNullOrEmpty(eventDetails.custom3))
            {
                eventDetails.custom3 = "null";
            }

            const string contentType = "Content-Type";
            const string applicationJson = "application/json";

            UnityWebRequest request = UnityWebRequest.Put(AnalyticsEndPoint, JsonUtility.ToJson(eventDetails));
            request.method = "POST";
            request.SetRequestHeader(contentType, applicationJson);

            yield return request.SendWebRequest();
            if (request.error != null)
            {
                Log.Notice($"Error sending analytics event {analyticsEvent.EventName}, error: {request.error}");
                _bufferedAnalyticsEvents.Add(analyticsEvent);
            }

            request.Dispose();
        }

        private EventDetailsExtra GetExtraEventDetails()
        {
            return new EventDetailsExtra
            {
                lang = Core.SystemLanguage,
                country = Core.SystemLocale,
                batteryStatus = SystemInfo.batteryStatus.ToString(),
                connection = ConnectionDictionary[Application.internetReachability],
                brightness = $"{Screen.brightness:F6}",
                memorySize = $"{SystemInfo.systemMemorySize}",
                lowPowerModeEnabled = LowPowerModeReport(),
                dpi = $"{Screen.dpi:F6}",
                resolutionWidth = $"{Screen.width:F6}",
                resolutionHeight = $"{Screen.height:F6}"
            };
        }

        private void TrackEventInternal(string eventName, string custom1 = "", string custom2 = "", string custom3 = "")
        {
            AnalyticsEvent analyticsEvent = new AnalyticsEvent
            {
                EventName = eventName,
                Custom1 = custom1,
                Custom2 = custom2,
                Custom3 = custom3,
                SessionId = SessionId
            };
            bool isOnline = Application.internetReachability != NetworkReachability.NotReachable;
            Log.Debug(
                $"^(*v*)^_ Event {eventName}, custom1: {(custom1 == null ? "null" : custom1)}, custom2: {(custom2 == null ? "null" : custom2)}, custom3: {(custom3 == null ? "null" : custom3)}, Is Online {isOnline}");
            if (!isOnline)
            {
                _bufferedAnalyticsEvents.Add(analyticsEvent);
            }
            else
            {
                TrackBufferedEvents();
                StartCoroutine(SendAnalyticsEvent(analyticsEvent));
            }
        }

        private void TrackBufferedEvents()
        {
            if (_bufferedAnalyticsEvents.Count == 0)
            {
                return;
            }

            AnalyticsEvent[] bufferedEvents = _bufferedAnalyticsEvents.ToArray();
            _bufferedAnalyticsEvents.Clear();
            foreach (AnalyticsEvent analyticsEvent in bufferedEvents)
            {
                StartCoroutine(SendAnalyticsEvent(analyticsEvent));
            }
        }

        private UnityWebRequest CreatePostRequest(string url, string data)
        {
            const string applicationJson = "application/json";

            UnityWebRequest request = UnityWebRequest.Put(url, data);
            request.method = "POST";
            request.SetRequestHeader("Content-Type", applicationJson);

            return request;
        }

        internal static void SendUrl(string url)
        {
            _instance.StartCoroutine(SendUrlCoroutine(url));
        }

        private static IEnumerator SendUrlCoroutine(string url)
        {
            using UnityWebRequest request = UnityWebRequest.Get(url);
            yield return request.SendWebRequest();
        }

        private void AdjustGdprWisdomTracker()
        {
            if (_didTrackCCPA)
            {
                IronSource.Agent.setConsent(false);
            }
            else if (_didTrackGDPR)
            {
                IronSource.Agent.setConsent(true);
            }
        }

        private static long GetTotalMilliSeconds(DateTime dateTime)
        {
            TimeSpan timeSpan = dateTime.ToUniversalTime() - new DateTime(1970, 1, 1);
            return (long)timeSpan.TotalMilliseconds;
        }

        #endregion

        #region Web Views

        private const string UserStateStorageKey = "SupersonicWisdomUserState";
        private const long OneDayInSeconds = 86400L;
        private const int MaxConversionValue = 63;
        private const string WebViewsConfigKeys = "wisdomWebViews";
        internal const string CustomWebViewsConfigStorageKey = "CustomWebViewsConfig";
        private const string IsWebViewParamName = "isWebView";
        private const string LogParamName = "log";
        public const string ExtractedResourcesDirName = "Extracted";
        public const string AppIconResourceName = "AppIcon";
        internal const string UiShowComponentKey = "component";

        private static SwUserState _userState;

        internal static Dictionary<string, object> CustomUserState;
        internal static string CustomInstallDate;

        private static readonly SwNativeActionName[] BlockingNativeActions = new[]
        {
            SwNativeActionName.AdShow, SwNativeActionName.InterstitialShow, SwNativeActionName.Goto,
            SwNativeActionName.LoadingIn, SwNativeActionName.MrecIn, SwNativeActionName.OpenUi,
            SwNativeActionName.PrivacySettings, SwNativeActionName.ReleaseBlockers,
            SwNativeActionName.RequestAttAuthorization, SwNativeActionName.RvShow,
            SwNativeActionName.ShowBlocker
        };

        private static readonly ISwSupervisor StaticSupervisor;

        private SwWebViewsDetails _webViewsDetails;
        private SwSupervisorWebView _supervisorWebView;
        private SwUiWebView _idfaUiWebView;
        private SwUiWebView _privacyUiWebView;
        private SwAsyncWebViewTask _currentBlockingWebViewTask;
        private readonly List<SwWebView> _allWebViews = new List<SwWebView>();
        private readonly List<SwUiWebView> _uiWebViews = new List<SwUiWebView>();
        private readonly List<ISwSupervisor> _supervisors = new List<ISwSupervisor>();

        internal static bool IsIdfaTest;

        private delegate void OnUserStateChange(SwUserState newState, SwUserStateChangeReason reason);
        private static event OnUserStateChange OnUserStateChangeEvent;

        private static void AfterUserStateChangeInternal()
        {
            _instance.AfterUserStateChangeInternal(SwUserStateChangeReason.Unspecified);
        }

        private void AfterUserStateChangeInternal(SwUserStateChangeReason reason, bool silent = false)
        {
            _instance.RunCoroutine(_instance.SendUserState(reason, silent));
        }

        private void UpdateUserStateOnStartSession(bool isTest)
        {
            IsIdfaTest = isTest;
            SetUserState();
            AfterUserStateChangeInternal();
        }

        private void UpdateUserStateAfterImpressionSuccess(IronSourceImpressionData impData)
        {
        }

        private void NewUsersOnAwake()
        {
        }

        private void NewUserAfterLoad()
        {
        }

        private long CalculateCurrentAge()
        {
            try
            {
                DateTime date = DateTime.Now;
                DateTime dateTime = GetInstallDateTime();
                return (date.Ticks - dateTime.Ticks) / TimeSpan.TicksPerMillisecond;
            }
            catch (Exception e)
            {
                Log.Error(e.StackTrace);
            }

            return 0;
        }

        internal static SwAttAuthorizationStatus AppTrackingStatus
        {
            get => _instance.GetAttAuthorizationStatus();
            set { }
        }

        internal static void WaitForSeconds(float seconds, Action action)
        {
            _instance.RunCoroutine(WaitForSecondsInternal(seconds, action));
        }

        private static IEnumerator WaitForSecondsInternal(float seconds, Action callback)
        {
            yield return new WaitForSeconds(seconds);
            callback();
        }

        internal static float ConvertMillisToSeconds(long millis)
        {
            float result = millis / 1000f;
            return result;
        }

        private static string GetUnityVersion()
        {
            string version = Application.unityVersion.Replace(".", "_");
            string platformDefine = "UNITY_" + version;

            string releaseVersion = "";

            if (SystemInfo.operatingSystem == "IOS")
            {
                releaseVersion = platformDefine;
            }
            else
            {
                releaseVersion = platformDefine;
            }

            return releaseVersion;
        }

        private IEnumerator SetupWebViews()
        {
            if (_didRunSetupWebViews)
            {
                Log.Notice("Tried to run setupWebViews again");
                yield break;
            }
            _didRunSetupWebViews = true;

            Log.Notice($"Setup {SwConfig.WebViewsConfig.wisdomWebViews.Length} webviews");

            int requiredWebViewsCount = GameUsesConfig
                ? SwConfig.WebViewsConfig.wisdomWebViews.Length
                : DefaultWebViewsCount;

            for (int i = 0; i < requiredWebViewsCount; i++)
            {
                SwWebView webView = gameObject.AddComponent<SwWebView>();
                webView.name += "_" + i;
                _allWebViews.Add(webView);
            }
            
            MarkExecutingTask("Downloading web-views");

            yield return LoadAndWaitForAllWebViews();
            
            MarkExecutedTask("Downloading web-views");

            Log.Notice("Finished setupWebViews");

            if (!UiImplicitlyRequestedByScenes())
            {
                yield break;
            }

            switch (NativeSceneRequested)
            {
                case SwNativeScenes.SWWisdom1:
                    MarkExecutingTask($"UI Scene {SwNativeScenes.SWWisdom1.ToString()}");
                    yield return RequestActionFromSupervisor(
                        SwUserAction.ConsentCheck,
                        UserState
                            .WithEnabledConsentResponse(),
                        SwUserStateChangeReason.LegalCheck,
                        false);
                    MarkExecutedTask($"UI Scene {SwNativeScenes.SWWisdom1.ToString()}");
                    break;
                case SwNativeScenes.SWWisdom2:
                    yield return RequestActionFromSupervisor(
                        SwUserAction.ConsentChange,
                        UserState,
                        SwUserStateChangeReason.PrivacyButton,
                        false);
                    break;
                case SwNativeScenes.SWWisdom3:
                    MarkExecutingTask($"UI Scene {SwNativeScenes.SWWisdom3.ToString()}");
                    yield return RequestActionFromSupervisor(SwUserAction.OpenUi, UserState,
                        SwUserStateChangeReason.PrivacyButton, false);
                    MarkExecutedTask($"UI Scene {SwNativeScenes.SWWisdom3.ToString()}");
                    break;
            }

            NativeSceneRequested = SwNativeScenes.None;
        }

        private IEnumerator LoadAndWaitForAllWebViews()
        {
            MarkExecutingTask("Load and Wait For All WebViews");

            AdjustMidSessionGdprTracking();
            ClearWebViewCache();
            SideloadAllWebViews();
            yield return new WaitUntil(() => _allWebViews.TrueForAll(webView => webView.IsDidLoad));
            yield return new WaitUntil(() => _allWebViews.TrueForAll(webView => webView.IsContentReady));
            
            MarkExecutedTask("Load and Wait For All WebViews");
        }

        private void ClearWebViewCache()
        {
            WebViewConfig.DeleteCachedContent(WebViewHtmlFileName);
            string nextUriKey = $"{GetHttpUrl(DomainUrisConfig.GameCenterUrl)}/game-web-view/{{0}}";
            string currentUriKey =
                $"{GetHttpUrl(DomainUrisConfig.GameCenterUrl)}/game-web-view/{SwConfig.WebViewsConfig.id}";
            if (File.Exists(WebViewConfig.GetCachedContentPath(WebViewHtmlFileName)))
            {
                ConditionalAction(File.ReadAllText(WebViewConfig.GetCachedContentPath(WebViewHtmlFileName)),
                    value => value.Contains(nextUriKey) || value.Contains(currentUriKey),
                    value => WebViewConfig.DeleteCachedContent(WebViewHtmlFileName));
            }
        }

        private void SideloadAllWebViews()
        {
            var endpointBasedUris = SwConfig.WebViewsConfig.HasAnyEndpointValueConfigured();

            if (endpointBasedUris)
            {
                if (!SwConfig.SideloadWebViewsBasedOnEndpoints)
                {
                    throw new InvalidDataException(
                        $"Endpoint based URIs were received but {nameof(SwConfig.SideloadWebViewsBasedOnEndpoints)} is false. {nameof(SwConfig.SideloadWebViewsBasedOnEndpoints)} must be true to sideload using endpoints on iOS and Android.");
                }

                _idfaUiWebView.Load(SwConfig.WebViewsConfig.IdfaUri,
                    () => Application.OpenURL(SwConfig.WebViewsConfig.IdfaUri),
                    error => Log.Notice($"Failed to sideload {SwConfig.WebViewsConfig.IdfaUri}. {error}"));
                _uiWebViews.Add(_idfaUiWebView);

                _privacyUiWebView.Load(SwConfig.WebViewsConfig.PrivacyUiUri,
                    () => Application.OpenURL(SwConfig.WebViewsConfig.PrivacyUiUri),
                    error => Log.Notice($"Failed to sideload {SwConfig.WebViewsConfig.PrivacyUiUri}. {error}"));
                _uiWebViews.Add(_privacyUiWebView);

                _supervisorWebView.Load(SwConfig.WebViewsConfig.SupervisorUri,
                    () => Application.OpenURL(SwConfig.WebViewsConfig.SupervisorUri),
                    error => Log.Notice($"Failed to sideload {SwConfig.WebViewsConfig.SupervisorUri}. {error}"));
            }
            else
            {
                if (SwConfig.SideloadWebViewsBasedOnEndpoints)
                {
                    Log.Notice(
                        @"No endpoint based URIs were received but sideload is set to endpoints. Using internal URLs.");
                    _idfaUiWebView.Load(GetHttpsUrl(SwConfig.IdfaUiUrl),
                        () => Application.OpenURL(GetHttpsUrl(SwConfig.IdfaUiUrl)),
                        error => Log.Notice($"Failed to sideload {GetHttpsUrl(SwConfig.IdfaUiUrl)}. {error}"));
                    _uiWebViews.Add(_idfaUiWebView);

                    _privacyUiWebView.Load(GetHttpsUrl(SwConfig.PrivacyUiUrl),
                        () => Application.OpenURL(GetHttpsUrl(SwConfig.PrivacyUiUrl)),
                        error => Log.Notice($"Failed to sideload {GetHttpsUrl(SwConfig.PrivacyUiUrl)}. {error}"));
                    _uiWebViews.Add(_privacyUiWebView);

                    _supervisorWebView.Load(GetHttpsUrl(SwConfig.SupervisorUrl),
                        () => Application.OpenURL(GetHttpsUrl(SwConfig.SupervisorUrl)),
                        error => Log.Notice($"Failed to sideload {GetHttpsUrl(SwConfig.SupervisorUrl)}. {error}"));
                }
                else
                {
                    var uris = SwConfig.WebViewsConfig.GetGameCenterUris(_webViewsDetails.supervisorUrl,
                        new List<object> {_idfaUiWebView.Uri, _privacyUiWebView.Uri, _supervisorWebView.Uri});
                    Log.Notice(@"No endpoint based URIs were received. Sideloading using game-center.");
                    foreach (var uri in uris)
                    {
                        Log.Notice($"Sideloading {uri}");
                    }
                }
            }
        }

        private IEnumerator RunRequestAttAuthorizationNativeAction(SwNativeAction action, SwAsyncWebViewTask webViewTask)
        {
            string clickParameter = GetNativeActionParameter(action, ClickParameterName);
            if (clickParameter == RequestAuthorizationClick)
            {
                yield return RequestAttAuthorizationCoroutine();
                SwAttAuthorizationStatus attAuthorizationStatus = AppTrackingStatus;
                string attAuthorizationStatusString = attAuthorizationStatus.AuthorizationStatusCode();
                webViewTask.WebView.CallJavaScript(@"SupersonicWisdom.supervisor.idfaTestClick('" +
                                                   attAuthorizationStatusString + @"')");
            }

            _currentBlockingWebViewTask = null;
        }

        private static string GetNativeActionParameter(SwNativeAction action, string key, string defaultValue = "")
        {
            string value = null;
            bool hasValue = action.parameters != null && action.parameters.TryGetValue(key, out value);

            return hasValue ? value : defaultValue;
        }

        private static SwUiComponentName ParseUiComponentName(string name)
        {
            SwUiComponentName att = SwUiComponentName.IDFA;

            if (Enum.TryParse(name, out att))
            {
                return att;
            }

            return SwUiComponentName.Unknown;
        }

        public static Dictionary<string, string> DeserializeQueryString(string str)
        {
            string queryString = str.StartsWith(@"?") ? str.Substring(1) : str;
            Dictionary<string, string> dictionary = new Dictionary<string, string> { };
            foreach (string text in queryString.Split(new[] {'&'}))
            {
                string[] array = text.Split(new[] {'='});
                dictionary[array[0]] = array.Length > 1 ? UrlUtils.UnescapeUrlInternal(array[1]) : string.Empty;
            }

            return dictionary;
        }

        private SwUiWebView ResolveUiWebView(SwUiComponentName componentName)
        {
            SwUiWebView result;
            switch (componentName)
            {
                case SwUiComponentName.IDFA:
                case SwUiComponentName.PreIdfa:
                case SwUiComponentName.PreIdfaTest:
                    result = _idfaUiWebView;
                    break;
                case SwUiComponentName.GdprWisdom1:
                case SwUiComponentName.GdprWisdom2:
                    result = _privacyUiWebView;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return result;
        }

        private ISwSupervisor ResolveSupervisor(SwUserAction userAction, SwUserState newState, SwUserStateChangeReason reason, bool blocking)
        {
            ISwSupervisor result;
            if (IsAttAuthorizationMandatory)
            {
                result = StaticSupervisor;
            }
            else
            {
                ISwSupervisor swSupervisor = _supervisors.FirstOrDefault(supervisor => supervisor.Condition(
                    new SwSupervisorPayload
                    {
                        UserAction = userAction, UserState = newState, Reason = reason,
                        IsBlocking = blocking
                    }));

                result = swSupervisor ?? StaticSupervisor;
            }

            return result;
        }

        #endregion

        #region General

        private const string InstallTimeStorageKey = "SupersonicWisdomInstallTime";
        private const string InstallDateStorageKey = "SupersonicWisdomInstallDate";
        private const string CustomUuidStorageKey = "SupersonicWisdomCustomUuid";
        private const string GameObjectName = "SupersonicWisdom";
        public const float NATIVE_INITIALIZE_SESSION = 1f;
        public const float NATIVE_START_SESSION = 2f;
        public const float NATIVE_END_SESSION = 3f;

        private static SwSettings _settings;
        internal static SupersonicWisdom _instance;
        private static bool _hasInstance;
        private static bool _didInit;

        private string _installDate;
        private long _installDateInSeconds;
        private string _dateInSecondsFromPrefs;
        private string _dateFromPrefs;
        private DateTime _installDateTime;
        private bool _isNewUser;
        private string _customUuid;
        private string _unityVersion;
        internal SwCoroutineQueue CoroutineQueue;
        private string _bundleIdentifier;
        private string _lang;
        private string _country;
        private string _uuid;
        private string _sessionId;
        private string _platform;
        private string _gameId;
        private string _idfv;
        private SupersonicWisdomNative _wisdomNative;

        public static bool IsReady { get; private set; }

        public static bool IsBlocking { get; private set; }

        public bool IsNewUser => _isNewUser;

        private bool IsUserStateUpdateNeeded { get; set; }

        #endregion

        #region Data

        [Serializable]
        private class Ab
        {
            public string id;
            public string group;
            public string key;
            public string value;
        }

        private class AnalyticsEvent
        {
            public string EventName;
            public string Custom1;
            public string Custom2;
            public string Custom3;
            public string SessionId;
        }

        [Serializable]
        private class ConfigRequest
        {
            public string bundle;
            public string gameId;
            public string sysLang;
            public string os;
            public string osver;
            public string version;
            public string device;
            public string session;
            public string uuid;
            public string abid;
            public string isNew;
            public string apiVersion;
            public string sdkVersion;
            public long sdkVersionId;
        }

        [Serializable]
        private class ConsentEventDetails
        {
            public bool consent;
            public SwConsentOption[] options;
            public string bundle;
            public string uuid;
            public string session;
            public string sdkVersion;
            public string gameId;
            public bool doNotSell;
            public SwPrivacyPolicy policy;
        }

        [Serializable]
        private class EventDetails
        {
            public string bundle;
            public string apiKey;
            public string eventName;
            public string os;
            public string osVer;
            public string version;
            public string device;
            public string session;
            public string uuid;
            public string abId;
            public string custom1;
            public string custom2;
            public string custom3;
            public string sdkVersion;
            public string conversionData;
            public string installDate;
            public string abName;
            public string abVariant;
            public string idfv;
            public string gameId;
            public long sdkVersionId;
            public string feature;
            public long featureVersion;
            public EventDetailsExtra extra;
            public string eventId;
            public long clientTs;
            public string unityVersion;
            public string attStatus;
        }

        [Serializable]
        private class EventDetailsExtra
        {
            public string lang;
            public string country;
            public string batteryStatus;
            public string connection;
            public string brightness;
            public string memorySize;
            public string lowPowerModeEnabled;
            public string dpi;
            public string resolutionWidth;
            public string resolutionHeight;
        }

        [Serializable]
        private class IdfaTestPermissionDetails
        {
            public string title;
            public string message;
            public string approveText;
            public string declineText;
            public int style;
        }

        public delegate void OnCrossPromoReady(string format);

        [Serializable]
        internal class SwCrossPromoAsset
        {
            public string id;
            public string name;
            public string fileUrl;
            public string md5;
            public string impressionTracking;
            public string campaignId;
            public string campaignName;
            public string gameId;
            public string appId;
            public string clickTracking;
            public string format;
            public string cachePath;
            public bool isDownloading;
            public bool isSkipped;
            public Dictionary<string, string> afTrackingParameters;
        }

        [Serializable]
        internal class SwCrossPromoConfig
        {
            public SwCrossPromoDetails crossPromo;
        }

        [Serializable]
        internal class SwCrossPromoDetails
        {
            public SwCrossPromoAsset[] assets;
            public bool enabled;
            public bool shuffle;
            public int initialCacheSize;
            public int retries;
            public long retInterval;
        }

        private class SwFormatState
        {
            internal List<SwCrossPromoAsset> Assets;
            internal bool IsReady;
            internal bool DidStartDownload;
            internal string Format;
            internal Queue<SwCrossPromoAsset> Queue;
            internal SwCrossPromoAsset CurrentAsset;
        }

        [Serializable]
        private class SwWebViewsDetails
        {
            public string id;
            public string supervisorUrl;
            public string supervisorParams;
            public string idfaUiUrl;
            public string idfaUiParams;
            public string privacyUiUrl;
            public string privacyUiParams;
            public bool idfaTest;
            public long retInterval;
        }

        #endregion
    }
}
