/*
 * Base trigger with a three-state lifecycle driven by OnUpdate. While Initing it ticks its
 * condition and calls Start once the condition passes; while Running it calls Action on every
 * tick; End stops it. Start switches to Running, so Action runs in the same OnUpdate call that saw
 * the condition pass.
 */
using System;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerBase : SkillTriggerBase_Abs
    {
        protected int wh=0;

        protected TriggerState _triggerState;

        protected SubSkillBase _subSkill;

        protected string[] _params;

        protected SkillTriggerConditionBase _condition;

        protected string _triggerId;

        public TriggerState TriggerState
        {
            get { return _triggerState; }
        }

        public override SubSkillBase SubSkill
        {
            get { return _subSkill; }
        }


        public string[] Parameters
        {
            get { return _params; }
        }

        public override SkillTriggerConditionBase Condition
        {
            get { return _condition; }
        }

        public override string TriggerId
        {
            get { return _triggerId; }
        }

        public SkillTriggerBase(int index, SubSkillBase subSkillBase, 
            SkillTriggerConditionBase condition)
        {
            _subSkill = subSkillBase;
            _condition = condition;
            // The id is built from the owner id, the sub-skill id and the index, which is why
            // _subSkill must be assigned before this line.
            _triggerId = UUID.RandomID(_subSkill.Ctrl.OwnerID, _subSkill.SubSkillId, index);
        }

        public override void Start()
        {
            _triggerState = TriggerState.Running;
        }

        /// <summary>
        /// Returns the state after this tick; SkillTriggerManager drops the trigger once End is
        /// returned.
        /// </summary>
        public virtual TriggerState OnUpdate()
        {
            if (_triggerState == TriggerState.Initing)
            {
                _condition.OnUpdate();
                if (_condition.CheckCondition())
                {
                    Start();
                }
            }

            if (_triggerState == TriggerState.Running)
            {
                Action();
            }
            return _triggerState;
        }

        public override void End()
        {
            _triggerState = TriggerState.End;
        }

        /// <summary>
        /// Does nothing here; subclasses put their per-tick work in this override.
        /// </summary>
        public override void Action()
        {
            
        }
    }
}
