/*
 * Shows the outcome of an event choice. It sets the title and description, then, by the first
 * action type, shows an equipment or material icon, a passive skill, or nothing. It also stores in
 * _click the effect to apply. The main button invokes _click and then Close, which hides this
 * panel and closes the event window through UIFightBase. A second button appears for single-action
 * results that remove a skill or carry a negative first value. That button plays a reward video
 * with Close as its callback, so _click is not run from this panel.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Event1Result : MonoBehaviour
{
    public TextMeshProUGUI TitleTxt;
    public TextMeshProUGUI DescTxt;

    [Space]
    public GameObject ItemObj;
    public TextMeshProUGUI ItemNameTxt;
    public Image ItemIcon;
    public Image ItemType;
    public Image QualityBg;
    public TextMeshProUGUI TryTxt;

    [Space]
    public UIPassiveItem ItemPassive;

    [Space]
    public GameObject Btn;
    public TextMeshProUGUI BtnTxt;
    [Space]
    public GameObject Btn2;
    public TextMeshProUGUI Btn2Txt;

    /// <summary>
    /// Holds the material count or passive skill id; the lambdas read the field when clicked, not a
    /// copy.
    /// </summary>
    private int _value;
    /// <summary>
    /// The lambdas read this field when clicked, so they apply whatever equipment it holds at that
    /// moment.
    /// </summary>
    private EquipData _equip = null;

    private Action _click;

    private GameEventData.EventAction _eventAction;

    private void Start()
    {
        CommonFunction.SetButtonClick(Btn, BtnClick);
        CommonFunction.SetButtonClick(Btn2, AdsBtnOnClick);
        // The second button's text is fixed, so it is set once here.
        CommonFunction.SetText(Btn2Txt, 2194);
    }

    public void OnOpen(EquipData equip, string title, string desc)
    {
        gameObject.SetActive(true);
        _equip = equip;
        // This overload leaves ItemPassive, ItemObj and Btn2 in whatever state the last open left
        // them.
        _click = () =>
        {
            PlayerCtrl.LocalPlayerInstance.WponComponent.ChangeEquip(_equip);
            GameModeManager.Instance.UIFightBase.EventStaus.Init(_equip, 3);
        };
        TitleTxt.text = title;
        DescTxt.text = desc;

        ItemNameTxt.text = equip.Name;
        CommonFunction.SetIcon(ItemIcon, equip.IconName);
        CommonFunction.SetIcon(ItemType, CommonFunction.GetEquipTypeIcon(equip.EquipType));
        CommonFunction.SetIcon(QualityBg, CommonFunction.GetQualityImgName(equip.Quality, true));
        TryTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2127);
        BtnTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2118);
    }

    public void OnOpen(GameEventData.EventAction action, string title, string desc)
    {
        TitleTxt.text = title;
        DescTxt.text = desc;
        CreateEvent(action);
        gameObject.SetActive(true);
    }


    public void BtnClick(GameObject go)
    {
        // _click can be null, for example when a skill id is not found; the button then only
        // closes.
        _click?.Invoke();
        Close();
    }

    private void Close()
    {
        gameObject.SetActive(false);
        GameModeManager.Instance.UIFightBase.WndEvent.Close();
    }

    private void CreateEvent(GameEventData.EventAction _event)
    {
        // Clears leftovers from the previous open; each branch below re-enables only what it
        // needs.
        _click = null;
        ItemPassive.gameObject.SetActive(false);
        CommonFunction.SetObjActive(ItemObj, false);
        CommonFunction.SetIcon(ItemType, string.Empty);

        if (_event.Action[0] == GameEventData.ActionType.Weapon || _event.Action[0] == GameEventData.ActionType.Armor)
        {
            // Weapon or armor: the equipment is looked up by Value[0] and equipped through
            // ChangeEquip when clicked.
            _equip = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(_event.Value[0]);
            CommonFunction.SetIcon(ItemIcon, _equip.IconName);
            CommonFunction.SetIcon(ItemType, CommonFunction.GetEquipTypeIcon(_equip.EquipType));
            CommonFunction.SetIcon(QualityBg, CommonFunction.GetQualityImgName(_equip.Quality, true));
            _click = () =>
            {
                PlayerCtrl.LocalPlayerInstance.WponComponent.ChangeEquip(_equip);
                GameModeManager.Instance.UIFightBase.EventStaus.Init(_equip, 3);
            };
            CommonFunction.SetText(TryTxt, 2127);
            CommonFunction.SetText(BtnTxt, 2118);
            CommonFunction.SetObjActive(ItemObj, true);
        }
        else if (_event.Action[0] == GameEventData.ActionType.Material)
        {
            _equip = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(_event.Value[0]);
            // DescFormat[0] is the quantity, and the material's name is appended to the
            // description text.
            _value = (int)_event.DescFormat[0];
            DescTxt.text += _equip.Name;
            CommonFunction.SetIcon(ItemIcon, _equip.IconName);
            CommonFunction.SetIcon(QualityBg, "Quality_Normal");
            _click = () => 
            {
                // The material is granted by its equipment-table Id with the stored quantity.
                CommonFunction.ProcessingPlayerItem(_equip.Id.ToString(), _value, true, null);
            };
            CommonFunction.SetText(TryTxt, "x" + _value);
            CommonFunction.SetText(BtnTxt, 2118);
            CommonFunction.SetObjActive(ItemObj, true);
        }
        else if (_event.Action[0] == GameEventData.ActionType.Skill)
        {
            _value = _event.Value[0];
            PassiveData p = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(_value.ToString());
            if (p != null)
            {
                ItemPassive.gameObject.SetActive(true);
                ItemPassive.Init(p, null);
                _click = () =>
                {
                    // The passive is looked up again by _value at click time.
                    PassiveData pp = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(_value.ToString());
                    // The loop runs once more than GetEquipPassiveSkill returns; if it returns 2,
                    // the id is sent 3 times and 1 is added to the dictionary each time.
                    int count = PlayerCtrl.LocalPlayerInstance.ppData.GetEquipPassiveSkill(pp.Id) + 1;
                    for (int i = 0; i < count; i++)
                    {
                        PlayerCtrl.LocalPlayerInstance.RPC_SetPassiveSkillIdList(pp.Id);
                        GameModeManager.Instance.UIFightBase.AddDic(pp, 1);
                    }
                };
            }
            CommonFunction.SetText(TryTxt, string.Empty);
            CommonFunction.SetText(BtnTxt, 1201);
        }
        else if (_event.Action[0] == GameEventData.ActionType.RemoveSkill)
        {
            _value = _event.Value[0];
            PassiveData p = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(_value.ToString());
            if (p != null)
            {
                ItemPassive.gameObject.SetActive(true);
                ItemPassive.Init(p, null);
                _click = () =>
                {
                    // Removes the learned skill by its id string through UIFightBase.
                    GameModeManager.Instance.UIFightBase.RemoveLearnSkill(_value.ToString());
                };
            }
            CommonFunction.SetText(TryTxt, string.Empty);
            CommonFunction.SetText(BtnTxt, 1201);
        }
        else if (_event.Action[0] == GameEventData.ActionType.AddBlade1)
        {
            _click = () =>
            {
                // The skill id is the owner id plus a fixed suffix (60 here, 72 for AddBlade2), so
                // repeated picks reuse the same id; Value[0] becomes the effect value.
                SkillEffect effect = new SkillEffect
                {
                    skillId = string.Format("{0}_{1}", PlayerCtrl.LocalPlayerInstance.OwnerID, 60),
                    buffTarget = SkillEffect.BuffTargetType.Atker,
                    effectType = SkillEffectType.AddWeapon_1,
                    effectTime = -1,
                    effectInterval = -1,
                    effectValue = _event.Value[0],
                    buffProbability = 100,
                    SuperpositionMax = 999,
                    FxName = string.Empty
                };
                PlayerCtrl.LocalPlayerInstance.RPC_BuffAdd(effect.skillId, effect);
            };
            CommonFunction.SetText(TryTxt, string.Empty);
            CommonFunction.SetText(BtnTxt, 1201);
        }
        else if (_event.Action[0] == GameEventData.ActionType.AddBlade2)
        {
            _click = () =>
            {
                SkillEffect effect = new SkillEffect
                {
                    skillId = string.Format("{0}_{1}", PlayerCtrl.LocalPlayerInstance.OwnerID, 72),
                    buffTarget = SkillEffect.BuffTargetType.Atker,
                    effectType = SkillEffectType.AddWeapon_2,
                    effectTime = -1,
                    effectInterval = -1,
                    effectValue = _event.Value[0],
                    buffProbability = 100,
                    SuperpositionMax = 999,
                    FxName = string.Empty
                };
                PlayerCtrl.LocalPlayerInstance.RPC_BuffAdd(effect.skillId, effect);
            };
            CommonFunction.SetText(TryTxt, string.Empty);
            CommonFunction.SetText(BtnTxt, 1201);
        }
        else
        {
            CommonFunction.SetText(BtnTxt, 1201);
            // Kept in a field for the lambda, which applies each Action[i] with its paired
            // Value[i].
            _eventAction = _event;
            _click = () =>
            {
                for (int i = 0; i < _eventAction.Action.Length; i++)
                {
                    switch (_eventAction.Action[i])
                    {
                        case GameEventData.ActionType.Hp:
                            // A positive value heals; zero or negative deals its absolute value as
                            // damage, for example −30 deals 30 and shows the hit effect.
                            if (_eventAction.Value[i] > 0)
                            {
                                PlayerCtrl.LocalPlayerInstance.Base_AddBlood(_eventAction.Value[i], true);
                            }
                            else
                            {
                                PlayerCtrl.LocalPlayerInstance.IE_ReceiveDamage(Mathf.Abs(_eventAction.Value[i]), "", "", 0f);
                                PlayerCtrl.LocalPlayerInstance.RPC_HitBulletEffectShow();
                            }
                            break;
                        case GameEventData.ActionType.Gold:
                        case GameEventData.ActionType.RandomGold:
                            (GameModeManager.Instance.GameMode as GameModeSolo).addGold(PlayerCtrl.LocalPlayerInstance.transform.position, _eventAction.Value[i]);
                            break;
                        case GameEventData.ActionType.HpMax:
                            PlayerCtrl.LocalPlayerInstance.ppData.playerMaxHealth += _eventAction.Value[i];
                            PlayerCtrl.LocalPlayerInstance.RPC_SetMaxHealth();
                            break;
                        case GameEventData.ActionType.Defense:
                            BufferAddition ba = new BufferAddition();
                            // The value is a percentage, so 15 becomes 0.15 damage reduction.
                            ba.DamageReductionValue = _eventAction.Value[i] * 0.01f;
                            PlayerCtrl.LocalPlayerInstance.TotalAddition.AddProperty(ba);
                            break;
                        case GameEventData.ActionType.Atk:
                            // Attack is raised directly on the player data; no RPC is sent, unlike
                            // HpMax.
                            PlayerCtrl.LocalPlayerInstance.ppData.Attack += _eventAction.Value[i];
                            break;
                    }
                }
            };
        }

        // A single Hp action of −30 qualifies; a multi-action result never shows the second
        // button.
        if (_event.Action.Length == 1 && (_event.Action[0] == GameEventData.ActionType.RemoveSkill || _event.Value[0] < 0))
        {
            CommonFunction.SetObjActive(Btn2, true);
        }
        else
        {
            CommonFunction.SetObjActive(Btn2, false);
        }
    }

    private void AdsBtnOnClick(object obj)
    {
        // Close is passed as the reward callback, so it does not invoke _click.
        AdsManager.instance.ShowRewardVideo(ADType.Ads_GameEvent, new Callback(Close));
    }
}
