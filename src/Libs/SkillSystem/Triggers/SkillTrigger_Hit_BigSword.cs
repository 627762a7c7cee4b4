/*
 * Handles hits for a big-sword skill by reusing SkillTrigger_Hit's damage, buff and hit-count
 * steps while changing how hit effects are made and placed. CreateHitFx fetches every configured
 * effect on each hit without checking whether the target already shows it. ShowHitFx places the
 * effects as the base class does, then turns each one to face along the world x axis, toward the
 * side where the target lies relative to the collider's root.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_Hit_BigSword : SkillTrigger_Hit
    {
        bool _hasHitGround;

        /// <summary>
        /// The body anchor is fixed to BodyEffectRoot, so ShowHitFx always parents effects to
        /// TranFx.
        /// </summary>
        public SkillTrigger_Hit_BigSword(int index, SubSkillBase subSkill, SkillTriggerConditionBase condition, DamageType damageType, float damage, int hitCount, string hitFxName, SkillEffect[] buffList, string hitSound) : base(index, subSkill, condition, damageType, damage, hitCount, hitFxName, buffList, hitSound, BodyBips.BodyEffectRoot) { }

        protected override GameObject[] CreateHitFx()
        {
            string[] fxs = _hitFxName.ToStrs('|');
            System.Collections.Generic.List<GameObject> fxList = new System.Collections.Generic.List<GameObject>();
            for (int i = 0, count = fxs.Length; i < count; ++i)
            {
                // Unlike the base class there is no HasSameHitFx check, so each hit fetches a new
                // copy of every effect, even when the target already shows one.
                GameObject fx = GamePool.instance.GetGO(fxs[i], true, GamePool.PoolType.Effect);
                fxList.Add(fx);
            }
            return fxList.ToArray();
        }

        protected override void ShowHitFx(Vector3 hitPoint)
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

                        if (_target.characterType == CharacterType.Boss)
                        {
                            fx.transform.localScale = Vector3.one * 0.5f;
                        }
                        else
                        {
                            fx.transform.localScale = Vector3.one;
                        }

                        // Only the x part of the direction survives, so the effect faces +x or -x.
                        // For example, a root at x 2 and a target at x 5 give +x.
                        Vector3 dir = (_target.SelfTrans.position - _subSkill.Fx.GetComponent<SkillCollider>().Root.transform.position).normalized;
                        dir.y = 0;
                        dir.z = 0;
                        fx.transform.rotation = Quaternion.LookRotation(dir);
                    }
                    else
                    {
                        fx.transform.position = hitPoint;
                        fx.transform.localScale = Vector3.one;
                    }

                    FxDuration fxDura = fx.GetComponent<FxDuration>();
                    // Recycled after 300 ms unless the effect has an FxDuration with a nonzero
                    // DestroyTime.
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
    }
}
