/*
 * Flies an effect forward under the same lifetime, owner and bounce-count rules as
 * FlyAction_Reflect. When its leading point leaves the main camera's view, it turns toward a
 * character chosen by SkillTools: GetSkillTarget_MinDis at the left or right edge and
 * GetSkillTarget_MaxDis at the top or bottom, each asked for enemies of the owner with range 200.
 * If no character is returned, it mirrors off the camera's right or up axis, without random
 * jitter. Colliders on layers 16 and 10 still reflect it, and while alive it returns the starting
 * distance.
 */
using UnityEngine;

public class FlyAction_ReflectFollow : FlyActionBase
{
    FlyAction.FlyParam_Reflect _param;
    float _moveDisDelta;
    float _maxDis;
    bool _calRemin;
    CharacterBaseCtrl _ctrl;
    EventNotifyBase<ushort> _notify;
    float _lifeTime;
    public FlyAction_ReflectFollow(CharacterBaseCtrl ctrl)
    {
        _ctrl = ctrl;
    }
    public override void Init(FlyAction.FlyParam param)
    {
        _param = param as FlyAction.FlyParam_Reflect;
        _maxDis = _param.Distance;
        // With remainCount -1, counting is off and the flight is tied to the owner; the value is
        // still decremented but never checked.
        _calRemin = _param.remainCount == -1 ? false : true;
        _lifeTime = _param.lifeTime;
    }

    public override float FlyUpdate(GameObject Fx)
    {

        if (!_calRemin)
        {
            if (_ctrl == null || _ctrl.HasDead == true)
            {
                return 0;
            }
        }
        if(_lifeTime != -1)
        {
            _lifeTime -= Time.deltaTime;
            if(_lifeTime<0)
            {
                return 0;
            }
        }
        _moveDisDelta = _param.Speed * Time.deltaTime;
        Fx.transform.position += Fx.transform.forward * _moveDisDelta;
        Vector3 newDir = Vector3.zero;
        Transform trans = Fx.transform;
        Vector3 screenPos = Camera.main.WorldToScreenPoint(trans.position  + trans.forward * (Fx.GetComponent<Collider>().bounds.size.z*0.5f));
        if (screenPos.x < 0 || screenPos.x > Screen.width)
        {
            // A remainCount of 999 is never decremented, and because counting is on the owner
            // check is skipped, so only lifeTime can end such a flight.
            if(_param.remainCount != 999)
            {
                _param.remainCount = _param.remainCount - 1;
            }
            CharacterBaseCtrl nextNeedTarget = SkillTools.GetSkillTarget_MinDis(_ctrl, SkillTargetEnum.Enemy, true, 200, false);
            if (nextNeedTarget == null)
            {
                newDir = Camera.main.transform.TransformDirection(Vector3.right);
                newDir = Vector3.Reflect(trans.forward, newDir);
            }
            else
            {
                // The new heading is the flattened offset to the target, aimed at where the target
                // stands in this frame.
                newDir = nextNeedTarget.SelfTrans.position - trans.position;
            }
            newDir.y = 0;
            trans.transform.rotation = Quaternion.LookRotation(newDir);
        }
        else if (screenPos.y < 0 || screenPos.y > Screen.height)
        {
            if (_param.remainCount != 999)
            {
                _param.remainCount = _param.remainCount - 1;
            }
            CharacterBaseCtrl nextNeedTarget = SkillTools.GetSkillTarget_MaxDis(_ctrl, SkillTargetEnum.Enemy, true, 200, false);
            if (nextNeedTarget == null)
            {
                newDir = Camera.main.transform.TransformDirection(Vector3.up);
                
                newDir = Vector3.Reflect(trans.forward, newDir);
            }
            else
            {
                newDir = nextNeedTarget.SelfTrans.position - trans.position;
            }
            newDir.y = 0;
            trans.transform.rotation = Quaternion.LookRotation(newDir);
        }
        RaycastHit _hit;
        // The ray reaches half the collider's depth along the possibly redirected forward, so a
        // screen turn and a wall bounce can both happen, and both count, in one frame.
        if(Physics.Raycast(new Ray(trans.position, trans.forward), out _hit, Fx.GetComponent<Collider>().bounds.size.z * 0.5f, 1 << 16| 1 << 10))
        {
            if (_param.remainCount != 999)
            {
                _param.remainCount = _param.remainCount - 1;
            }
            newDir = Vector3.Reflect((_hit.point - trans.position).normalized, _hit.normal);
            newDir.y = 0;
            trans.transform.rotation = Quaternion.LookRotation(newDir);
        }
        
        if (_calRemin && _param.remainCount <= 0)
        {
            return 0;
        }
        return _maxDis;
    }

    public override void Reset()
    {
        _param.Distance = _maxDis;
    }
}
