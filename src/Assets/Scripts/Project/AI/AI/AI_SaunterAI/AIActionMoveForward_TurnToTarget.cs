/*
 * Variant of the forward-moving action that turns the character toward a target instead of
 * bouncing off obstacles. TurnToTarget faces the enemy that SkillTools.GetSkillTarget_MinDis
 * returns, or the local player when it returns null. It then turns 90° to a clear side if the step
 * ahead is unwalkable. MoveForward calls it when the A* node one frame ahead is blocked. CheckWall
 * calls it for robots that leave the canvas area, or that head past a screen edge while moving
 * away from the mission start point.
 */
using UnityEngine;
using DG.Tweening;

namespace AI
{
    public class AIActionMoveForward_TurnToTarget : AIActionMoveForward
    {
        public AIActionMoveForward_TurnToTarget(CharacterBaseCtrl ctrl, string param) : base(ctrl, param)
        {
        }

        private void TurnToTarget()
        {
            CharacterBaseCtrl target = SkillTools.GetSkillTarget_MinDis(_ctrl, SkillTargetEnum.Enemy, true, 200, false);
            if (target == null)
            {
                target = PlayerCtrl.LocalPlayerInstance;
            }
            // Looking at a point at the character's own height keeps the rotation horizontal.
            _ctrl.SelfTrans.LookAt(new Vector3(target.SelfTrans.position.x, _ctrl.SelfTrans.position.y, target.SelfTrans.position.z));
            if (!AstarPath.active.GetNearest(_ctrl.SelfTrans.position + _ctrl.SelfTrans.forward * Time.deltaTime * _ctrl.MoveSpeed).node.Walkable)
            {
                for (int i = 0; i < 2; i++)
                {
                    // Only the direction of the inherited _ray is set here; its origin is whatever
                    // it already holds.
                    _ray.direction = Quaternion.Euler(0, i == 0 ? 90 : -90, 0) * _ctrl.SelfTrans.forward;
                    if (!Physics.Raycast(_ray, _ctrl.MoveSpeed, 107520))
                    {
                        _ctrl.SelfTrans.Rotate(Vector3.up * (i == 0 ? 90 : -90));
                        break;
                    }
                }
            }
        }

        public override void MoveForward()
        {
            if (!AstarPath.active.GetNearest(_ctrl.SelfTrans.position + _ctrl.SelfTrans.forward * Time.deltaTime * _ctrl.MoveSpeed).node.Walkable)//碰到墙，先找一下是否有目标，如果有，就转头攻击
            {
                TurnToTarget();
            }

            _moveDir = _ctrl.SelfTrans.forward;
            _moveDir.y = 0;
            _ctrl.MoveComponent.SmartMove(_moveDir);
        }

        /// <summary>
        /// Uses the same conditions as the wall check it overrides, but every off-screen case turns
        /// toward the target and returns.
        /// </summary>
        protected override void CheckWall()
        {
            if (_ctrl.isRobot && (GameModeManager.Instance.CurMission == null || !GameModeManager.Instance.CurMission.CurSubMission.IsGoldMission))
            {
                Vector3 screemPos = Camera.main.WorldToScreenPoint(_ctrl.SelfTrans.position);
                if (!RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, screemPos))
                {
                    TurnToTarget();
                    return;
                }
                else if (GameModeManager.Instance.CurMission != null)
                {
                    screemPos = Camera.main.WorldToScreenPoint(_ctrl.SelfTrans.position + _ctrl.SelfTrans.forward * (1.5f + _ctrl.ppData.ModelRadius));
                    if (Vector3.Dot(_ctrl.SelfTrans.forward, GameModeManager.Instance.CurMission.StartPoint.position - _ctrl.SelfTrans.position) < 0)
                    {
                        if (screemPos.x < 0 || screemPos.x > Screen.width)
                        {
                            TurnToTarget();
                            return;
                        }
                        else if (screemPos.y < 0 || screemPos.y > Screen.height)
                        {
                            TurnToTarget();
                            return;
                        }
                    }
                }
            }
        }
    }
}
