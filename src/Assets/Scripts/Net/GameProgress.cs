/*
 * Captures the local player's run state so it can be restored later. SaveData fills the fields by
 * reading the game console window, the local player and the game mode manager. It calls four
 * setters in turn, and each one overwrites only its own fields. List-type data is flattened into
 * strings, with "|" between entries and ";" between the parts of one entry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 游戏进度数据
/// 当角色死亡时保存进度
/// </summary>
[Serializable]
public class GameProgressData
{
    /// <summary> 游戏模式类型 </summary>
    public RoomType GameMode;
    /// <summary> 角色等级 </summary>
    public int PlayerLevel;
    /// <summary> 经验进度 </summary>
    public float ExpPercent;
    /// <summary> 金币数量 </summary>
    public int Gold;
    /// <summary> 被动技能列表（ID列表，用|分隔） </summary>
    public string PassiveSkill;
    /// <summary> 已学习技能列表（用|分隔） </summary>
    public string LearnSkill;
    /// <summary> 当前生命值 </summary>
    public int Health;
    /// <summary> 最大生命值 </summary>
    public int MaxHealth;
    /// <summary> 关卡ID（副本进度） </summary>
    public int LevelId;
    /// <summary> 装备落地效果触发器列表（用|分隔每个装备的信息，格式：类型;触发类型;触发次数） </summary>
    public string Equip;
    /// <summary> 复活次数 </summary>
    public int ReviveCount;

    /// <summary> 保存当前游戏进度数据 </summary>
    public void SaveData()
    {
        // 保存基础角色数据
        SetBaseData();
        // 保存被动技能
        SetPassiveSkill();
        // 保存已学习技能
        SetLearnSkill();
        // 保存装备落地效果
        SetEquipEffect();
    }

    /// <summary> 保存基础角色数据（金币、等级、生命值等） </summary>
    private void SetBaseData()
    {
        // No null check is made here, so SaveData fails if there is no local player.
        CharacterBaseCtrl character = PlayerCtrl.LocalPlayerInstance;
        // 保存角色等级
        PlayerLevel = BaseWndSingleton<WndGameConsole, WndGameConsoleMono>.Instance.Level;
        // 保存经验进度
        ExpPercent = BaseWndSingleton<WndGameConsole, WndGameConsoleMono>.Instance.mono.slider.value;
        // 保存金币数量
        Gold = BaseWndSingleton<WndGameConsole, WndGameConsoleMono>.Instance.gold;
        // 保存当前生命值和最大生命值
        Health = character.Health;
        MaxHealth = character.MaxHealth;
        // 根据游戏模式类型保存关卡信息
        if (GameModeManager.Instance.GameMode is GameModeSolo)
        {
            // 单人模式保存当前关卡ID
            LevelId = GameModeManager.Instance.CurMission.LevelId;
            // Solo runs store the current mission's level id.
            GameMode = RoomType.BlateSolo;
        }
        else if (GameModeManager.Instance.GameMode is GameModeEndless)
        {
            // Endless runs store the endless level as LevelId. In any other mode, LevelId and
            // GameMode keep their previous values.
            GameModeEndless endless = (GameModeEndless)GameModeManager.Instance.GameMode;
            LevelId = endless.EndlessLevel;
            GameMode = RoomType.BlateEndless;
        }

        // 保存复活次数
        ReviveCount = (GameModeManager.Instance.GameMode as GameModeBasic).ReviveCount;
    }

    /// <summary> 保存被动技能列表 </summary>
    private void SetPassiveSkill()
    {
        List<SkillEntity_Passive> skills = PlayerCtrl.LocalPlayerInstance.SkillComponent.PassiveSkills;
        int count = skills.Count;
        StringBuilder skillBuilder = new StringBuilder();
        int validCount = 0;
        for (int i = 0; i < count; i++)
        {
            // Skills with no passive table entry are dropped, and "|" is added only after the
            // first kept id. For example, if ids 5 and 9 are found and one skill between them is
            // not, the result is "5|9".
            PassiveData passiveData = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(skills[i].RuneskillData.SkillId);
            if (passiveData != null)
            {
                if (validCount > 0)
                {
                    skillBuilder.Append("|");
                }

                skillBuilder.Append(passiveData.Id);
                validCount++;
            }
        }

        PassiveSkill = skillBuilder.ToString();
    }

    /// <summary> 保存已学习经验技能列表 </summary>
    private void SetLearnSkill()
    {
        StringBuilder learnBuilder = new StringBuilder();
        Dictionary<string, int> learnDic = GameModeManager.Instance.UIFightBase.LearnDic;
        // count counts down the remaining entries so no trailing "|" is written. {"a":2,"b":1}
        // gives "a;2|b;1" in dictionary enumeration order, and an empty dictionary gives "".
        int count = learnDic.Count;
        foreach (KeyValuePair<string, int> item in learnDic)
        {
            learnBuilder.Append($"{item.Key};{item.Value}");
            count--;
            if (count > 0)
            {
                learnBuilder.Append("|");
            }
        }

        LearnSkill = learnBuilder.ToString();
    }

    /// <summary> 保存装备落地效果触发器列表 </summary>
    private void SetEquipEffect()
    {
        StringBuilder effectBuilder = new StringBuilder();
        PlayerCtrl player = PlayerCtrl.LocalPlayerInstance;
        // With no local player, Equip keeps whatever value it already had.
        if (player != null)
        {
            List<EquipEffectTrigger> triggers = player.WponComponent.effectTriggers;
            int count = triggers.Count;
            int validCount = 0;
            for (int i = 0; i < count; i++)
            {
                EquipEffectTrigger trigger = triggers[i];
                // Only triggers that report IsEffectiveOnDeath are saved. Each one is written as
                // "equipType;type;triggerCount" with the enums as integers, for example "3;1;2".
                if (trigger != null && trigger.IsEffectiveOnDeath())
                {
                    if (validCount > 0)
                    {
                        effectBuilder.Append("|");
                    }

                    effectBuilder.Append((int)trigger.EquipType);
                    effectBuilder.Append(";");
                    effectBuilder.Append((int)trigger.Type);
                    effectBuilder.Append(";");
                    effectBuilder.Append(trigger.TriggerCount);
                    validCount++;
                }
            }

            Equip = effectBuilder.ToString();
        }
    }
}
