/*
 * Singleton set in Awake that declares an int-valued OnCollectibleChange event, which only this
 * class can raise.
 */
using System;
using UnityEngine;

namespace VELMELIX.Managers
{
    public class PoolEntity : MonoBehaviour
    {
        public static PoolEntity Instance { get; private set; }

        public event Action<int> OnCollectibleChange;

        private void Awake()
        {
            Instance = this;
        }
    }
}
