/*
 * Tests a character's living enemies against a horizontal radius: in one mode it passes when any
 * enemy is inside, in the other when some are alive but none is inside. The constructor parses the
 * radius and the mode once for CheckCondition.
 */
using System;
using UnityEngine;
namespace AI
{
    public class ConditionEnemy : ConditionBase
    {
        private float _radius;
        private bool _isFound;
        public ConditionEnemy(string param) : base(param)
        {
            var vs = CommonFunction.ParseString(param);
            if (vs == null || vs.Length <= 0 || vs[0].Equals("null")) return;
            _radius = float.Parse(vs[0]);
            // A second value of 1 selects the inside mode; any other value selects the none-inside
            // mode.
            _isFound = int.Parse(vs[1]) == 1 ? true : false;
        }
        public override bool CheckCondition(CharacterBaseCtrl ctrl)
        {
            if (ctrl == null || ctrl.ppData == null) return false;
            var players = RoomDataManager.instance.GetPlayersBySkillTarget(ctrl.ppData.TeamID, ctrl.OwnerID, SkillTargetEnum.Enemy, true);
            bool hasAlive = false;
            for (int i = players.Count, j = 0; j < i; j++)
            {
                if (players[j].BaseCtrl == null || players[j].BaseCtrl.HasDead) continue;
                hasAlive = true;
                var pos = players[j].BaseCtrl.transform.position;
                // Squared x–z distance with height ignored, so radius 3 means dis must be below 9.
                float dis = Vector2.SqrMagnitude(new Vector2(ctrl.transform.position.x, ctrl.transform.position.z) - new Vector2(pos.x, pos.z));
                if (_isFound)
                {
                    if (dis < _radius * _radius) return true;
                }
                else
                {
                    if (dis < _radius * _radius) return false;
                }
            }
            // With no living enemies, either mode fails.
            return !_isFound && hasAlive;
        }
    }
}
