/*
 * Hit trigger that briefly slows a spinning effect when it lands a hit. Start finds the
 * sub-skill's SkillTrigger_PlayAround trigger. Each hit lowers its SpeedFloat and enlarges the
 * effect, and Action restores both once _slowDownTime has elapsed.
 */
using System;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_Hit_BladeSlowDown : SkillTrigger_Hit
    {
        float _slowDownTime;
        float _speed;
        float _time;
        SkillTrigger_PlayAround _aroundTrigger;

        public override void Start()
        {
            base.Start();

            int length = _subSkill.Triggers.Length;

            for (int i = 0; i < length; i++)
            {
                // If several PlayAround triggers exist, the last one found is kept.
                if (_subSkill.Triggers[i] is SkillTrigger_PlayAround)
                {
                    _aroundTrigger = _subSkill.Triggers[i] as SkillTrigger_PlayAround;
                }
            }
        }


        public SkillTrigger_Hit_BladeSlowDown(int index, SubSkillBase subSkill,
                   SkillTriggerConditionBase condition, DamageType damageType,
                   float damage, int hitCount,
                   string hitFxName, SkillEffect[] buffList, string hitSound, float speedDown, float slowDownTime)
                    : base(index, subSkill, condition, damageType,
                   damage, hitCount, hitFxName, buffList, hitSound, BodyBips.BodyEffectRoot)
        {
            _speed = speedDown;
            _slowDownTime = slowDownTime;
        }


        /// <summary>
        /// _time starts at 0, so before any hit the original speed and scale are written back every
        /// frame. After a hit they stay reduced until the countdown passes zero.
        /// </summary>
        public override void Action()
        {
            base.Action();
            _time -= Time.deltaTime;
            if (_time <= 0)
            {
                _aroundTrigger.SpeedFloat = _dt.Speed;
                _subSkill.Fx.transform.localScale = Vector3.one * _dt.FxScale;
            }
        }

        protected override void ReceiveHit(Collider collider, Vector3 hitPoint, SkillCollider.OnTriggerType type)
        {
            base.ReceiveHit(collider, hitPoint, type);
            // With _dt.Speed 10 and speedDown 0.5, the speed becomes 5 for slowDownTime seconds
            // and the effect is scaled to 1.1 times _dt.FxScale. A new hit restarts the countdown
            // rather than stacking.
            _aroundTrigger.SpeedFloat = _dt.Speed * _speed;
            _subSkill.Fx.transform.localScale = Vector3.one * _dt.FxScale * 1.1f;
            _time = _slowDownTime;
        }
    }
}
