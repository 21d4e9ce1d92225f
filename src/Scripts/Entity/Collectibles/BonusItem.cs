/*
 * Component with a nested Type enum and a serialized integer exposed read-only as Sost.
 */
using UnityEngine;

namespace VELMELIX.Entity.Collectibles
{
    public class BonusItem : MonoBehaviour
    {
        public enum Type
        {
            Collectible
        }

        [SerializeField] private int sost;

        public int Sost => sost;
    }
}
