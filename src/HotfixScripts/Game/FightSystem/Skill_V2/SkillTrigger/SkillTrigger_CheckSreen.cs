/*
 * Ends the sub-skill once its effect leaves the screen. Every _checkInterval seconds it projects
 * the effect's position through the main camera, nudged forward by _speed times the frame time. If
 * that point is outside the rectangle of the game mode's 2D canvas, it broadcasts
 * Skill_TriggerCheckEnd with false.
 */
using UnityEngine;

/// <summary>
/// 特效超出屏幕检测
/// </summary>
public class SkillTrigger_CheckSreen : SkillTrigger.SkillTriggerBase
{
    private float _checkInterval;
    private float _speed;

    private float _curTime;
    public SkillTrigger_CheckSreen(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float checkInterval, float speed) : base(index, subSkillBase, condition)
    {
        _checkInterval = checkInterval;
        _speed = speed;
    }

    public override void Start()
    {
        base.Start();
        _curTime = 0;

    }

    public override void Action()
    {
        base.Action();
        _curTime += Time.deltaTime;

        if (_curTime >= _checkInterval)
        {
            _curTime -= _checkInterval;
            if (SubSkill.Fx != null)
            {
                // For speed 20 at 60 frames per second the look-ahead is about 0.33 units along
                // the effect's forward.
                Vector3 pos =  Camera.main.WorldToScreenPoint(SubSkill.Fx.transform.position + SubSkill.Fx.transform.forward * _speed * Time.deltaTime);
               
                if (!RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, pos))
                {
                    SubSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, false);
                }
            }
        }
    }

    public override void End()
    {
        base.End();
    }
}
