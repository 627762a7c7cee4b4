/*
 * Sets the owner's isAttack and WaitForMove flags from the constructor values for the trigger's
 * span. With autoFinish set, End clears both; without it, End only logs and the flags stay as
 * Start left them.
 */
using UnityEngine;


namespace SkillTrigger
{
    /// <summary>
    /// 技能使用时，移动会被停下，技能结束后移动
    /// </summary>
    public class SkillTrigger_AttackMoveHolding : SkillTriggerBase
    {
        private float _delayTime = 0;

        private bool _limit;
        private bool _isAttack;
        private bool _autoFinish;
       

        public SkillTrigger_AttackMoveHolding(int index, SubSkillBase subSkillBase,
            SkillTriggerConditionBase condition, bool limitMove, bool isAttack = true,bool autoFinish=true)
            : base(index, subSkillBase, condition)
        {
            _limit = limitMove;
            _isAttack = isAttack;
            _autoFinish = autoFinish;

        }

        public override void Start()
        {
            base.Start();
            _subSkill.Ctrl.isAttack = _isAttack;
            _subSkill.Ctrl.WaitForMove = _limit;
        }

        public override void End()
        {
            base.End();
            DebugGame.Log("AttackMoveHolding _autoFinish=" + _autoFinish + " id="+SubSkill.SubSkillId  , DebugColor.Null);
            if (_autoFinish)
            {
                _subSkill.Ctrl.isAttack = false;
                _subSkill.Ctrl.WaitForMove = false;
            }
          
        }


    }
}
