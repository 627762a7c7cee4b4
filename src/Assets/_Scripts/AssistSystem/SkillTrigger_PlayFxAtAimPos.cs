/*
 * Spawns the attack-position effect at the character named by SkillTarget.TargetId instead of the
 * caster, and reuses the lifetime countdown and recycling End of SkillTrigger_PlayFxAtAtkPos.
 */
using UnityEngine;
using DG.Tweening;

public class SkillTrigger_PlayFxAtAimPos : SkillTrigger_PlayFxAtAtkPos
{
    public SkillTrigger_PlayFxAtAimPos(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName, float lifeTime, Vector3 offset, bool relative, bool addToTarget, Vector3 scale) : base(index, subSkillBase, condition, fxName, lifeTime, offset, relative, addToTarget, scale) { }

    public override void Start()
    {
        // Start replaces the base version and only marks the trigger running. A missing target
        // ends the trigger before any effect is taken from the pool.
        _triggerState = SkillTrigger.TriggerState.Running;

        CharacterBaseCtrl cbc = RoomDataManager.instance.GetPlayerCtrl(_subSkill.SkillTarget.TargetId);
        if (cbc == null)
        {
            End();
            return;
        }

        Vector3 initPos = Vector3.zero;
        if (_relative == false)
        {
            initPos = cbc.SelfTrans.position + _fxOffset;
        }
        else
        {
            initPos = cbc.SelfTrans.TransformPoint(_fxOffset);
        }

        _fx = GamePool.instance.GetGO(_fxName, true, GamePool.PoolType.Effect);
        if (_fx != null)
        {
            _fx.transform.position = initPos;
            if (_isAddToTarget == true)
            {
                // With addToTarget, the effect is placed at the target but parented to the caster.
                _fx.transform.parent = _subSkill.Ctrl.SelfTrans;
                _fx.transform.localRotation = Quaternion.identity;
            }

            // Height always snaps to the caster's TranBone, whatever the offset's y. The base
            // class snaps only when the y offset is zero.
            _fx.transform.position = new Vector3(_fx.transform.position.x, _subSkill.Ctrl.TranBone.position.y, _fx.transform.position.z);
            _fx.transform.localScale = _scale;
            _fx.SetActive(true);
        }
    }
}
