/*
 * Plays one sound at the caster's position when the trigger starts, then ends the trigger
 * immediately.
 */
using UnityEngine;

public class SkillTrigger_PlaySound : SkillTrigger.SkillTriggerBase
{
    private string _soundName;
    private float _volPercent;
    private MgrMusic.SoundType _type;

    public SkillTrigger_PlaySound(int index, SubSkillBase skillBase, SkillTrigger.SkillTriggerConditionBase condition, string soundName, float volPercent = 1, MgrMusic.SoundType type = MgrMusic.SoundType.Sound2D)
        : base(index, skillBase, condition)
    {
        this._soundName = soundName;
        this._volPercent = volPercent;
        this._type = type;
    }

    public override void Start()
    {
        base.Start();
        MgrMusic.Instance.PlaySound(_subSkill.Ctrl.transform.position, _soundName, _volPercent, _type);
        // Ending right after PlaySound makes this a one-shot trigger with no per-frame work.
        End();
    }
}
