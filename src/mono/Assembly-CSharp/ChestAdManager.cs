/*
 * Shows a rewarded ad through IronSourceMediation, and when its callback runs, adds extra keys to
 * the ChestManager found at Awake.
 */
using UnityEngine;

public class ChestAdManager : MonoBehaviour
{
    private ChestManager chestManager;

    private void Awake()
    {
        chestManager = FindObjectOfType<ChestManager>();
    }


    public void ShowExtraKeyAdd()
    {
        IronSourceMediation.Instance.ShowRewardedAd(OnExtraKeysEventFinish);
    }

    private void OnExtraKeysEventFinish()
    {
        chestManager.AddExtraKeys();
    }
}
