/*
 * Component carrying an AtlasHolderSO Color and a Go method that receives the level-end behaviour.
 */
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class ObjectiveFx : MonoBehaviour
    {
        public AtlasHolderSO Color { get; set; }

        public void Go(MainLevelEndBehaviour levelEnd)
        {
        }
    }
}
