/*
 * Coroutine part of UIChestAdButton that keeps the button disabled until a rewarded ad is
 * available.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class UIChestAdButton
{
    private IEnumerator AdRoutine()
    {
        var button = GetComponent<Button>();
        button.interactable = false;
        // WaitUntil checks the condition once per frame.
        yield return new WaitUntil(IronSourceMediation.IsRewardAvailable);
        button.interactable = true;
    }
}
