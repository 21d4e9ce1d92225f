/*
 * Draws the key counter as a row of icons that follow ChestManager's key count while enabled.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIChestKeyLayout : MonoBehaviour
{
    [SerializeField] private ChestManager chestManager;
    [SerializeField] private Sprite filledKey;
    [SerializeField] private Sprite emptyKey;
    Image[] keyIcons;
    
    private void Start()
    {
        // Takes every Image under this object, in hierarchy order.
        keyIcons = GetComponentsInChildren<Image>();
    }

    private void OnEnable()
    {
        chestManager.OnKeyAmountChanged += OnKeyAmountChanged;
    }

    private void OnDisable()
    {
        chestManager.OnKeyAmountChanged -= OnKeyAmountChanged;
    }

    private void OnKeyAmountChanged(int keyAmount)
    {
        for (int i = 0; i < keyIcons.Length; i++)
        {
            // The first keyAmount icons are filled: with 2 keys and 3 icons, icons 0 and 1 show
            // filled and icon 2 shows empty.
            keyIcons[i].sprite = keyAmount > i ? filledKey : emptyKey;
        }
    }
}
