// Stand-in for Supersonic Wisdom SDK: its settings, helpers, web views (local pages only), coroutine queue and native bridge.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UnityEngine;
using Application = UnityEngine.Device.Application;

namespace SupersonicWisdomSDK
{
    public static class SwConfig
    {
        public static readonly SwBlockersTimings ShowBlockersTimings = new SwBlockersTimings();
        public static readonly SwWebViewsConfig WebViewsConfig = new SwWebViewsConfig();
        public static string ConfigUrl = "config.wisdom-sdk.example/v2/config";
        public static string iOSAppID = SwSettings.iOSAppID;
        public static string Platform = "android";
        public static string IdfaUiUrl = "ui.wisdom-sdk.example/idfa";
        public static string PrivacyUiUrl = "ui.wisdom-sdk.example/privacy";
        public static string SupervisorUrl = "ui.wisdom-sdk.example/supervisor";
        public static bool SideloadWebViewsBasedOnEndpoints;
    }

    public class SwBlockersTimings
    {
        public bool AppStart;
    }

    public class SwWebViewsConfig
    {
        public string[] wisdomWebViews = new string[0];
        public string id = "default";
        public string IdfaUri, PrivacyUiUri, SupervisorUri;

        public bool HasAnyEndpointValueConfigured() => IdfaUri != null || PrivacyUiUri != null || SupervisorUri != null;

        public IEnumerable<string> GetGameCenterUris(string supervisorUrl, List<object> uris) =>
            uris.Select(uri => $"{DomainUrisConfig.GameCenterUrl}/game-web-view/{id}/{uri}");
    }

    public static class DomainUrisConfig
    {
        public static string GameCenterUrl = "game-center.wisdom-sdk.example";
    }

    public static class Log
    {
        public static void Notice(string message) => UnityEngine.Debug.Log("[SupersonicWisdom] " + message);

        public static void Event(string message) => UnityEngine.Debug.Log("[SupersonicWisdom] " + message);

        public static void Debug(string message) => UnityEngine.Debug.Log("[SupersonicWisdom] " + message);

        public static void Error(string message) => UnityEngine.Debug.LogError("[SupersonicWisdom] " + message);
    }

    public static class Core
    {
        public static readonly System.Random Random = new System.Random();

        public static long UnixTimestampSeconds => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        public static long UnixTimestampMilliseconds => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        /// <summary>
        /// Fixed values stand in for the device's language and locale, which the SDK reads from the
        /// system.
        /// </summary>
        public static string SystemLanguage => "en";

        public static string SystemLocale => "US";
    }

    public static class WebViewConfig
    {
        public static string GetCachedContentPath(string fileName) => Path.Combine(Application.persistentDataPath, fileName);

        public static void DeleteCachedContent(string fileName)
        {
            File.Delete(GetCachedContentPath(fileName));
        }
    }

    public static class Md5Util
    {
        public static string GetMd5HashFromFile(string path) => Convert.ToHexString(MD5.HashData(File.ReadAllBytes(path)));
    }

    public static class UrlUtils
    {
        public static string UnescapeUrlInternal(string s) => Uri.UnescapeDataString(s);
    }

    public static class SwExtensions
    {
        public static string ToSnakeCase(this string s) => Regex.Replace(s, "(?<=[a-z0-9])([A-Z])", "_$1").ToLowerInvariant();

        public static string ToCamelCase(this string s) => char.ToLowerInvariant(s[0]) + s.Substring(1);

        public static string Value(this Enum e) => Regex.Replace(e.GetType().Name, "^Sw|Event$|Type$", "") + e;

        public static string AuthorizationStatusCode(this SwAttAuthorizationStatus s) => ((int)s).ToString();

        public static SwAttAuthorizationStatus GetAttAuthorizationStatus(this string s, SwAttAuthorizationStatus defaultValue) =>
            int.TryParse(s, out int code) && Enum.IsDefined(typeof(SwAttAuthorizationStatus), code)
                ? (SwAttAuthorizationStatus)code
                : defaultValue;

        public static string GetUrl(this SwPrivacyPolicy p) => $"https://wisdom-sdk.example/privacy/{p.ToString().ToLowerInvariant()}";

        public static string PrettyPrint(this Dictionary<string, object> d) => JsonConvert.SerializeObject(d);

        public static int ParseInt(this object o) => Convert.ToInt32(o, CultureInfo.InvariantCulture);

        public static bool TryParseToJsonDictionary(this string s, out Dictionary<string, object> dict)
        {
            try
            {
                dict = JsonMapper.ToObject(s);
                return true;
            }
            catch (Exception)
            {
                dict = null;
                return false;
            }
        }
    }

    public class SwWebView : MonoBehaviour
    {
        /// <summary>
        /// Both flags are always true in this stub, though no page is ever loaded, unlike a real
        /// web view, which reports its load state.
        /// </summary>
        public bool IsDidLoad => true;

        public bool IsContentReady => true;

        public void CallJavaScript(string js)
        {
            UnityEngine.Debug.Log($"SwWebView {name}: {js}");
        }
    }

    public class SwUiWebView
    {
        public static SwUiWebView SwPrivacy { get; internal set; }

        public SwUiWebView(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; }

        public bool IsOpen { get; private set; }

        public void Load(string url, Action openInBrowser, Action<string> onError)
        {
            onError("no network");
        }

        public void Open(SwUiComponentName component)
        {
            IsOpen = true;
            UnityEngine.Debug.Log($"SwUiWebView: open {component} page of {Uri}");
        }

        public void Close()
        {
            IsOpen = false;
        }
    }

    public class SwSupervisorWebView
    {
        public SwSupervisorWebView(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; }

        public void Load(string url, Action openInBrowser, Action<string> onError)
        {
            onError("no network");
        }
    }

    public class SwAsyncWebViewTask
    {
        public SwWebView WebView;
    }

    public interface ISwSupervisor
    {
        bool Condition(SwSupervisorPayload payload);
    }

    public class SwSupervisorPayload
    {
        public SwUserAction UserAction { get; set; }

        public SwUserState UserState { get; set; }

        public SwUserStateChangeReason Reason { get; set; }

        public bool IsBlocking { get; set; }
    }

    public class SwCoroutineQueue
    {
        private readonly MonoBehaviour _host;
        private readonly Queue<Func<IEnumerator>> _queue = new Queue<Func<IEnumerator>>();
        private bool _running;

        public SwCoroutineQueue(MonoBehaviour host)
        {
            _host = host;
        }

        public void QueueEnqueue(OriginQueue origin, Func<IEnumerator> factory)
        {
            _queue.Enqueue(factory);
            if (!_running)
            {
                _host.StartCoroutine(Run());
            }
        }

        private IEnumerator Run()
        {
            _running = true;
            while (_queue.Count > 0)
            {
                yield return _queue.Dequeue()();
            }

            _running = false;
        }
    }

    public class SwDevtools
    {
        public void Update()
        {
        }

        public void Open()
        {
            UnityEngine.Debug.Log("SwDevtools: open");
        }

        public void Close()
        {
            UnityEngine.Debug.Log("SwDevtools: close");
        }
    }

    public class SwBlockingSimulator
    {
        public bool IsTestMode() => false;

        public void SimulateBlockers()
        {
        }

        public bool IsFeedbackNeeded() => false;

        public bool IsUserActionSimulated(SwUserAction action) => false;
    }

    public class SupersonicWisdomNative
    {
        /// <summary>
        /// Both checks always return false in this stub, without the native call that queries the
        /// device.
        /// </summary>
        public bool crossPromoIsInstalled(string gameId, string json) => false;

        public bool crossPromoHasContent(string format, string json) => false;
    }

    public class SwCrossPromo : MonoBehaviour
    {
        public void HidePromoObject()
        {
            gameObject.SetActive(false);
        }
    }
}

namespace SupersonicWisdomSDK.NativeSDK
{
    public class SupersonicWisdom
    {
        public static SupersonicWisdom Instance { get; } = new SupersonicWisdom();

        /// <summary>
        /// Always false in this stub, with no native SDK behind it.
        /// </summary>
        public bool IsLive() => false;
    }
}

namespace SupersonicWisdomSDK.NativeSDK.Communication
{
}

namespace SupersonicWisdomSDK.NativeSDK.Events
{
}
