/*
 * Collectible with a serialized colorBallIndex, exposed read-only.
 */
using UnityEngine;

namespace VELMELIX.Entity.Collectibles
{
    public class ColorCube : Collectible
    {
        [SerializeField] private int colorBallIndex;

        public int ColorBallIndex => colorBallIndex;
    }
}
