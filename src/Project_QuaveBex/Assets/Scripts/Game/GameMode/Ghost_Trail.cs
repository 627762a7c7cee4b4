/*
 * Moves a pooled effect in two phases: first along an arc from a start point to an end point over
 * AnimTime, then from the end point toward a target character over FlyTime. On arrival it adds an
 * effect under the target if none is there, returns itself to the pool and gives the target a
 * short healing effect. If the target vanishes during flight, it only returns to the pool. Init
 * must run before the first Update, because it caches the transform and starts the arc.
 */
using DG.Tweening;
using UnityEngine;

public class GhostTrail : MonoBehaviour
{
    public float AnimTime = 0.8f;
    public float FlyTime = 1f;

    private Vector3 _startPos;
    private Vector3 _endPos;
    private CharacterBaseCtrl _flyTarget;
    private AnimationCurve _curve;
    private float _time;
    private Transform _trans;
    private Vector3 _pos;
    private bool _playAnima;

    public void Init(Vector3 startPos, Vector3 endPos, CharacterBaseCtrl trans)
    {
        _trans = transform;
        _time = 0;
        _startPos = startPos;
        _endPos = endPos;
        _flyTarget = trans;

        _curve = new AnimationCurve();
        // Height rises from 0 to 1 by the midpoint, is back to 0 at 0.8 of the arc, and stays
        // there.
        _curve.AddKey(0, 0f);
        _curve.AddKey(0.5f, 1f);
        _curve.AddKey(0.8f, 0f);
        _curve.AddKey(1f, 0f);

        _playAnima = true;
    }

    private void Update()
    {
        if (_playAnima)
        {
            _pos = Vector3.Lerp(_startPos, _endPos, _time / AnimTime);
            // Height comes straight from the curve, not from the lerp: with AnimTime 0.8 and _time
            // 0.4 the ratio is 0.5, so y is 1.
            _pos.y = _curve.Evaluate(_time / AnimTime);
            _trans.position = _pos;

            if (_time >= AnimTime)
            {
                // The timer resets so the flight phase measures its own time from zero.
                _time = 0;
                _playAnima = false;
            }
        }
        else
        {
            if (_trans == null || _flyTarget == null || _flyTarget.transform == null)
            {
                GamePool.instance.RecycleGO(name, _trans);
                return;
            }

            // The target's current position is read every frame, so the trail follows it as it
            // moves.
            _trans.position = Vector3.Lerp(_endPos, _flyTarget.transform.position, _time / FlyTime);

            if (Vector3.SqrMagnitude(_trans.position - _flyTarget.transform.position) < 1f)
            {
                if (_flyTarget.TranFx.Find("Rune_baoqi") == null)
                {
                    var obj = GamePool.instance.GetGO("Rune_baoqi", true, GamePool.PoolType.Effect);
                    obj.transform.SetParent(_flyTarget.TranFx);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.position = new Vector3(_flyTarget.transform.position.x, _flyTarget.TranShootStartPoint.position.y, _flyTarget.transform.position.z);
                    obj.transform.rotation = _flyTarget.TranFx.rotation;
                }

                GamePool.instance.RecycleGO(name, _trans);

                SkillEffect s1 = new SkillEffect();
                s1.shoterID = 21.ToString();
                s1.buffTarget = SkillEffect.BuffTargetType.Atker;
                s1.effectType = SkillEffectType.RecoverHP;
                s1.effectTime = 0.8f;
                s1.effectInterval = 0.2f;
                s1.effectValue = 5;
                s1.damageType = DamageType.Fixed;
                s1.buffProbability = 100;
                s1.FxName = "";
                s1.SuperpositionMax = 999;
                _flyTarget.SkillEffectSelfCheck(new System.Collections.Generic.List<SkillEffect> { s1 });
            }
        }

        _time += Time.deltaTime;
    }
}
