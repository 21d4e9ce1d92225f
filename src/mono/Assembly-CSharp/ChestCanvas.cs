/*
 * Raises a static event with true when this object is enabled and false when it is disabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChestCanvas : MonoBehaviour
{
    public static event Action<bool> OnChestCanvasEnableOrDisable;

    private void OnEnable()
    {
        OnChestCanvasEnableOrDisable?.Invoke(true);
    }

    private void OnDisable()
    {
        OnChestCanvasEnableOrDisable?.Invoke(false);
    }
}
