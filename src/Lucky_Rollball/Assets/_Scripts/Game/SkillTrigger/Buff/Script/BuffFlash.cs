/*
 * Blinks the owner forward by the buff value, stepping back from obstacles, and finishes at once
 * on the client where IsMine holds. The effect object is dropped at the start point without a
 * parent and is not recycled, because FxOver is empty.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffFlash : BuffBase
    {
        public override void StartLogic()
        {
            base.StartLogic();

            if (GCenter.Pun.GCenterNetwork.IsMine)
            {
                // Other clients do not finish the buff here, so it is left to UpdateLogic's timer.
                _owner.transform.position = GetFlashPoint();
                Finish();
            }
        }

        protected override void FxInit()
        {
            _fx = GamePool.instance.GetGO(Info.FxName, true);
            if (_fx != null)
            {
                _fx.transform.localScale = Vector3.one * _fxBaseScale;
                _fx.transform.position = new Vector3(_owner.transform.position.x, _owner.TranBone.position.y,
                    _owner.transform.position.z);
                _fx.transform.rotation = _owner.SelfTrans.rotation;
            }
        }

        protected override void FxOver()
        {
        }

        private Vector3 GetFlashPoint()
        {
            float distance = _buffValue;
            Vector3 forward = _owner.SelfTrans.forward;
            // Flattening to the ground plane keeps the dash horizontal.
            forward.y = 0;
            Vector3 targetPos = _owner.transform.position + forward * distance;

            //目标点有障碍物，往回缩。
            if (Physics.SphereCast(new Ray(targetPos + new Vector3(0, 30, 0), Vector3.down), 0.4f, 30,
                (1 << 10) | (1 << 16)))
            {
                bool hit = true;
                // Steps back 0.4 per try until the spot is clear or would fall behind the start; a
                // target 3 ahead is retried at 2.6, 2.2, 1.8 and so on.
                do
                {
                    targetPos += -forward * 0.4f;
                    hit = Physics.SphereCast(new Ray(targetPos + new Vector3(0, 30, 0), Vector3.down), 0.4f, 30,
                        (1 << 10) | (1 << 16));
                } while (hit && Vector3.Dot(targetPos - _owner.transform.position, forward) > 0);

                // Height is reset to the owner's on this path; on the clear path targetPos already
                // has it, because forward.y is 0.
                targetPos = new Vector3(targetPos.x, _owner.transform.position.y, targetPos.z);

                return targetPos;
            }
            else
            {
                return targetPos;
            }
        }
    }
}
