/*
 * Component holding a serialized float exposed read-only as XMultiplier.
 */
using UnityEngine;

namespace VELMELIX.Entity.Collectibles
{
    public class WhileLerpCollectiblesLastChildEnd : MonoBehaviour
    {
        [SerializeField] private float xMultiplier;

        public float XMultiplier => xMultiplier;
    }
}
