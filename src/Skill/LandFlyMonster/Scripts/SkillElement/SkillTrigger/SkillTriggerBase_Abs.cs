/*
 * Abstract contract for triggers. It exposes the owning sub-skill, the condition and the id, plus
 * the Start, Action and End lifecycle steps.
 */
using UnityEngine;

namespace SkillTrigger
{
    public abstract class SkillTriggerBase_Abs : ISkillTrigger
    {
        public abstract SubSkillBase SubSkill { get; }

        public abstract SkillTriggerConditionBase Condition { get; }

        public abstract string TriggerId { get; }

        public abstract void Start();

        public abstract void Action();

        public abstract void End();
    }
}
