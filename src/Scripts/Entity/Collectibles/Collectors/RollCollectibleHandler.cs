/*
 * Component with a public BreakBalls method.
 */
using UnityEngine;

namespace VELMELIX.Entity.Collectibles.Collectors
{
    public class RollCollectibleHandler : MonoBehaviour
    {
        public void BreakBalls()
        {
        }
    }
}
