/*
 * Walks the character to the local player's position, captured when a destination is picked, and
 * finishes once within 1 unit horizontally. The destination is refreshed only after it is cleared.
 * That happens in Finish, or once more than one second has built up of calls in which the
 * character moved less than about 0.03 units, which counts as being stuck.
 */
using System;
using UnityEngine;

namespace AI
{

    public class AIActionMoveToTargetPosition : AIActionBase
    {
        private Vector3 _moveDir;
        private Vector3 _destination;
        private bool _haveDestination;
        private float _time;
        private Vector3 _oldPos;

        public AIActionMoveToTargetPosition(CharacterBaseCtrl ctrl, string param) : base(ctrl, param)
        {
        }

        public override void Action()
        {
            if (Vector3.SqrMagnitude(_oldPos - _ctrl.SelfTrans.position) < 0.001f)
            {
                _time += Time.deltaTime;
                if (_time > 1)
                {
                    _haveDestination = false;
                    _time = 0;
                }
            }

            if (!_haveDestination)
            {
                _haveDestination = true;
                _destination = PlayerCtrl.LocalPlayerInstance.SelfTrans.position;
            }

            Vector3 selfPosWithoutHeight = _ctrl.SelfTrans.position - _destination;
            selfPosWithoutHeight.y = 0;
            // A squared distance of at most 1 means within 1 unit. For example, an offset of (0.6,
            // 5, 0.8) counts as exactly 1.0, because y is ignored.
            if(Vector3.SqrMagnitude(selfPosWithoutHeight) <= 1)
            {
                Finish();
                return;
            }

            // The move is issued again on every call; _oldPos is recorded afterwards so the next
            // call can measure progress.
            _ctrl.MoveComponent.Move(_destination, 1, new Callback(Finish));
            _oldPos = _ctrl.SelfTrans.position;
        }

        public override void Finish()
        {
            _haveDestination = false;
            _state = AiLogicState.Finished;
        }
    }
}
