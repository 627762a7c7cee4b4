/*
 * A passive skill that reads its config entry and builds its SkillMain in Init, using the owner's
 * ID. The first UseSkill reuses that prebuilt SkillMain; later calls, or any call with none
 * prebuilt, request a new one with the attacker's ID. CancelSkill stops the current SkillMain and
 * removes the buffs from the skill's start list.
 */
using SkillTrigger;

//被动技能：满足配置的条件时释放，主技能在加入时生成（如环绕武器）
public class SkillEntity_Passive : SkillEntityBase
{
    private bool _used;

    public PassiveSkillConfig.PassiveConfigItem ConfigItem { get; private set; }

    public override void Init(CharacterBaseCtrl ctrl, string skillId)
    {
        base.Init(ctrl, skillId);
        PassiveSkillConfig.PassiveConfigItem item;
        // When the skill has no entry, ConfigItem is left null.
        ParseSkillTxt.Instance.PassiveSkillConfig.Dic.TryGetValue(skillId, out item);
        ConfigItem = item;
        SkillMain = ParseSkillTxt.Instance.GetSkillMain(ctrl.OwnerID, skillId);
    }

    public override void UseSkill(string atkerId, SkillTarget skillTarget)
    {
        if (_used || SkillMain == null)
        {
            SkillMain = ParseSkillTxt.Instance.GetSkillMain(atkerId, RuneskillData.SkillId);
        }
        if (SkillMain == null)
        {
            return;
        }
        _used = true;
        SkillMain.UseSkill(atkerId, skillTarget, 1);
    }

    //取消：停止技能，移除它给自己加的效果
    public void CancelSkill(bool goToCD)
    {
        if (SkillMain != null)
        {
            SkillMain.StopSkill();
        }
        SkillEffect[] buffs = RuneskillData.StartBuffList;
        for (int i = 0; i < buffs.Length; i++)
        {
            // Buff IDs are the skill ID, an underscore and the effect type number, e.g. skill A
            // with type 3 gives A_3.
            _ctrl.BuffManager.RemoveBuffById(RuneskillData.SkillId + "_" + (int)buffs[i].effectType);
        }
        if (goToCD)
        {
            GoToCD(false);
        }
    }
}
