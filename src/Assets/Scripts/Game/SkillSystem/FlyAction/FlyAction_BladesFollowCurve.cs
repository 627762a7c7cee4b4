/*
 * Flies a blade in two legs along a weaving path: out to 5 units past the target, then back to
 * where the attacker stands when the first leg ends. An angle running from 0 to 270 drives both
 * the straight-line interpolation and a sideways sine offset. The offset is measured in a helper
 * transform that copies the blade's rotation at the start of each leg, and the helper is destroyed
 * when FlyUpdate returns 0 after the return leg.
 */
using UnityEngine;

public class FlyAction_BladesFollowCurve : FlyActionBase
{
    protected FlyAction.FlyParam _param;
    protected float _maxDis;
    protected float _disXiShu;
    protected float _speedXishu;
    protected Vector3 _endPos;
    protected Vector3 _startPos;
    float _angle;
    protected Vector3 _dir;
    protected CharacterBaseCtrl _target;
    protected int _dirValue;
    protected float _offsetX;
    float _defaultAngle = 270f;
    protected bool _forward;
    protected CharacterBaseCtrl _atker;
    protected Transform _trans;
    public FlyAction_BladesFollowCurve()
    {
    }
    public override void Init(FlyAction.FlyParam param)
    {
        _param = param;
        _maxDis = _param.Distance;
        _disXiShu = _param.Distance;
        _speedXishu = _param.Speed / 360f;
    }
    public void Init(CharacterBaseCtrl atker, float offsetX, float speed, Vector3 startPos, CharacterBaseCtrl target)
    {
        _atker = atker;
        _offsetX = offsetX;
        // The first sideways swing has the sign of _dirValue, so a positive offsetX swings toward
        // the helper's local -x and a negative one toward +x.
        _dirValue = offsetX > 0 ? -1 : 1;
        _param = new FlyAction.FlyParam(speed, 999);
        _startPos = startPos;
        _target = target;
        _angle = 0;
        _dir = (_target.SelfTrans.position - startPos).normalized;
        _dir.y = 0;
        float dis = Vector3.Distance(_target.SelfTrans.position, startPos);
        _speedXishu = speed / 48f;
        _endPos = _startPos + _dir * dis + _dir*5;
        _forward = true;
    }
    public override float FlyUpdate(GameObject Fx)
    {
        // The angle is zero only at the start of a leg, when the helper is created if absent and
        // snapped to the blade.
        if (_angle == 0)
        {
            if (_trans == null)
            {
                _trans = new GameObject().transform;
            }
            _trans.position = Fx.transform.position;
            _trans.rotation = Fx.transform.rotation;
        }
        // Degrees per second are speed / 48 * 45, times the knife-speed bonus; speed 48 with no
        // bonus gives 45° per second, so each 270° leg takes 6 s.
        _angle += _speedXishu * Time.deltaTime * 45 * (1+_atker.TotalAddition.Add.KnifeSpeed_1*0.2f);
        if (_angle > _defaultAngle)
        {
            if(_forward == false)
            {
                if (_trans != null)
                {
                    GameObject.Destroy(_trans.gameObject);
                    _trans = null;
                }
                return 0;
            }
            _forward = false;
            _startPos = Fx.transform.position;
            _endPos = _atker.SelfTrans.position;
            _angle = 0;
            return _param.Distance;
        }

        Vector3 pos = Vector3.Lerp(_startPos, _endPos, _angle / _defaultAngle);
        Vector3 oldPos = Fx.transform.position;
        Fx.transform.position = pos;
        _trans.transform.position = pos;

        float offsetValue = Mathf.Sin(_angle * Mathf.Deg2Rad);
        // The size is |offsetX| scaled by |sin|, so the blade peaks at 90°, is back on the line at
        // 180° and swings to the other side until 270°.
        Vector3 temPos = new Vector3(_dirValue * (offsetValue > 0 ? 1 : -1) * Mathf.Lerp(0, Mathf.Abs(_offsetX), Mathf.Abs(offsetValue)), 0, 0);
        pos = _trans.TransformPoint(temPos);
        Fx.transform.position = pos;

        var tDir = (pos - oldPos);
        tDir.y = 0;
        Fx.transform.rotation = Quaternion.LookRotation(tDir);
        return _param.Distance;
    }

    public override void Reset()
    {
        _param.Distance = _maxDis;
    }
}
