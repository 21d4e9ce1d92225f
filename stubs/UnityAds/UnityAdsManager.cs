// Stand-in for the Unity Ads wrapper: no ad is loaded unless a test's SetAdAvailable call says so; with none, Show reports the failure.
using System;
using UnityEngine;

public class UnityAdsManager
{
    private static bool _adAvailable;

    public static UnityAdsManager Instance { get; } = new UnityAdsManager();

    public static void SetAdAvailable(bool available) => _adAvailable = available;

    public void Show(Action<string> onShown, Action onFailed)
    {
        Debug.Log($"UnityAdsManager.Show(): {(_adAvailable ? "completed" : "no ad loaded")}");
        if (!_adAvailable)
        {
            onFailed?.Invoke();
            return;
        }

        _adAvailable = false;
        onShown?.Invoke("completed");
    }
}
