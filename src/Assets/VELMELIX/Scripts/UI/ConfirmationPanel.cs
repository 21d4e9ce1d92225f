/*
 * One-shot panel: Open stores a confirm callback, and Answer runs it on yes, then destroys the
 * panel either way.
 */
using System;
using UnityEngine;

namespace VELMELIX.UI
{
    public class ConfirmationPanel : MonoBehaviour
    {
        private Action onConfirm;

        public void Open(Action confirm) => onConfirm = confirm;

        public void Answer(bool yes)
        {
            if (yes) onConfirm?.Invoke();
            Destroy(gameObject);
        }
    }
}
