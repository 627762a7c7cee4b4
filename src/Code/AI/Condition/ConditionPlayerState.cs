/*
 * The param is "state|value" split on '|'. The check passes when playerStateNum at index state
 * equals value. For example, "3|1" passes while playerStateNum[3] is 1.
 */
using System;
using UnityEngine;

namespace AI
{
    public class ConditionPlayerState : ConditionBase
    {
        private int _playerState;
        private int _isInState;
        public ConditionPlayerState(string param) : base(param)
        {
            var vs = ValueParseTool.ToStrs(param, '|');
            if (vs == null || vs.Length <= 0 || vs[0].Equals("null")) return;
            _playerState = ValueParseTool.ToInt(vs[0]);
            _isInState = ValueParseTool.ToInt(vs[1]);
        }
        public override bool CheckCondition(CharacterBaseCtrl ctrl)
        {
            if (ctrl.playerStateNum[_playerState] == _isInState)
                return true;
            return false;
        }
    }
}
