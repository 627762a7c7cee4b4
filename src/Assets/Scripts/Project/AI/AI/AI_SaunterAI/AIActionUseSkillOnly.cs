/*
 * Skill action that casts only on targets already within the skill's exact distance and never
 * chases them. The constructor replaces the padded base range with the plain skill distance.
 * Action searches on each call and runs CheckHazard when its timer allows, without FollowTarget.
 */
using UnityEngine;
using DG.Tweening;

namespace AI
{
    public class AIActionUseSkillOnly : AIActionUseSkill
    {
        public AIActionUseSkillOnly(CharacterBaseCtrl ctrl, string param) : base(ctrl, param)
        {
            // Re-reads the same skill data the base constructor loaded; after this, only _range
            // differs from the base.
            string[] strParams = CommonFunction.ParseString(param);
            _skillIdStr = strParams[0];
            _runeSkillDt = BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.AddRuneSkillData(_skillIdStr);
            _range = _runeSkillDt.Distance;
        }

        public override void Action()
        {
            if (_ctrl == null || !_isInCd || !_ctrl.CanAttack)
            {
                if (Time.time >= _finishTime)
                {
                    Finish();
                }
                return;
            }

            SearchTarget(); // 搜寻目标
            if (_target != null) // 已找到目标
            {
                if (Time.time > _raycastTime)
                {
                    CheckHazard();
                }
            }
        }
    }
}
