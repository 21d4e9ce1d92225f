/*
 * Static shared values: a force vector and level-end animation state names, empty until assigned.
 */
using UnityEngine;

namespace VELMELIX.Controllers.Caching
{
    public static class AnimationCacher
    {
        public static Vector3 AddForceToStageEndFall;
        public static string[] AnimationStatesLevelEnd = { };
    }
}
