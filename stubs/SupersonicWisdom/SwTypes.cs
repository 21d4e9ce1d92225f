// Stand-in for Supersonic Wisdom SDK: its enums, user state, consent and event records.
using System;
using System.Collections.Generic;
using System.Linq;
using AppsFlyerSDK;
using Newtonsoft.Json;
using UnityEngine;

namespace SupersonicWisdomSDK
{
    public enum SwAttAuthorizationStatus { NotDetermined, Restricted, Denied, Authorized }

    public enum SwUiComponentName { Unknown, IDFA, PreIdfa, PreIdfaTest, GdprWisdom1, GdprWisdom2, PrivacyPolicy, DoNotSell }

    public enum SwUserStateChangeReason { Unspecified, AppStart, AttAuthorizationRequest, LegalCheck, LevelCompleted, LevelFailed, LevelUpdate, PrivacyButton, UiDetermined }

    public enum SwUserAction { RequestAttAuthorization, Goto, LoadingIn, MrecIn, LevelEnd, LevelFailed, OpenUi, ConsentCheck, ConsentChange }

    public enum SwRemoteConfigError { None, NetworkError, HttpError, BadResponse }

    public enum SwConsentOption { advertising, analytics, marketing, do_not_sell }

    public enum SwNativeActionName { AdShow, InterstitialShow, Goto, LoadingIn, MrecIn, OpenUi, PrivacySettings, ReleaseBlockers, RequestAttAuthorization, RvShow, ShowBlocker }

    public enum SwNativeScenes { None, SWWisdom1, SWWisdom2, SWWisdom3 }

    public enum SwSessionEvent { Start, Resume, End, Pause }

    public enum SwProgressEvent { Start, Complete }

    public enum SwDesignEvent { NewConv, ConsequentConvDetail }

    public enum SwUIEvent { Load }

    public enum SwAdType { Interstitial, RewardedVideo }

    public enum SwAdEvent { Show, Click }

    public enum SwPrivacyPolicy { Gdpr, WebView, IAB }

    public enum SwSupervisorRequestStatus { Success, Error }

    public enum SwIdfaPreFlowEvent { }

    public enum ConfigContentSource { Cache, ServerRequest }

    public enum OriginQueue { Client_Instance }

    public class SwAppsFlyerConsent
    {
        public enum ConsentStatus { GdprFirstSave = 1, CcpaFirstSave = 2 }
    }

    public class SwUserState
    {
        public SwAttAuthorizationStatus attStatus;
        public bool didInitializeIronSource;
        public long currentAge;
        public bool isSellingDisabled;
        public bool isAttAuthorizationRequired;
        public bool consentResponse;
        public bool isIdfaTest;
        public bool isPrivacyPolicyMobileGameStats;
        public bool consentNeeded, IsGdpr, IsCcpa, EnableCrossPromo, OfferNext;
        public int conversionValue;
        public SwUserStateChangeReason reason;
        public SwSupervisorState supervisor = new SwSupervisorState();

        public SwUserState(SwAttAuthorizationStatus att, bool didInitializeIronSource, long currentAge,
            bool isSellingDisabled, bool isAttAuthorizationRequired, bool consentResponse, bool isIdfaTest)
        {
            attStatus = att;
            this.didInitializeIronSource = didInitializeIronSource;
            this.currentAge = currentAge;
            this.isSellingDisabled = isSellingDisabled;
            this.isAttAuthorizationRequired = isAttAuthorizationRequired;
            this.consentResponse = consentResponse;
            this.isIdfaTest = isIdfaTest;
        }

        public SwUserState WithUpdateForReason(SwUserStateChangeReason reason)
        {
            SwUserState state = (SwUserState)MemberwiseClone();
            state.reason = reason;
            return state;
        }

        public SwUserState WithEnabledConsentResponse()
        {
            SwUserState state = (SwUserState)MemberwiseClone();
            state.consentResponse = true;
            return state;
        }

        public SwUserState WithExtendedProperties(bool isPrivacyPolicyMobileGameStats)
        {
            SwUserState state = (SwUserState)MemberwiseClone();
            state.isPrivacyPolicyMobileGameStats = isPrivacyPolicyMobileGameStats;
            return state;
        }

        public string ToJson() => JsonConvert.SerializeObject(this);
    }

    public class SwSupervisorState
    {
        public List<SwNativeAction> actions = new List<SwNativeAction>();
    }

    public class SwNativeAction
    {
        public string name;
        public IDictionary<string, string> parameters;
    }

    public class ConsentDetails
    {
        public string region;
        public SwConsentOption[] options = new SwConsentOption[0];
        public int status;
        private string _storageKey;

        public SwConsentOption[] ChosenOptions => options;

        public SwAppsFlyerConsent.ConsentStatus ConsentStatusFlag => (SwAppsFlyerConsent.ConsentStatus)status;

        public AppsFlyerConsent AppsFlyerConsentData =>
            new AppsFlyerConsent(region == "gdpr", region != "gdpr" || options.Contains(SwConsentOption.advertising));

        public SwConsentEvent SwConsentEvent =>
            new SwConsentEvent { region = region, options = options.Select(o => o.ToString()).ToArray() };

        public static ConsentDetails Load(string storageKey)
        {
            string json = PlayerPrefs.GetString(storageKey, "");
            ConsentDetails details = json == "" ? new ConsentDetails() : JsonConvert.DeserializeObject<ConsentDetails>(json);
            details._storageKey = storageKey;
            return details;
        }

        public void SetGdprPreferences(SwConsentOption[] chosenOptions)
        {
            options = chosenOptions ?? options;
            Save(SwAppsFlyerConsent.ConsentStatus.GdprFirstSave);
        }

        public void SetCcpaPreferences(bool? doNotSell)
        {
            options = doNotSell == true ? new[] { SwConsentOption.do_not_sell } : new SwConsentOption[0];
            Save(SwAppsFlyerConsent.ConsentStatus.CcpaFirstSave);
        }

        private void Save(SwAppsFlyerConsent.ConsentStatus saved)
        {
            status |= (int)saved;
            PlayerPrefs.SetString(_storageKey, JsonConvert.SerializeObject(new { region, options = options.Select(o => o.ToString()), status }));
        }
    }

    public class Consent
    {
        public string type;

        public static Consent CreateFromDict(Dictionary<string, object> dict) =>
            dict != null && dict.TryGetValue("type", out object type) ? new Consent { type = type?.ToString() } : null;
    }

    [Serializable]
    public class SwConsentEvent
    {
        public string region;
        public string[] options;
    }

    [Serializable]
    public class SwIdfaEvent
    {
        public string event_name, event_type, cross_promo_campaign_id, cross_promo_content_id, component_name, click, goto_destination, name, title, message, approve_text, decline_text;
        public bool production;
    }

    [Serializable]
    public class SwPreIdfaEvent
    {
        public string event_name, event_type, cross_promo_campaign_id, cross_promo_content_id, component_name, id, time;
        public bool production;
    }

    [Serializable]
    public class SwEvent
    {
        public string event_name, event_type, custom1, custom2;
        public bool production;
    }

    [Serializable]
    public class SwCrossPromoEvent
    {
        public string cross_promo_content_id, cross_promo_campaign_id, is_cached, event_name, error, event_type, auto_handling_version;
        public bool production;
    }

    public class SwInitialConfig
    {
        public bool DidDownloadRemoteConfig;
        public string ApplyWith;
        public string ResponseForInit;
        public long InstallSecInJson;
        public Dictionary<string, object> Config;

        public SwInitialConfig(string cachedConfig)
        {
            ApplyWith = cachedConfig.TryParseToJsonDictionary(out Config) ? "cached config" : "local defaults";
            Config = Config ?? new Dictionary<string, object>();
        }
    }

    public class SwSettings
    {
        public static string iOSAppID = "1000000000";
    }

    public class SwInAppPurchaseValidator
    {
    }
}
