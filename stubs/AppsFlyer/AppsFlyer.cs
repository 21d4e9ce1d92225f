// Stand-in for AppsFlyer (AppsFlyerSDK): attribution calls are logged; offline, conversion data fails.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AppsFlyerSDK
{
    public static class AppsFlyer
    {
        private static IAppsFlyerConversionData _conversionListener;

        public static void setIsDebug(bool shouldEnable) => Debug.Log($"AppsFlyer.setIsDebug({shouldEnable})");

        public static void setAppID(string appID) => Debug.Log($"AppsFlyer.setAppID({appID})");

        public static void initSDK(string devKey, string appID, MonoBehaviour gameObject)
        {
            _conversionListener = gameObject as IAppsFlyerConversionData;
            Debug.Log($"AppsFlyer.initSDK({devKey}, {appID})");
        }

        public static void setCustomerUserID(string id) => Debug.Log($"AppsFlyer.setCustomerUserID({id})");

        public static void setConsentData(AppsFlyerConsent consent) =>
            Debug.Log($"AppsFlyer.setConsentData(gdpr: {consent.isUserSubjectToGDPR}, consent: {consent.hasConsentForDataUsage})");

        /// <summary>
        /// This stub only logs, then reports conversion failure at once with a fixed error, unlike
        /// AppsFlyer, which starts the SDK and reports conversion data from its servers later.
        /// </summary>
        public static void startSDK()
        {
            Debug.Log("AppsFlyer.startSDK()");
            _conversionListener?.onConversionDataFail("{\"error\":\"no network\"}");
        }

        public static void anonymizeUser(bool shouldAnonymizeUser) => Debug.Log($"AppsFlyer.anonymizeUser({shouldAnonymizeUser})");

        public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) =>
            Debug.Log($"AppsFlyer.trackRichEvent({eventName}, {string.Join(", ", eventValues.Select(kv => kv.Key + "=" + kv.Value))})");
    }

    public class AppsFlyerConsent
    {
        public readonly bool isUserSubjectToGDPR;
        public readonly bool hasConsentForDataUsage;

        public AppsFlyerConsent(bool isUserSubjectToGDPR, bool hasConsentForDataUsage)
        {
            this.isUserSubjectToGDPR = isUserSubjectToGDPR;
            this.hasConsentForDataUsage = hasConsentForDataUsage;
        }
    }

    public interface IAppsFlyerConversionData
    {
        void onConversionDataFail(string error);
    }

    public class AppsFlyerTrackerCallbacks
    {
    }

    public class AppsFlyerRequestEventArgs : EventArgs
    {
        public string requestURL;
        public int statusCode;
        public string errorDescription;
    }
}
