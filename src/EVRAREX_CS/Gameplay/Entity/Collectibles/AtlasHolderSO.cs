using UnityEngine;

namespace VELMELIX
{
    public class AtlasHolderSO : ScriptableObject
    {
        [SerializeField] private Color color;
        [SerializeField] private Material mat;
        [SerializeField] private Material[] materials;
        [SerializeField] private Vector2 boundLeftAndRight;
        [SerializeField] private Vector2 boundUpAndDown;

        public Color Color => color;
        public Material Mat => mat;
        public Vector2 BoundLeftAndRight => boundLeftAndRight;
        public Vector2 BoundUpAndDown => boundUpAndDown;

        public Material this[int index] => materials[index];

        public void SetMat(SkinnedMeshRenderer skinnedMesh, bool blocked)
        {
            skinnedMesh.material = mat;
        }
    }
}
