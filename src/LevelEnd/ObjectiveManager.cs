/*
 * Awake stores this as Instance so other code can reach the serialized fx GameObject.
 */
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class ObjectiveManager : MonoBehaviour
    {
        public static ObjectiveManager Instance { get; private set; }

        public GameObject fx;

        private void Awake()
        {
            Instance = this;
        }
    }
}
