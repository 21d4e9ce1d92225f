// Stand-in for the Play Install Referrer service: without the Play Store no UTM parameter arrives; the request is logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public class InstallReferrerManager
{
    public static InstallReferrerManager Instance { get; } = new InstallReferrerManager();

    public void RequestUtmParams(List<KeyValuePair<string, Action<string>>> requests) =>
        Debug.Log($"InstallReferrerManager.RequestUtmParams({requests.Count}): no install referrer");
}
