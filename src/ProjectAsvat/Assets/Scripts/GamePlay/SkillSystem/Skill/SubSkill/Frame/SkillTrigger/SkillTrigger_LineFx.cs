/*
 * Draws a long line effect through _centerPoint at a random angle. Start creates the pooled effect
 * at one end, plays its idle state and aims it at the other end, and each Action stretches it
 * toward full length. When the optional lifetime runs out, End plays the attack state and
 * broadcasts 106 with true.
 */
using UnityEngine;

public class SkillTrigger_LineFx : SkillTrigger.SkillTriggerBase
{
    private Vector3 _centerPoint;
    private string _fxName;
    private Vector3 _startPoint;
    private GameObject _fx;
    private float _lifeTime;
    private bool _hasLifeTime;
    public SkillTrigger_LineFx(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName,Vector3 centerPoint,float lifeTime)
        : base(index, subSkillBase, condition)
    {
        _fxName = fxName;
        _centerPoint = centerPoint;
        _lifeTime = lifeTime;
        // A lifeTime of 0 or less means this trigger never ends itself here.
        _hasLifeTime = _lifeTime > 0;
    }

    public override void Start()
    {
        base.Start();
        _centerPoint.y = 0.5f;
        // A random yaw turns a 40-unit forward vector, so the start and end points lie 40 units on
        // each side of the center, 80 apart.
        Vector3 vec = Quaternion.Euler(Vector3.up * RandomTool.Range(-180, 180)) * Vector3.forward * 40f;
        _startPoint = _centerPoint - vec;
        Vector3 endPoint = _centerPoint + vec;
        CreateFx(_startPoint);
        _fx.GetComponent<SkillCollider>().Root.GetComponent<Animator>().Play("idle",0,0);
        _fx.transform.rotation = Quaternion.LookRotation(endPoint - _startPoint);
    }

    public override void Action()
    {
        base.Action();
        if (_hasLifeTime)
        {
            _lifeTime -= Time.deltaTime;
            if (_lifeTime <= 0f)
            {
                End();
            }
        }
        // Each frame closes 10% of the gap to 80: starting from 1, the scale goes to 8.9, then
        // about 16.
        _fx.transform.localScale = new Vector3(1, 1, Mathf.Lerp(_fx.transform.localScale.z,80f,0.1f));
    }

    public override void End()
    {
        base.End();
        _fx.GetComponent<SkillCollider>().Root.GetComponent<Animator>().Play("attack", 0, 0);
        SubSkill.Notify.broadcast<bool>(106, true);
    }

    protected virtual void CreateFx(Vector3 initPos)
    {
        _fx = GamePool.instance.GetGO(_fxName, false, GamePool.PoolType.Effect);
        if (_fx != null)
        {
            _fx.transform.position = initPos;
            _fx.transform.localScale = Vector3.one;
            _fx.SetActive(true);
            if (_fx.GetComponent<SkillCollider>() != null)
            {
                GameObject root = _fx.GetComponent<SkillCollider>().Root;
                if (root != null)
                {
                    root.SetActive(true);
                }
            }
        }
        // Broadcasts 105 with the effect even when the pool returned null.
        SubSkill.Notify.broadcast<GameObject>(105, _fx);

        if (_subSkill.Ctrl == PlayerCtrl.LocalPlayerInstance)
        {
            GameCamera.instance.AtkShake(_subSkill.MainSkillId, GameCamera.SkillShakeType.Fire);
        }
    }
}
