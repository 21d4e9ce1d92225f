/*
 * Sets the _Dissolving float to 1 on every serialized renderer when the object wakes.
 */
using System;
using Extentions;
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd {
    public class EndStageHolder : MonoBehaviour {
        [SerializeField] private Renderer[] renderers;

        private void Awake()
        {
            renderers.SetPropertyBlockFloat("_Dissolving", 1f);
        }
    }
}
