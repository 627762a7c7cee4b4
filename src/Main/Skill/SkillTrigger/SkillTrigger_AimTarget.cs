/*
 * Turns the owner toward the player named by the SkillTarget. Without update, it turns once in
 * Start, either straight at the target or offset by a fixed yaw. With update, each Action frame
 * eases the rotation toward the target, and with once set the trigger ends when the facing is
 * within 2 degrees. changeSkillEuler copies the owner's resulting yaw into the skill's start
 * angle.
 */
using System;
using UnityEngine;

namespace SkillTrigger
{
    /// <summary>
    /// 使角色持续朝向某个物体的触发器
    /// </summary>
    public class SkillTrigger_AimTarget : SkillTriggerBase
    {
        private bool _update;
        private CharacterBaseCtrl _target;
        private Vector3 _dir;
        private bool _once;
        private bool _changeSkillEuler;//是否改变技能的欧拉角

        private float _randomEulerY;
        
        

        /// <summary>
        /// 持续瞄准技能释放时，当前指向中最近的一个玩家
        /// </summary>
        public SkillTrigger_AimTarget(int index, SubSkillBase subSkillBase,
            SkillTriggerConditionBase condition,
            bool once,
            bool update = false,
            float randomEulerY = 0, bool changeSkillEuler = true)
            : base(index, subSkillBase, condition)
        {
            _once = once;
            _update = update;
            _changeSkillEuler = changeSkillEuler;
            _randomEulerY = randomEulerY;
        }

        public override void Start()
        {
            base.Start();

            _target = RoomDataManager.instance.GetPlayerCtrl(_subSkill.SkillTarget.TargetId);
            // A missing target ends the trigger at once.
            if (_target == null)
            {
                this.End();
                return;
            }

            if (_update == false)
            {
                if (_randomEulerY == 0)
                {
                    // Looking at a point raised to the owner's own height keeps the turn to yaw
                    // only.
                    Vector3 dir = _target.SelfTrans.position;
                    dir.y = _subSkill.Ctrl.SelfTrans.position.y;
                    _subSkill.Ctrl.SelfTrans.LookAt(dir);
                }
                else
                {
                    // Faces the target on the flat plane, then adds _randomEulerY degrees of yaw,
                    // so 30 turns the owner 30 degrees past the target direction.
                    Vector3 dir = _target.SelfTrans.position - _subSkill.Ctrl.SelfTrans.position;
                    dir.y = 0;
                    _subSkill.Ctrl.SelfTrans.rotation = Quaternion.LookRotation(dir.normalized)
                        *Quaternion.Euler(0, _randomEulerY , 0);
                    
                }
                if (_changeSkillEuler)
                {
                    // Only the yaw is kept; pitch and roll are zero.
                    _subSkill.SkillTarget.StartEuler = Vector3.up * _subSkill.Ctrl.SelfTrans.eulerAngles.y;
                }
            }          
        }

        public override void Action()
        {
            base.Action();
            // Losing the target or the owner finishes the sub-skill with a false finish notice.
            if (this._target == null || this._subSkill.Ctrl == null)
            {
                this.SubSkill.Notify.broadcast(SkillConst.FinishSkillCall, false);
                return;
            }
            if (_update)
            {
                _dir = _target.SelfTrans.position - _subSkill.Ctrl.SelfTrans.position;
                _dir.y = 0;
                // The forward vector is read before this frame's turn, so the once check below
                // compares last frame's facing.
                Vector3 cForwad = _subSkill.Ctrl.SelfTrans.forward;
                cForwad.y = 0;

                // Moves 30 percent of the remaining rotation each frame, so the turn slows as it
                // nears the target.
                _subSkill.Ctrl.SelfRotation = Quaternion.Lerp(_subSkill.Ctrl.SelfTrans.rotation,
                    Quaternion.LookRotation(_dir),
                    0.3f);
                if (_changeSkillEuler)
                {
                    _subSkill.SkillTarget.StartEuler = Vector3.up *
                                                       _subSkill.Ctrl.SelfTrans.eulerAngles.y;
                }
                if (_once)
                {
                    // Both vectors are flat, so this checks only the yaw difference.
                    if (Vector3.Angle(cForwad, _dir) < 2f)
                    {
                        this.End();
                    }
                }
            }
        }


    }
}
