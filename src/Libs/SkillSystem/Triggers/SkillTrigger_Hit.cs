/*
 * Turns ReceiveHit messages on the sub-skill's Notify into damage, buffs, hit effects and sounds
 * on the character that was hit. The constructor subscribes the handler and End releases it, so
 * hits are handled only between construction and End. Each hit runs ShowHitFx, then
 * CalculateDamage, then SetHitCount. SetHitCount counts _hitCount down and broadcasts EndSkill
 * when it runs out. Subclasses can override each of these steps on its own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_Hit : SkillTriggerBase
    {
        protected float _damage;
        protected int _hitCount;
        protected string _hitFxName;
        protected DamageType _damageType;
        /// <summary>
        /// Candidate effects rolled on every hit. A null argument becomes an empty array, so the
        /// loop needs no null check.
        /// </summary>
        protected SkillEffect[] _buffList;
        protected float[] _buffValue;
        protected float _thrust;
        protected string _hitSound;

        /// <summary>
        /// Rune skill data looked up once from the main skill id. Its SkillId is the default skill
        /// id passed along with the damage.
        /// </summary>
        protected RuneSkillData _dt;

        protected CharacterBaseCtrl _target;
        protected BodyBips _body;

        public SkillTrigger_Hit(int index, SubSkillBase subSkill, SkillTriggerConditionBase condition, DamageType damageType, float damage, int hitCount, string hitKey, SkillEffect[] buffs = null, string hitSound = "", BodyBips body = BodyBips.BodyEffectRoot)
            : base(index, subSkill, condition)
        {
            _damageType = damageType;
            _damage = damage;
            _hitCount = hitCount;
            _buffList = buffs ?? new SkillEffect[0];
            _hitFxName = hitKey.Trim();
            _hitSound = hitSound;

            // Because the handler is subscribed in the constructor, hits are received even before
            // Start, and End has to run to release it.
            _subSkill.Notify.add<Collider, Vector3, SkillCollider.OnTriggerType>((ushort)SkillCollider.ColliderMsgId.ReceiveHit, ReceiveHit);

            _dt = BaseMgrSingleton<ParseSkillTxt>.Instance.GetRuneSkillData(SubSkill.MainSkillId);

            _body = body;
        }

        #region 状态
        public override void Start()
        {
            base.Start();
        }
        public override void Action()
        {
            base.Action();
        }
        public override void End()
        {
            base.End();

            _subSkill.Notify.release<Collider, Vector3, SkillCollider.OnTriggerType>((ushort)SkillCollider.ColliderMsgId.ReceiveHit, ReceiveHit);
        }
        #endregion

        #region 受击

        /// <summary>
        /// _target is null when the collider has no CharacterBaseCtrl. In that case effects still
        /// play at hitPoint and no damage is dealt, but the hit still counts down _hitCount with
        /// pos left at zero.
        /// </summary>
        protected virtual void ReceiveHit(Collider collider, Vector3 hitPoint, SkillCollider.OnTriggerType type)
        {
            _target = collider.GetComponent<CharacterBaseCtrl>();
            Vector3 pos = Vector3.zero;

            //处理特效
            ShowHitFx(hitPoint);

            //处理伤害
            CalculateDamage(ref pos);

            //处理命中后状态变化并广播结束码
            SetHitCount(pos);
        }

        /// <summary>
        /// 处理伤害计算
        /// </summary>
        protected virtual void CalculateDamage(ref Vector3 pos)
        {
            if (_target != null)
            {
                List<SkillEffect> buffList = new List<SkillEffect>();
                for (int i = 0, count = _buffList.Length; i < count; ++i)
                {
                    // An effect passes when its buffProbability exceeds a random integer from 0 to
                    // 99. So 30 succeeds on 30 of 100 rolls, 0 never succeeds and 100 or more
                    // always succeeds.
                    if (_buffList[i] != null && _buffList[i].buffProbability > UnityEngine.Random.Range(0, 100))
                    {
                        var buffInfo = _buffList[i].CopyFrom();
                        BuffSet(buffInfo);
                        buffList.Add(buffInfo);
                    }
                }

                // The skill id defaults to the rune data id, but a main skill id longer than 8
                // characters overrides it with its first 8 characters. Either value must parse as
                // an integer, or int.Parse throws.
                int skillid = int.Parse(_dt.SkillId);
                if (SubSkill.MainSkillId.Length > 8)
                {
                    skillid = int.Parse(SubSkill.MainSkillId.Substring(0, 8));
                }
                // The damage is truncated to int before OnDamage, so 12.9 becomes 12.
                int damage = (int)FightTools.GetDamage(_damageType, SubSkill.Ctrl, _target, _damage);
                // Passes the sub-skill's effect transform when one exists, otherwise null.
                _target.OnDamage(damage, SubSkill.Ctrl.OwnerID, buffList, skillid, _subSkill.Fx ? _subSkill.Fx.transform : null, _thrust);
                // pos becomes the target's effect anchor. SetHitCount later stores it as the
                // collider's hit position when the count runs out.
                pos = _target.TranFx.position;
            }
        }

        /// <summary>
        /// 处理buff设置
        /// </summary>
        protected virtual void BuffSet(SkillEffect effect)
        {
            if (_subSkill == null)
            {
                return;
            }
            // Effects get the projectile as their source and its current position as target point
            // only when an effect object exists. The shooter id is set either way.
            if (_subSkill.Fx != null)
            {
                effect.SourceFx = SubSkill.Fx;
                effect.targetPos = SubSkill.Fx.transform.position;
            }
            effect.shoterID = SubSkill.Ctrl.OwnerID;
            if (effect.effectType == SkillEffectType.ForceShove)
            {
                // ForceShove takes its value from AroundVelocity, which requires the sub-skill to
                // be a SubSkillAround.
                effect.effectValue = (_subSkill as SubSkillAround).AroundVelocity;
            }
        }

        /// <summary>
        /// 处理命中后状态变化并广播结束码
        /// </summary>
        protected virtual void SetHitCount(Vector3 pos)
        {
            // 999 marks an unlimited count that never ends the skill from here. Any other count
            // ends it when it reaches zero, so a count of 2 ends the skill on the second hit.
            if (_hitCount != 999)
            {
                --_hitCount;
                if (_hitCount <= 0)
                {
                    if (SubSkill.Fx != null && SubSkill.Fx.GetComponent<SkillCollider>() != null)
                    {
                        SubSkill.Fx.GetComponent<SkillCollider>().HitPlayerPos = pos;
                    }
                    // EndSkill is sent with true here, while the other triggers in these files
                    // send false.
                    SubSkill.Notify.broadcast((ushort)SkillCollider.ColliderMsgId.EndSkill, true);
                }
            }
        }

        /// <summary>
        /// Reports whether the target's effect anchor already has a child named "Effect_" plus the
        /// key. CreateHitFx uses this to avoid stacking the same hit effect.
        /// </summary>
        protected bool HasSameHitFx(string fxName)
        {
            if (_target != null)
            {
                int count = _target.TranFx.childCount;
                for (int i = 0; i < count; ++i)
                {
                    if (_target.TranFx.GetChild(i).name.Equals("Effect_" + fxName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected virtual GameObject[] CreateHitFx()
        {
            // Several effect keys can be joined with '|', and each one is handled separately.
            string[] fxs = _hitFxName.ToStrs('|');
            List<GameObject> fxList = new List<GameObject>();
            for (int i = 0, count = fxs.Length; i < count; ++i)
            {
                if (!HasSameHitFx(fxs[i]))
                {
                    GameObject fx = GamePool.instance.GetGO(fxs[i], true, GamePool.PoolType.Effect);
                    if (fx != null)
                    {
                        //只有霜杖冻结设置为45
                        if (fx.name.Equals("Effect_109019"))
                        {
                            fx.transform.rotation = Quaternion.Euler(0, 45, 0);
                        }
                    }
                    // A null from the pool is still added to the list, and ShowHitFx skips it.
                    fxList.Add(fx);
                }
            }
            return fxList.ToArray();
        }

        protected virtual void ShowHitFx(Vector3 hitPoint)
        {
            PlayHitSound(hitPoint);
            GameObject[] fxs = CreateHitFx();
            if (fxs == null)
            {
                return;
            }
            for (int i = 0; i < fxs.Length; ++i)
            {
                GameObject fx = fxs[i];
                if (fx != null)
                {
                    if (_target != null)
                    {
                        fx.transform.position = _target.TranFx.position;

                        // Head and any other anchor type fall back to TranFx here.
                        if (_body == BodyBips.BodyEffectRoot)
                        {
                            fx.transform.parent = _target.TranFx;
                        }
                        else if (_body == BodyBips.BodySurroundRoot)
                        {
                            fx.transform.parent = _target.TranSurroundFxStay;
                        }
                        else
                        {
                            fx.transform.parent = _target.TranFx;
                        }

                        // Bosses get hit effects at half scale.
                        if (_target.characterType == CharacterType.Boss)
                        {
                            fx.transform.localScale = Vector3.one * 0.5f;
                        }
                        else
                        {
                            fx.transform.localScale = Vector3.one;
                        }
                    }
                    else
                    {
                        fx.transform.position = hitPoint;
                        fx.transform.localScale = Vector3.one;
                    }

                    FxDuration fxDura = fx.GetComponent<FxDuration>();
                    // Effects with no FxDuration, or with a DestroyTime of 0, go back to the pool
                    // after 300 ms. Others are not recycled here.
                    if (fxDura == null || fxDura.DestroyTime == 0)
                    {
                        TimerSystem.Inst.AddTimer(300, () =>
                        {
                            GamePool.instance.RecycleGO(fx.name, fx.transform);
                        }, false);
                    }
                }
            }
        }

        protected void PlayHitSound(Vector3 soundPos)
        {
            // Weapon skills cast by the local player play the shared combat hit sound with a final
            // argument of 10. Every other skill plays the configured _hitSound with 1.
            if (_subSkill.Ctrl == PlayerCtrl.LocalPlayerInstance && PlayerCtrl.LocalPlayerInstance.WponComponent.IsWponSkill(_subSkill.MainSkillId))
            {
                MgrMusic.Instance.PlaySound(soundPos, "Effect_Combat_Hit", 1, MgrMusic.SoundType.Sound2D, 10);
            }
            else
            {
                MgrMusic.Instance.PlaySound(soundPos, _hitSound, 1, MgrMusic.SoundType.Sound2D, 1);
            }
        }
        #endregion
    }
}
