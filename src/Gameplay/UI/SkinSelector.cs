using UnityEngine;

public class SkinSelector : MonoBehaviour
{
    public void OnCardSelect()
    {
        UnlockManager.instance.ChangeItemValue(1, transform.GetSiblingIndex(), Unlockable.UnlockableState.InUse);
        UnlockManager.instance.GetSkinObject(1).Select(transform.GetSiblingIndex());
    }
}
