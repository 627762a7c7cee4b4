/*
 * An active skill that asks ParseSkillTxt for a fresh SkillMain on every cast and starts it at
 * step 1. If no SkillMain comes back, the previous one stays.
 */
using SkillTrigger;

//主动技能：每次释放生成新的主技能并执行第一段
public class SkillEntity : SkillEntityBase
{
    public int SkillStep { get; protected set; }

    public override void UseSkill(string atkerId, SkillTarget skillTarget)
    {
        SkillMain skillMain = ParseSkillTxt.Instance.GetSkillMain(atkerId, RuneskillData.SkillId);
        if (skillMain == null)
        {
            return;
        }
        SkillMain = skillMain;
        SkillStep = 1;
        skillMain.UseSkill(atkerId, skillTarget, SkillStep);
    }

    //缩短剩余冷却
    public void RefreshCd(float reduceTime)
    {
        // Moves the absolute end time earlier, so a reduction longer than the remaining time just
        // ends the cooldown.
        _cdEndTime -= reduceTime;
    }

    public void StopSkill()
    {
        if (SkillMain != null)
        {
            SkillMain.StopSkill();
        }
    }
}
