/*
 * Component holding a serialized characterHolder Transform for other code to use.
 */
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class LevelMotionEngine : MonoBehaviour
    {
        public Transform characterHolder;
    }
}
