/*
 * Click handler that shows a rewarded ad and raises the static OnRvAccept from the callback passed
 * to ShowRewardedAd.
 */
using System;
using UnityEngine;

namespace VELMELIX.UI.New
{
    public class ReviveRVButton : MonoBehaviour
    {
        public static event Action OnRvAccept;

        public void OnClick()
        {
            IronSourceMediation.Instance.ShowRewardedAd(() => OnRvAccept?.Invoke());
        }
    }
}
