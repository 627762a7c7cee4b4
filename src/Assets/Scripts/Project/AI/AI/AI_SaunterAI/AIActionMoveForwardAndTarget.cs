/*
 * Moves a character straight ahead along its facing, and turns it toward the local player about
 * once a second. Each Action call counts down a one-second timer. When the timer runs out, a
 * half-second DOTween rotation aims the character at the player's position, flattened onto the
 * ground plane, and the tween kills itself if the character can no longer attack. After that,
 * MoveForward changes the heading when the A* graph reports the next step as unwalkable, then
 * moves along the flattened forward vector. CheckWall turns robots back when they leave the 2D
 * canvas area or head past a screen edge, and it cancels any running turn tween first.
 */
using UnityEngine;
using DG.Tweening;
using System;

namespace AI
{
    public class AIActionMoveForwardAndTarget : AIActionBase
    {
        private Vector3 _moveDir = Vector3.zero;
        private float _clock;
        private float _radius;
        private bool _resetPos;
        private Quaternion tarQ;
        private Vector3 tarV3;
        /// <summary>
        /// Starts at 1, so the first turn toward the player happens after about one second of
        /// Action calls, not on the first call.
        /// </summary>
        private float followTimer = 1;
        /// <summary>
        /// Handle to the running turn, kept so StopDotween can kill it before a rotation is set
        /// directly.
        /// </summary>
        private Tweener rotateTweener;

        public AIActionMoveForwardAndTarget(CharacterBaseCtrl ctrl, string param) : base(ctrl, param)
        {
            // The `as` cast assumes the controller is a CapsuleCollider; any other type yields
            // null, and reading radius then throws.
            _radius = (_ctrl.CtrlController as CapsuleCollider).radius;
        }

        public override void Action()
        {
            followTimer -= Time.deltaTime;
            if (followTimer <= 0)
            {
                followTimer = 1;
                // Y is dropped from both points so the look rotation is purely horizontal. For
                // example, self at (0,2,0) and player at (3,0,4) give direction (3,0,4), a yaw of
                // about 36.9° from +z with no tilt.
                Vector3 selfFootPosWithoutY = new Vector3(_ctrl.SelfTrans.position.x, 0, _ctrl.SelfTrans.position.z);
                Vector3 targetFootPosWithoutY = new Vector3(PlayerCtrl.LocalPlayerInstance.SelfTrans.position.x, 0,
                    PlayerCtrl.LocalPlayerInstance.SelfTrans.position.z);
                tarQ = Quaternion.LookRotation(targetFootPosWithoutY - selfFootPosWithoutY);
                // OnUpdate runs on every tween step, so losing CanAttack partway through the turn
                // kills the tween where it stands.
                rotateTweener = _ctrl.SelfTrans.DORotate(tarQ.eulerAngles, 0.5f).OnUpdate(() =>
                {
                    if (!_ctrl.CanAttack)
                    {
                        StopDotween();
                    }
                    return;
                });
            }
            // Movement and the wall check run on every call, whether or not the turn timer fired.
            MoveForward();
            CheckWall();
        }

        public override void Finish()
        {
        }

        RaycastHit _hit;
        Ray _ray;
        public void MoveForward()
        {
            _ray.origin = _ctrl.SelfTrans.position;
            _ray.direction = _ctrl.SelfTrans.forward;
            // The probe point is where the character would be after one frame at MoveSpeed; the
            // Walkable flag of the nearest A* node decides whether to steer.
            if (!AstarPath.active.GetNearest(_ctrl.SelfTrans.position + _ctrl.SelfTrans.forward * Time.deltaTime * _ctrl.MoveSpeed).node.Walkable)//碰到墙，先找一下是否有目标，如果有，就转头攻击
            {
                // The ray is MoveSpeed long; the heading only changes when it hits something on
                // the masked layers.
                if (Physics.Raycast(_ray, out _hit, _ctrl.MoveSpeed, 107520))
                {
                    // Reflects the approach direction about the surface normal, like a bounce. For
                    // example, walking along +z into a wall whose normal is -z gives -z, a full
                    // turn back, then a random yaw offset from RandomTool.Range(-10, 10) is added.
                    Vector3 dir = Vector3.Reflect((_hit.point - _ctrl.SelfTrans.position).normalized, _hit.normal);
                    dir.y = 0;
                    _ctrl.SelfRotation = Quaternion.LookRotation(dir) * Quaternion.Euler(0, RandomTool.Range(-10, 10), 0);

                    // After the bounce the step ahead is probed again; if it is still unwalkable,
                    // 90° right is tried before 90° left.
                    if (!AstarPath.active.GetNearest(_ctrl.SelfTrans.position + _ctrl.SelfTrans.forward * Time.deltaTime * _ctrl.MoveSpeed).node.Walkable)//碰到墙，先找一下是否有目标，如果有，就转头攻击
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            // A positive Y rotation turns clockwise seen from above, so i == 0
                            // tests the right-hand side. The ray keeps the origin set at the top
                            // of this method.
                            _ray.direction = Quaternion.Euler(0, i == 0 ? 90 : -90, 0) * _ctrl.SelfTrans.forward;
                            if (!Physics.Raycast(_ray, _ctrl.MoveSpeed, 107520))
                            {
                                // Turns by the same angle whose ray came back clear; if both sides
                                // are blocked, the heading is left as the bounce set it.
                                _ctrl.SelfTrans.Rotate(Vector3.up * (i == 0 ? 90 : -90));
                                break;
                            }
                        }
                    }
                }
            }

            // Flattened so SmartMove always gets a horizontal direction, even if the transform is
            // tilted.
            _moveDir = _ctrl.SelfTrans.forward;
            _moveDir.y = 0;
            _ctrl.MoveComponent.SmartMove(_moveDir);
        }

        private void CheckWall()
        {
            // Applies only to robots, and not during a gold sub-mission; a null CurMission
            // short-circuits the test, so the robot is still checked.
            if (_ctrl.isRobot && (GameModeManager.Instance.CurMission == null || !GameModeManager.Instance.CurMission.CurSubMission.IsGoldMission))
            {
                Vector3 screemPos = Camera.main.WorldToScreenPoint(_ctrl.SelfTrans.position);
                if (!RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, screemPos))
                {
                    // Corrects only when the heading is more than 90° away from the player,
                    // meaning the robot is walking further off.
                    if (Vector3.Angle(_ctrl.SelfTrans.forward, (PlayerCtrl.LocalPlayerInstance.SelfTrans.position - _ctrl.SelfTrans.position).normalized) > 90)
                    {
                        StopDotween();
                        // Aims back at the player with a random spread of up to about 40° either
                        // way, so robots do not all return on the same line.
                        Vector3 dir = Quaternion.Euler(0, RandomTool.Range(-40, 40), 0) * (PlayerCtrl.LocalPlayerInstance.SelfTrans.position - _ctrl.SelfTrans.position).normalized;
                        dir.y = 0;
                        _ctrl.SelfRotation = Quaternion.LookRotation(dir);
                    }
                }
                else if (GameModeManager.Instance.CurMission != null)
                {
                    // Projects a point ahead of the character: 1.5 plus ModelRadius, e.g. 2 units
                    // ahead when ModelRadius is 0.5.
                    screemPos = Camera.main.WorldToScreenPoint(_ctrl.SelfTrans.position + _ctrl.SelfTrans.forward * (1.5f + _ctrl.ppData.ModelRadius));
                    // A negative dot product means the character is heading away from the mission
                    // start point; only then are the screen edges checked.
                    if (Vector3.Dot(_ctrl.SelfTrans.forward, GameModeManager.Instance.CurMission.StartPoint.position - _ctrl.SelfTrans.position) < 0)
                    {
                        Vector3 dir;
                        if (screemPos.x < 0 || screemPos.x > Screen.width)
                        {
                            StopDotween();
                            // Reflecting about the camera's right axis flips only the sideways
                            // part of the heading, turning it back from a left or right edge.
                            dir = Vector3.Reflect(_ctrl.SelfTrans.forward, Camera.main.transform.TransformDirection(Vector3.right));
                            // If the heading lies exactly along that axis, the reflection just
                            // reverses it; in that case the character aims at the player instead.
                            if (dir == -_ctrl.SelfTrans.forward)
                            {
                                dir = (PlayerCtrl.LocalPlayerInstance.SelfTrans.position - _ctrl.SelfTrans.position).normalized;
                            }
                            dir.y = 0;
                            _ctrl.SelfRotation = Quaternion.LookRotation(dir);
                        }
                        else if (screemPos.y < 0 || screemPos.y > Screen.height)
                        {
                            StopDotween();
                            // Same as above for the top and bottom edges, using the camera's up
                            // axis; that axis can have a vertical part, so y is zeroed after.
                            dir = Vector3.Reflect(_ctrl.SelfTrans.forward, Camera.main.transform.TransformDirection(Vector3.up));
                            if (dir == -_ctrl.SelfTrans.forward)
                            {
                                dir = (PlayerCtrl.LocalPlayerInstance.SelfTrans.position - _ctrl.SelfTrans.position).normalized;
                            }
                            dir.y = 0;
                            _ctrl.SelfRotation = Quaternion.LookRotation(dir);
                        }
                    }
                }
            }
        }

        private void StopDotween()
        {
            // Only a tween that is still playing is killed and cleared; a finished tween's handle
            // is left in place.
            if (rotateTweener != null && rotateTweener.IsPlaying())
            {
                rotateTweener.Kill();
                rotateTweener = null;
            }
        }
    }
}
