/*
 * On card select, sets the entry at this card's sibling index in UnlockManager group 3 to InUse,
 * so reordering cards changes which entry is picked.
 */
using UnityEngine;

public class ColorSelector : MonoBehaviour
{
    public void OnCardSelect()
    {
        UnlockManager.instance.ChangeItemValue(3, transform.GetSiblingIndex(), Unlockable.UnlockableState.InUse);
    }
}
