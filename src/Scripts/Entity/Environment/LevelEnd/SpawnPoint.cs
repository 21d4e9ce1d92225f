/*
 * Component exposing three public methods: SetDefaults, RevertClouds and AfterLevelEnd.
 */
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class SpawnPoint : MonoBehaviour
    {
        public void SetDefaults()
        {
        }

        public void RevertClouds()
        {
        }

        public void AfterLevelEnd()
        {
        }
    }
}
