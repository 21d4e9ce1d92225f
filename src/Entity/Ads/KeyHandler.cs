/*
 * Gathers every ChestUnlocker child on Awake and counts their key pickups. Once all keys are
 * taken, it spawns the chest prefab and saves the current level as the last level where a key was
 * taken.
 */
namespace VELMELIX.Entity.Ads
{
using Data;
using UnityEngine;

public class KeyHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject chestPrefab;
    private int keyCount;
    private ChestUnlocker[] unlockers;

    private void Awake()
    {
        unlockers = GetComponentsInChildren<ChestUnlocker>();
        foreach (var unlocker in unlockers)
        {
            unlocker.Init();
            unlocker.OnKeyTook += OnKeyTook;
        }
    }

    private void UnlockRandomIfNeeded()
    {
        // The equality means the chest spawns only on the final key.
        if (keyCount == unlockers.Length)
        {
            Instantiate(chestPrefab, transform);
            Save.SaveSystem.LastKeyTookLevelIndex = Save.SaveSystem.Level;
        }
    }

    private void OnKeyTook()
    {
        keyCount++;
        UnlockRandomIfNeeded();
    }
}
}
