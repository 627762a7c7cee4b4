/*
 * Base state and lifecycle of a sub-skill: ids, triggers, an event notifier, the spawned effect
 * object and a per-player hit record. Either Init creates the notifier and binds its
 * effect-creation, finish, shutdown and advance-finish calls to methods here, so triggers end the
 * sub-skill by broadcasting on Notify. StartLogic, at once or after a delay, adds the sub-skill to
 * the owner's running list and registers its triggers with the trigger manager. The finish,
 * shutdown and fast-stop paths remove it from that list again and hand off to SkillPerf.
 * CheckHistory limits how often one player can be hit, and RecycleGo and PlayHitFx manage pooled
 * effects.
 */
using System;
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;
using Object = UnityEngine.Object;

public class SubSkillBase : SkillBase_Abs
{
    /// <summary>
    /// With Alive, StartLogic drops the start when the owner has died; with None, it starts
    /// regardless.
    /// </summary>
    public enum UseLimits
    {
        None,
        Alive,
    }

    /// <summary>
    /// Set to the owner's position when StartLogic registers the triggers.
    /// </summary>
    public Vector3 InitPos;

    protected float _delayTime;
    protected string _mainSkillId;
    protected string _subSkillId;
    protected SkillTriggerBase[] _triggers;
    protected EventNotifyBase<ushort> _notify;
    protected GameObject _fx;

    /// <summary>
    /// Maps a player's OwnerID to the Time.time after which that player may be hit again.
    /// SetNextSkillHitHistory can replace it with a dictionary shared with other sub-skills.
    /// </summary>
    protected Dictionary<string, float> _hitHistory = new Dictionary<string, float>();

    [HideInInspector]
    public CharacterBaseCtrl LastHitPlayer;
    public float FxScale = 0f;
    public UseLimits useLimits = UseLimits.Alive;

    public string MainSkillId
    {
        get
        {
            return _mainSkillId;
        }
    }

    public override string SubSkillId
    {
        get
        {
            return _subSkillId;
        }
    }

    public SkillTriggerBase[] Triggers
    {
        get
        {
            return _triggers;
        }
    }

    public EventNotifyBase<ushort> Notify
    {
        get
        {
            return _notify;
        }
    }

    public GameObject Fx
    {
        get
        {
            return _fx;
        }
    }

    public SkillPerfBase SkillPerf { get; set; }

    public Dictionary<string, float> HitHistory
    {
        get
        {
            return _hitHistory;
        }
    }

    //常用来记录加载主技需要的SkillData配置数据字符串
    protected string _configStr;

    public string ConfigStr
    {
        get
        {
            return _configStr;
        }
    }

    public void SetUseLimits(UseLimits value)
    {
        useLimits = value;
    }

    /// <summary>
    /// True when the main skill id is exactly six characters long. It needs an Init first, because
    /// a null id throws here.
    /// </summary>
    public bool IsPassiveSkill{
        get{
            return _mainSkillId.Length == 6;
        }
    }
    /// <summary>
    /// False keeps StartLogic from adding this sub-skill to the owner's running list; only the
    /// constructor sets it.
    /// </summary>
    private bool _addToRunningList = true;
    /// <summary>
    /// Side and attacker id are filled by the code Init and used by CheckHistory's target filter.
    /// </summary>
    protected int _skillSideId;
    protected string _atkerId;


    /// <summary>
    /// 替换子技能后重设ID
    /// </summary>
    /// <param name="skillId"></param>
    public void SetSubSkillId(string skillId)
    {
        _subSkillId = skillId;
    }

    /// <summary>
    /// 查表初始化
    /// </summary>
    public override void Init(string mainSkillId, string subSkillId, string configStr)
    {
        // Unlike the code Init below, this table path leaves _ctrl, _atkerId and _skillSideId
        // untouched.
        _mainSkillId = mainSkillId;
        _subSkillId = subSkillId;
        // The notifier must exist before anything broadcasts on it. These bindings route finish,
        // shutdown and advance-finish notices back into this class.
        _notify = new EventNotifyBase<ushort>();
        _notify.add<GameObject>(SkillConst.CreateFx_Call, CreateFx);
        _notify.add<bool>(SkillConst.FinishSkillCall, SkillFinish);
        _notify.add(SkillConst.SkillShutdownCall, SkillShutdown); 
        _notify.add(SkillConst.SkillAdvanceFinish , AdvanceSkillFinish);  
        _configStr = configStr;
        // The config string is registered under the sub-skill id before that same id is parsed.
        ParseSkillTxt.Instance.AddConfigStr(subSkillId, _configStr);

        ParseSkillTxt.Instance.Parse(_subSkillId, _configStr);
    }

    public SubSkillBase()
    {
    }

    public SubSkillBase(bool addToRunningList){
        _addToRunningList = addToRunningList;
    }

    /// <summary>
    /// 代码初始化
    /// </summary>
    public void Init(CharacterBaseCtrl ctrl, string mainSkillId, string subSkillId)
    {
        // ctrl must not be null, because its OwnerID and SideID are read below.
        _ctrl = ctrl;
        _notify = new EventNotifyBase<ushort>();
        _notify.add<GameObject>(SkillConst.CreateFx_Call, CreateFx);
        _notify.add<bool>(SkillConst.FinishSkillCall, SkillFinish);
        _notify.add(SkillConst.SkillAdvanceFinish ,AdvanceSkillFinish);
        _notify.add(SkillConst.SkillShutdownCall, SkillShutdown); 
        _mainSkillId = mainSkillId;
        _subSkillId = subSkillId;
        _atkerId = ctrl.OwnerID;
        _skillSideId = ctrl.SideID;
    }

    public void SetTriggers(params SkillTriggerBase[] triggerList)
    {
        _triggers = triggerList;
    }

    public override void StartLogic(string atkerId)
    {
        // The delay is in seconds and becomes whole milliseconds, so 0.25 gives 250. The Alive
        // check runs when the timer fires, so an owner who dies during the delay cancels the
        // start.
        if (_delayTime > 0.0f)
        {
            TimerSystem.Inst.AddTimer((int)(_delayTime*1000), new Callback(() =>
            {
                if (useLimits == UseLimits.Alive)
                {
                    if (_ctrl.HasDead)
                    {
                        return;
                    }
                }
                if (_addToRunningList)
                {
                    _ctrl.SkillComponent.RunningList.Add(this);
                }
                // Without a trigger manager the triggers are not registered, yet the sub-skill
                // stays in the running list.
                if (SkillTriggerManager.Instance != null)
                {
                    if (_triggers != null)
                    {
                        InitPos = _ctrl.transform.position;
                        int count = _triggers.Length;
                        for (int i = 0; i < count; i++)
                        {
                            SkillTriggerManager.Instance.AddTrigger(_triggers[i]);
                        }
                    }
                }
            }), true);
        }
        else
        {
            // Same steps as the delayed branch, run at once.
            if (useLimits == UseLimits.Alive)
            {
                if (_ctrl.HasDead)
                {
                    return;
                }
            }
            if (_addToRunningList)
            {
                _ctrl.SkillComponent.RunningList.Add(this);
            }
            if (SkillTriggerManager.Instance != null)
            {
                if (_triggers != null)
                {
                    InitPos = _ctrl.transform.position;
                    int count = _triggers.Length;
                    for (int i = 0; i < count; i++)
                    {
                        SkillTriggerManager.Instance.AddTrigger(_triggers[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Takes effect on the next StartLogic call.
    /// </summary>
    public void SetStartParam(float delayTime = 0.0f)
    {
        _delayTime = delayTime;
    }

    public void SetFx(GameObject fx)
    {
        _fx = fx;
    }

    /// <summary>
    /// Stores the caller's dictionary itself, not a copy, so later hits recorded by either
    /// sub-skill are seen by both.
    /// </summary>
    public void SetNextSkillHitHistory(Dictionary<string, float> hitHistory)
    {
        _hitHistory = hitHistory;
    }

    /// <summary>
    /// 检查是否能够击中
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public virtual bool CheckHistory(Collider other, float checkInterval)
    {
        // Only colliders on the Player, HitFly and HitUp layers are filtered, and any other layer
        // always counts as a hit. A player-layer object without CharacterBaseCtrl, or one that the
        // target type rules out, never counts.
        CharacterBaseCtrl _other = null;
        //对人自身有效
        if (other.gameObject.layer == (int)Layers.Player ||
            other.gameObject.layer == (int)Layers.HitFly ||
            other.gameObject.layer == (int)Layers.HitUp)
        {
            _other = other.gameObject.GetComponent<CharacterBaseCtrl>();
            if (_other != null)
            {
                if (!SkillTools.IsTargetByTargetEnum(
                        _skillTarget.TargetType,
                        _atkerId,
                        _skillSideId,
                        _other))
                { 
                    return  false; 
                }
                // Per-player cooldown with checkInterval 0.5: a first hit at time 10 stores 10.5,
                // contact at 10.3 is refused, and contact at 10.6 is accepted and stores 11.1.
                if (_hitHistory.ContainsKey(_other.OwnerID))
                {
                    if (Time.time > _hitHistory[_other.OwnerID])
                    {
                        _hitHistory[_other.OwnerID] = Time.time + checkInterval;
                        // LastHitPlayer changes only on accepted hits.
                        LastHitPlayer = _other;
                        return true;
                    }
                }
                else
                {
                    _hitHistory.Add(_other.OwnerID, Time.time + checkInterval);
                    LastHitPlayer = _other;
                    return true;
                }
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 攻击计算
    /// </summary>
    public override void CalculateDamage()
    {
    }

    /// <summary>
    /// Pools the Fx only when it has no FxDuration or its DestroyTime is zero or less; otherwise
    /// the object is left as it is here.
    /// </summary>
    public void RecycleGo()
    {
        if (_fx != null)
        {
            FxDuration fxDuration = _fx.GetComponent<FxDuration>();
            if (fxDuration == null || fxDuration.DestroyTime <= 0.0f)
            {
                GamePool.instance.RecycleGO(_fx.name, _fx.transform);
            }

        }
    }

    public void PlayHitFx()
    {
        //子弹爆炸特效
        string[] hits = ValueParseTool.ToStrs(ParseSkillTxt.Instance.GetRuneSkillData(_mainSkillId).RuneFxData.Hit, '|');
        // The rune's Hit field holds effect names separated by '|', and one pooled effect is
        // fetched for each name.
        GameObject[] hitFxs = new GameObject[hits.Length];
        int count = hitFxs.Length;
        for (int i = 0; i < count; i++)
        {
            hitFxs[i] = GamePool.instance.GetGO(hits[i],
                                                    true, GamePool.PoolType.Effect);

            // An effect whose name contains this string gets a fixed 45 degree yaw.
            if (hitFxs[i] != null && hitFxs[i].name.Contains("Effect_109019"))
            {
                    hitFxs[i].transform.rotation = Quaternion.Euler(0 , 45, 0);
            }
        }

        // Placement needs _fx, because its position is used for every effect.
        if(_fx == null || hitFxs == null) return;
        for(int i=0;i< hitFxs.Length;i++)
        {
            var fx = hitFxs[i];
            if(fx != null)
            {
                fx.transform.position = _fx.transform.position;
                FxDuration fd = fx.GetComponent<FxDuration>();
                // Effects without FxDuration, or with DestroyTime exactly zero, go back to the
                // pool after 300 ms.
                if (fd == null || fd.DestroyTime == 0.0f)
                {
                    TimerSystem.Inst.AddTimer(300, new Callback(() =>
                     {
                         GamePool.instance.RecycleGO(fx.name, fx.transform);
                     }), false);
                }                 
            }
        }
    }

    /// <summary>
    /// Position and angle are added as offsets, so StartPos (1,0,0) combined with (0,0,2) gives
    /// (1,0,2); all other fields are overwritten from b. The stored target is changed in place, so
    /// whoever passed it to SetSkillTarget sees the change.
    /// </summary>
    public virtual void Combine(SkillTarget b)
    {
        _skillTarget.StartPos += b.StartPos;
        _skillTarget.StartEuler += b.StartEuler;
        _skillTarget.RelativeEuler = b.RelativeEuler;
        _skillTarget.TargetId = b.TargetId;
        _skillTarget.TargetType = b.TargetType;
        _skillTarget.TargerPos = b.TargerPos;
        _skillTarget.SkillId = b.SkillId;
    }

    protected void CreateFx(GameObject fx)
    {
        // A missing effect is only logged; _fx is still replaced and the next-skill notice is
        // still sent.
        if (fx == null)
        {
            DebugGame.LogError("Subskill = " + _subSkillId +"没有获取到特效GameObject" );
        }
        _fx = fx;
        // Sent after _fx is set, so listeners can read Fx.
        _notify.broadcast(SkillConst.NextSkillEvent_Notify);
    }
    
    /// <summary>
    /// Only removes the sub-skill from the running list; SkillPerf is not told.
    /// </summary>
    public void AdvanceSkillFinish()
    {
        _ctrl.SkillComponent.RunningList.Remove(this); 
    }

    public void SkillShutdown()
    {
        _ctrl.SkillComponent.RunningList.Remove(this); 
        if (SkillPerf != null)
        {
            SkillPerf.ShutDown();
        }
    }

    /// <summary>
    /// Reached through FinishSkillCall broadcasts from triggers. Any exception from the running
    /// list or from SkillPerf is logged here and not passed on to the broadcaster.
    /// </summary>
    public void SkillFinish(bool FinishByHit)
    {
        try
        {
            _ctrl.SkillComponent.RunningList.Remove(this);
            if (SkillPerf != null)
            {
                SkillPerf.SkillFinish(FinishByHit);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }

    /// <summary>
    /// Same as SkillFinish, but calls FastFinish on SkillPerf.
    /// </summary>
    public void FastStop()
    {
        try
        {
            _ctrl.SkillComponent.RunningList.Remove(this);
            if (SkillPerf != null)
            {
                SkillPerf.FastFinish();
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }

    /// <summary>
    /// Keeps the given object, not a copy, and Combine later changes that object in place.
    /// </summary>
    public override void SetSkillTarget(SkillTarget skillTarget)
    {
        _skillTarget = skillTarget;
    }


}
