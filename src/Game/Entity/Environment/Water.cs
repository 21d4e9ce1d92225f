using UnityEngine;

namespace VELMELIX.Entity.Environment
{
    public class Water : MonoBehaviour
    {

        private Vector3[] verticies;
        private int[] triangles;
        private Vector2[] uvs;
        [Range(1, 100)]
        public int Size;
        [Range(1, 5)]
        public int octaves;
        public float height;
        public float speed;
        public float frequency;
        private float off;
        void Update()
        {
        }
    }
}
