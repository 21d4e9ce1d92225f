/*
 * Singleton holding the shop's skin list; Awake restores each skin's SkinDropProgress.x from
 * PlayerPrefs keyed by SkinName, keeping the current value when no key exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopTabHolder : MonoBehaviour
{
    public static ShopTabHolder Instance { get; private set; }

    public List<SkinObject> skinList = new List<SkinObject>();

    private void Awake()
    {
        Instance = this;
        foreach (var skin in skinList) skin.SkinDropProgress.x = PlayerPrefs.GetFloat(skin.SkinName, skin.SkinDropProgress.x);
    }

    public int GetTabCount() => skinList.Count;
}
