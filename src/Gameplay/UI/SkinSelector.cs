/*
 * On card select, marks this card's sibling index InUse in UnlockManager group 1, then calls
 * Select on the SkinObject for the current lastType.
 */
using UnityEngine;

public class SkinSelector : MonoBehaviour
{
    public void OnCardSelect()
    {
        UnlockManager.instance.ChangeItemValue(1, transform.GetSiblingIndex(), Unlockable.UnlockableState.InUse);
        VELMELIX.UI.MaterialCollectionSkinController.Instance.GetSkinObject(UnlockManager.lastType).Select(transform.GetSiblingIndex());
    }
}
