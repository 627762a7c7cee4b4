/*
 * Passes when the skill named by the first param value is not in cooldown on the controller's
 * skill component and the controller can attack. The second value is parsed as 0 or non-zero into
 * _CDing.
 */
using UnityEngine;

namespace AI
{
    public class ConditionSkillCD : ConditionBase
    {
        private string _skillID;
        private bool _CDing;
        public ConditionSkillCD(string param) : base(param)
        {
            var vs = CommonFunction.ParseString(param);
            if (vs == null || vs.Length <= 0 || vs[0].Equals("null")) return;
            _skillID = vs[0];
            _CDing = int.Parse(vs[1]) == 0 ? false : true;
        }
        public override bool CheckCondition(CharacterBaseCtrl ctrl)
        {
            if (!ctrl.SkillComponent.InSkillCD(_skillID) && ctrl.CanAttack)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

}
