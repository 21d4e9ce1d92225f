/*
 * Gathers every IPassable on this object and its children once in Awake, and exposes them
 * read-only.
 */
using UnityEngine;

namespace VELMELIX.Entity.Passables
{
    public class PassableHolder : MonoBehaviour
    {
        public IPassable[] Passables { get; private set; }

        private void Awake()
        {
            Passables = GetComponentsInChildren<IPassable>();
        }
    }
}
