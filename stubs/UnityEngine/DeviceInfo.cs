// Stand-in for Unity (device queries the SDK makes): an offline phone-sized device, application facts and JsonUtility.
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum BatteryStatus
    {
        Unknown,
        Charging,
        Discharging,
        NotCharging,
        Full
    }

    /// <summary>
    /// Every value here is fixed, unlike Unity, which reports the running device.
    /// </summary>
    public static class SystemInfo
    {
        public static BatteryStatus batteryStatus => BatteryStatus.Unknown;

        public static int systemMemorySize => 4096;

        public static string deviceModel => "Stand-in device";

        public static string operatingSystem => "Android OS";
    }

    public static class Screen
    {
        public static float brightness { get; set; } = 1f;

        public static float dpi => 440f;

        public static int width => 1080;

        public static int height => 1920;
    }

    /// <summary>
    /// This uses Json.NET, which also writes public properties; Unity's JsonUtility writes only
    /// serializable fields.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }
}

namespace UnityEngine.Device
{
    public static class Application
    {
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;

        public static string identifier => "com.velmelix.colorbridgerace";

        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ColorBridgeRace")).FullName;

        public static string unityVersion => "2021.3.16f1";

        public static string version => "1.0";

        public static void OpenURL(string url) => Debug.Log($"Application.OpenURL({url})");
    }
}
