// Stand-in for UnityEngine.AI's NavMesh: no mesh is baked here (its triangulation is empty); a sample finds the point asked for and a path goes straight from start to end.
namespace UnityEngine.AI
{
    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }

        public static NavMeshTriangulation CalculateTriangulation()
        {
            return new NavMeshTriangulation { indices = new int[0] };
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public struct NavMeshTriangulation
    {
        public int[] indices;
    }

    public sealed class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];

        public void ClearCorners()
        {
            corners = new Vector3[0];
        }
    }
}
