/*
 * Serializable description of one stage, with its number, required height and type, linked to the
 * stage after it.
 */
using System;
using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    [Serializable]
    public class StageData
    {
        [SerializeField] private int stage;
        [SerializeField] private float requiredHeight;
        [SerializeField] private PlayerStageType type;
        [SerializeField] private StageData nextStageData;

        public int Stage => stage;
        public float RequiredHeight => requiredHeight;
        public PlayerStageType Type => type;

        /// <summary>
        /// Returns the linked next stage; calling it in turn follows the chain.
        /// </summary>
        public StageData GetNextStageData() => nextStageData;
    }
}
