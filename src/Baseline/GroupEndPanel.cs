/*
 * Declares a static event for when the currency reward opens.
 */
using System;
using UnityEngine;

public class GroupEndPanel : MonoBehaviour
{
    public static event Action OnCurrencyRewardOpen;
}
