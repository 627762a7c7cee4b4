/*
 * Condition holding a range given at construction. Init resolves the attacking player from the id
 * in param[0] through RoomDataManager.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_EnemyRange : SkillTriggerConditionBase
    {
        CharacterBaseCtrl _atker;
        float _range;

        public SkillTriggerCondition_EnemyRange(float range)
        {
            _range = range;
        }

        public override void Init(string[] param)
        {
            _atker = RoomDataManager.instance.GetPlayerCtrl(param[0]);
        }

        public override bool CheckCondition()
        {
            return false;
        }
    }
}
