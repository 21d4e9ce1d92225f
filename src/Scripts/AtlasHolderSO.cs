/*
 * ScriptableObject holding a color, a material and two bound vectors, and building materials
 * lazily on first use.
 */
using UnityEngine;

namespace VELMELIX
{
    public class AtlasHolderSO : ScriptableObject
    {
        [SerializeField] private Color color;
        [SerializeField] private Material mat;
        [SerializeField] private Vector2 boundLeftAndRight;
        [SerializeField] private Vector2 boundUpAndDown;

        private Material _collectibleMat;

        public Color Color => color;
        /// <summary>
        /// If no material was assigned, the first read creates a Standard-shader material tinted
        /// with color and caches it in the field.
        /// </summary>
        public Material Mat => mat ??= new Material(Shader.Find("Standard")) { color = color };
        public Vector2 BoundLeftAndRight => boundLeftAndRight;
        public Vector2 BoundUpAndDown => boundUpAndDown;

        /// <summary>
        /// Every index returns the same cached copy of Mat tinted with color, built on the first
        /// call.
        /// </summary>
        public Material this[int index] => _collectibleMat ??= new Material(Mat) { color = color };

        public void SetMat(SkinnedMeshRenderer skinnedMesh, bool blocked)
        {
            // A null renderer is skipped.
            if (skinnedMesh != null) skinnedMesh.material = Mat;
        }
    }
}
