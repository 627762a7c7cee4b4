/*
 * Wanders the character between random points within a radius read from the first parameter. Each
 * Action call checks a timer. When the timer has passed, a new point is picked and sent to
 * MoveComponent.Move with Finish as the callback, and the next pick is set two to four seconds
 * later. Finish clears the timer, so the next call picks again at once. In BlateSolo rooms the
 * point is clamped to the screen, and it is found by raycast instead when the scene's NavMesh has
 * no triangles.
 */
using System;
using UnityEngine;
using UnityEngine.AI;


namespace AI
{
    public class AIActionSaunter : AIActionBase
    {
        private bool _gotoNextPoint = true;
        private float _time = 0;
        private float _radius;
        /// <summary>
        /// Static, so the NavMesh result is shared by every saunter action.
        /// </summary>
        private static bool hasCheck;
        private NavMeshHit hit;
        private RaycastHit hitInfo;
        private static bool hasNavMesh;

        public AIActionSaunter(CharacterBaseCtrl ctrl, string param) : base(ctrl, param)
        {
            string[] strParams = CommonFunction.ParseString(param);
            // The first parameter is required and must parse as a float; otherwise the constructor
            // throws.
            _radius = float.Parse(strParams[0]);
        }

        public override void Action()
        {
            GotoPoint();
        }

        private void GotoPoint()
        {
            if (Time.time > _time)
            {
                Vector3 navMeshTarget = RandomNavmeshLocation();
                _ctrl.MoveComponent.Move(navMeshTarget, 0.5f, new Callback(Finish));
                _time = UnityEngine.Random.Range(2f, 4f) + Time.time;
                _gotoNextPoint = false;
            }
        }

        public Vector3 RandomNavmeshLocation()
        {
            Vector3 point = Vector3.zero;
            if (GameDataManager.RoomType == RoomType.BlateSolo)
            {
                point = CommonFunction.WorldPositionLimitedToScreen(HasNavMesh() ? Saunter() : SaunterWithoutNavMesh());
            }
            else
            {
                point = Saunter();
            }
            return point;
        }

        public override void Finish()
        {
            _time = 0;
            _gotoNextPoint = true;
        }

        private Vector3 Saunter()
        {
            Vector3 point = Vector3.zero;
            // A random point inside a sphere of the given radius is flattened and offset from the
            // current position. SamplePosition then looks within the same radius for the nearest
            // NavMesh point, using area mask 1.
            Vector3 targetDir = UnityEngine.Random.insideUnitSphere * _radius;
            targetDir.y = 0;
            targetDir += _ctrl.transform.position;
            if (NavMesh.SamplePosition(targetDir, out hit, _radius, 1))
            {
                point = hit.position;
            }
            return point;
        }

        private Vector3 SaunterWithoutNavMesh()
        {
            Vector3 dir = UnityEngine.Random.insideUnitSphere; ;
            dir.y = 0;
            int layer = 66560;
            // Casts along a random horizontal direction up to the radius. On a hit, the point
            // backs off by twice the direction's length, which is not normalized: a length of 0.5
            // backs off 1 unit.
            if (Physics.Raycast(_ctrl.transform.position, dir, out hitInfo, _radius, layer))
            {
                return hitInfo.point - dir * 2;
            }
            // Nothing hit: the target is the position plus the direction scaled by the radius, so
            // it stays within the radius.
            dir = dir * _radius + _ctrl.transform.position;
            return dir;
        }

        private bool HasNavMesh()
        {
            if (!hasCheck)
            {
                // A NavMesh counts as present when its triangulation has any indices.
                hasNavMesh = NavMesh.CalculateTriangulation().indices.Length != 0;
            }
            return hasNavMesh;
        }
    }
}
