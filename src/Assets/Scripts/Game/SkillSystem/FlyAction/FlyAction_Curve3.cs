using UnityEngine;

/// <summary>
/// Moves an effect in a straight line from the owner at height 0.8 and pushes it sideways by width
/// times the sine of an angle that sweeps from 0 to the configured angle. FlyUpdate returns 0 once
/// progress passes 100.
/// </summary>
public class FlyAction_CurveAngle : FlyActionBase
{
    protected FlyAction.FlyParam_CurveAngle _param;
    protected float _maxDis;
    protected float _disXiShu;
    protected float _speedXishu;
    protected Vector3 _endPos;
    protected Vector3 _startPos;
    protected Transform _ctrlTrans;
    protected float _index;
    protected Vector3 _dir;
    protected float _curAngle;

    protected float _defaultSpeed = 16;
    protected float _defaultDis = 12;
    public FlyAction_CurveAngle(Transform ctrlTrans, Vector3 dir)
    {
        _ctrlTrans = ctrlTrans;
        _dir = dir;
    }
    public override void Init(FlyAction.FlyParam param)
    {
        // Init requires a FlyParam_CurveAngle; with any other type the as-cast gives null and
        // reading Distance throws.
        _param = param as FlyAction.FlyParam_CurveAngle;
        _maxDis = _param.Distance;
        _speedXishu = _param.Speed / _defaultDis;
        _startPos = _ctrlTrans.position;
        _startPos.y = 0.8f;
        _endPos = _ctrlTrans.position + _dir * _param.Distance;
        _endPos.y = 0.8f;
    }
    public override float FlyUpdate(GameObject Fx)
    {
        _index += 120 * _speedXishu * Time.deltaTime;
        if (_index > 100)
        {
            return 0;
        }
        Vector3 pos = Vector3.Lerp(_startPos, _endPos, _index / 100f);
        Fx.transform.position = pos;
        // With angle 180 the offset rises and falls back to the line by the end, while with angle
        // 90 the effect finishes a full width to the side; isLeft true pushes toward the effect's
        // local +x.
        float curA = Mathf.Sin(Mathf.Deg2Rad * Mathf.Lerp(0, _param.angle, _index / 100f));
        Vector3 temPos = new Vector3(curA * _param.width * (_param.isLeft ? 1 : -1), 0, 0);
        pos = Fx.transform.TransformPoint(temPos);
        Fx.transform.position = pos;
        return _param.Distance;
    }
    public override void Reset()
    {
        _param.Distance = _maxDis;
    }
}
