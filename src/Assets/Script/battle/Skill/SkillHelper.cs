/*
 * Turns a skill effect description into an initialised buff object for one character, or returns
 * null when the effect is refused or has no buff class. CreateBuff first runs immunity checks
 * based on the character's state counters and type, unless the effect is marked ForceAdd. It then
 * picks a buff class by effect type, first clearing conflicting displacement or sprint buffs from
 * the character's BuffManager where the new buff replaces them. Finally it calls Init on the
 * chosen buff with the character, the id and the effect. Many effect types share one class, and
 * any type without its own case falls to BuffJustTimer.
 */
using SkillTrigger.Buff;

namespace SkillTrigger
{
    public class SkillHelper
    {
        /// <summary>
        /// Returns null without creating anything in three cases: an immunity check refuses the
        /// effect, a Shove meets an active Haul or HaulToPosition, or the type is WarlockShove.
        /// Otherwise it returns a buff already initialised for c. Nothing here adds the returned
        /// buff to c.BuffManager, so the caller has to apply it.
        /// </summary>
        public static BuffBase CreateBuff(CharacterBaseCtrl c, string buffId, SkillEffect info)
        {
            #region buff免疫控制
            // Starts as null, so every early return below hands back null.
            BuffBase buff = null;
            //不能被debuff影响
            if (!info.ForceAdd)
            {
                // The three checks form an else-if chain, so only the first matching condition is
                // tested. While slot 18 of playerStateNum is positive, only types that IsDeBuff
                // reports are refused, and the slot 38 and Boss checks are never reached. For
                // example, a Boss with slot 18 at 1 that receives ForceShove is refused only if
                // IsDeBuff reports ForceShove.
                if (c.playerStateNum[18] > 0)
                {
                    if (c.BuffManager.IsDeBuff(info.effectType))
                    {
                        DebugGame.Log("已免疫减益状态", DebugColor.Blue);
                        return buff;
                    }
                }
                else if (c.playerStateNum[38] > 0)
                {
                    // Reached only when slot 18 is not positive. It refuses just the types that
                    // IsLimitMoveBuff reports, and other debuffs still pass.
                    if (c.BuffManager.IsLimitMoveBuff(info.effectType))
                    {
                        DebugGame.Log("已免疫限制移动减益buff", DebugColor.Blue);
                        return buff;
                    }
                }
                else if (c.characterType == CharacterType.Boss)
                {
                    // A Boss with neither state counter set refuses ForceShove silently, with no
                    // log, and accepts every other type.
                    if (info.effectType == SkillEffectType.ForceShove)
                    {
                        return buff;
                    }
                }
            }
            #endregion

            // Several types share one class here, for example SpeedUp, SpeedDown and
            // PoisonSpeedDown all build BuffSpeedChange. The class alone does not tell them apart;
            // the info passed to Init still carries the original effectType.
            switch (info.effectType)
            {
                case SkillEffectType.ReUseSkill: buff = new BuffReUseSkill(); break;
                case SkillEffectType.SkillDamageAdditionalByDebuff: buff = new BuffSkillDamageAdditionByDebuff(); break;
                case SkillEffectType.SkillDamageAdditionalByHealth: buff = new BuffSkillDamageAdditionByHealth(); break;
                case SkillEffectType.Fear: buff = new BuffFear(); break;
                case SkillEffectType.SpeedUp:
                case SkillEffectType.SpeedDown:
                case SkillEffectType.PoisonSpeedDown:
                    buff = new BuffSpeedChange();
                    break;
                case SkillEffectType.DamageReduction: buff = new BuffDamageReduction(); break;
                case SkillEffectType.AddAttack:
                case SkillEffectType.KillEnemyAddAtk: buff = new BuffAddAttack(); break;
                case SkillEffectType.ForceShove: buff = new BuffForceShove(); break;
                case SkillEffectType.AddAroundSpeed: buff = new BuffKnife_1_SpeedUp(); break;
                case SkillEffectType.AddWeapon_1: buff = new BuffAddWeapon_1(); break;
                case SkillEffectType.AddWeapon_2: buff = new BuffAddWeapon_2(); break;
                case SkillEffectType.BeDamageInCrease: buff = new BuffBeDamageInCrease(); break;
                case SkillEffectType.RecoverHP: buff = new BuffRecoverHP(); break;
                case SkillEffectType.SuckBlood: buff = new BuffSuckBlood(); break;
                // SuckBloodOnce gets a plain BuffBase, as LavaDamage does below.
                case SkillEffectType.SuckBloodOnce: buff = new BuffBase(); break;
                case SkillEffectType.RecoverHpOnce: buff = new BuffRecoverHPOnce(); break;
                case SkillEffectType.Tornado: buff = new BuffTornado(); break;
                case SkillEffectType.Dot:
                case SkillEffectType.PoisonDot:
                    buff = new BuffDot();
                    break;
                case SkillEffectType.PoisonDot_SSS: buff = new BuffDot_SSS(); break;
                case SkillEffectType.SelfIgnition: buff = new BuffSelfIgnition(); break;
                case SkillEffectType.GroupDot: buff = new BuffGroupDot(); break;
                case SkillEffectType.ReflectDamage: buff = new BuffReflectDamage(); break;
                // Haul clears any existing Haul, HaulToPosition, Shove and WarlockShove on the
                // character before building its own buff, so a new Haul replaces these instead of
                // stacking with them. HaulToPosition below does the same.
                case SkillEffectType.Haul: c.BuffManager.RemoveBuffByType(SkillEffectType.Haul);
                    c.BuffManager.RemoveBuffByType(SkillEffectType.HaulToPosition);
                    c.BuffManager.RemoveBuffByType(SkillEffectType.Shove);
                    c.BuffManager.RemoveBuffByType(SkillEffectType.WarlockShove);
                    buff = new BuffHaul();
                    break;
                case SkillEffectType.HaulToPosition: c.BuffManager.RemoveBuffByType(SkillEffectType.Haul);
                    c.BuffManager.RemoveBuffByType(SkillEffectType.HaulToPosition);
                    c.BuffManager.RemoveBuffByType(SkillEffectType.Shove);
                    c.BuffManager.RemoveBuffByType(SkillEffectType.WarlockShove);
                    buff = new BuffHaulToPosition();
                    break;
                // Shove yields to an active pull. If a Haul or HaulToPosition buff is present, the
                // case breaks with buff still null and the method returns null. Otherwise it
                // replaces existing Shove and WarlockShove buffs but leaves pulls in place.
                case SkillEffectType.Shove:
                    {
                        if (c.BuffManager.GetBuff(SkillEffectType.Haul) != null)
                        {
                            break;
                        }
                        if (c.BuffManager.GetBuff(SkillEffectType.HaulToPosition) != null)
                        {
                            break;
                        }
                        c.BuffManager.RemoveBuffByType(SkillEffectType.Shove);
                        c.BuffManager.RemoveBuffByType(SkillEffectType.WarlockShove);
                        buff = new BuffShove();
                    }
                    break;
                // Sprint and SprintAndAddSpeedArea clear each other as well as themselves, so
                // casting either one replaces whatever sprint is active.
                case SkillEffectType.Sprint:
                    c.BuffManager.RemoveBuffByType(SkillEffectType.Sprint);
                    c.BuffManager.RemoveBuffByType(SkillEffectType.SprintAndAddSpeedArea);
                    buff = new BuffSprint();
                    break;
                case SkillEffectType.Flash: buff = new BuffFlash(); break;
                case SkillEffectType.ExchangePosition: buff = new BuffExchangePosition(); break;
                case SkillEffectType.MissionCompelteRecoverHp: buff = new BuffMissionRecoverHp(); break;
                case SkillEffectType.SprintAndAddSpeedArea:
                    c.BuffManager.RemoveBuffByType(SkillEffectType.Sprint);
                    c.BuffManager.RemoveBuffByType(SkillEffectType.SprintAndAddSpeedArea);
                    buff = new BuffSprintAndAddSpeedArea(); break;
                case SkillEffectType.RemoveDeBuff: buff = new BuffRemoveDebuff(); break;
                case SkillEffectType.DelayDamage: buff = new BuffDelayDamage(); break;
                // All of these types share BuffJustTimer, the same class the default case builds.
                case SkillEffectType.Freeze:
                case SkillEffectType.Invincible:
                case SkillEffectType.Invisible:
                case SkillEffectType.Reflect:
                case SkillEffectType.SuperReflect:
                case SkillEffectType.Silent:
                case SkillEffectType.Jump:
                case SkillEffectType.STOP:
                case SkillEffectType.Athanasy:
                case SkillEffectType.ImmuneDeBuff:
                case SkillEffectType.Vacuum:
                case SkillEffectType.Shield:
                case SkillEffectType.Honor:
                case SkillEffectType.Imprison:
                case SkillEffectType.HideSkin:
                case SkillEffectType.FastKill:
                case SkillEffectType.FireAttack:
                case SkillEffectType.IceAttack:
                case SkillEffectType.PoisonAttack:
                case SkillEffectType.Reborn:
                case SkillEffectType.IgnoreCheckDis:
                case SkillEffectType.AddGold:
                case SkillEffectType.ImmuneLimitMoveBuff:
                case SkillEffectType.OtherAddDamage1:
                case SkillEffectType.OtherAddDamage2:
                    buff = new BuffJustTimer(); break;
                case SkillEffectType.Stun: buff = new BuffStun(); break;
                // These five types share BuffAddPassiveSkill.
                case SkillEffectType.LightningAttack:
                case SkillEffectType.LightAttack:
                case SkillEffectType.Chain:
                case SkillEffectType.Division:
                case SkillEffectType.AddPassiveSkill:
                    buff = new BuffAddPassiveSkill(); break;
                case SkillEffectType.SpeedFaster: buff = new BuffSpeedFaster(); break;
                case SkillEffectType.AddActiveSkill: buff = new BuffAddActiveSkill(); break;
                case SkillEffectType.FullFirePower: buff = new BuffFullFirePower(); break;
                // These three CD types, and RemoveSpecialSkillBuff further down, all build
                // BuffRefreshCD.
                case SkillEffectType.RefreshCd:
                case SkillEffectType.RefreshOtherSkillCd:
                case SkillEffectType.RefreshCurCd: buff = new BuffRefreshCD(); break;
                case SkillEffectType.BloodRage: buff = new BuffBloodRage(); break;
                case SkillEffectType.SkillCriticalUp: buff = new BuffSkillCriticalUp(); break;
                case SkillEffectType.SkillDamageUp: buff = new BuffSkillDamageUp(); break;
                case SkillEffectType.BecomeSheep: buff = new BuffBecomeSheep(); break;
                case SkillEffectType.MaxHealthUp: buff = new BuffMaxHealthUp(); break;
                case SkillEffectType.AddHeartCount: buff = new BuffAddHeartCount(); break;
                case SkillEffectType.SkillCdCoolDown: buff = new BuffSkillCdCoolDownUp(); break;
                case SkillEffectType.ExpSpeedUp: buff = new BuffExpSpeedUp(); break;
                case SkillEffectType.SkillDamageUp_Special: buff = new BuffSkillDamageUp_Special(); break;
                case SkillEffectType.RemoveSpecialSkillBuff: buff = new BuffRefreshCD(); break;
                case SkillEffectType.LavaDamage: buff = new BuffBase(); break;
                // WarlockShove builds nothing here, so it returns null even when ForceAdd is set.
                // In this method it is only removed, by the Haul, HaulToPosition and Shove cases.
                case SkillEffectType.WarlockShove: break;
                // Any type without its own case becomes a plain BuffJustTimer.
                default: buff = new BuffJustTimer(); break;
            }
            // Reached by the blocked Shove case and by WarlockShove, where no object was built.
            if (buff is null)
            {
                return null;
            }
            // Init receives the same info that chose the class, so classes shared by several
            // effect types get the original effectType through it.
            buff.Init(c, buffId, info);
            return buff;
        }
    }
}
