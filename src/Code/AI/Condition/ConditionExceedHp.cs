/*
 * Passes when the health fraction is strictly above the configured value. For example, 30/100 =
 * 0.3 against 0.25 passes. A missing or "null" param leaves the threshold at 0.
 */
using UnityEngine;

namespace AI
{
    public class ConditionExceedHp : ConditionBase
    {
        private float _hpPercent;
        public ConditionExceedHp(string param) : base(param)
        {
            var vs = CommonFunction.ParseString(param);
            if (vs == null || vs.Length <= 0 || vs[0].Equals("null")) return;
            _hpPercent = float.Parse(vs[0]);
        }
        public override bool CheckCondition(CharacterBaseCtrl ctrl)
        {
            if ((ctrl.Health * 1f / ctrl.MaxHealth * 1f) > _hpPercent) return true;
            return false;
        }
    }
}
