/*
 * Chance condition gated on a status. The player from param[0] must have a positive HavePoisoning
 * counter in playerStateNum, and then the probability must be at least a roll from 0 to 99.
 */
using System;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_HitPlayerWhenSlowDown : SkillTriggerConditionBase
    {

        protected int _probability;

        protected SkillEffectType _type;

        protected CharacterBaseCtrl _ctrl;

	    public SkillTriggerCondition_HitPlayerWhenSlowDown(int probability)
	    {
            _probability = probability;
        }

        public override void Init(string[] param)
        {
            _ctrl = RoomDataManager.instance.GetPlayerCtrl(param[0]);
        }

        public override bool CheckCondition()
        {
            // With the counter at 0 no roll is made. Once it is positive, a probability of 100
            // always passes.
            if(_ctrl.playerStateNum[(int)PlayerStatus.Number.HavePoisoning]>0)
            {
                if (_probability >= UnityEngine.Random.Range(0, 100))
                {
                    return true;
                }
            }
            
            return false;
        }

        public override void OnUpdate()
        {
            
        }
    }
}
