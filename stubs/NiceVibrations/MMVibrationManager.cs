// Stand-in for Nice Vibrations (MoreMountains, Lofelt): haptics on a device without a vibrator: each call is logged.
using UnityEngine;

public enum HapticTypes
{
    LightImpact
}

public static class MMVibrationManager
{
    /// <summary>
    /// Only logs the call and ignores the other arguments; unlike Nice Vibrations, no haptic is
    /// played on the device.
    /// </summary>
    public static void Haptic(HapticTypes type, bool defaultToRegularVibrate = false, MonoBehaviour coroutineSupport = null) =>
        Debug.Log($"MMVibrationManager.Haptic({type})");
}

namespace MoreMountains.NiceVibrations
{
}

namespace Lofelt.NiceVibrations
{
}
