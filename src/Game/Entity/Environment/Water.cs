/*
 * Animates a square grid mesh as layered Perlin-noise waves. The first Update builds the vertices,
 * UVs and triangles for a Size-by-Size grid of unit quads. Every Update then advances a noise
 * offset, recomputes each vertex height and reassigns the mesh. Size is read only on that first
 * frame, so later changes to it have no effect.
 */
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
            if (verticies == null)
            {
                // The grid has (Size+1)² vertices and 6 indices per quad. For example, Size 2
                // gives 9 vertices and 24 indices.
                verticies = new Vector3[(Size + 1) * (Size + 1)];
                uvs = new Vector2[verticies.Length];
                triangles = new int[Size * Size * 6];
                for (int i = 0, z = 0; z <= Size; z++)
                {
                    for (var x = 0; x <= Size; x++, i++)
                    {
                        verticies[i] = new Vector3(x, 0f, z);
                        uvs[i] = new Vector2((float)x / Size, (float)z / Size);
                    }
                }
                for (int t = 0, v = 0, z = 0; z < Size; z++, v++)
                {
                    for (var x = 0; x < Size; x++, v++, t += 6)
                    {
                        // The quad whose lower-left vertex is v forms the triangles (v, v+Size+1,
                        // v+1) and (v+1, v+Size+1, v+Size+2). The extra v++ per row skips the last
                        // vertex of each row.
                        triangles[t] = v;
                        triangles[t + 1] = triangles[t + 4] = v + Size + 1;
                        triangles[t + 2] = triangles[t + 3] = v + 1;
                        triangles[t + 5] = v + Size + 2;
                    }
                }
            }
            off += speed * Time.deltaTime;
            for (var i = 0; i < verticies.Length; i++)
            {
                // Each octave halves the amplitude and doubles the frequency. Dividing by the
                // amplitude total keeps the mix in PerlinNoise's roughly 0–1 range before scaling
                // by height; with 2 octaves the total is 1.5.
                float y = 0f, amplitude = 1f, total = 0f, f = frequency;
                for (var o = 0; o < octaves; o++)
                {
                    y += Mathf.PerlinNoise(verticies[i].x * f + off, verticies[i].z * f + off) * amplitude;
                    total += amplitude;
                    amplitude /= 2f;
                    f *= 2f;
                }
                verticies[i].y = y / total * height;
            }
            // This needs a MeshFilter on the object. Its mesh property gives this object its own
            // mesh instance to overwrite each frame.
            var mesh = GetComponent<MeshFilter>().mesh;
            mesh.vertices = verticies;
            mesh.triangles = triangles;
            mesh.uv = uvs;
            mesh.RecalculateNormals();
        }
    }
}
