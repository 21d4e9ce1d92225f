// Stand-in for the Unity Ads wrapper: no ad is ever loaded, so Show reports the failure.
using System;
using UnityEngine;

public class UnityAdsManager
{
    public static UnityAdsManager Instance { get; } = new UnityAdsManager();

    public void Show(Action<string> onShown, Action onFailed)
    {
        Debug.Log("UnityAdsManager.Show(): no ad loaded");
        onFailed?.Invoke();
    }
}
