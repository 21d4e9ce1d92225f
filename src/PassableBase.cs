/*
 * Base for objects a character can cross. Start collects the child collectible placers,
 * initializes each with this object's color and a bonus flag, and sorts them by distance from the
 * entry reference. It then builds PassableInformation from the nearest placer and lets subclasses
 * style themselves in SetOthers. Characters call CheckCanPass on trigger enter, and Pass raises
 * OnPass with the crossing color.
 */
using System;
using VELMELIX.DataHolders;
using System.Linq;
using VELMELIX.Constants;
using VELMELIX.Entity.Collectibles.Placers;
using VELMELIX.Entity.Environment;
using VELMELIX.Utility;
using UnityEngine;
using UnityEngine.Serialization;

namespace VELMELIX.Entity.Passables
{
    public abstract class PassableBase : MonoBehaviour, IPassable, IColliderIgnorer, IPassableInfoHolder
    {
        public ICollectiblePositionHolder _area { get; private set; }
        [SerializeField] private Collider mainCollider;
        [SerializeField] private Transform passRefference;
        [SerializeField] private bool isBonus;
        public event Action<Color> OnPass;
        private ICollectiblePlacer[] _placers;
        public PassableInformation PassableInformation { get; private set; }
        [SerializeField] private Transform inRef;

        private void Start()
        {
            ICollectiblePositionHolder[] areas = GetComponentsInChildren<ICollectiblePositionHolder>();
            Color c = GetComponent<IColorSetter>().color;
			// Needs at least one child ICollectiblePositionHolder; only the first is kept and
			// shared with every placer.
			_area = areas[0];

            _placers = GetComponentsInChildren<ICollectiblePlacer>();
            for (int i = 0; i < _placers.Length; i++)
            {
                // A placer is bonus when the whole passable is bonus or when it sits within 150
                // units of the pass reference. For example, a placer 100 units away is bonus even
                // when isBonus is false.
                bool isBonusStatus = (isBonus || Vector3.Distance(passRefference.position, _placers[i].transform.position) < 150) ? true : false;
                _placers[i].Init(c, isBonusStatus);
                _placers[i]._area = _area;
            }

            // Sorts by ascending distance to inRef, so _placers.First() below is the placer
            // closest to the entry.
            Array.Sort(_placers, (a, b) => Vector3.Distance(a.transform.position, inRef.position).CompareTo(Vector3.Distance(b.transform.position, inRef.position)));
            PassableInformation = new PassableInformation(mainCollider, passRefference.position, _placers.First().transform);
            SetOthers(c);
        }

        protected abstract void SetOthers(Color c);

        /// <summary> Check character's requirements if it can pass through and control if has already interactede  </summary>
        public bool CheckCanPass(Vector3 forward, Collider other, Color c, bool hasInteractedAlready)
        {
            // Passes only on a first contact, only when the placers offer some availability for
            // the color, and only when the character's forward differs from this object's forward
            // by more than 120 degrees. Facing straight back at 180 degrees passes; 90 degrees
            // does not.
            return hasInteractedAlready == false && Availability(c) > 0 && Vector3.Angle(forward, transform.forward) > 120;
        }

        public void ColliderIgnorer(Collider other, bool shouldIgnore)
        {
            if(shouldIgnore)
                Physics.IgnoreCollision(mainCollider, other);
        }

        /// <summary>
        /// Availability is the sum over every placer, so any single placer with a positive share
        /// makes the total positive.
        /// </summary>
        public float Availability(Color c) => _placers.Select(k => k.Availability(c)).Sum();

        public void Pass(Color c) => OnPass?.Invoke(c);

        [SerializeField] private float height;
        [SerializeField] private Controllers.Playables.PlayerStageType type;
        [SerializeField] private Controllers.Playables.StageData stageData;

        public float Height => height;
        public Controllers.Playables.PlayerStageType Type => type;
        public Controllers.Playables.StageData StageData => stageData;
    }
}
