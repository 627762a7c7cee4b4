// Stand-in for the A* Pathfinding Project: no graph is scanned, so all ground is open; the nearest node is the point asked for, and an AIPath agent walks straight to its destination.
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    public float maxNearestNodeDistance = 100f;

    private void Awake()
    {
        active = this;
    }

    // There are no graphs to scan.
    public void Scan()
    {
    }

    public Pathfinding.NNInfo GetNearest(Vector3 position)
    {
        return new Pathfinding.NNInfo { node = new Pathfinding.GraphNode { Walkable = true, position = position } };
    }
}

namespace Pathfinding
{
    public struct NNInfo
    {
        public GraphNode node;
    }

    public class GraphNode
    {
        public bool Walkable;
        public Vector3 position;
    }

    public class AIPath : MonoBehaviour
    {
        private bool _hasPath;
        private bool _reached;
        private Vector3 _target;

        public float maxSpeed = 1f;
        public float endReachedDistance = 0.2f;
        public bool isStopped;
        public Vector3 destination = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);

        // The path to the destination is the straight line to it.
        public void SearchPath()
        {
            _target = destination;
            _hasPath = true;
            _reached = false;
        }

        protected virtual void Update()
        {
            if (isStopped || !_hasPath || _reached)
            {
                return;
            }
            Vector3 pos = transform.position, to = _target - pos;
            to.y = 0f;
            float dist = to.magnitude;
            if (dist <= endReachedDistance)
            {
                _reached = true;
                OnTargetReached();
                return;
            }
            FinalizeMovement(pos + to * (Mathf.Min(maxSpeed * Time.deltaTime, dist) / dist), Quaternion.LookRotation(to));
        }

        public virtual void OnTargetReached()
        {
        }

        public virtual void FinalizeMovement(Vector3 nextPosition, Quaternion nextRotation)
        {
            transform.SetPositionAndRotation(nextPosition, nextRotation);
        }
    }
}
