/*
 * Battle character for both the local player and monsters. Both Init overloads go through
 * InitCharacter, which runs InitBase, loads the model, attaches a health bar and registers the
 * player. InitAI or InitPlayerAI must then install the skill, move and AI components, after which
 * InitDown is true. Other methods adjust max health and passives, and the overrides add UI health
 * updates, pooled death effects and cleanup for non-local characters.
 */
using System.Collections.Generic;
using AI;
using SkillTrigger;
using UnityEngine;

//场上的角色：本地玩家或怪物
public class PlayerCtrl : CharacterBaseCtrl
{
    public static PlayerCtrl LocalPlayerInstance;

    public bool InitDown { get; private set; }

    public bool UsingSkill
    {
        get { return isAttack; }
    }

    public NORRIVIK_JoyStick JoyStick
    {
        get { return PlayerButtonEventReg.instance != null ? PlayerButtonEventReg.instance.playerMoveJS : null; }
    }

    //最近的敌人
    public CharacterBaseCtrl Target
    {
        // Recomputed on every read by searching for the nearest enemy.
        get { return SkillTools.GetSkillTarget_MinDis(this, SkillTargetEnum.Enemy); }
    }

    //玩家
    public void Init(PlayerPrivateData data)
    {
        characterType = CharacterType.Player;
        InitCharacter(data, GameDataManager.GetRoleModeName());
        // Non-robot data makes this the static local player; a later non-robot Init replaces it.
        if (!data.isRobot)
        {
            LocalPlayerInstance = this;
        }
    }

    //怪物
    public void Init(PlayerPrivateData data, MonsterData monster)
    {
        // characterType is not set here, so it keeps whatever value the field already holds.
        InitCharacter(data, monster.Model);
    }

    protected void InitCharacter(PlayerPrivateData data, string model)
    {
        InitBase(data);
        LoadModel(model);
        Hp = new GameObject("Hp").AddComponent<HpItem>();
        // Needs the model's Transform_HpBar, so LoadModel must run first.
        Hp.transform.SetParent(modelEntity.Transform_HpBar, false);
        Hp.Init(this);
        RoomDataManager.instance.AddPlayer(this);
    }

    public virtual void InitAI(string aiIds, string[] skills)
    {
        SkillComponent = new AISkillComponent();
        SkillComponent.Init(this, skills);
        MoveComponent = new AIMoveComponent();
        MoveComponent.Init(this);
        AiComponent = new AIComponent_Player();
        AiComponent.Init(this, aiIds);
        InitDown = true;
    }

    //本地玩家：装备、武器与学会的被动、摇杆移动、自动释放技能
    public void InitPlayerAI()
    {
        WponComponent = new EquipComponent();
        WponComponent.Init(this);
        // Health is reset after EquipComponent.Init, so MaxHealth is read with whatever bonuses
        // that set up.
        _health = MaxHealth;
        _lastMaxHealth = _health;
        // Skill order: weapon skills, then learned passives, then equipment skills.
        List<string> skills = new List<string>(WponComponent.WponSkillList);
        skills.AddRange(ppData.PassiveSkillList);
        skills.AddRange(WponComponent.EquipSkill);
        SkillComponent = new SkillComponent_Normal();
        SkillComponent.Init(this, skills.ToArray());
        MoveComponent = new PlayerMoveComponent();
        MoveComponent.Init(this);
        AiComponent = new AIComponent_Player();
        AiComponent.Init(this, "");
        InitDown = true;
    }

    public void BindJoyStick()
    {
        if (PlayerButtonEventReg.instance != null)
        {
            PlayerButtonEventReg.instance.Init(this);
        }
    }

    public void PlayerBodyActive(bool bodyActive, bool hpActive)
    {
        _bodyVisible = bodyActive;
        // Visibility goes through the state refresh, which also honours invisibility and the other
        // counts.
        Base_RefreshState();
        if (Hp != null)
        {
            Hp.Active(hpActive);
        }
    }

    //最大生命变化后，增加的部分直接补到当前生命上
    public void RPC_SetMaxHealth()
    {
        // Only growth is added, e.g. max 1000 to 1200 at 700 health gives 900; a drop just clamps,
        // 1200 to 1000 at 1100 gives 1000.
        int max = MaxHealth;
        if (max > _lastMaxHealth && !_hasDead)
        {
            _health += max - _lastMaxHealth;
        }
        _health = Mathf.Min(_health, max);
        _lastMaxHealth = max;
        OnHealthChanged();
    }

    public void RPC_SetPassiveSkillIdList(string skillId)
    {
        ppData.PassiveSkillList.Add(skillId);
        // Needs a skill component, so call after InitAI or InitPlayerAI.
        SkillComponent.AddSkill(skillId, false);
    }

    public void RPC_RemovePassiveSkillById(string skillId)
    {
        ppData.PassiveSkillList.Remove(skillId);
        SkillComponent.RemovePassive(skillId);
    }

    //继续上次中断的游戏：生命与被动
    public void ResumeOfflineData(GameProgressData data)
    {
        // Passives are separated by '|'; empty pieces, such as from a trailing bar, are skipped.
        string[] passives = ValueParseTool.ToStrs(data.PassiveSkill, '|');
        for (int i = 0; i < passives.Length; i++)
        {
            if (!string.IsNullOrEmpty(passives[i]))
            {
                RPC_SetPassiveSkillIdList(passives[i]);
            }
        }
        if (data.Health > 0)
        {
            // Saved health is clamped to the current max; a saved value of zero or less keeps
            // current health.
            _health = Mathf.Min(data.Health, MaxHealth);
            OnHealthChanged();
        }
    }

    //事件造成的伤害
    public void IE_ReceiveDamage(int damage, string atkerId, string skillId, float thrust)
    {
        int id;
        // A non-numeric skill id parses to 0, which turns off lifesteal, reflection and weapon
        // hooks for this hit.
        int.TryParse(skillId, out id);
        OnDamage(damage, atkerId, null, id, null, thrust);
    }

    public void RPC_HitBulletEffectShow()
    {
        if (this == LocalPlayerInstance && GameModeManager.Instance.UIFightBase != null)
        {
            GameModeManager.Instance.UIFightBase.RoleState.ShowHurtImage();
        }
    }

    public void Reborn()
    {
        _hasDead = false;
        FightState = AIFightState.Normal;
        // ppData.OnReborn runs before the refill, so MaxHealth reads the data after it.
        ppData.OnReborn();
        _health = MaxHealth;
        if (modelEntity != null)
        {
            modelEntity.PlayDeath(false);
        }
        Base_RefreshState();
        _notify.broadcast(114, ConditionType.Reborn, false);
        _notify.broadcast(NotifyTypes.Trigger, ConditionType.Reborn, new PassiveItemParam(null, OwnerID, SelfTrans.position));
        OnHealthChanged();
    }

    protected override void OnHealthChanged()
    {
        base.OnHealthChanged();
        if (this == LocalPlayerInstance && GameModeManager.Instance != null && GameModeManager.Instance.UIFightBase != null
            && GameModeManager.Instance.UIFightBase.RoleState != null)
        {
            GameModeManager.Instance.UIFightBase.RoleState.SetRoleHp(_health);
        }
    }

    public override void OnDeath(string atkerId)
    {
        if (_hasDead)
        {
            return;
        }
        // The position is saved before base.OnDeath for the pooled death effect and the
        // monster-death notice.
        Vector3 pos = SelfTrans.position;
        base.OnDeath(atkerId);
        if (GamePool.instance != null)
        {
            GameObject fx = GamePool.instance.GetGO(ppData.DeadFx);
            if (fx != null)
            {
                fx.transform.position = pos;
            }
        }
        // The local player stays registered in the room and its object is kept.
        if (this == LocalPlayerInstance)
        {
            return;
        }
        if (Hp != null)
        {
            Hp.Active(false);
        }
        // Only characters of type Common or higher on a side other than the local player's report
        // a monster death with their score.
        if (characterType >= CharacterType.Common && LocalPlayerInstance != null && SideID != LocalPlayerInstance.SideID)
        {
            GameModeManager.Instance.GameMode.Notify.broadcast(NotifyTypes.MonsterDie, pos, ppData.PlayerScore);
        }
        RoomDataManager.instance.RemoveGamePlayer(this);
        // Unregistered first, then destroyed after a one-second delay.
        Destroy(gameObject, 1f);
    }
}
