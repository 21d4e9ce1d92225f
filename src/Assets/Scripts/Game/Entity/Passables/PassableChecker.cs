using System;
using UnityEngine;

namespace VELMELIX.Entity.Passables
{
    public class PassableChecker : MonoBehaviour
    {
        public static event Action<int> OnStageDone;

        private int _passedCount;
        private IPassable[] Passables { get; set; }

        private void Start()
        {
        }

        private void CheckIsDoneOnPass(Color c)
        {
        }

        public static void OnPlayerPassLastStage()
        {
        }
    }
}
