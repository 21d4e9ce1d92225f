/*
 * Click handler that raises the static OnRevive event with true.
 */
using System;
using UnityEngine;

namespace VELMELIX.UI.New
{
    public class Reviver : MonoBehaviour
    {
        public static event Action<bool> OnRevive;

        public void OnClick()
        {
            OnRevive?.Invoke(true);
        }
    }
}
