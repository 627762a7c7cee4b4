/*
 * Finishes a flying sub-skill by optionally spawning a finish effect at the Fx position, at height
 * 0.5, and ending its unfinished triggers. On a hit, it moves each queued follow-up's start
 * position to the Fx and starts it. The sub-skill is recycled in every case.
 */
using UnityEngine;

public class SkillPerfFly_NextSkill : SkillPerfBase
{
    private string _finishFxStr;
    private GameObject _finishFx;

    /// <summary>
    /// An empty or null effect name means no finish effect is spawned.
    /// </summary>
    public SkillPerfFly_NextSkill(SubSkillBase subSkill, string finishFx = "") : base(subSkill)
    {
        _finishFxStr = finishFx;
    }

    public override void SkillFinish(bool FinishByHit)
    {
        _subSkill.Notify.CleanUp();
        if (_subSkill.Fx != null && !string.IsNullOrEmpty(_finishFxStr))
        {
            _finishFx = GamePool.instance.GetGO(_finishFxStr, true, GamePool.PoolType.Effect);
            Vector3 finishFxPos = _subSkill.Fx.transform.position;
            finishFxPos.y = 0.5f;
            _finishFx.transform.position = finishFxPos;
        }

        int iCount = _subSkill.Triggers != null ? _subSkill.Triggers.Length : 0;
        for (int i = 0; i < iCount; i++)
        {
            if (_subSkill.Triggers[i].TriggerState != SkillTrigger.TriggerState.End)
            {
                _subSkill.Triggers[i].End();
            }
        }

        if (FinishByHit && _nextSubSkill != null)
        {
            for (int i = 0; i < _nextSubSkill.Count; i++)
            {
                // Writes StartPos into the follow-up's existing target instead of building a new
                // target.
                _nextSubSkill[i].SkillTarget.StartPos = _subSkill.Fx.transform.position;
                _nextSubSkill[i].StartLogic(_subSkill.Ctrl.OwnerID);
            }
        }
        _subSkill.RecycleGo();
    }
}
