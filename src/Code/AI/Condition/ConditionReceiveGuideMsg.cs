/*
 * Passes once only. The first check where the AI component's ReceiveGuideMsg equals the configured
 * number returns true and sets _hasUse, and every later check on this instance returns false.
 */
using System;
using UnityEngine;

namespace AI
{
    public class ConditionReceiveGuideMsg : ConditionBase
    {
        private bool _hasUse;
        private int _receiveMsgNumber;
        public ConditionReceiveGuideMsg(string param) : base(param)
        {
            var vs = CommonFunction.ParseString(param);
            if (vs == null || vs.Length <= 0 || vs[0].Equals("null")) return;
            _receiveMsgNumber = ValueParseTool.ToInt(vs[0]);

        }
        public override bool CheckCondition(CharacterBaseCtrl ctrl)
        {
            if (!_hasUse && ctrl.AiComponent.ReceiveGuideMsg == _receiveMsgNumber)
            {
                _hasUse = true;
                return true;
            }
            return false;
        }
    }
}
