/*
 * Moves an effect from the owner's position along a fixed direction at height 0.8, with a sideways
 * sine bulge. Progress goes from 0 to 100, rising by 120 * Speed / 12 per second, and FlyUpdate
 * returns 0 once it passes 100.
 */
using UnityEngine;

public class FlyAction_Curve2 : FlyActionBase
{
    FlyAction.FlyParam _param;
    float _maxDis;
    float _disXiShu;
    float _speedXishu;
    Vector3 _endPos;
    Vector3 _startPos;
    Transform _ctrlTrans;
    float _index;
    Vector3 _dir;

    float _defaultSpeed = 16;
    float _defaultDis = 12;
    public FlyAction_Curve2(Transform ctrlTrans, Vector3 dir)
    {
        _ctrlTrans = ctrlTrans;
        _dir = dir;
    }
    public override void Init(FlyAction.FlyParam param)
    {
        _param = param;
        _maxDis = _param.Distance;
        _disXiShu = _param.Distance / _defaultDis;
        _speedXishu = _param.Speed / _defaultDis;
        _startPos = _ctrlTrans.position;
        _startPos.y = 0.8f;
        _endPos = _ctrlTrans.position + _dir * _param.Distance;
        _endPos.y = 0.8f;
    }
    public override float FlyUpdate(GameObject Fx)
    {
        _index += 120 * _speedXishu*Time.deltaTime;
        if(_index>100)
        {
            return 0;
        }
        Vector3 pos = Vector3.Lerp(_startPos, _endPos, _index/100f);
        
        Fx.transform.position = pos;
        // The bulge peaks at 1.5 * Distance / 12 halfway, for example 1.5 for Distance 12. Because
        // the effect is first snapped to the line point, the offsets never add up from frame to
        // frame.
        Vector3 temPos = new Vector3(Mathf.Lerp(0, 1.5f * _disXiShu, Mathf.Sin((_index / 100f)*3.1415927f)), 0, 0);
        pos = Fx.transform.TransformPoint(temPos);
        Fx.transform.position = pos;
        return _param.Distance;
    }
    public override void Reset()
    {
        _param.Distance = _maxDis;
    }
}
