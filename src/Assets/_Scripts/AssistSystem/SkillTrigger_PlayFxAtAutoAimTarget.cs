/*
 * Launches an effect from one character toward an automatically chosen second character. Start
 * finds the character named by SkillTarget.TargetId, asks SkillTools.GetSkillTarget_RemoveSomedies
 * for a target, and spawns the effect at that character's TranFx facing the target. When no
 * starting character or target is found, or when the lifetime runs out in Action, FX_PLAY_FINISH
 * is broadcast instead of calling End.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SkillTrigger_PlayFxAtAutoAimTarget : SkillTrigger.SkillTriggerBase
{
    private string _fxName;
    private float _lifeTime;
    private bool _hasLifeTime;
    private GameObject _fx;

    public SkillTrigger_PlayFxAtAutoAimTarget(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName, float lifeTime) : base(index, subSkillBase, condition)
    {
        _fxName = fxName;
        _lifeTime = lifeTime;
        _hasLifeTime = _lifeTime > 0;
    }

    public override void Start()
    {
        base.Start();

        CharacterBaseCtrl cbc = RoomDataManager.instance.GetPlayerCtrl(_subSkill.SkillTarget.TargetId);
        if (cbc == null)
        {
            SubSkill.Notify.broadcast((ushort)NoticeID.FX_PLAY_FINISH, false);
            return;
        }

        var targets = new List<CharacterBaseCtrl>();
        // Every id already in the sub-skill's HitHistory is turned into a controller and handed to
        // the search, together with the fixed value 20.
        foreach (var e in _subSkill.HitHistory.Keys)
        {
            targets.Add(RoomDataManager.instance.GetPlayerCtrl(e));
        }

        CharacterBaseCtrl target = SkillTools.GetSkillTarget_RemoveSomedies(cbc.SelfTrans.position, _subSkill.Ctrl, _subSkill.SkillTarget.TargetType, targets.ToArray(), 20f);

        if (target == null)
        {
            SubSkill.Notify.broadcast((ushort)NoticeID.FX_PLAY_FINISH, false);
            return;
        }

        // The rotation looks along the position difference from the starting character to the
        // chosen target.
        Quaternion initQuat = Quaternion.LookRotation(target.SelfTrans.position - cbc.SelfTrans.position);
        Vector3 initPos = cbc.TranFx.position;

        var ids = false;
        // If the sub-skill names a skill the caster owns, that skill's Projectile effect replaces
        // the configured name, and ids records that the swap happened.
        if (!string.IsNullOrEmpty(_subSkill.SkillTarget.SkillId))
        {
            var skill = _subSkill.Ctrl.SkillComponent.GetSkillItemBySkillId(_subSkill.SkillTarget.SkillId);
            if (skill != null)
            {
                ids = true;
                _fxName = skill.RuneskillData.RuneFxData.Projectile;
            }
        }

        _fx = GamePool.instance.GetGO(_fxName, true, GamePool.PoolType.Effect);
        if (_fx != null)
        {
            // The fixed child rotation applies only to swapped effects whose SkillId has at most
            // six characters.
            if (ids && !string.IsNullOrEmpty(_subSkill.SkillTarget.SkillId) && _subSkill.SkillTarget.SkillId.Length <= 6)
            {
                _fx.transform.GetChild(0).localRotation = Quaternion.Euler(-270, -90, -90);
            }

            _fx.transform.position = initPos;
            _fx.transform.localScale = Vector3.one;
            _fx.SetActive(true);
            // Rotation is set after activation, and SKILL_ADD_FX is broadcast only when the pool
            // returned an effect.
            _fx.transform.rotation = initQuat;

            SubSkill.Notify.broadcast((ushort)NoticeID.SKILL_ADD_FX, _fx);
        }
    }

    public override void Action()
    {
        base.Action();

        // When no positive lifetime was given, the effect is neither recycled nor finished here.
        if (_hasLifeTime == true)
        {
            _lifeTime -= Time.deltaTime;
            if (_lifeTime <= 0)
            {
                if (_fx != null)
                {
                    GamePool.instance.RecycleGO(_fx.name, _fx.transform);
                }
                SubSkill.Notify.broadcast((ushort)NoticeID.FX_PLAY_FINISH, false);
            }
        }
    }
}
