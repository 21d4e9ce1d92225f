/*
 * Click handler that raises the static OnRvDecline event; static subscribers stay registered
 * across scenes until removed.
 */
using System;
using UnityEngine;

namespace VELMELIX.UI.New
{
    public class ReviveNoButton : MonoBehaviour
    {
        public static event Action OnRvDecline;

        public void OnClick()
        {
            OnRvDecline?.Invoke();
        }
    }
}
