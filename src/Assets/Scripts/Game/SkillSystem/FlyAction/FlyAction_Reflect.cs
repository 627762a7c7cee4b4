/*
 * Flies an effect forward and bounces it off the edges of the main camera's view and off colliders
 * on layers 16 and 10, keeping each new direction flat. A remainCount of -1 allows unlimited
 * bounces but ends the flight when the owner is missing or dead. A remainCount of 999 means
 * bounces are not counted, and any other value ends the flight when the count reaches zero. A
 * lifeTime other than -1 ends it after that many seconds, and while alive it returns the starting
 * distance.
 */
using UnityEngine;
using System;

public class FlyAction_Reflect : FlyActionBase
{
    FlyAction.FlyParam_Reflect _param;
    float _moveDisDelta;
    float _maxDis;
    bool _calRemin;
    CharacterBaseCtrl _ctrl;
    EventNotifyBase<ushort> _notify;
    float _lifeTime;
    public FlyAction_Reflect(CharacterBaseCtrl ctrl)
    {
        _ctrl = ctrl;
    }
    public override void Init(FlyAction.FlyParam param)
    {
        _param = param as FlyAction.FlyParam_Reflect;
        _maxDis = _param.Distance;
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
        if (_lifeTime != -1)
        {
            _lifeTime -= Time.deltaTime;
            if (_lifeTime<0)
            {
                return 0;
            }
        }
        _moveDisDelta = _param.Speed * Time.deltaTime;
        Fx.transform.position += Fx.transform.forward * _moveDisDelta;
        Vector3 newDir = Vector3.zero;
        Transform trans = Fx.transform;
        // The screen test uses the point half the collider's depth ahead, so the bounce happens as
        // the leading edge leaves the view.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(trans.position + trans.forward * (Fx.GetComponent<Collider>().bounds.size.z * 0.5f));
        if (screenPos.x < 0 || screenPos.x > Screen.width)
        {
            if (_param.remainCount != 999)
            {
                _param.remainCount = _param.remainCount - 1;
            }
            // Left and right edges reflect off the camera's right axis and top and bottom edges
            // off its up axis, with up to 3° of random yaw.
            newDir = Camera.main.transform.TransformDirection(Vector3.right);

            newDir = Vector3.Reflect(trans.forward, newDir);
            newDir.y = 0;
            trans.transform.rotation = Quaternion.LookRotation(newDir) * Quaternion.Euler(0, RandomTool.Range(-3f, 3f), 0);
        }
        else if (screenPos.y < 0 || screenPos.y > Screen.height)
        {
            if (_param.remainCount != 999)
            {
                _param.remainCount = _param.remainCount - 1;
            }
            newDir = Camera.main.transform.TransformDirection(Vector3.up);

            newDir = Vector3.Reflect(trans.forward, newDir);
            newDir.y = 0;
            trans.transform.rotation = Quaternion.LookRotation(newDir) * Quaternion.Euler(0, RandomTool.Range(-3f, 3f), 0);
        }
        bool isHit = false;
        RaycastHit _hit;
        isHit = Physics.Raycast(new Ray(trans.position, trans.forward), out _hit, Fx.GetComponent<Collider>().bounds.size.z * 0.5f, 1 << 16 | 1 << 10);
        if (isHit)
        {
            // A screen bounce and a collider bounce can both count in one frame, so a remainCount
            // of 3 may end after two frames.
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
