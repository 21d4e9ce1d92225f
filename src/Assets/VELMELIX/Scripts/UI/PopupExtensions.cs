using System;
using UnityEngine;

namespace VELMELIX.UI
{
    public static class PopupExtensions
    {
        public static void Popup(this MonoBehaviour owner, string path, Func<GameObject, bool> onOpen, Action onConfirm)
        {
        }
    }
}
