/// <summary>
/// Finishes a flying sub-skill that has no follow-ups: it clears notifications, ends every trigger
/// not already ended, plays the hit effect whether or not the finish came from a hit, and recycles
/// the sub-skill.
/// </summary>
public class SkillPerfFly_NoSub : SkillPerfBase
{
    public SkillPerfFly_NoSub(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void SkillFinish(bool FinishByHit)
    {
        _subSkill.Notify.CleanUp();
        if (_subSkill.Triggers != null)
        {
            int iCount = _subSkill.Triggers.Length;
            for (int i = 0; i < iCount; i++)
            {
                if (_subSkill.Triggers[i].TriggerState != SkillTrigger.TriggerState.End)
                {
                    _subSkill.Triggers[i].End();
                }
            }
        }
        _subSkill.PlayHitFx();
        _subSkill.RecycleGo();
    }
}
