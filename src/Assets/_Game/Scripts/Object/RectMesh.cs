/*
 * Builds a flat rectangle mesh on the local XZ plane, Width wide and Length long, running from the
 * origin along +Z, and assigns it to the MeshFilter.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class RectMesh : DrawMeshBase
{
    public float Width;
    public float Length;
    private MeshRenderer mr;
    public static Shader shader;

    void Awake()
    {
        meshFilter = GetComponent<MeshFilter>();
        mr = GetComponent<MeshRenderer>();
    }

    public override void Build()
    {
        meshFilter.mesh = ToDrawRectangleSolid2D(transform, 1, Length, Width);
    }

    private Mesh CreateMesh(List<Vector3> vertices)
    {
        int[] triangles;
        // Fans triangles out from vertex 0: four corners give num 2, so the triangles are (0,1,2)
        // and (0,2,3).
        int num = vertices.Count - 2;
        triangles = new int[3 * num];
        for (int i = 0; i < num; i++)
        {
            triangles[3 * i] = 0;
            triangles[3 * i + 1] = i + 1;
            triangles[3 * i + 2] = i + 2;
        }

        m_mesh = new Mesh();
        m_mesh.vertices = vertices.ToArray();
        m_mesh.triangles = triangles;
        meshFilter.mesh = m_mesh;
        return m_mesh;
    }


    public Mesh ToDrawRectangleSolid2D(Transform t, float distance, float length, float width)
    {
        List<Vector3> linePoints = new List<Vector3>();
        Vector3 start = Vector3.zero;
        // The corners run clockwise when seen from +Y, so the faces point up under Unity's
        // winding.
        linePoints.Add(start + new Vector3(-width / 2, 0, length));
        linePoints.Add(start + new Vector3(width / 2, 0, length));
        linePoints.Add(start + new Vector3(width / 2, 0, 0));
        linePoints.Add(start + new Vector3(-width / 2, 0, 0));
        return CreateMesh(linePoints);
    }
}
