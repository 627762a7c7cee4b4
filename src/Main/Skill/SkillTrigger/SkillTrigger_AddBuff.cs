/*
 * Applies a buff list to the owner once: Start hands the list to the owner's self-check and ends
 * the trigger immediately. If needFinish is set, End broadcasts FinishSkillCall with false, which
 * finishes the whole sub-skill through SubSkillBase.SkillFinish.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_AddBuff : SkillTriggerBase
    {
        private List<SkillEffect> buffList;
        private bool needFinishSkill;
        public SkillTrigger_AddBuff(int index, SubSkillBase subSkillBase,
            SkillTriggerConditionBase condition, List<SkillEffect> buff,bool needFinish =true)
            : base(index, subSkillBase, condition)
        {
            this.needFinishSkill = needFinish;
            this.buffList = buff;
        }

        public override void Start()
        {
            base.Start();
            this.SubSkill.Ctrl.SkillEffectSelfCheck(this.buffList);
            End();
        }

        public override void End()
        {
            base.End();
            if (this.needFinishSkill)
            {
                this.SubSkill.Notify.broadcast(SkillConst.FinishSkillCall , false);
            }
           
        } 
    }
}
