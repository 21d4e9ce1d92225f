/*
 * Opens a panel loaded from Resources under the owner's transform. onOpen inspects it, and when it
 * returns true, the panel's ConfirmationPanel gets onConfirm.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace VELMELIX.UI
{
    public static class PopupExtensions
    {
        public static void Popup(this MonoBehaviour owner, string path, Func<GameObject, bool> onOpen, Action onConfirm)
        {
            var panel = (GameObject)Object.Instantiate(Resources.Load(path), owner.transform);
            if (onOpen(panel)) panel.GetComponent<ConfirmationPanel>().Open(onConfirm);
        }
    }
}
