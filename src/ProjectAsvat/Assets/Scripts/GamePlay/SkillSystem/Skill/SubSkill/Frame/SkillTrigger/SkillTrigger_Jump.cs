/*
 * Dashes the controller in a straight line over _jumpTotalTime seconds. Start drops sprint buffs,
 * plays the attack animations, moves the controller to layer 17 and tweens it to a ground-checked
 * point. Action counts time and calls End, which restores the saved layer and broadcasts 106 with
 * false.
 */
using DG.Tweening;
using UnityEngine;

public class SkillTrigger_Jump : SkillTrigger.SkillTriggerBase
{
    private float _jumpTotalTime = 0.7f;
    private float _jumpTime = 0;
    private Vector3 _dir;
    private float _dis;
    private int _layer;
    public SkillTrigger_Jump(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition)
        : base(index, subSkillBase, condition)
    {

    }

    public override void Start()
    {
        base.Start();
        _subSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.Sprint);
        _subSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.SprintAndAddSpeedArea);
        SubSkill.Ctrl.modelEntity.PlayAttack();
        SubSkill.Ctrl.modelEntity.PlaySkill(7);

        // The layer is saved before it is changed so End can put the original back; End relies on
        // Start having run.
        _layer = _subSkill.Ctrl.gameObject.layer;
        _jumpTime = 0;
        _subSkill.Ctrl.gameObject.layer = 17;
        Vector3 endPoint = GetFlashPoint();
        // A jump power of 0 turns DOJump into a flat linear move.
        SubSkill.Ctrl.transform.DOJump(endPoint, 0, 1, _jumpTotalTime).SetEase(Ease.Linear);
    }

    public override void Action()
    {
        base.Action();
        _jumpTime += Time.deltaTime;
        if (_jumpTime >= _jumpTotalTime)
        {
            End();
        }
    }

    public override void End()
    {
        base.End();
        _subSkill.Ctrl.gameObject.layer = _layer;
        SubSkill.Notify.broadcast<bool>(106, false);
    }

    private Vector3 GetFlashPoint()
    {
        // The direction is turned into world space and flattened, so the point stays at the
        // current height; it is not normalized, so its length scales both _dis and each step back.
        Vector3 dirAmount = SubSkill.Ctrl.SelfTrans.TransformDirection(_dir);
        dirAmount.y = 0;
        Vector3 nextPoint = SubSkill.Ctrl.transform.position + dirAmount * (_dis);
        Vector3 pos = Vector3.zero;
        RaycastHit hit;
        // Casts a 0.4-radius sphere down from 30 units above. While the casts keep hitting the
        // mask and the point is still ahead of the controller, it steps back 0.4 of the direction;
        // if the first cast misses, the point is kept as is.
        if (Physics.SphereCast(nextPoint + new Vector3(0f, 30f, 0f), 0.4f, Vector3.down, out hit, 30f, 66560))
        {
            bool flag = true;
            while (flag && Vector3.Dot(nextPoint - SubSkill.Ctrl.transform.position, dirAmount) > 0)
            {
                nextPoint = nextPoint + (-dirAmount) * 0.4f;
                flag = Physics.SphereCast(new Ray(nextPoint + new Vector3(0f, 30f, 0f), Vector3.down), 0.4f, 30f, 66560);
            }
            nextPoint = new Vector3(nextPoint.x, SubSkill.Ctrl.transform.position.y, nextPoint.z);
        }

        return nextPoint;
    }
}
