/*
 * Records the most recently awakened instance as the static Instance; with several instances, the
 * last Awake wins.
 */
using UnityEngine;

namespace VELMELIX.Utility
{
    public class SetTargetStatus : MonoBehaviour
    {
        public static SetTargetStatus Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public void CreateNewSubscriber(IColorSelector colorSelector)
        {
        }
    }
}
