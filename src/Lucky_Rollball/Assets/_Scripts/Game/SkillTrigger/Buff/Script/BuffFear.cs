/*
 * Makes the owner flee. On start it stops the owner's current action skill, pauses its AI, stops
 * the A* path agent when the owner is an AstarCtrl, and turns it along SkillTools.XZDir of the
 * attacker and owner positions. Each interval tick moves it forward by move speed times frame
 * time, but only when the new point is on screen and close to a walkable node. Finish resumes the
 * AI and lowers state counter 39.
 */
using Pathfinding;
using UnityEngine;

namespace SkillTrigger.Buff
{
    // 恐惧，退走
    public class BuffFear : BuffBase
    {
        /// <summary>
        /// Candidate position computed on each tick.
        /// </summary>
        private Vector3 _movePos;
        
        public override void StartLogic()
        {
            base.StartLogic();
            _owner.playerStateNum[39]++;

            // 获取动作技能并结束动作技能
            SkillEntityBase skillEntityBase = _owner.SkillComponent.GetSkillItemBySkillId(_owner.SkillComponent.CurUseSkillId);
            // Only a skill entity with a main skill is shut down; having no current skill is
            // allowed.
            if(skillEntityBase!=null&&skillEntityBase.SkillMain!=null)
                skillEntityBase.SkillMain.ShutDown();

            // The AI stays paused until Finish clears the flag.
            _owner.AiComponent.Pause = true;
            if (_owner is AstarCtrl)
            {
                AIPathComponent aiPathComponent = _owner.GetComponent<AIPathComponent>();
                aiPathComponent.isStopped = true;
            }

            _owner.transform.rotation = Quaternion.LookRotation(SkillTools.XZDir(_atker.SelfTrans.position, _owner.SelfTrans.position));
        }

        protected override void FxInit()
        {
            _fx = GamePool.instance.GetGO(Info.FxName, true);
            if (_fx != null)
            {
                _fx.transform.SetParent(_owner.TranSurroundFxStay);
                _fx.transform.localScale = Vector3.one;
                // Placed one unit above the health-bar anchor while parented to the surround
                // anchor.
                _fx.transform.position = _owner.modelEntity.Transform_HpBar.transform.position + Vector3.up;
                _fx.transform.rotation = _owner.TranFx.rotation;
            }
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();

            // A dead owner is not moved, but the buff keeps running until it expires.
            if (_owner.HasDead)
                return;
            
            Move();
        }

        public override void Finish()
        {
            base.Finish();
            
            _owner.AiComponent.Pause = false;
            if (_owner.playerStateNum[39] > 0)
            {
                _owner.playerStateNum[39]--;
            }
        }

        private void Move()
        {
            // Step length is move speed times this frame's delta; speed 5 at 0.02 s moves 0.1
            // along forward.
            _movePos = _owner.SelfTrans.position + _owner.SelfTrans.forward * Time.deltaTime * _owner.MoveSpeed;

            // The point must project inside the 2D canvas rectangle, which keeps the feared
            // character on screen.
            if (RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, Camera.main.WorldToScreenPoint(_movePos)))
            {
                NNInfo info = AstarPath.active.GetNearest(_movePos);
                // 0.81 is 0.9 squared: the nearest graph node must be walkable and within 0.9
                // horizontally, or the owner does not move this tick.
                if (info.node.Walkable && SkillTools.XZSqrMagnitude((Vector3)info.node.position,_movePos) <= 0.81f)
                {
                    _owner.transform.position = _movePos;
                }
            }
        }
    }
}
