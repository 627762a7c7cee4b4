using UnityEngine;

/// <summary>
/// Builds a flat sector mesh in the XZ plane, centred on local +Z, and reuses it until the inputs
/// change by more than the precision.
/// </summary>
[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class MeshFan : DrawMeshBase
{
    private SectorMeshCreator creator = new SectorMeshCreator();

    //The distance is generally thrown out as a skill range.
    public float radius = 2f;

    //Generally equals to the body orientation range of the skill
    public float angleDegree = 100f;

    //How many triangles are chosen? The more the better.
    public int segments = 10;

    /// <summary>
    /// Multipliers for the change test. With 1000, a change smaller than 0.001 in angle or radius
    /// reuses the cached mesh.
    /// </summary>
    public int angleDegreePrecision = 1000;
    public int radiusPrecision = 1000;

    [ExecuteInEditMode]
    private void Awake()
    {
        meshFilter = GetComponent<MeshFilter>();
    }

    public override void Build()
    {
        meshFilter.mesh = creator.CreateMesh(radius, angleDegree, segments, angleDegreePrecision, radiusPrecision);
    }

    private void DrawMesh()
    {
        Mesh mesh = creator.CreateMesh(radius, angleDegree, segments, angleDegreePrecision, radiusPrecision);
        int[] tris = mesh.triangles; //Returns a copy of all triangles
        for (int i = 0; i < tris.Length; i += 3)
        {
            //Draw line
            Gizmos.DrawLine(convert2World(mesh.vertices[tris[i]]),
                convert2World(mesh.vertices[tris[i + 1]]));
            Gizmos.DrawLine(convert2World(mesh.vertices[tris[i]]),
                convert2World(mesh.vertices[tris[i + 2]]));
            Gizmos.DrawLine(convert2World(mesh.vertices[tris[i + 1]]),
                convert2World(mesh.vertices[tris[i + 2]]));
        }
    }

    private Vector3 convert2World(Vector3 src)
    {
        return this.transform.TransformPoint(src);
    }


    /// <summary>
    /// Keeps the last mesh and the inputs that built it. A new mesh is made only when checkDiff
    /// reports a change.
    /// </summary>
    private class SectorMeshCreator
    {
        private float radius;
        private float angleDegree;
        private int segments;
        private Mesh cacheMesh;

        public Mesh CreateMesh(float radius, float angleDegree, int segments, int angleDegreePrecision,
            int radiusPrecision)
        {
            // The cached fields start at zero, so the first call with a nonzero radius or angle
            // builds a mesh.
            if (checkDiff(radius, angleDegree, segments, angleDegreePrecision, radiusPrecision))
            {
                Mesh mesh = Create(radius, angleDegree, segments);
                if (mesh != null)
                {
                    cacheMesh = mesh;
                    this.radius = radius;
                    this.angleDegree = angleDegree;
                    this.segments = segments;
                }
            }

            return cacheMesh;
        }

        private Mesh Create(float radius, float angleDegree, int segments)
        {
            // Zero segments are treated as one triangle.
            if (segments == 0)
            {
                segments = 1;
            }

            Mesh mesh = new Mesh();
            // segments+1 rim vertices plus the centre, e.g. 10 segments give 12 vertices.
            Vector3[] vertexs = new Vector3[3 + segments - 1];
            vertexs[0] = new Vector3(0f, 0f, 0f); //Starting point

            //Angle formula
            //Calculate the angle of each triangle.
            //Because the angle is in the Inspector panel, it needs to be converted to an angle.
            float angleTotal = Mathf.Deg2Rad * angleDegree;
            float angle = angleTotal / 2;
            //The angle of each sector
            float angleGrid = angleTotal / segments;

            //Vertex = (Mathf.Cos (each angle), Height (relative to the origin), Mathf.Sin (each angle)) * radius
            //The starting point is the world coordinate 0, which is the intersection of the height plane and the Y axis.
            //Because it cannot be negative, it is added once to 90 degrees to, as if it is rotated horizontally by 90 degrees
            angle = Mathf.Deg2Rad * (90f + angleDegree / 2f);

            //Generate all vertices
            for (int i = 1; i < vertexs.Length; i++)
            {
                // Starts at 90 plus half the angle and steps downward, so the fan is symmetric
                // about +Z, e.g. 100 degrees spans 140 to 40.
                vertexs[i] = new Vector3(Mathf.Cos(angle) * radius, 0, Mathf.Sin(angle) * radius);
                angle -= angleGrid;
            }

            //Three vertices.
            int[] triangles = new int[segments * 3];

            int trianglePointIndex = 0;
            int endPointIndex = 1;
            // Each triangle is the centre, rim vertex i and rim vertex i+1.
            while (trianglePointIndex < triangles.Length)
            {
                triangles[trianglePointIndex] = 0;
                triangles[trianglePointIndex + 1] = endPointIndex;
                triangles[trianglePointIndex + 2] = endPointIndex + 1;
                trianglePointIndex += 3;
                endPointIndex++;
            }

            //Assign a value. Fixed way of writing
            mesh.vertices = vertexs;
            mesh.triangles = triangles;

            //Setting uv
            Vector2[] uv = new Vector2[vertexs.Length];
            for (int i = 0; i < uv.Length; i++)
            {
                // UVs reuse x and z, so they scale with the radius rather than staying within
                // 0..1.
                uv[i] = new Vector2(vertexs[i].x, vertexs[i].z);
            }

            mesh.uv = uv;

            return mesh;
        }

        private bool checkDiff(float radius, float angleDegree, int segments, int angleDegreePrecision,
            int radiusPrecision)
        {
            // Truncation to int treats differences below 1/precision as equal. The precision is
            // not cached, so changing it alone does not rebuild.
            return (segments != this.segments)
                   || (int) ((angleDegree - this.angleDegree) * angleDegreePrecision) != 0
                   || (int) ((radius - this.radius) * radiusPrecision) != 0;
        }
    }
}
