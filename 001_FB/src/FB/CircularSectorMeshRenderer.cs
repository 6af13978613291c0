/*
 * Builds a flat fan mesh of one triangle per segment, running from a centre vertex to the rim
 * vertices, and rebuilds it in LateUpdate only when radius, degree or beginOffsetDegree change.
 */
using UnityEngine;

namespace FB
{
    /// <summary>
    /// A flat circular sector on the court (mark and block ranges): radius, opening angle in
    /// degrees and the angle it starts at; the mesh is rebuilt when they change.
    /// </summary>
    [RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
    public class CircularSectorMeshRenderer : MonoBehaviour
    {
        public float radius = 1f;
        public float degree = 90f;
        public float beginOffsetDegree;
        public int segments = 24;

        private float builtRadius, builtDegree, builtOffset;
        private Mesh mesh;

        public Material material { get { return GetComponent<MeshRenderer>().material; } }

        void LateUpdate()
        {
            // A null mesh forces the first build even if the tracked values already match.
            if (mesh != null && builtRadius == radius && builtDegree == degree && builtOffset == beginOffsetDegree)
            {
                return;
            }
            builtRadius = radius;
            builtDegree = degree;
            builtOffset = beginOffsetDegree;
            // Slot 0, the centre, stays at zero; 24 segments give 26 vertices and 72 indices.
            Vector3[] vertices = new Vector3[segments + 2];
            int[] triangles = new int[segments * 3];
            for (int i = 0; i <= segments; i++)
            {
                // With offset 0 and degree 90 over 24 segments, rim vertex i+1 takes 3.75*i
                // degrees.
                vertices[i + 1] = (beginOffsetDegree + degree * i / segments).FromYaw() * radius;
                if (i < segments)
                {
                    // Each triangle's first index stays 0, so triangle i joins the centre to rim
                    // vertices i+1 and i+2.
                    triangles[i * 3 + 1] = i + 1;
                    triangles[i * 3 + 2] = i + 2;
                }
            }
            if (mesh == null)
            {
                mesh = new Mesh();
                GetComponent<MeshFilter>().mesh = mesh;
            }
            mesh.Clear();
            mesh.vertices = vertices;
            mesh.triangles = triangles;
        }
    }
}
