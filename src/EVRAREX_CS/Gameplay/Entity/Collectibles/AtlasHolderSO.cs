using UnityEngine;

namespace VELMELIX
{
    public class AtlasHolderSO : ScriptableObject
    {
        [SerializeField] private Color color;
        [SerializeField] private Vector2 boundLeftAndRight;
        [SerializeField] private Vector2 boundUpAndDown;

        private Material _mat;

        public Color Color => color;
        public Material Mat => _mat ??= new Material { color = color };
        public Vector2 BoundLeftAndRight => boundLeftAndRight;
        public Vector2 BoundUpAndDown => boundUpAndDown;

        public Material this[int index] => Mat;

        public void SetMat(SkinnedMeshRenderer skinnedMesh, bool blocked)
        {
            if (skinnedMesh != null) skinnedMesh.material = Mat;
        }
    }
}
