/*
 * Builds a character's stats, skills and equipment effects from saved equipment data, and keeps
 * them in step when a slot's item is swapped. Init must run first: it stores the controller,
 * clears the four weapon skill slots, and parses two JSON maps from GameDataManager. The first map
 * goes from slot key to equipment id, the second from id to item data. For each item it adds
 * talent-scaled HP, attack and defense to ppData, fills the weapon skill slots or the armor skill
 * list, and builds a buff and effect triggers. ChangeEquip and UnwieldTrialEquip re-read the same
 * maps to take off a slot's stats and skills and put on the replacement's. The remaining methods
 * answer skill-ownership questions and run the collected triggers on damage or death.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipComponent : IComponent
{
    protected List<EquipData> _wponData;
    public List<EquipData> WponData
    {
        get { return _wponData; }
    }

    /// <summary>
    /// Four weapon skill slots. Index 0 and 2 belong to the main weapon, index 1 and 3 to the sub
    /// weapon, and an empty string means the slot has no skill. GetWponSkill depends on this index
    /// layout.
    /// </summary>
    private string[] _wponSkillList;
    public string[] WponSkillList
    {
        get { return _wponSkillList; }
    }
    /// <summary>
    /// Skill ids granted by armor, each the armor's whole SkillId string. The swap methods replace
    /// this list with a copy before editing it, so a list reference taken earlier keeps its old
    /// contents.
    /// </summary>
    public List<string> EquipSkill { get; private set; }
    protected CharacterBaseCtrl _ctrl;
    /// <summary>
    /// One entry per type-1 equipment effect, pairing the granted passive id with the id of the
    /// item that granted it.
    /// </summary>
    public List<PassiveInfo> PassiveData { get; private set; }
    /// <summary>
    /// Every other method reads _ctrl or _wponSkillList, so this must be called first. The slots
    /// are reset to empty strings before loading, so a slot with no matching item stays empty.
    /// </summary>
    public void Init(CharacterBaseCtrl ctrl)
    {
        _ctrl = ctrl;
        _wponSkillList = new string[4] { "", "", "", "" };
        InitPlayerData();
    }
    //多个持久化 武器 主角身上共存
    //加载玩家数据
    void InitPlayerData()
    {
        // Slot keys begin with an EquipType name and map to equipment ids. Those ids are looked up
        // in the second map, and an id missing there, or whose JSON is null, or whose item has no
        // Data, is skipped.
        var equipIds = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips).value_ as Dictionary<string, object>;
        var equipInfos = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).value_ as Dictionary<string, object>;
        EquipSkill = new List<string>();
        PassiveData = new List<PassiveInfo>();
        //天赋加成
        int talentHp = BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.HpMax);
        // Flat talent HP and attack go straight onto ppData before any equipment, and are not
        // multiplied by the slot percentages used below.
        _ctrl.ppData.playerMaxHealth += talentHp;
        int talentAtk = BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.Attack);
        _ctrl.ppData.Attack += talentAtk;
        // Talent speed, gold and defense values are percentages; multiplying by 0.01 turns a value
        // of 15 into 0.15.
        BufferAddition talent = new BufferAddition()
        {
            KnifeSpeed_1 = BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.Speed) * 0.01f,
            GoldPer = BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.Gold) * 0.01f,
            DamageReductionValue = BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.Defense) * 0.01f,
        };
        _ctrl.TotalAddition.AddProperty(talent);
        
        foreach (string equipKey in equipIds.Keys)
        {
            string equipId = equipIds[equipKey].ToString();
            if (equipInfos.ContainsKey(equipId))
            {
                var dataJson = new JsonValue(equipInfos[equipId]);
                if (!dataJson.IsNull())
                {
                    EquipInfo equip = new EquipInfo(dataJson);
                    if (equip.Data != null)
                    {
                        // SkillId holds ids separated by '|'. A main weapon puts index 0 in slot 0
                        // and, when there are three or more ids, index 2 in slot 2. A sub weapon
                        // reads index 1 into slot 1, so it needs at least two ids, and index 2
                        // goes to slot 3.
                        string[] skills = ValueParseTool.ToStrs(equip.Data.SkillId, '|');
                        EquipType eType = EquipType.None;
                        // The multiplier starts at 1 (100%) and gains the slot's talent
                        // percentage, so a WeaponAttrPer of 20 gives 1.2.
                        float hpAttkAttr = 1f;
                        if (equipKey.StartsWith(EquipType.Weapon.ToString()))
                        {
                            eType = EquipType.Weapon;
                            Wpon1FxName = equip.Data.ModeName;
                            _wponSkillList[0] = skills[0];
                            if (skills.Length > 2)
                            {
                                _wponSkillList[2] = skills[2];
                            }
                            hpAttkAttr += BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.WeaponAttrPer) * 0.01f;
                        }
                        else if (equipKey.StartsWith(EquipType.SubWeapon.ToString()))
                        {
                            eType = EquipType.SubWeapon;
                            Wpon2FxName = equip.Data.ModeName;
                            _wponSkillList[1] = skills[1];
                            if (skills.Length > 2)
                            {
                                _wponSkillList[3] = skills[2];
                            }
                            hpAttkAttr += BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.WeaponAttrPer) * 0.01f;
                        }
                        else if (equipKey.StartsWith(EquipType.Armor.ToString()))
                        {
                            eType = EquipType.Armor;
                            // Armor adds its whole, unsplit SkillId string to EquipSkill.
                            EquipSkill.Add(equip.Data.SkillId);
                            hpAttkAttr += BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.ArmorAttrPer) * 0.01f;
                        }
                        else if (equipKey.StartsWith(EquipType.Bracelet.ToString()))
                        {
                            // A bracelet uses the armor talent percentage but adds no skills and
                            // leaves eType as None. Jewelry does the same with its own percentage,
                            // so triggers from both are tagged None.
                            hpAttkAttr += BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.ArmorAttrPer) * 0.01f;
                        }
                        else
                        {
                            hpAttkAttr += BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.JewelryAttrPer) * 0.01f;
                        }
                        // Each stat is scaled and then floored. Hp 33 with multiplier 1.15 gives
                        // 37.95, which adds 37.
                        _ctrl.ppData.playerMaxHealth += Mathf.FloorToInt(equip.Hp * hpAttkAttr);
                        _ctrl.ppData.Attack += Mathf.FloorToInt(equip.Attack * hpAttkAttr);
                        _ctrl.ppData.Defense += Mathf.FloorToInt(equip.Defense * hpAttkAttr);
                        // This item's buff starts from its own speed and gold percentages. The
                        // effect loop adds to it, and it is applied to TotalAddition once, after
                        // that loop.
                        BufferAddition b = new BufferAddition()
                        {
                            KnifeSpeed_1 = equip.Speed * 0.01f,
                            GoldPer = equip.Gold * 0.01f
                        };
                        
                        // Type 1 grants a passive. Types 2 to 6 add percentages to this item's
                        // buff: HP, attack, speed, gold and damage reduction. Types 9 and 10
                        // become triggers whose saved count is restored, and every other type
                        // becomes a plain trigger. Effect ids with no data are skipped.
                        foreach (var effectId in equip.Effects)
                        {
                            var effectData = BaseRefDataSingleton<RefEquipEffectList, EquipEffectData>.Instance.Get(effectId);
                            if (effectData != null)
                            {
                                if (effectData.Type == 1)
                                {
                                    _ctrl.ppData.AddEquipPassiveSkill(effectData.Value);
                                    PassiveData.Add(new PassiveInfo
                                    {
                                        PassiveId = effectData.Value,
                                        EquipId = equip.Data.Id
                                    });
                                }
                                else if (effectData.Type == 2)
                                {
                                    // The value is parsed as an int and scaled, so "12" adds 0.12.
                                    b.PlayerHpPer += (ValueParseTool.ToInt(effectData.Value) * 0.01f);
                                }
                                else if (effectData.Type == 3)
                                {
                                    b.AddAttack += (ValueParseTool.ToInt(effectData.Value) * 0.01f);
                                }
                                else if (effectData.Type == 4)
                                {
                                    b.KnifeSpeed_1 += (ValueParseTool.ToInt(effectData.Value) * 0.01f);
                                }
                                else if (effectData.Type == 5)
                                {
                                    b.GoldPer += (ValueParseTool.ToInt(effectData.Value) * 0.01f);
                                }
                                else if (effectData.Type == 6)
                                {
                                    // Damage reduction alone is parsed as a float, so a value of
                                    // "2.5" adds 0.025.
                                    b.DamageReductionValue += (ValueParseTool.ToFloat(effectData.Value) * 0.01f);
                                }
                                else if (effectData.Type == 10 || effectData.Type == 9)
                                {
                                    //10 寂静   9 生命
                                    //只有永久打断这类效果的装备特效才会计数 
                                    var loadEffect = new EquipEffectTrigger(effectData, eType);
                                    // The saved progress string holds '|'-separated entries of the
                                    // form slotType;effectType;count, and each entry needs at
                                    // least three ';' parts. An entry matching this slot's
                                    // EquipType number and effect type sets the trigger's count.
                                    // It also applies a one-off bonus of Value × count percent, so
                                    // Value 2 with count 5 gives 0.1.
                                    var progressData = MgrNewMain.GameProgressData;
                                    if (progressData != null)
                                    {
                                        var strs = ValueParseTool.ToStrs(progressData.Equip, '|');
                                        for (int i = 0, maxCount = strs.Length; i < maxCount; i++)
                                        {
                                            var strValues = ValueParseTool.ToStrs(strs[i], ';');
                                            if ((int) eType == ValueParseTool.ToInt(strValues[0]) && ValueParseTool.ToInt(strValues[1]) == effectData.Type)
                                            {
                                                loadEffect.TriggerCount = ValueParseTool.ToInt(strValues[2]);
                                                //寂静友军（10）生命（9）别的没有次数
                                                if (effectData.Type == 10)
                                                {
                                                    _ctrl.TotalAddition.AddProperty(new BufferAddition()
                                                    {
                                                        AddAttack = loadEffect.Value * loadEffect.TriggerCount * 0.01f
                                                    });
                                                }
                                                else if (effectData.Type == 9)
                                                {
                                                    _ctrl.TotalAddition.AddProperty(new BufferAddition()
                                                    {
                                                        PlayerHpPer = loadEffect.Value * loadEffect.TriggerCount * 0.01f
                                                    });
                                                }
                                            }
                                        }
                                    }
                                    // The trigger is added even when there is no progress data or
                                    // no matching entry, and its count is then left as the
                                    // constructor set it.
                                    effectTriggers.Add(loadEffect);
                                }
                                else
                                {
                                    // Triggers for all other effect types carry the slot's eType,
                                    // which is how CheckEffectTriggerBySkillId later matches them
                                    // to a weapon.
                                    effectTriggers.Add(new EquipEffectTrigger(effectData, eType));
                                }
                            }
                        }
                        // This item's stat buff is applied after all of its effects have been
                        // folded in.
                        _ctrl.TotalAddition.AddProperty(b);
                    }
                }
            }
        }
    }
    //对角色进行换装
    public void ChangeEquip(EquipData changeEquip)
    {
        // The first stored slot whose key starts with the new item's TypeString is swapped out.
        // Its talent-scaled stats and its skills are removed, and the new item's raw, unscaled
        // stats and skills are added. If no slot matches, only the new item's stats, plus its
        // armor skill and model, are added. Effect triggers and PassiveData are not changed here.
        // The method ends by sending the new max health with RPC_SetMaxHealth.
        var equipIds = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips).value_ as Dictionary<string, object>;
        var equipInfos = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).value_ as Dictionary<string, object>;
        // The list is copied before editing so that callers holding the previous list do not see
        // these changes.
        EquipSkill = new List<string>(EquipSkill);
        string[] skillIds = ValueParseTool.ToStrs(changeEquip.SkillId, '|');
        bool isExchange = false;
        foreach (string equipKey in equipIds.Keys)
        {
            string equipId = equipIds[equipKey].ToString();
            if (equipInfos.ContainsKey(equipId))
            {
                var dataJson = new JsonValue(equipInfos[equipId]);
                if (!dataJson.IsNull())
                {
                    EquipInfo equip = new EquipInfo(dataJson);
                    if (equip.Data != null)
                    {
                        // The old item's split skill ids are not read below. Weapon slots are
                        // cleared from _wponSkillList, and armor removal uses the whole SkillId.
                        string[] odlskillIds = ValueParseTool.ToStrs(equip.Data.SkillId, '|');
                        if (equipKey.StartsWith(changeEquip.TypeString))
                        {
                            if (changeEquip.EquipType == EquipType.Weapon)
                            {
                                // The old passives in slots 0 and 2 are removed before the new ids
                                // are written. Slot 2 is reset to an empty string first, so a new
                                // weapon with fewer than three ids leaves that slot empty.
                                Wpon1FxName = changeEquip.ModeName;
                                _ctrl.SkillComponent.RemovePassive(_wponSkillList[0]);
                                _ctrl.SkillComponent.RemovePassive(_wponSkillList[2]);
                                _wponSkillList[0] = skillIds[0];
                                _wponSkillList[2] = "";
                                if (skillIds.Length > 2)
                                {
                                    _wponSkillList[2] = skillIds[2];
                                }
                                _ctrl.SkillComponent.AddSkill(_wponSkillList[0]);
                                _ctrl.SkillComponent.AddSkill(_wponSkillList[2]);
                                // Every AddWeapon_1 buff is refreshed after the skills change. The
                                // cast assumes each buff of that type is a BuffAddWeapon_1.
                                var skills = _ctrl.BuffManager.GetBuffs(SkillEffectType.AddWeapon_1);
                                for (int i = 0, maxCount = skills.Count; i < maxCount; i++)
                                {
                                    (skills[i] as SkillTrigger.Buff.BuffAddWeapon_1).Refresh();
                                }
                                (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).Around_Outside.ActiveFx(true);
                            }
                            else if (changeEquip.EquipType == EquipType.SubWeapon)
                            {
                                Wpon2FxName = changeEquip.ModeName;
                                _ctrl.SkillComponent.RemovePassive(_wponSkillList[1]);
                                _ctrl.SkillComponent.RemovePassive(_wponSkillList[3]);
                                // The sub weapon reads index 1 of the new skill list, so the new
                                // item needs at least two ids.
                                _wponSkillList[1] = skillIds[1];
                                _wponSkillList[3] = "";
                                if (skillIds.Length > 2)
                                {
                                    _wponSkillList[3] = skillIds[2];
                                }
                                _ctrl.SkillComponent.AddSkill(_wponSkillList[1]);
                                _ctrl.SkillComponent.AddSkill(_wponSkillList[3]);
                                var skills = _ctrl.BuffManager.GetBuffs(SkillEffectType.AddWeapon_2);
                                for (int i = 0, maxCount = skills.Count; i < maxCount; i++)
                                {
                                    (skills[i] as SkillTrigger.Buff.BuffAddWeapon_2).Refresh();
                                }
                                (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).Around_Inside.ActiveFx(true);
                            }
                            else if (changeEquip.EquipType == EquipType.Armor)
                            {
                                // The old armor skill is removed from both the skill component and
                                // EquipSkill before the new one is added. The current model is
                                // then hidden, and the model named by GetRoleModeName is loaded.
                                _ctrl.SkillComponent.RemoveSkill(equip.Data.SkillId);
                                EquipSkill.Remove(equip.Data.SkillId);
                                EquipSkill.Add(changeEquip.SkillId);
                                _ctrl.SkillComponent.AddSkill(changeEquip.SkillId, true);
                                _ctrl.modelEntity.gameObject.SetActive(false);
                                _ctrl.LoadModel(GameDataManager.GetRoleModeName());
                            }
                            // The old item is removed using the current talent multiplier for its
                            // slot. For example, old Hp 100 at 1.2 takes off 120, and new Hp 90
                            // then adds exactly 90.
                            float hpAttkAttr = GetTalentAttrPer(changeEquip.EquipType);
                            _ctrl.ppData.playerMaxHealth -= Mathf.FloorToInt(equip.Hp * hpAttkAttr);
                            _ctrl.ppData.Attack -= Mathf.FloorToInt(equip.Attack * hpAttkAttr);
                            _ctrl.ppData.Defense -= Mathf.FloorToInt(equip.Defense * hpAttkAttr);
                            _ctrl.ppData.playerMaxHealth += changeEquip.Hp;
                            _ctrl.ppData.Attack += changeEquip.Attack;
                            _ctrl.ppData.Defense += changeEquip.Defense;
                            isExchange = true;
                            // Only the first matching slot is swapped.
                            break;
                        }
                    }
                }
            }
        }
        // With no matching slot there is nothing to remove. Weapons get no skill or slot changes
        // on this path, only stats.
        if (!isExchange)
        {
            if (changeEquip.EquipType == EquipType.Armor)
            {
                EquipSkill.Add(changeEquip.SkillId);
                _ctrl.SkillComponent.AddSkill(changeEquip.SkillId, true);
                _ctrl.modelEntity.gameObject.SetActive(false);
                _ctrl.LoadModel(GameDataManager.GetRoleModeName());
            }
            _ctrl.ppData.playerMaxHealth += changeEquip.Hp;
            _ctrl.ppData.Attack += changeEquip.Attack;
            _ctrl.ppData.Defense += changeEquip.Defense;
        }
        ((_ctrl as PlayerCtrl)).RPC_SetMaxHealth();
    }

    /// <summary>
    /// Takes off a trial item. Its raw stats are subtracted, and the saved item of the same type is
    /// put back with talent-scaled stats and its weapon slots or armor skill. Then the trial
    /// armor's skill and model are removed. If no saved item of that type exists, only the
    /// subtraction and the armor removal happen.
    /// </summary>
    public void UnwieldTrialEquip(EquipData changeEquip)
    {
        _ctrl.ppData.playerMaxHealth -= changeEquip.Hp;
        _ctrl.ppData.Attack -= changeEquip.Attack;
        _ctrl.ppData.Defense -= changeEquip.Defense;
        EquipSkill = new List<string>(EquipSkill);
        var equipIds = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips).value_ as Dictionary<string, object>;
        var equipInfos = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).value_ as Dictionary<string, object>;
        EquipInfo equip = null;
        foreach (string equipKey in equipIds.Keys)
        {
            //穿回原装备
            if (equipKey.StartsWith(changeEquip.TypeString))
            {
                // Stats are restored for the first saved item whose key matches the type, and the
                // break below stops the search there.
                string equipId = equipIds[equipKey].ToString();
                if (equipInfos.ContainsKey(equipId))
                {
                    var dataJson = new JsonValue(equipInfos[equipId]);
                    if (!dataJson.IsNull())
                    {
                        equip = new EquipInfo(dataJson);
                        if (equip.Data != null)
                        {
                            float hpAttkAttr = GetTalentAttrPer(changeEquip.EquipType);
                            _ctrl.ppData.playerMaxHealth += Mathf.FloorToInt(equip.Hp * hpAttkAttr);
                            _ctrl.ppData.Attack += Mathf.FloorToInt(equip.Attack * hpAttkAttr);
                            _ctrl.ppData.Defense += Mathf.FloorToInt(equip.Defense * hpAttkAttr);
                            string[] skillIds = ValueParseTool.ToStrs(equip.Data.SkillId, '|');
                            if (changeEquip.EquipType == EquipType.Weapon)
                            {
                                Wpon1FxName = equip.Data.ModeName;
                                _ctrl.SkillComponent.RemovePassive(_wponSkillList[0]);
                                _ctrl.SkillComponent.RemovePassive(_wponSkillList[2]);
                                _wponSkillList[0] = skillIds[0];
                                // The third id goes to slot 2 only if it exists; otherwise the
                                // slot becomes an empty string, as in ChangeEquip.
                                _wponSkillList[2] = skillIds.Length > 2 ? skillIds[2] : "";
                                _ctrl.SkillComponent.AddSkill(_wponSkillList[0]);
                                _ctrl.SkillComponent.AddSkill(_wponSkillList[2]);
                                // Only the single buff returned by GetBuff gets
                                // RefreshSuperposition here, whereas ChangeEquip calls Refresh on
                                // every AddWeapon_1 buff.
                                var buff = _ctrl.BuffManager.GetBuff(SkillEffectType.AddWeapon_1);
                                if (buff != null)
                                {
                                    buff.RefreshSuperposition();
                                }
                                (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).Around_Outside.ActiveFx(true);
                            }
                            else if (changeEquip.EquipType == EquipType.SubWeapon)
                            {
                                Wpon2FxName = equip.Data.ModeName;
                                _ctrl.SkillComponent.RemovePassive(_wponSkillList[1]);
                                _ctrl.SkillComponent.RemovePassive(_wponSkillList[3]);
                                _wponSkillList[1] = skillIds[1];
                                _wponSkillList[3] = skillIds.Length > 2 ? skillIds[2] : "";
                                _ctrl.SkillComponent.AddSkill(_wponSkillList[1]);
                                _ctrl.SkillComponent.AddSkill(_wponSkillList[3]);
                                var buff = _ctrl.BuffManager.GetBuff(SkillEffectType.AddWeapon_2);
                                if (buff != null)
                                {
                                    buff.RefreshSuperposition();
                                }
                                (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).Around_Inside.ActiveFx(true);
                            }
                            else if (changeEquip.EquipType == EquipType.Armor)
                            {
                                // The restored armor skill is added before the trial skill is
                                // removed below, so both are briefly present in EquipSkill.
                                EquipSkill.Add(equip.Data.SkillId);
                                _ctrl.SkillComponent.AddSkill(equip.Data.SkillId, true);
                            }
                            break;
                        }
                    }
                }
            }
        }
        //脱下试穿装备
        if (changeEquip.EquipType == EquipType.Armor)
        {
            EquipSkill.Remove(changeEquip.SkillId);
            // Ids longer than six characters are removed with RemoveSkill and shorter ones with
            // RemovePassive.
            if (changeEquip.SkillId.Length > 6)
            {
                _ctrl.SkillComponent.RemoveSkill(changeEquip.SkillId);
            }
            else
            {
                _ctrl.SkillComponent.RemovePassive(changeEquip.SkillId);
            }
            _ctrl.modelEntity.gameObject.SetActive(false);
            _ctrl.LoadModel(GameDataManager.GetRoleModeName());
        }
        ((_ctrl as PlayerCtrl)).RPC_SetMaxHealth();
    }

    //天赋对该部位装备属性的加成，与Init中的相同
    private float GetTalentAttrPer(EquipType type)
    {
        // Weapon and SubWeapon use WeaponAttrPer, Armor and Bracelet use ArmorAttrPer, and any
        // other type, None included, uses JewelryAttrPer. An ArmorAttrPer of 10 gives 1.1.
        if (type == EquipType.Weapon || type == EquipType.SubWeapon)
            return 1f + BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.WeaponAttrPer) * 0.01f;
        if (type == EquipType.Armor || type == EquipType.Bracelet)
            return 1f + BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.ArmorAttrPer) * 0.01f;
        return 1f + BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.JewelryAttrPer) * 0.01f;
    }

    /// <summary>
    /// 判断技能是否是武器技能
    /// </summary>
    public bool IsWponSkill(string skillId)
    {
        // Returns true when the id is in any of the four slots. The two fixed ids are tested
        // inside the loop, so they return true on the first pass; this works because Init always
        // sizes the array to four.
        for (int i = 0, maxCount = _wponSkillList.Length; i < maxCount; i++)
        {
            if (_wponSkillList[i].Equals(skillId) || skillId.Equals("20000052") || skillId.Equals("20000066"))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Maps the first matching slot index back to its weapon: 0 and 2 give Weapon, 1 and 3 give
    /// SubWeapon. An id found in no slot gives None, while an empty string matches the first empty
    /// slot.
    /// </summary>
    public EquipType GetWponSkill(string skillId)
    {
        for (int i = 0, maxCount = _wponSkillList.Length; i < maxCount; i++)
        {
            if (_wponSkillList[i].Equals(skillId))
            {
                if (i == 0 || i == 2)
                    return EquipType.Weapon;
                return EquipType.SubWeapon;
            }
        }
        return EquipType.None;
    }
    /// <summary>
    /// 外层兵器技能不可能有两个（旗镰刃长刺、旗镰刃飞行道具），故用技能id就可以判断了
    /// </summary>
    /// <param name="type"></param>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public bool CheckEffectTriggerBySkillId(EquipEffectType type, string skillId)
    {
        // Returns true if any trigger has the requested type and comes from the weapon owning the
        // skill. If the skill is in no slot, eType is None, which matches triggers from bracelets
        // and jewelry.
        int count = effectTriggers.Count;
        EquipType eType = GetWponSkill(skillId);
        for (int i = 0; i < count; i++)
        {
            var tr = effectTriggers[i];
            if (tr != null && tr.Type == type && tr.EquipType == eType)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsEquipSkill(string skillId)
    {
        // Exact match against whole armor SkillId strings, so an id that appears only inside a
        // '|'-joined string does not match.
        for (int i = 0, maxCount = EquipSkill.Count; i < maxCount; i++)
        {
            if (EquipSkill[i].Equals(skillId))
                return true;
        }
        return false;
    }

    public void Clear()
    {
    }

    public void OnUpdate()
    {
    }
    //从武器角度判断是否触发特殊效果
    public void SpecialEffectOnDamage(EquipType type, ref float damageRate, ref List<SkillEffect> skillEffectList)
    {
        // Only triggers not flagged for death are checked here. They may change damageRate and
        // skillEffectList through the ref parameters.
        foreach (var et in effectTriggers)
        {
            if (!et.IsEffectiveOnDeath())
            {
                et.Check(type, ref damageRate, ref skillEffectList);
            }
        }
    }
    //从技能角度判断是否触发特殊效果
    public void SpecialEffectOnDeath()
    {
        // Only death-flagged triggers run here, always checked against the local player instance
        // rather than _ctrl.
        foreach (var et in effectTriggers)
        {
            if (et.IsEffectiveOnDeath())
            {
                et.Check(PlayerCtrl.LocalPlayerInstance);
            }
        }
    }
    /// <summary>
    /// Default effect names, kept until Init or a swap assigns the equipped weapon's ModeName.
    /// </summary>
    public string Wpon1FxName = "Weapon_4";
    public string Wpon2FxName = "Weapon_7";
    /// <summary>
    /// Filled only by Init. The swap methods neither add nor remove entries, so triggers reflect
    /// the equipment loaded at Init.
    /// </summary>
    public List<EquipEffectTrigger> effectTriggers = new List<EquipEffectTrigger>();
    /// <summary>
    /// Links a passive skill id granted by an equipment effect to the id of the equipment that
    /// granted it.
    /// </summary>
    public class PassiveInfo
    {
        public string PassiveId;
        public int EquipId;
    }
}
