/*
 * Finds the first IPassable on this object or its children in Awake, and forwards that passable's
 * information through the trigger interface.
 */
using UnityEngine;

namespace VELMELIX.Entity.Passables
{
    public class PassableTrigger : MonoBehaviour, IPassableTrigger
    {
        public IPassable Passable { get; private set; }

        private void Awake()
        {
            Passable = GetComponentInChildren<IPassable>();
        }

        /// <summary>
        /// Reading this before Awake, or with no IPassable found, dereferences null.
        /// </summary>
        public PassableInformation PassableInformation => Passable.PassableInformation;
    }
}
