/*
 * The main camera's object, found through the MainCamera tag.
 */
using UnityEngine;

namespace VELMELIX.Entity
{
    public static class StageAssigner
    {
        public static GameObject CameraHolder => Camera.main.gameObject;
    }
}
