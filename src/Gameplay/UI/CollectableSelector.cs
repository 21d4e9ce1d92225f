/*
 * On card select, sets the entry at this card's sibling index in UnlockManager group 2 to InUse,
 * so card order must match item order.
 */
using UnityEngine;

public class CollectableSelector : MonoBehaviour
{
    public void OnCardSelect()
    {
        UnlockManager.instance.ChangeItemValue(2, transform.GetSiblingIndex(), Unlockable.UnlockableState.InUse);
    }
}
