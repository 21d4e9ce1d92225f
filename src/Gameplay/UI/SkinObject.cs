/*
 * Unlockable skin asset with display data. Select raises OnSkinChange with the given index and
 * UnlockManager's current lastType.
 */
using System;
using UnityEngine;

public class SkinObject : Unlockable
{
    public string SkinName;
    public bool premiumSkin;
    public Vector2 SkinDropProgress;
    public Sprite SkinSprite;
    public GameObject SkinHolderObj;

    public event Action<int, SkinType> OnSkinChange;

    public void Select(int index) => OnSkinChange?.Invoke(index, UnlockManager.lastType);
}
