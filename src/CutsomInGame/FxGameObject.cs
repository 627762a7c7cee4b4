/*
 * Wraps an effect object that is shown after a delay. CreateFx builds the object and stores the
 * finish callback, and Execute schedules Show after startTime seconds, so CreateFx must come
 * first. The Timer variant hides itself after lifeTime once shown, calling the callback first. The
 * Distance variant adds up the movement passed to Move and finishes at its maximum distance.
 */
using UnityEngine;

/// <summary>
/// 特效对象
/// </summary>
public class FxGameObject
{
    public GameObject FxObj;
    protected string _fxName;
    protected float _startTime;
    protected Callback _callFinish;
    protected bool _running;

    public bool Running
    {
        get { return _running; }
    }

    public float StartTime
    {
        get { return _startTime; }
    }

    public string FxName
    {
        get { return _fxName; }
    }

    public FxGameObject(string name, float startTime)
    {
        _fxName = name;
        _startTime = startTime;
    }

    public void CreateFx(Transform transform, Vector3 pos, bool isFollow, Callback callFinish)
    {
        FxObj = SkillTools.CreateFx(_fxName, transform, pos, isFollow);
        _callFinish = callFinish;
    }

    public void Execute()
    {
        // Seconds are rounded up to whole milliseconds, for example 0.25 gives 250 and 0.0101
        // gives 11.
        TimerSystem.Inst.AddTimer(Mathf.CeilToInt(_startTime * 1000f), new Callback(Show), false);
    }

    public virtual void Move(Vector3 movement)
    {
        FxObj.transform.position += movement;
    }

    public virtual void Show()
    {
        _running = true;
        FxObj.SetActive(true);
    }

    public virtual void Hide()
    {
        _running = false;
        FxObj.SetActive(false);
    }
}

public class FxGameObject_Timer : FxGameObject
{
    private float _lifeTime = -1f;

    public FxGameObject_Timer(string name, float startTime, float lifeTime) : base(name, startTime)
    {
        _lifeTime = lifeTime;
    }

    public float LifeTime
    {
        get { return _lifeTime; }
    }

    public override void Show()
    {
        base.Show();
        // The life timer starts only when Show runs, so the total time is startTime plus lifeTime.
        TimerSystem.Inst.AddTimer(Mathf.CeilToInt(_lifeTime * 1000), new Callback(OnLifeEnd), false);
    }

    private void OnLifeEnd()
    {
        if (_callFinish != null)
        {
            _callFinish();
        }
        Hide();
    }
}

public class FxGameObject_Distance : FxGameObject
{
    private float _curDis;
    private float _maxDistance = -1f;

    public FxGameObject_Distance(string name, float startTime, float distance) : base(name, startTime)
    {
        _maxDistance = distance;
    }

    public float MaxDistance
    {
        get { return _maxDistance; }
    }

    public override void Show()
    {
        base.Show();
        // The distance count resets on each Show, so a re-shown effect gets its full range again.
        _curDis = 0;
    }

    public override void Move(Vector3 movement)
    {
        base.Move(movement);
        _curDis += movement.magnitude;
        // Example: with a maximum of 5, moves of length 2 finish on the third, at 6.
        if (_curDis >= _maxDistance)
        {
            _callFinish();
            Hide();
        }
    }
}
