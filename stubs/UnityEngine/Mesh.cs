// Stand-in for UnityEngine.Mesh, MeshFilter and CombineInstance: meshes hold their vertices, triangles and uvs; normals and combined meshes are computed from them.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private Vector3[] _normals = new Vector3[0];

        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];

        // Each vertex's normal is the sum of its triangles' faces, made unit.
        public void RecalculateNormals()
        {
            _normals = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
                Vector3 n = Vector3.Cross(b - a, c - a);
                for (int k = 0; k < 3; k++)
                {
                    _normals[triangles[i + k]] += n;
                }
            }
            for (int i = 0; i < _normals.Length; i++)
            {
                _normals[i] = _normals[i].normalized;
            }
        }

        // One mesh of all the parts, each moved by its matrix.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
        {
            List<Vector3> v = new List<Vector3>();
            List<int> t = new List<int>();
            List<Vector2> u = new List<Vector2>();
            foreach (CombineInstance part in combine)
            {
                int offset = v.Count;
                foreach (Vector3 p in part.mesh.vertices)
                {
                    Vector4 w = part.transform * new Vector4(p.x, p.y, p.z, 1f);
                    v.Add(new Vector3(w.x, w.y, w.z));
                }
                foreach (int i in part.mesh.triangles)
                {
                    t.Add(i + offset);
                }
                u.AddRange(part.mesh.uv);
            }
            vertices = v.ToArray();
            triangles = t.ToArray();
            uv = u.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        private Mesh _mesh;

        // As in Unity, a filter without a mesh gives a new empty one.
        public Mesh mesh
        {
            get { return _mesh ?? (_mesh = new Mesh()); }
            set { _mesh = value; }
        }
    }
}
