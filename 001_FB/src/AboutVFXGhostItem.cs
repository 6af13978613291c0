/*
 * Plain data record pairing a mesh, matrix and material; Alpha starts at 1 while Age and FadeLerp
 * start at zero.
 */
using UnityEngine;
public class AboutVFXGhostItem
{
    public Mesh Mesh;
    public Matrix4x4 Matrix;
    public Material Mat;
    public float Alpha = 1f;
    public float Age;
    public float FadeLerp;

    public AboutVFXGhostItem(Mesh _Mesh, Matrix4x4 _Matrix, Material _Mat)
    {
        Mesh = _Mesh;
        Matrix = _Matrix;
        Mat = _Mat;
    }
}
