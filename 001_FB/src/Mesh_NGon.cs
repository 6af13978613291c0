/*
 * Deforms the mesh held by the MeshFilter so that six stat values each pull one vertex between a
 * centre vertex and that vertex's original position. Start takes vertex 1 as the centre and copies
 * the original vertices. Update lerps from those copies every frame, so stats changed at runtime
 * reshape the mesh.
 */
using UnityEngine;

public class Mesh_NGon : MonoBehaviour
{

    public float Speed;
    public float Vertical;
    public float Power;
    public float Shot;
    public float Technic;
    public float Defence;


    Mesh mesh;
    Vector3[] Vertices;
    Vector3 CenterPos; //중심.



    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;

        Vertices = mesh.vertices;

        CenterPos = Vertices[1];

        for (int i = 0; i < Vertices.Length; i++)
        {
            VerticesCopy[i] = Vertices[i];
        }


        StatCopy[0] = Speed;
        StatCopy[1] = Vertical;
        StatCopy[2] = Power;
        StatCopy[3] = Shot;
        StatCopy[4] = Technic;
        StatCopy[5] = Defence;

    }

    void Update()
    {
        // Lerp clamps its factor, so a stat of 0 puts the vertex on the centre, 1 at its original
        // spot, and 0.5 halfway between.
        Vertices[0] = Vector3.Lerp(this.CenterPos, VerticesCopy[0], Speed);
        Vertices[2] = Vector3.Lerp(this.CenterPos, VerticesCopy[2], Vertical);
        Vertices[3] = Vector3.Lerp(this.CenterPos, VerticesCopy[3], Power);
        Vertices[4] = Vector3.Lerp(this.CenterPos, VerticesCopy[4], Shot);
        Vertices[5] = Vector3.Lerp(this.CenterPos, VerticesCopy[5], Technic);
        Vertices[6] = Vector3.Lerp(this.CenterPos, VerticesCopy[6], Defence);
        mesh.vertices = Vertices;

    }
    float[] StatCopy = new float[6];

    Vector3[] VerticesCopy = new Vector3[8];

}
