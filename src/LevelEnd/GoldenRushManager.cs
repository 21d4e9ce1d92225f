/*
 * Awake stores this as Instance, giving other code one access point to the corridor controller and
 * outro UI references.
 */
using UnityEngine;

namespace VELMELIX.GoldenRush
{
    public class GoldenRushManager : MonoBehaviour
    {
        public static GoldenRushManager Instance { get; private set; }

        public GoldenCorridorController goldenCorridorController;
        public UIGoldenStageOutro uiGoldenStageOutro;

        private void Awake()
        {
            Instance = this;
        }
    }
}
