// Stand-in for Supersonic Wisdom SDK: the missing parts of SupersonicWisdom: start-up, user state, config, supervisor and web views, offline.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Application = UnityEngine.Device.Application;

namespace SupersonicWisdomSDK
{
    public partial class SupersonicWisdom
    {
        private const string AFInAppEventNameLevelAchieved = "af_level_achieved";
        private const string AFInAppEventParameterLevel = "af_level";
        private const int AppsFlyerAchievedLevelFrequency = 5;
        private const string DidLoadEventSuffix = "DidLoad";
        private const string UnityIPHCrossPromoFileNameSuffix = ".download";
        private const string CrossPromoFileExtension = ".mp4";
        private const string CrossPromoCachedFolderName = "cross-promo";
        private const string WisdomSdkVersion = "7.6.0";
        private const int DefaultWebViewsCount = 3;
        private const string WebViewHtmlFileName = "wisdom-web-view.html";
        private const string ClickParameterName = "click";

        private static bool _shouldGAReportEvents;
        private static SwUiComponentName _uiComponent;
        private bool _didInitCoroutineQueue;
        private bool _didCallLoadRemoteConfig;
        private bool _didRunInitMain;
        private bool _didRunSetupWebViews;
        private bool _didTrackCCPA;
        private bool _didTrackGDPR;
        private long _buildInLevel;
        private SwInitialConfig _initialSwConfig;

        public static SwApi Api { get; } = new SwApi();

        private static bool DidInitializeIronSource => _instance._didRunInitIronSource;

        private static string CurrentTimelineEventType { get; set; }

        private SwUserState UserState => _userState;

        private SwCoroutineQueue CoroutineCoordinator => CoroutineQueue;

        private bool EnableDebug => false;

        private string UserId => _uuid;

        private string SessionId => _sessionId;

        private long LevelNo => _buildInLevel;

        private bool GameUsesConfig => false;

        private Dictionary<string, object> AppsFlyerData { get; set; }

        private Dictionary<string, object> UserConfig { get; set; }

        private int NumberOfMergeOperations { get; set; }

        private string GlobalCustom01 { get; set; }

        private SwNativeScenes NativeSceneRequested { get; set; }

        private void Awake()
        {
            _instance = this;
            _hasInstance = true;
            _didInit = false;
            IsReady = false;
            IsIdfaTest = false;
            CustomUserState = new Dictionary<string, object>();
            _settings = new SwSettings();
            _wisdomNative = new SupersonicWisdomNative();
            _crossPromoDetails = new SwCrossPromoDetails { assets = new SwCrossPromoAsset[0] };
            _webViewsDetails = new SwWebViewsDetails();
            _idfaUiWebView = new SwUiWebView(SwConfig.IdfaUiUrl);
            _privacyUiWebView = SwUiWebView.SwPrivacy = new SwUiWebView(SwConfig.PrivacyUiUrl);
            _supervisorWebView = new SwSupervisorWebView(SwConfig.SupervisorUrl);
            _privacyPolicy = SwPrivacyPolicy.WebView;
            _consentDetails = ConsentDetails.Load(ConsentStorageKey);
            _uuid = PlayerPrefs.GetString(CustomUuidStorageKey, Guid.NewGuid().ToString());
            PlayerPrefs.SetString(CustomUuidStorageKey, _uuid);
            _sessionId = Guid.NewGuid().ToString();
            _isNewUser = !PlayerPrefs.HasKey(InstallTimeStorageKey);
            _installDateInSeconds = long.Parse(PlayerPrefs.GetString(InstallTimeStorageKey, Core.UnixTimestampSeconds.ToString()));
            PlayerPrefs.SetString(InstallTimeStorageKey, _installDateInSeconds.ToString());
            _installDateTime = DateTimeOffset.FromUnixTimeSeconds(_installDateInSeconds).LocalDateTime;
            _initialSwConfig = new SwInitialConfig(PlayerPrefs.GetString(ConfigStorageKey, ""));
            Config = new Dictionary<string, object>();
            _userState = new SwUserState(SwAttAuthorizationStatus.NotDetermined, false, 0, false, true, false, false);
            SetUserState();
            OnIOSTrackingAuthorizationChangeEvent -= OnAttAuthorizationChange;
            OnIOSTrackingAuthorizationChangeEvent += OnAttAuthorizationChange;
            InitBlockingSimulator();
            CoroutineQueue = new SwCoroutineQueue(this);
            _didInitCoroutineQueue = true;
            InitCrossPromo();
            if (IsThirdPartyInitAllowedBeforeRemoteConfig())
            {
                InitThirdParties();
            }

            StartSession(true);
            _didCallLoadRemoteConfig = true;
            StartCoroutine(LoadRemoteConfig());
        }

        public void onConversionDataFail(string error)
        {
            TrackAppsFlyerConversionDataFail(error);
        }

        private static void OnAttAuthorizationChange(SwAttAuthorizationStatus status)
        {
            _userState.attStatus = status;
            _instance.SetUserState();
        }

        private void InitThirdParties()
        {
            if (_didInit)
            {
                return;
            }

            _didInit = true;
            InitAppsFlyer();
            InitFacebook();
            StartCoroutine(InitFirebase());
            InitIronSource();
        }

        private void SetUserState()
        {
            SwUserState previous = _userState;
            _userState = new SwUserState(AppTrackingStatus, DidInitializeIronSource, CalculateCurrentAge(), false,
                IsAttAuthorizationRequired, false, IsIdfaTest)
            {
                consentNeeded = _consentDetails.region != null,
                IsGdpr = _consentDetails.region == "gdpr",
                IsCcpa = _consentDetails.region == "ccpa",
                isPrivacyPolicyMobileGameStats = previous.isPrivacyPolicyMobileGameStats
            };
            _userState.isSellingDisabled = IsSellingDisabled();
        }

        private SwAttAuthorizationStatus GetAttAuthorizationStatus() => _userState.attStatus;

        private Coroutine RunCoroutine(IEnumerator routine) => StartCoroutine(routine);

        private IEnumerator ShowNotificationFeedback(SwUserStateChangeReason reason)
        {
            Log.Debug($"No blocker or feedback to show for {reason}");
            yield break;
        }

        private static void UpdateUiComponent(SwUiComponentName component)
        {
            _uiComponent = component;
            Log.Debug($"UI component {component}");
        }

        private IEnumerator RequestActionFromSupervisor(SwUserAction action, SwUserState state,
            SwUserStateChangeReason reason, bool blocking, Action<SwSupervisorRequestStatus, object> callback = null)
        {
            Log.Notice($"Supervisor: {action} for {reason}{(blocking ? ", blocking" : "")}");
            if (action == SwUserAction.OpenUi)
            {
                // In this stub no supervisor is asked. Only SwUserAction.OpenUi has an effect: it
                // opens the privacy page for the current UI component. The routine then waits one
                // frame and always reports Success with null data; state, reason and blocking only
                // shape the log line.
                _privacyUiWebView.Open(_uiComponent);
            }

            yield return null;
            callback?.Invoke(SwSupervisorRequestStatus.Success, null);
        }

        /// <summary>
        /// Unlike the SDK, which passes the user state to its web views, this stub sends nothing
        /// and only logs the reason when silent is false.
        /// </summary>
        private IEnumerator SendUserState(SwUserStateChangeReason reason, bool silent)
        {
            if (!silent)
            {
                Log.Debug($"User state sent to the web views: {reason}");
            }

            yield break;
        }

        private void NativeAction(SwUserAction action, SwUserState state, SwUserStateChangeReason reason)
        {
            Log.Notice($"Native action {action} for {reason}");
        }

        private static void ShowTemporaryIdfaTestWebPage()
        {
            _instance._idfaUiWebView.Open(SwUiComponentName.PreIdfaTest);
        }

        private static void ShowTemporaryWebPage()
        {
            _instance._idfaUiWebView.Open(_uiComponent);
        }

        private static void ClosePrivacyWebPage()
        {
            _instance._idfaUiWebView.Close();
            _instance._privacyUiWebView.Close();
        }

        private double WebViewResponseSeconds(string component) => 2;

        private static SwIdfaEvent CopyIdfaEvent(SwIdfaEvent source, bool isResponse)
        {
            SwIdfaEvent copy = JsonConvert.DeserializeObject<SwIdfaEvent>(JsonConvert.SerializeObject(source));
            copy.event_name += isResponse ? "Response" : "";
            return copy;
        }

        private void SidelineWebViewsIfNeeded()
        {
            if (!_didRunSetupWebViews)
            {
                RunCoroutine(SetupWebViews());
            }
        }

        private static string GetCrossPromoGameAreaTimelineEventType() => "GameArea";

        private long ProcessLongValue(object value) => Convert.ToInt64(value, CultureInfo.InvariantCulture);

        private bool? ProcessBoolValue(object value) =>
            value is bool b ? b : bool.TryParse(value?.ToString(), out bool parsed) ? parsed : (bool?)null;

        private void RemoveConfigKey(string key)
        {
            Config.Remove(key);
        }

        private void MarkExecutingTask(string name)
        {
            Log.Debug($"Executing task {name}");
        }

        private void MarkExecutedTask(string name)
        {
            Log.Debug($"Executed task {name}");
        }

        private void ShowCrossPromo()
        {
            Log.Notice("Show cross promo");
        }

        private void ShowFallbackNextProgression()
        {
            Log.Notice("No cross promo: next progression");
        }

        private void OnLevelCompletedLogic(long level, string levelName, bool isCrossPromo)
        {
            _buildInLevel = level;
        }

        private double InitWaitForNewProgressionAndCheckReadinessSeconds() => 1;

        private IEnumerator WaitForNewProgressionAndCheckReadiness(Action onReadinessCheck, Action onFirstInterstitial)
        {
            yield return null;
            onReadinessCheck();
        }

        private bool UiImplicitlyRequestedByScenes() => NativeSceneRequested != SwNativeScenes.None;

        private void ResetChoiceSet()
        {
            Log.Debug("Consent choice set reset");
        }

        private Ab GetAbVariant() =>
            _abValue == null ? null : new Ab { id = _abId, group = _group, key = _abKey, value = _abValue };

        private static string GetHttpUrl(string url) => "http://" + url;

        private string GetHttpsUrl(string url) => url.StartsWith("http") ? url : "https://" + url;

        private void SetUserData()
        {
            Log.Notice($"Firebase user {UserId}");
        }

        private void IronSourceLog(string message)
        {
            Log.Debug($"IronSource: {message}");
        }

        private void AdjustFbNetworkAdvertiserTracking()
        {
            Log.Event($"Adjust Facebook network advertiser tracking: {IsAdvertisingTrackingEnabled()}");
        }

        private void UpdateUserStateAfterImpression(SwAdType adType)
        {
            Log.Notice($"Impression {adType}");
            SetUserState();
        }

        private string GetAbId() => _abId;

        private static int GetSdkVersion() => 7600;

        private void SetInitialRemoteConfigTestInformation()
        {
            Log.Notice($"A/B test {_abId}, group {_group}");
        }

        private void SetInitialRemoteConfigTestInformationFromCache()
        {
            DoesAbTestExistInConfig(_initialSwConfig.Config);
            SetInitialRemoteConfigTestInformation();
        }

        private void SetInitialRemoteConfigTestInformationFromWeb()
        {
            SetInitialRemoteConfigTestInformation();
        }

        private void SetConfigWithSource(Dictionary<string, object> config, bool gameUsesConfig, ConfigContentSource source)
        {
            Config = new Dictionary<string, object>(config ?? new Dictionary<string, object>());
            Log.Notice($"Config from {source}: {Config.PrettyPrint()}");
        }

        private void OnSetAdaHandling()
        {
            Log.Debug("ADA handling set");
        }

        private void OnRemoteConfigReady(SwRemoteConfigError error)
        {
            Log.Notice($"Loaded, remote config error: {error}");
            OnLoadedEvent?.Invoke(error == SwRemoteConfigError.None, error);
        }

        private void WisdomRemoteConfig(SwRemoteConfigError error)
        {
            InitMainIfNeeded(error);
        }

        private void InitMainIfNeeded(SwRemoteConfigError error)
        {
            if (_didRunInitMain)
            {
                return;
            }

            _didRunInitMain = true;
            InitThirdParties();
            RunCoroutine(NotifyGameStartInternal());
            IsReady = true;
            Log.Notice("Ready");
            OnReadyEvent?.Invoke();
        }

        private IEnumerable<string> CachedSwRemoteConfigs() =>
            Directory.Exists(Application.persistentDataPath)
                ? Directory.GetFiles(Application.persistentDataPath, "sw-config-*.json")
                : new string[0];

        private bool IsPrimarySourceRemote() => true;

        private string GetRemoteConfigCacheFile() =>
            Path.Combine(Application.persistentDataPath, $"sw-config-{Core.UnixTimestampMilliseconds}.json");

        private bool HasConsentConfig(IReadOnlyDictionary<string, object> config) => config.ContainsKey(ConsentKey);

        private bool ContainsAbTestV1(IReadOnlyDictionary<string, object> config) =>
            config.TryGetValue(AbKey, out object ab) &&
            ((ab as ArrayList)?.Cast<object>().FirstOrDefault() ?? ab) is Dictionary<string, object> dict &&
            dict.ContainsKey(AbNamePropertyNameV1);

        private bool ContainsAbTests(IReadOnlyDictionary<string, object> config) =>
            config.ContainsKey(AbKey) && !ContainsAbTestV1(config);

        /// <summary>
        /// The SDK checks the calling thread; this stub always answers true.
        /// </summary>
        private bool GetIsMainThread() => true;

        private string ToIsoString(DateTime date) =>
            date.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

        private DateTime GetInstallDateTime() => _installDateTime;

        private string GetEventId() => Guid.NewGuid().ToString();

        /// <summary>
        /// A fixed "false" stands in for the device's low-power state.
        /// </summary>
        private string LowPowerModeReport() => "false";

        private void AdjustMidSessionGdprTracking()
        {
            Log.Event($"Adjust mid-session GDPR tracking: {IsAdvertisingTrackingEnabled()}");
        }

        private void ConditionalAction(string value, Func<string, bool> condition, Action<string> action)
        {
            if (condition(value))
            {
                action(value);
            }
        }
    }

    public class SwApi
    {
        public void AddOnReadyListener(SupersonicWisdom.OnReady listener)
        {
            SupersonicWisdom.OnReadyEvent += listener;
        }

        public void AddOnLoadedListener(SupersonicWisdom.OnLoaded listener)
        {
            SupersonicWisdom.OnLoadedEvent += listener;
        }
    }
}
