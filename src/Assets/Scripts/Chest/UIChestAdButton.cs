/*
 * Starts the ad coroutine anew every time the button is enabled.
 */
using UnityEngine;

public partial class UIChestAdButton : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(AdRoutine());
    }
}
