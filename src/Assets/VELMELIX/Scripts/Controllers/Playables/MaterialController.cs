/*
 * Per-object color data: a material, the current color, a target future color and a diff value.
 */
using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public class MaterialController : MonoBehaviour, IAIHeat
    {
        public Material mat;

        [SerializeField] private Color futureColor;
        [SerializeField] private float diff = 5f;

        public Color CurrentColor { get; set; }
        public Color FutureColor => futureColor;
        public float Diff => diff;
    }
}
