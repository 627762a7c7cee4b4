/*
 * Applies a buff list to the owner and keeps the trigger running for the longest buff duration,
 * counted down in each Action frame. End can finish the sub-skill with a false FinishSkillCall and
 * can cross-fade the owner to an end animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_AddBuffInTime : SkillTriggerBase
    {
        List<SkillEffect> buffList;
        bool needFinishSkill;
        private float buffTimer;
		private string AniInTheEnd = "";
        public SkillTrigger_AddBuffInTime(int index, SubSkillBase subSkillBase,
			SkillTriggerConditionBase condition, List<SkillEffect> buff,string aniInTheEnd="",bool needFinish =true)
            : base(index, subSkillBase, condition)
        {
			buffList = buff;
            needFinishSkill = needFinish;
			AniInTheEnd = aniInTheEnd;
        }

        public override void Start()
        {
            base.Start();
            // buffTimer becomes the largest effectTime, so times of 2, 5 and 3 give 5. With no
            // positive time it stays at or below zero, and the first Action ends the trigger.
            for (int i = 0; i < buffList.Count; i++)
            {
                if (buffList[i].effectTime > buffTimer)
                {
                    buffTimer = buffList[i].effectTime;
                }
            }
            Debug.Log("SkillTrigger_AddBuffInTime ：最长buff时间="+ buffTimer);
            this.SubSkill.Ctrl.SkillEffectSelfCheck(this.buffList);
        }

        public override void Action()
        {
            base.Action();      
            if (this.buffTimer > 0)
            {
                // Counts down by frame time, and End runs on the first frame the timer reaches
                // zero or less.
                this.buffTimer -= Time.deltaTime;
            }
            if (this.buffTimer <= 0)
            {
                End();
            }
        }

        public override void End()
        {
            base.End();
            if (this.needFinishSkill)
            {
                this.SubSkill.Notify.broadcast(SkillConst.FinishSkillCall, false);
            }
			// A non-empty name cross-fades the owner's animator to that state over 0.05.
			if (AniInTheEnd.Length > 0) {
				this._subSkill.Ctrl.modelEntity.Animator.CrossFade(AniInTheEnd,0.05f);
			}
        }
    }
}
