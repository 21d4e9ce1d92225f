/*
 * Counts the pass events raised by every IPassable on this object and its children. Once the count
 * equals the number found, it raises the static stage-done event with this object's sibling index.
 */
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
            Passables = GetComponentsInChildren<IPassable>();
            // The foreach casts each IPassable to PassableBase, so every child passable must
            // derive from it or subscription throws InvalidCastException.
            foreach (PassableBase passable in Passables)
                passable.OnPass += CheckIsDoneOnPass;
        }

        private void CheckIsDoneOnPass(Color c)
        {
            // Each event adds one to the count, whichever passable raised it, and the event fires
            // only on the exact match.
            if (++_passedCount == Passables.Length)
                OnStageDone?.Invoke(transform.GetSiblingIndex());
        }

        public static void OnPlayerPassLastStage()
        {
        }
    }
}
