/*
 * Shared combat state and per-frame flow for battle characters. InitBase attaches the data, fills
 * health and registers with RoomDataManager; LoadModel attaches a pooled or empty model whose
 * ModelEntity supplies the animator and attach points. Update ticks buffs and skills every frame,
 * but falling, movement, AI and equipment only while alive. Damage flows from OnDamage through
 * modifiers and effects to health and OnHealthChanged, and OnDeath stops components and notifies
 * victim, killer and game mode. The status counts in playerStateNum gate CanMove, CanAttack and
 * the model's look.
 */
using System.Collections.Generic;
using AI;
using SkillTrigger;
using SkillTrigger.Buff;
using UnityEngine;

//角色（玩家与怪物）的基类：血量、状态计数、buff、技能/移动/AI 组件
public class CharacterBaseCtrl : MonoBehaviour
{
    /// <summary>
    /// Names one state index so it can be used instead of its raw number.
    /// </summary>
    public enum StateCtrl
    {
        isOnDizzy = 34,
    }

    public PlayerPrivateData ppData;
    public CharacterType characterType;
    public ModelEntity modelEntity;
    public HpItem Hp;
    public Animator characterAni;
    public Collider CtrlController;

    //各种状态的计数，下标见 buff（1 无敌，2 冰冻，3 击退，4 隐身，9 沉默，15 定身，34 眩晕……）
    public int[] playerStateNum = new int[42];
    public List<string> ReflectionSkills = new List<string>();

    public bool isAttack;
    public bool WaitForMove;
    public bool canMoveButRotate;
    public bool LockRotateWhenMove;
    public bool TestAI;
    public int AiLevel;
    public AIFightState FightState;
    public Quaternion MoveRotation = Quaternion.identity;

    public SkillComponentBase SkillComponent;
    public MoveComponent MoveComponent;
    public AIComponent AiComponent;
    public EquipComponent WponComponent;

    /// <summary>
    /// Per-character event channel that OnHealthChanged and OnDeath broadcast on.
    /// </summary>
    protected EventNotifyBase<ushort> _notify = new EventNotifyBase<ushort>();
    protected BuffManager _buffManager = new BuffManager();
    protected BufferTotalAddition _totalAddition = new BufferTotalAddition();
    protected int _health;
    /// <summary>
    /// Max health last applied to _health, so PlayerCtrl.RPC_SetMaxHealth can add only the growth.
    /// </summary>
    protected int _lastMaxHealth;
    protected bool _hasDead;
    /// <summary>
    /// Skill id of the last damaging hit, checked on death to detect weapon kills.
    /// </summary>
    protected int _lastHitSkillId;
    protected bool _onGround = true;
    protected bool _frozen;
    protected bool _bodyVisible = true;

    public EventNotifyBase<ushort> Notify
    {
        get { return _notify; }
    }

    public BuffManager BuffManager
    {
        get { return _buffManager; }
    }

    public BufferTotalAddition TotalAddition
    {
        get { return _totalAddition; }
    }

    public string OwnerID
    {
        get { return ppData.PlayerID; }
    }

    public int SideID
    {
        get { return ppData.TeamID; }
    }

    public bool isRobot
    {
        get { return ppData.isRobot; }
    }

    public int Health
    {
        get { return _health; }
    }

    public int MaxHealth
    {
        // Base max scaled by the percent bonus, e.g. 1000 with 0.25 gives 1250; recomputed on each
        // read, so buff changes show at once.
        get { return Mathf.RoundToInt(ppData.playerMaxHealth * (1 + _totalAddition.Add.PlayerHpPer)); }
    }

    public float Attack
    {
        get { return ppData.Attack * (1 + _totalAddition.Add.AddAttack); }
    }

    public float Defense
    {
        get { return ppData.Defense * (1 + _totalAddition.Add.DefensePer); }
    }

    public float MoveSpeed
    {
        get { return ppData.MoveSpeed * _totalAddition.Add.PlayerSpeedPer; }
    }

    public bool HasDead
    {
        get { return _hasDead; }
    }

    public bool CanMove
    {
        get
        {
            // Indices 2, 15 and 34 block both moving and attacking; 3, 11, 32 and 36 block only
            // moving, and 9 and 39 only attacking.
            return !_hasDead && !WaitForMove && playerStateNum[2] == 0 && playerStateNum[3] == 0 && playerStateNum[11] == 0
                   && playerStateNum[15] == 0 && playerStateNum[32] == 0 && playerStateNum[(int)StateCtrl.isOnDizzy] == 0 && playerStateNum[36] == 0;
        }
    }

    public bool CanAttack
    {
        get
        {
            return !_hasDead && playerStateNum[2] == 0 && playerStateNum[9] == 0 && playerStateNum[15] == 0
                   && playerStateNum[(int)StateCtrl.isOnDizzy] == 0 && playerStateNum[39] == 0;
        }
    }

    //出场时从空中落下，落地前为 false
    public bool IsGround
    {
        // A nonzero count at index 10 reports not grounded even while _onGround is true; the
        // setter changes only _onGround.
        get { return _onGround && playerStateNum[10] == 0; }
        set { _onGround = value; }
    }

    public Transform SelfTrans
    {
        get { return transform; }
    }

    public Quaternion SelfRotation
    {
        get { return transform.rotation; }
        set { transform.rotation = value; }
    }

    public Vector3 MoveForward
    {
        get { return MoveRotation * Vector3.forward; }
    }

    public Animator Animator
    {
        get { return modelEntity != null ? modelEntity.Animator : null; }
    }

    /// <summary>
    /// These attach points fall back to the character's own transform when no model is loaded.
    /// </summary>
    public Transform TranFx
    {
        get { return modelEntity != null ? modelEntity.Transform_FXParent : transform; }
    }

    public Transform TranSurroundFxStay
    {
        // Falls back to TranFx when the model has no surround point.
        get { return modelEntity != null && modelEntity.Transform_SurroundFXStay != null ? modelEntity.Transform_SurroundFXStay : TranFx; }
    }

    public Transform TranShootStartPoint
    {
        get { return modelEntity != null ? modelEntity.Transform_ShootStartPoint : transform; }
    }

    public Transform TranBone
    {
        get { return modelEntity != null ? modelEntity.Transform_Bone : transform; }
    }

    //设置角色数据、满血、加入房间
    protected void InitBase(PlayerPrivateData data)
    {
        ppData = data;
        ppData.BaseCtrl = this;
        _hasDead = false;
        // Health starts at MaxHealth, so bonuses already in TotalAddition count, and
        // _lastMaxHealth matches it.
        _health = MaxHealth;
        _lastMaxHealth = _health;
        // Adds a new capsule on each call, radius at least 0.1, centred one unit up with height 2,
        // so it spans from the feet to two units up.
        CapsuleCollider body = gameObject.AddComponent<CapsuleCollider>();
        body.radius = Mathf.Max(0.1f, ppData.ModelRadius);
        body.center = Vector3.up;
        body.height = 2;
        CtrlController = body;
        // Registers in the room last, after health and collider are set.
        RoomDataManager.instance.AddGamePlayer(this);
    }

    public void LoadModel(string modelName)
    {
        // Takes the model from GamePool when one exists, else builds an empty GameObject.
        GameObject go = GamePool.instance != null ? GamePool.instance.GetGO(modelName, true, GamePool.PoolType.Model) : null;
        if (go == null)
        {
            go = new GameObject(modelName);
        }
        go.transform.SetParent(transform, false);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        // Adds ModelEntity when missing, so Init and Animator always have a component to use.
        modelEntity = go.GetComponent<ModelEntity>();
        if (modelEntity == null)
        {
            modelEntity = go.AddComponent<ModelEntity>();
        }
        modelEntity.Init();
        characterAni = modelEntity.Animator;
    }

    protected virtual void Update()
    {
        // Buffs and skills keep ticking after death; falling, movement, AI and equipment stop.
        _buffManager.OnUpdate();
        if (SkillComponent != null)
        {
            SkillComponent.OnUpdate();
        }
        if (_hasDead)
        {
            return;
        }
        if (!_onGround)
        {
            // Until landing, Fall lowers the character each frame.
            Fall();
        }
        if (MoveComponent != null)
        {
            MoveComponent.OnUpdate();
        }
        if (AiComponent != null)
        {
            AiComponent.OnUpdate();
        }
        if (WponComponent != null)
        {
            WponComponent.OnUpdate();
        }
    }

    private void Fall()
    {
        Vector3 pos = transform.position;
        RaycastHit hit;
        // Casts down from one unit above the feet for up to 100 units on the ground layer; with no
        // hit the floor is y 0.
        float ground = Physics.Raycast(new Ray(pos + Vector3.up, Vector3.down), out hit, 100, 1 << ConstDefine.Layer_Ground) ? hit.point.y : 0;
        // Drops 20 units per second but never below the floor, e.g. y 5 over floor 0 with a 0.05 s
        // frame moves to 4.
        pos.y = Mathf.Max(ground, pos.y - 20 * Time.deltaTime);
        transform.position = pos;
        // Landing sets _onGround, so Update stops calling Fall.
        _onGround = pos.y <= ground;
    }

    public void Move(Vector3 movement)
    {
        // Flattens the move, so only x and z change.
        movement.y = 0;
        transform.position += movement;
    }

    //按状态计数刷新模型表现
    public void Base_RefreshState(bool sync = true)
    {
        if (modelEntity == null)
        {
            return;
        }
        // Index 2 freezes the model; SetFreeze runs only when the frozen state flips.
        bool frozen = playerStateNum[2] > 0;
        if (frozen != _frozen)
        {
            _frozen = frozen;
            modelEntity.SetFreeze(frozen);
        }
        // Animation halts while index 2 or 15 is counted.
        modelEntity.AnimatorSpeed = frozen || playerStateNum[15] > 0 ? 0 : 1;
        // Hidden by PlayerBodyActive, by a count at index 33, or by index 4 for anyone but the
        // local player, who stays visible.
        modelEntity.IsActive = _bodyVisible && playerStateNum[33] == 0 && (playerStateNum[4] == 0 || this == PlayerCtrl.LocalPlayerInstance);
    }

    //states 每项为 {状态下标, 值}
    public void Base_RPC_ChangeTargetState(GCenter.Pun.RpcTarget target, int[][] states)
    {
        // Each entry overwrites one count, e.g. {2, 1} sets index 2 to 1; null entries are
        // skipped, and the model refreshes once at the end.
        for (int i = 0; i < states.Length; i++)
        {
            if (states[i] != null)
            {
                playerStateNum[states[i][0]] = states[i][1];
            }
        }
        Base_RefreshState(false);
    }

    public void BreakIfInvisible()
    {
        // Ends invisibility buffs while index 4 is counted.
        if (playerStateNum[4] > 0)
        {
            _buffManager.InterruptBuffByType(SkillEffectType.Invisible);
        }
    }

    public void RPC_BuffAdd(string buffId, SkillEffect info)
    {
        if (_hasDead)
        {
            return;
        }
        // A null result from CreateBuff adds nothing.
        BuffBase buff = SkillHelper.CreateBuff(this, buffId, info);
        if (buff != null)
        {
            _buffManager.AddBuff(buff);
        }
    }

    //给自己加施放者一方的效果
    public void SkillEffectSelfCheck(List<SkillEffect> effects)
    {
        for (int i = 0; i < effects.Count; i++)
        {
            SkillEffect effect = effects[i];
            // Only attacker-side effects apply here; buffProbability works as a percent, e.g. 30
            // passes when Range(0,100) returns 0 through 29.
            if (effect.buffTarget == SkillEffect.BuffTargetType.Atker && effect.buffProbability > Random.Range(0, 100))
            {
                if (string.IsNullOrEmpty(effect.shoterID))
                {
                    effect.shoterID = OwnerID;
                }
                // Buff id joins skill id and effect type with an underscore, e.g. skill 1001 with
                // type 3 gives 1001_3.
                RPC_BuffAdd(effect.skillId + "_" + (int)effect.effectType, effect);
            }
        }
    }

    protected void AddEffects(CharacterBaseCtrl atker, List<SkillEffect> effects)
    {
        if (effects == null)
        {
            return;
        }
        for (int i = 0; i < effects.Count; i++)
        {
            SkillEffect effect = effects[i];
            // Attacker-side effects land on atker and others on this character; a null attacker
            // skips its effects.
            CharacterBaseCtrl target = effect.buffTarget == SkillEffect.BuffTargetType.Atker ? atker : this;
            // This character's BuffManager decides through CanAttackSelf whether each effect may
            // land.
            if (target != null && _buffManager.CanAttackSelf(effect.effectType, atker, target))
            {
                target.RPC_BuffAdd(effect.skillId + "_" + (int)effect.effectType, effect);
            }
        }
    }

    public virtual void OnDamage(int damage, string atkerId, List<SkillEffect> buffs = null, int skillId = 0, Transform fxTrans = null, float thrust = 0)
    {
        if (_hasDead)
        {
            return;
        }
        // An empty or unknown attacker id leaves atker null, so no attacker bonus, crit, lifesteal
        // or reflection applies.
        CharacterBaseCtrl atker = string.IsNullOrEmpty(atkerId) ? null : RoomDataManager.instance.GetPlayerCtrl(atkerId);
        if (buffs == null)
        {
            // Gives the weapon hook a real list it can change by ref.
            buffs = new List<SkillEffect>();
        }
        // The rate builds additively, e.g. 0.2 taken increase, 0.1 reduction and a 0.3 attacker
        // skill bonus give 1.4, and a crit doubles it to 2.8.
        float rate = 1 + _totalAddition.Add.BeDamageInCreaseValue - _totalAddition.Add.DamageReductionValue;
        if (atker != null)
        {
            rate += atker.TotalAddition.Add.SkillDamagePer;
            if (Random.value < atker.TotalAddition.Add.SkillCriticalPer)
            {
                rate *= 2;
            }
            if (atker.WponComponent != null && skillId != 0)
            {
                // The weapon hook can change both the rate and the effect list before effects
                // apply.
                atker.WponComponent.SpecialEffectOnDamage(atker.WponComponent.GetWponSkill(skillId.ToString()), ref rate, ref buffs);
            }
        }
        // Effects apply before the damage checks, so zero damage or index 1 still let buffs
        // through.
        AddEffects(atker, buffs);
        // Index 1 blocks damage from other characters but not self-inflicted or attackerless
        // damage.
        if (damage <= 0 || _hasDead || (playerStateNum[1] > 0 && atker != null && atker != this))
        {
            return;
        }
        _lastHitSkillId = skillId;
        // At least 1 per hit, e.g. 100 at rate 1.4 gives 140; a negative rate counts as 0 and
        // still deals 1.
        int final = Mathf.Max(1, Mathf.RoundToInt(damage * Mathf.Max(0, rate)));
        if (playerStateNum[17] > 0)
        {
            // Index 17 caps the hit at health minus one, so health stays at 1 or more.
            final = Mathf.Min(final, _health - 1);
        }
        _health = Mathf.Max(0, _health - final);
        FightState = AIFightState.BeAttack;
        if (atker != null && atker != this && skillId != 0)
        {
            // Lifesteal and reflection need a skill hit from another character; lifesteal rounds
            // up, e.g. 140 at 0.1 heals 14, and reflection calls OnDamage with skill 0, so it
            // cannot bounce again.
            if (atker.TotalAddition.Add.SuckBlood > 0)
            {
                atker.Base_AddBlood(Mathf.CeilToInt(final * atker.TotalAddition.Add.SuckBlood));
            }
            if (_totalAddition.Add.ReflectDamage > 0)
            {
                atker.OnDamage(Mathf.CeilToInt(final * _totalAddition.Add.ReflectDamage), OwnerID);
            }
        }
        if (characterType == CharacterType.Boss)
        {
            GameModeManager.Instance.GameMode.Notify.broadcast((ushort)ModeEvent.BossDamage, final);
        }
        if (modelEntity != null && !_hasDead)
        {
            // Hurt feedback runs as a coroutine on this component, told whether this is the local
            // player and whether the hit was lethal.
            StartCoroutine(modelEntity.SetHurt(this == PlayerCtrl.LocalPlayerInstance, _health <= 0));
        }
        // The health change is broadcast before death handling runs.
        OnHealthChanged();
        if (_health <= 0)
        {
            OnDeath(atkerId);
        }
    }

    public void Base_AddBlood(int value, bool showEffect = false)
    {
        if (_hasDead || value <= 0)
        {
            return;
        }
        // Heals up to MaxHealth, e.g. 900 of 1000 plus 250 gives 1000.
        _health = Mathf.Min(MaxHealth, _health + value);
        if (showEffect && modelEntity != null)
        {
            modelEntity.SetHurtTexture_AddHp();
        }
        OnHealthChanged();
    }

    protected virtual void OnHealthChanged()
    {
        // Sends a RemainHp trigger with this character as both target and owner, placed one unit
        // above its position.
        _notify.broadcast(NotifyTypes.Trigger, ConditionType.RemainHp,
            new PassiveItemParam(new string[] { OwnerID }, OwnerID, SelfTrans.position + Vector3.up));
    }

    public virtual void OnDeath(string atkerId)
    {
        // Repeat calls return early, so death handling runs once per life.
        if (_hasDead)
        {
            return;
        }
        // Marked dead first, so any OnDamage reached from the death steps returns at once.
        _hasDead = true;
        _health = 0;
        FightState = AIFightState.Dead;
        _buffManager.RemoveAllBuff();
        if (SkillComponent != null)
        {
            SkillComponent.Dead();
        }
        if (MoveComponent != null)
        {
            MoveComponent.Stop();
        }
        if (modelEntity != null)
        {
            modelEntity.PlayDeath(true);
        }
        Vector3 pos = SelfTrans.position;
        // The victim-side trigger goes first, then the killer side; a self-kill or unknown killer
        // skips the killer part.
        _notify.broadcast(NotifyTypes.Trigger, ConditionType.BeKillByPlayer, new PassiveItemParam(new string[] { atkerId }, OwnerID, pos));
        CharacterBaseCtrl killer = string.IsNullOrEmpty(atkerId) ? null : RoomDataManager.instance.GetPlayerCtrl(atkerId);
        if (killer != null && killer != this)
        {
            killer.Notify.broadcast(NotifyTypes.Trigger, ConditionType.KillPlayer, new PassiveItemParam(new string[] { OwnerID }, killer.OwnerID, pos));
            if (killer.WponComponent != null)
            {
                // A weapon kill is judged by the skill of the last damaging hit.
                if (killer.WponComponent.IsWponSkill(_lastHitSkillId.ToString()))
                {
                    killer.Notify.broadcast(NotifyTypes.Trigger, ConditionType.KillPlayerByWpon, new PassiveItemParam(new string[] { OwnerID }, killer.OwnerID, pos));
                }
                killer.WponComponent.SpecialEffectOnDeath();
            }
        }
        // The game mode is told last, after all character-side notifications.
        GameModeManager.Instance.GameMode.Notify.broadcast(NotifyTypes.PlayerDie, OwnerID);
    }
}
