/*
 * Component that declares no fields or methods.
 */
using UnityEngine;

namespace VELMELIX.Entity.Collectibles.Managers
{
    public class PoolCarrier : MonoBehaviour
    {
    }
}
