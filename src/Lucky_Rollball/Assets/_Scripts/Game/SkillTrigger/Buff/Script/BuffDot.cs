/*
 * Deals damage over time: on every interval tick the owner takes FightTools.GetDamage for the
 * effect's damage type, the attacker, the owner and the buff value, rounded up. A buff whose
 * attacker is its own owner finishes at once on start. BuffDot_SSS changes only where the effect
 * object is attached.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger.Buff
{
    // 伤血buff
    public class BuffDot : BuffBase
    {
        public override void StartLogic()
        {
            // Self-inflicted damage is cancelled before the timer and effect object are set up.
            if (_atker == _owner)
            {
                Finish();
                return;
            }

            base.StartLogic();
        }

        protected override void FxInit()
        {
            _fx = GamePool.instance.GetGO(Info.FxName, true);
            if (_fx != null)
            {
                // Effects whose name contains this id attach to the health-bar anchor, 2 units
                // above it; all others attach to the surround anchor at its origin.
                if (_fx.name.Contains("109053_1"))
                {
                    _fx.transform.SetParent(_owner.modelEntity.Transform_HpBar);
                }
                else
                {
                    _fx.transform.SetParent(_owner.TranSurroundFxStay);
                }

                _fx.transform.localScale = Vector3.one;

                // AddOffset places the effect at the owner's BuffOffset in the surround anchor's
                // space, which overrides the name-based position.
                if (_info.AddOffset)
                {
                    _fx.transform.position = _owner.TranSurroundFxStay.TransformPoint(_owner.ppData.BuffOffset);
                }
                else
                {
                    if (_fx.name.Contains("109053_1"))
                    {
                        _fx.transform.localPosition = Vector3.up * 2f;
                    }
                    else
                    {
                        _fx.transform.localPosition = Vector3.zero;
                    }
                }

                _fx.transform.rotation = _owner.TranFx.rotation;
            }
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();

            // CeilToInt rounds up, so any positive damage deals at least 1; 2.1 becomes 3.
            _owner.OnDamage(Mathf.CeilToInt(FightTools.GetDamage(_info.damageType, _atker, _owner, _buffValue)),
                _info.shoterID, new List<SkillEffect>());
        }
    }

    // 梅开二度伤血类
    public class BuffDot_SSS : BuffDot
    {
        protected override void FxInit()
        {
            _fx = GamePool.instance.GetGO(Info.FxName, true);
            if (_fx != null)
            {
                // Attached at the model's dedicated point with zero local offset and rotation;
                // AddOffset is ignored.
                _fx.transform.SetParent(_owner.modelEntity.FxPoint_109053);
                _fx.transform.localScale = Vector3.one;
                _fx.transform.localPosition = Vector3.zero;
                _fx.transform.localRotation = Quaternion.identity;
            }
        }
    }
}
