using System;
using UnityEngine;

namespace VELMELIX.Entity
{
    public class PlayerMovementController : MonoBehaviour
    {
        public static PlayerMovementController Instance { get; private set; }

        public event Action OnMovementStart;

        private void Awake()
        {
            Instance = this;
        }
    }
}
