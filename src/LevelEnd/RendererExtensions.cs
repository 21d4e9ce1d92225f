/*
 * Sets a float on each renderer's own material. Renderer.material makes a per-renderer copy, so
 * the sharedMaterial asset stays unchanged.
 */
using UnityEngine;

namespace Extentions
{
    public static class RendererExtensions
    {
        public static void SetPropertyBlockFloat(this Renderer[] renderers, string property, float value)
        {
            foreach (var renderer in renderers)
                renderer.material.SetFloat(property, value);
        }
    }
}
