/*
 * MonoBehaviour with no members of its own.
 */
using UnityEngine;

namespace VELMELIX.Entity.Collectibles
{
    public class AICollectibleMover : MonoBehaviour
    {
    }
}
