/*
 * Applies the given colour to the material of each renderer assigned in the inspector.
 */
using VELMELIX.Utility;
using UnityEngine;

namespace VELMELIX.Entity.Passables
{
    public class PassableColorChanger : ColorChanger
    {
        [SerializeField]
        private Renderer[] renderers;

        public override void ChangeColor(Color c)
        {
            // Renderer.material gives this renderer its own material instance, so other objects
            // sharing the asset keep their colour.
            foreach (var r in renderers)
                r.material.color = c;
        }
    }
}
