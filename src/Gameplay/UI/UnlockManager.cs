/*
 * Keeps the unlocked and in-use state of three kinds of cosmetic items (skins, collectables and
 * colors) and mirrors it into SaveLoad.savedGame. Start loads each kind from Resources, sorts it
 * by unlockLevel with the highest first, and copies saved unlocked flags onto it. It then marks
 * the last-used item and selects the matching card under skinMain, collectableMain or colorMain.
 * Finally it raises OnSaveDataHandled. Throughout, the integer type 1, 2 or 3 means skins,
 * collectables or colors. The saved lastUsed indices are positions in these sorted arrays and also
 * child positions under the card parents, so both orders must agree. Within this class, only
 * ChangeItemValue changes an item's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class UnlockManager : MonoBehaviour
{
    public static UnlockManager instance;

    [Header("Objects")] private float levelFillAmount;

    /// <summary>
    /// Index into leftImages and rightImages for ReturnImage. This class only ever sets it to 0, in
    /// HandleLists.
    /// </summary>
    private int unlockLevelIndex;
    [SerializeField] private Sprite[] leftImages;
    [SerializeField] private Sprite[] rightImages;
    [SerializeField, Header("Panel Main")] private GameObject skinMain;
    [SerializeField] private GameObject collectableMain;
    [SerializeField] private GameObject colorMain;
    private SkinObject[] skins;
    private CollectableObject[] collectables;
    private ColorChange[] colors;

    /// <summary>
    /// Set to Premium only when SelectPremiumSkin finds a locked premium skin.
    /// </summary>
    public static SkinType lastType { get; private set; }

    /// <summary>
    /// Set to true by SelectPremiumSkin on every path and not reset in this class.
    /// </summary>
    public bool selectedSkinRV;

    /// <summary>
    /// Carries the array positions of the last-used skin and collectable. It is raised once, at the
    /// end of Start.
    /// </summary>
    public static event Action<int, int> OnSaveDataHandled;

    private void Awake()
    {
        instance = this;
    }

    private void LoadContent()
    {
        skins = Resources.LoadAll<SkinObject>("Blobs");
        collectables = Resources.LoadAll<CollectableObject>("Collectables");
        colors = Resources.LoadAll<ColorChange>("Colors");
    }

    private void Start()
    {
        LoadContent();

        // OrderBy then Reverse puts the highest unlockLevel first, for example levels 0, 5, 10
        // become 10, 5, 0. This must run before the Load calls, because saved indices refer to
        // this order.
        skins = skins.OrderBy(x => x.unlockLevel).Reverse().ToArray();
        collectables = collectables.OrderBy(x => x.unlockLevel).Reverse().ToArray();
        colors = colors.OrderBy(x => x.unlockLevel).Reverse().ToArray();

        LoadSkinData();
        LoadCollectableData();
        LoadColorData();
        // Calls this class's parameterless SendMessage, not Unity's Component.SendMessage, whose
        // overloads take a method name.
        SendMessage();
    }

    public void HandleAllLists()
    {
        HandleLists(1);
        HandleLists(2);
        HandleLists(3);
    }

    private void SendMessage()
    {
        // IndexOf on the same array returns the position it was given, so the first argument
        // equals lastUsedSkinIndex when that index is in range.
        OnSaveDataHandled?.Invoke(GetCharacterSkinIndex(skins[SaveLoad.savedGame.lastUsedSkinIndex]), GetUsedCollectibleSkinIndex());
    }

    /// <summary>
    /// Maps a type code to that kind's saved last-used index. Any other code gives 0.
    /// </summary>
    private int GetSaveIndex(int index)
    {
        return index switch
        {
            1 => SaveLoad.savedGame.lastUsedSkinIndex,
            2 => SaveLoad.savedGame.lastUsedCollectableIndex,
            3 => SaveLoad.savedGame.lastUsedColorIndex,
            _ => 0
        };
    }

    public void HandleLists(int type)
    {
        // Only saved indices 0 to 5 are handled, so with an index of 6 or more nothing is marked
        // InUse. For example, type 2 with lastUsedCollectableIndex 3 runs ChangeItemValue(2, 3,
        // InUse). Index 0 also resets unlockLevelIndex.
        Action action = GetSaveIndex(type) switch
        {
                0 => (Action)(() =>
                {
                    ChangeItemValue(type,0, Unlockable.UnlockableState.InUse);
                    unlockLevelIndex = 0;
                }),
                1 => () => ChangeItemValue(type,1, Unlockable.UnlockableState.InUse),
                2 => () => ChangeItemValue(type,2, Unlockable.UnlockableState.InUse),
                3 => () => ChangeItemValue(type,3, Unlockable.UnlockableState.InUse),
                4 => () => ChangeItemValue(type,4, Unlockable.UnlockableState.InUse),
                5 => () => ChangeItemValue(type,5, Unlockable.UnlockableState.InUse),
                _ => null
        };

        action?.Invoke();
    }

    /// <summary>
    /// Each of the three save methods writes the whole sorted array for its kind.
    /// </summary>
    public void SaveSkinData()
    {
        SaveLoad.SaveSkins(skins);
    }

    public void SaveCollectableData()
    {
        SaveLoad.SaveCollectables(collectables);
    }

    public void SaveColorData()
    {
        SaveLoad.SaveColors(colors);
    }

    public void LoadSkinData()
    {
        var defaultState = Resources.LoadAll<SkinObject>("Blobs");
        var savedArray = SaveLoad.LoadSkins();
        // An empty save is treated as a first run: the sorted skins are stored, the last-used skin
        // is marked InUse and its card is selected.
        if (savedArray.Length == 0)
        {
            Debug.Log("SAVESKINLENGTHZERO");
            SaveLoad.SaveSkins(skins);
            Debug.Log(SaveLoad.savedGame.lastUsedSkinIndex + " SAVESKIN LAST");
            HandleLists(1);
            // The child order under skinMain must match the skins array. An index past the child
            // count makes GetChild fail.
            skinMain.transform.GetChild(SaveLoad.savedGame.lastUsedSkinIndex).GetComponent<SkinSelector>().OnCardSelect();
        }
        else
        {
            // Copies saved unlocked flags onto the loaded assets by matching SkinName, comparing
            // only pairs whose flags differ. Each copy writes savedArray back to SaveLoad.
            for (int i = 0; i < skins.Length; i++)
            {
                for (int j = 0; j < savedArray.Length; j++)
                {
                    if (skins[i].unlocked != savedArray[j].unlocked)
                    {
                        if (skins[i].SkinName == savedArray[j].SkinName)
                        {
                            skins[i].unlocked = savedArray[j].unlocked;
                            SaveLoad.SaveSkins(savedArray);
                        }
                    }
                }
            }
            Debug.Log(SaveLoad.savedGame.lastUsedSkinIndex + " SAVESKIN LAST LAST");
            // HandleLists is re-run here only when the saved index is 0; for other indices this
            // method leaves item states as loaded.
            if (SaveLoad.savedGame.lastUsedSkinIndex == 0) HandleLists(1);
            skinMain.transform.GetChild(SaveLoad.savedGame.lastUsedSkinIndex).GetComponent<SkinSelector>().OnCardSelect();
        }
    }

    public void LoadCollectableData()
    {
        var defaultState = Resources.LoadAll<CollectableObject>("Collectables");
        var savedArray = SaveLoad.LoadCollectables();
        // Same flow as LoadSkinData, with collectables matched by ReturnName().
        if (savedArray.Length == 0)
        {
            SaveLoad.SaveCollectables(collectables);
            HandleLists(2);
            collectableMain.transform.GetChild(SaveLoad.savedGame.lastUsedCollectableIndex).GetComponent<CollectableSelector>().OnCardSelect();
        }
        else
        {
            for (int i = 0; i < collectables.Length; i++)
            {
                for (int j = 0; j < savedArray.Length; j++)
                {
                    if (collectables[i].unlocked != savedArray[j].unlocked)
                    {
                        if (collectables[i].ReturnName() == savedArray[j].ReturnName())
                        {
                            collectables[i].unlocked = savedArray[j].unlocked;
                            SaveLoad.SaveCollectables(savedArray);
                        }
                    }
                }
            }
            if (SaveLoad.savedGame.lastUsedCollectableIndex == 0) HandleLists(2);
            collectableMain.transform.GetChild(SaveLoad.savedGame.lastUsedCollectableIndex).GetComponent<CollectableSelector>().OnCardSelect();
        }
    }

    public void LoadColorData()
    {
        var defaultState = Resources.LoadAll<ColorChange>("Colors");
        var savedArray = SaveLoad.LoadColors();
        // Same flow again for colors, also matched by ReturnName().
        if (savedArray.Length == 0)
        {
            SaveLoad.SaveColors(colors);
            HandleLists(3);
            colorMain.transform.GetChild(SaveLoad.savedGame.lastUsedColorIndex).GetComponent<ColorSelector>().OnCardSelect();
        }
        else
        {
            for (int i = 0; i < colors.Length; i++)
            {
                for (int j = 0; j < savedArray.Length; j++)
                {
                    if (colors[i].unlocked != savedArray[j].unlocked)
                    {
                        if (colors[i].ReturnName() == savedArray[j].ReturnName())
                        {
                            colors[i].unlocked = savedArray[j].unlocked;
                            SaveLoad.SaveColors(savedArray);
                        }
                    }
                }
            }
            if (SaveLoad.savedGame.lastUsedColorIndex == 0) HandleLists(3);
            colorMain.transform.GetChild(SaveLoad.savedGame.lastUsedColorIndex).GetComponent<ColorSelector>().OnCardSelect();
        }
    }

    /// <summary>
    /// Resets all three kinds whatever type is passed: each last-used index becomes 0 with state
    /// Unlocked, it saves, then HandleAllLists marks item 0 of each kind InUse.
    /// </summary>
    public void ClearList(int type)
    {
        SaveLoad.savedGame.lastSkinState = (int)Unlockable.UnlockableState.Unlocked;
        SaveLoad.savedGame.lastUsedSkinIndex = 0;
        SaveLoad.savedGame.lastCollectableState = (int)Unlockable.UnlockableState.Unlocked;
        SaveLoad.savedGame.lastUsedCollectableIndex = 0;
        SaveLoad.savedGame.lastColorState = (int)Unlockable.UnlockableState.Unlocked;
        SaveLoad.savedGame.lastUsedColorIndex = 0;
        SaveLoad.Save();
        HandleAllLists();
    }

    /// <summary>
    /// For InUse, the previous item is set to Unlocked, the index is stored, the new item is set
    /// back to InUse, and the state is recorded and saved. For example, with lastUsedSkinIndex 2,
    /// calling (1, 4, InUse) unlocks skins[2], stores 4 and makes skins[4] InUse. Offscreen only
    /// logs and does not save. Any other state records the current last-used item's state and
    /// saves. A type outside 1 to 3 does nothing.
    /// </summary>
    public void ChangeItemValue(int type, int index, Unlockable.UnlockableState us)
    {
        switch (type)
        {
            case 1:
                skins[index].state = us;
                if (skins[index].state == Unlockable.UnlockableState.InUse)
                {
                    skins[SaveLoad.savedGame.lastUsedSkinIndex].state = Unlockable.UnlockableState.Unlocked;
                    SaveLoad.savedGame.lastSkinState = (int)skins[SaveLoad.savedGame.lastUsedSkinIndex].state;
                    SaveLoad.savedGame.lastUsedSkinIndex = index;
                    // Needed when index already equals the last-used index: the step above has
                    // just set this same item to Unlocked.
                    skins[index].state = us;
                    SaveLoad.savedGame.lastSkinState = (int)skins[SaveLoad.savedGame.lastUsedSkinIndex].state;
                    SaveLoad.Save();
                }
                else if (skins[index].state == Unlockable.UnlockableState.Offscreen) Debug.Log("Offscreen#Skin");
                else
                {
                    SaveLoad.savedGame.lastSkinState = (int)skins[SaveLoad.savedGame.lastUsedSkinIndex].state;
                    SaveLoad.Save();
                }

                break;
            case 2:
                collectables[index].state = us;
                if (collectables[index].state == Unlockable.UnlockableState.InUse)
                {
                    collectables[SaveLoad.savedGame.lastUsedCollectableIndex].state = Unlockable.UnlockableState.Unlocked;
                    SaveLoad.savedGame.lastCollectableState = (int)collectables[SaveLoad.savedGame.lastUsedCollectableIndex].state;
                    SaveLoad.savedGame.lastUsedCollectableIndex = index;
                    collectables[index].state = us;
                    SaveLoad.savedGame.lastCollectableState = (int)collectables[SaveLoad.savedGame.lastUsedCollectableIndex].state;
                    SaveLoad.Save();
                }
                else if (collectables[index].state == Unlockable.UnlockableState.Offscreen) Debug.Log("Offscreen#Collect");
                else
                {
                    SaveLoad.savedGame.lastCollectableState = (int)collectables[SaveLoad.savedGame.lastUsedCollectableIndex].state;
                    SaveLoad.Save();
                }

                break;
            case 3:
                colors[index].state = us;
                if (colors[index].state == Unlockable.UnlockableState.InUse)
                {
                    colors[SaveLoad.savedGame.lastUsedColorIndex].state = Unlockable.UnlockableState.Unlocked;
                    SaveLoad.savedGame.lastColorState = (int)colors[SaveLoad.savedGame.lastUsedColorIndex].state;
                    SaveLoad.savedGame.lastUsedColorIndex = index;
                    colors[index].state = us;
                    SaveLoad.savedGame.lastColorState = (int)colors[SaveLoad.savedGame.lastUsedColorIndex].state;
                    SaveLoad.Save();
                }
                else if (colors[index].state == Unlockable.UnlockableState.Offscreen) Debug.Log("Offscreen#Color");
                else
                {
                    SaveLoad.savedGame.lastColorState = (int)colors[SaveLoad.savedGame.lastUsedColorIndex].state;
                    SaveLoad.Save();
                }

                break;
        }
    }

    /// <summary>
    /// Scans from the end of the array down to index 1, which is lowest unlockLevel first, and
    /// never index 0. The first locked premium skin wins. Otherwise a random locked skin is chosen,
    /// or card 0 if every skin is unlocked.
    /// </summary>
    public void SelectPremiumSkin()
    {
        for (int i = skins.Length - 1; i > 0; i--)
        {
            if (!skins[i].unlocked && skins[i].premiumSkin)
            {
                skinMain.transform.GetChild(i).GetComponent<SkinSelector>().OnCardSelect();
                lastType = SkinType.Premium;
                selectedSkinRV = true;
                return;
            }
        }
    
        List<int> closestSkins = new List<int>();
    
        for (int i = skins.Length - 1; i > 0; i--)
        {
            if (!skins[i].unlocked)
            {
                closestSkins.Add(i);
            }
        }
    
        if (closestSkins.Count == 0)
        {
            skinMain.transform.GetChild(0).GetComponent<SkinSelector>().OnCardSelect();
        }
        else
        {
            // The integer Random.Range excludes its upper bound, so every entry in closestSkins
            // can be picked.
            int skinIndex = closestSkins[Random.Range(0, closestSkins.Count)];
            skinMain.transform.GetChild(skinIndex).GetComponent<SkinSelector>().OnCardSelect(); 
        }
        selectedSkinRV = true;
    }

    /// <summary>
    /// skin must be an element of skins. Otherwise IndexOf returns -1 and GetChild fails.
    /// </summary>
    public void ClaimSkin(SkinObject skin)
    {
        skin.unlocked = true;
        SaveSkinData();
        skinMain.transform.GetChild(GetCharacterSkinIndex(skin)).GetComponent<SkinSelector>().OnCardSelect();
    }

    public Sprite ReturnImage(bool left)
    {
        return left ? leftImages[unlockLevelIndex] : rightImages[unlockLevelIndex];
    }

    public SkinObject GetSkinObject(int index)
    {
        // index is a type code, not a position. GetSkinObject(1) returns the last-used skin, and
        // other codes borrow another kind's saved index or 0.
        return skins[GetSaveIndex(index)];
    }

    public CollectableObject GetCollectableObject(int index)
    {
        return collectables[GetSaveIndex(index)];
    }

    public SkinObject GetLockedSkin(int lastUnclaimed)
    {
        // Requests past the end return the last skin, which has the lowest unlockLevel.
        return lastUnclaimed >= skins.Length ? skins[^1] : skins[lastUnclaimed];
    }

    public int GetSkinCount()
    {
        return skins.Length;
    }

    public CollectableObject GetLockedCollectable()
    {
        // Returns the collectable after the one in use, wrapping around. With 4 collectables and
        // index 3 in use, it returns collectables[0].
        return collectables[(GetUsedCollectibleSkinIndex() + 1) % collectables.Length];
    }

    public int GetUsedCollectibleSkinIndex()
    {
        return GetCollectibleIndex(collectables[SaveLoad.savedGame.lastUsedCollectableIndex]);
    }

    public int GetCollectibleIndex(CollectableObject collectable)
    {
        return System.Array.IndexOf(collectables, collectable);
    }

    public void GetUsedCharacterSkinIndex()
    {
        GetCharacterSkinIndex(skins[SaveLoad.savedGame.lastUsedSkinIndex]);
    }

    public int GetCharacterSkinIndex(SkinObject skin)
    {
        return System.Array.IndexOf(skins, skin);
    }

    public int GetCharacterColorIndex()
    {
        // Returns lastUsedColorIndex itself whenever that color asset appears only once in the
        // array.
        return System.Array.IndexOf(colors, colors[SaveLoad.savedGame.lastUsedColorIndex]);
    }
}
