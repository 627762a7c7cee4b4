/*
 * Runs the equipment screen. It reads the player's equipped-slot map and owned-equipment records
 * from GameDataManager as JSON, keeps one WndNewEquipItem per configured slot keyed like
 * "Weapon_1", lists unequipped items in a sorted bag grid, and shows the role model with its
 * equipped weapons beside it. RefreshEquipGrid is the main path: RefreshData rebuilds the list and
 * the attribute totals, ShowModel redraws the model, and RefreshGrid fills the bag. A swap takes
 * two calls, StartExchange and then ExchangeEquip or OverExchange. The combine window reads
 * GetEquipPart and calls RefreshEquipGrid after a combine.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WndNewEquip : BaseWndSingleton<WndNewEquip, WndNewEquipMono>
{
    /// <summary>
    /// Item picked in StartExchange; ExchangeEquip puts it on, so StartExchange must run first.
    /// </summary>
    EquipInfo exEquipInfo;
    /// <summary>
    /// Slot wrappers keyed by EquipPartData.Key, e.g. "Weapon_1" or "SubWeapon_2".
    /// </summary>
    Dictionary<string, WndNewEquipItem> m_dic;

    public List<EquipInfo> EquipData { get; private set; }

    UIModelRenderer modelRenderer;
    RawImage modelImage;
    /// <summary>
    /// Cached equip map, from slot key to instance id, as of the last RefreshData; GetEquipPart and
    /// the weapon display read this copy, so it lags behind saved data until the next refresh.
    /// </summary>
    JsonValue _playerEquips;
    JsonValue _playerEquipData;
    /// <summary>
    /// 1 or 2, passed to EquipInfo.CompareTo; the quality button sets 2 and the position button
    /// sets 1.
    /// </summary>
    int _sortType=1;
    /// <summary>
    /// Count of equipped items that can be upgraded; RefreshData zeroes it, GetAttrStr(true) counts
    /// it, and RefreshRedDot shows it.
    /// </summary>
    int canUpgrade;
    /// <summary>
    /// Set once the bag has been filled the first time; until then RefreshGrid goes through the
    /// frame-by-frame coroutine.
    /// </summary>
    bool hasItemLoaded;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);


        if (mono.wndItem)
        {
            mono.wndItem.gameObject.SetActive(false);
        }
        // Slots whose Item is unset get no wrapper; two entries with the same Type and Index leave
        // only the later one.
        m_dic = new Dictionary<string, WndNewEquipItem>();
        foreach (var kv in mono.equipItem)
        {
            if (kv.Item == null) continue;

            m_dic[kv.Key] = new WndNewEquipItem(kv.Item,kv.Type);
        }
        // Each sort button sets its mode and refreshes; RefreshData then hides the clicked button
        // and shows the other.
        CommonFunction.SetButtonClick(mono.btnQuality, (go) => {
            _sortType = 2;
            RefreshEquipGrid();
        });
        CommonFunction.SetButtonClick(mono.btnPosition, (go) => {
            _sortType = 1;
            RefreshEquipGrid();
        });
        CommonFunction.SetButtonClick(mono.btnClose, (go) => {
            OnClose();
        });
        
        CommonFunction.SetButtonClick(mono.btnCombine, (go) => {
            BaseWndSingleton<WndNewEquipCombine, WndNewEquipCombineMono>.Instance.OnOpen();
        });
        // Tapping the mask during an exchange cancels it and changes no slot.
        CommonFunction.SetButtonClick(mono.maskButton, OverExchange);


        modelRenderer = UIModelRenderer.Create(mono.goModelRoot, 512,384, 2f, false);
        modelRenderer.SetBloom(0.7f, 0.75f, 0.25f, 1);
        this.hasItemLoaded = false;
    }

    protected override void AddListener()
    {
        // RefreshCurrency is routed to a full refresh as well, so a currency change rebuilds the
        // whole screen.
        Messenger.AddListener("RefreshLocalText", RefreshLocalText);
        Messenger.AddListener("RefreshEquipData", RefreshEquipGrid);
        Messenger.AddListener("RefreshCurrency", RefreshCurrency);
    }

    protected override void RemoveListener()
    {
        Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
        Messenger.RemoveListener("RefreshEquipData", RefreshEquipGrid);
        Messenger.RemoveListener("RefreshCurrency", RefreshCurrency);
    }

    private void RefreshLocalText()
    {
        CommonFunction.SetText(mono.txtEquip, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2055));
        CommonFunction.SetText(mono.txtCollect, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2057));
        CommonFunction.SetText(mono.txtPosition_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2058));
        CommonFunction.SetText(mono.txtQuality_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2059));
        CommonFunction.SetText(mono.txtCombine, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2060));
        // Without the refresh flag, GetAttrStr reuses the Hp, Atk and damage reduction cached by
        // the last RefreshData, so only the language of the text changes.
        CommonFunction.SetText(mono.txtATK, GetAttrStr());
    }

    public override void OnOpen()
    {
        base.OnOpen();
        this.RefreshLocalText();
        // Each open starts with sort mode 2, whatever mode was chosen last time.
        this._sortType = 2;
        this.RefreshEquipGrid();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    private void RefreshData()
    {
        // In mode 1 the quality button is shown so the player can switch to mode 2, and the
        // reverse, so only the button for the other mode is visible.
        if (_sortType == 1)
        {
            CommonFunction.SetObjActive(mono.btnQuality, true );
            CommonFunction.SetObjActive(mono.btnPosition , false);
        }
        else
        {
            CommonFunction.SetObjActive(mono.btnQuality, false);
            CommonFunction.SetObjActive(mono.btnPosition, true );
        }
        _playerEquips = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips);
        _playerEquipData = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData);
        EquipData = new List<EquipInfo>();

        // Reset before GetAttrStr(true) because that call adds to canUpgrade for each upgradable
        // equipped item; without the reset the count would grow on every refresh.
        canUpgrade = 0;
        // GetAttrStr(true) also calls SetData on every slot wrapper, so the equipped slots are
        // redrawn here from the freshly read JSON.
        CommonFunction.SetText(mono.txtATK, GetAttrStr(true));

        Dictionary<string, object> attributes = _playerEquipData.value_ as Dictionary<string, object>;
        foreach (string key in attributes.Keys)
        {
            JsonValue value = new JsonValue(attributes[key]);
            if (value.IsNull()) continue;
            
            string id = value.Get("Id").GetString();                  //唯一Id
            string equipId = value.Get("EquipId").GetString();        //装备Id
            int lvl = value.Get("EquipLvl").GetInt();           // 装备等级
            
            // Items currently in a slot are left out, so the bag lists only unequipped items;
            // records whose EquipId has no reference entry are skipped too.
            if(!_playerEquips.IsGetValue(id))
            {
                EquipData equipData =
                    BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(int.Parse(equipId));

                if(equipData != null)
                {
                    EquipInfo info = new EquipInfo(value, equipData);
                    EquipData.Add(info);

                    info.CheckUpgradable();
                }
            }
        }
        EquipData.Sort((data1, data2) => data1.CompareTo(data2, _sortType));

        // When WndToutorial.CombatGuideOver is set, the item with reference Id 11003, if present,
        // is moved to the front and the equipment red dot gets an empty string; otherwise the red
        // dot shows the usual count or "New".
        if (WndToutorial.CombatGuideOver)
        {
            EquipInfo info = EquipData.Find(d=>d.Data.Id == 11003);
            if(info != null)
            {
                EquipData.Remove(info);
                EquipData.Insert(0, info);
            }
            Messenger<string>.Broadcast("RefreshRedDot_EQUIP", string.Empty);
        }
        else
        {
            RefreshRedDot();
        }
    }

    public void StartExchange(EquipInfo exInfo)
    {
        // Shows the mask and marks each slot whose type matches the picked item's EquipType; slots
        // without an Item are skipped.
        this.exEquipInfo = exInfo;

        CommonFunction.SetObjActive(mono.maskButton, true);

        foreach (var kv in mono.equipItem)
        {
            if (kv.Item == null ) continue;
            CommonFunction.SetObjActive(kv.Item.objEquipFull, kv.Type == exInfo.Data.EquipType);
        }
    }

    public void ExchangeEquip(EquipInfo tarInfo)
    {
        JsonValue json = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips);
        // A swap happens only when the stored map reports tarInfo.Id. The loop finds the first
        // slot key whose value equals tarInfo.Id, points that key at exEquipInfo.Id, saves and
        // stops; e.g. {"Weapon_1": "A"} with target "A" and picked item "B" becomes {"Weapon_1":
        // "B"}.
        if (json.IsGetValue(tarInfo.Id) )
        {
            string[] keys = json.GetKeys() ;
            for (int i = 0; i < keys.Length; i++)
            {
                if((json.Get(keys[i]).GetString()) == tarInfo.Id)
                {
                    json.Add(keys[i], exEquipInfo.Id);

                    GameDataManager.PlayerEquips = JsonUtilityPlus.ToString(json);
                    break;
                }
            }
        }
        // The mask is hidden and the screen refreshed whether or not anything was swapped.
        OverExchange(null);
    }

    public void OverExchange(GameObject go)
    {
        CommonFunction.SetObjActive(mono.maskButton, false);
        RefreshEquipGrid();
    }

    /// <summary>
    /// Returns null when no slot key starts with type. When there is only one matching key and
    /// allSlot is false, it returns that key whether or not the slot is filled. Otherwise it
    /// returns the first empty matching slot in dictionary order, or string.Empty if all are
    /// filled. The prefix "Weapon" matches "Weapon_1" and "Weapon_2" but not "SubWeapon_1".
    /// </summary>
    public string TryGetEmptyPart(string type, bool allSlot=false)
    {
        string[] keys = m_dic.Keys.Where(x => x.StartsWith(type)).ToArray();
        if (keys.Length == 0)
        {
            return null;
        }
        else if(keys.Length ==1 && !allSlot)
        {
            return keys[0];
        }

        foreach (string key in keys)
        {
            if (m_dic[key].IsEmpty)
            {
                return key;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Finds the slot key holding the given instance id in the cached map; string.Empty means the
    /// item is not equipped or the cache predates the change.
    /// </summary>
    public string GetEquipPart(string id)
    {
        foreach (var kv in m_dic)
        {
            if (_playerEquips.Get(kv.Key).GetString() == id)
            {
                return kv.Key;
            }
        }
        return string.Empty;
    }

    public WndNewEquipItem GetEquipItem(EquipType type, int index)
    {
        // Builds the same key format as EquipPartData.Key, e.g. Weapon and 2 give "Weapon_2";
        // returns null when no such slot was configured.
        string name = type.ToString() + "_" + index;
        if(m_dic.ContainsKey(name))
        {
            return m_dic[name];
        }
        return null;
    }

    public void RefreshEquipGrid()
    {
        RefreshData();
        ShowModel(true);
        // With no bag widgets the grid is skipped here; OnMdiSelected fills it the first time the
        // tab is selected.
        if (mono.lstItem.Count > 0)
        {
            RefreshGrid();
        }
    }

    public void OnMdiSelected(bool value)
    {
        // Fills the grid lazily when this tab becomes selected; once hasItemLoaded is set it does
        // nothing.
        if (value && !hasItemLoaded)
        {
            RefreshGrid();
        }
    }

    /// <summary>
    /// Fills the bag one item per frame, then sets hasItemLoaded so later refreshes take the direct
    /// path in RefreshGrid. It stops at once if the mono has no wndItem.
    /// </summary>
    IEnumerator IE_RefreshGrid()
    {
        if (!mono.wndItem)
        {
            yield break;
        }
        for (int i = 0; i < EquipData.Count; i++)
        {
            var info = EquipData[i];
            WndItemBagMono item = mono.GetEmptyItemMono(i);

            //直接从visibleContent实例化的item好像上不到VerticalLayoutGroup，所以等一帧再设置数据
            yield return new WaitForEndOfFrame();
            
            item.SetData(info);
            item.gameObject.SetActive(true);
        }

        hasItemLoaded = true;
    }

    /// <summary>
    /// Before the first full fill the work goes to the coroutine; after that, items are set within
    /// the same frame.
    /// </summary>
    void RefreshGrid()
    {
        if (!hasItemLoaded)
        {
            mono.StopCoroutine(IE_RefreshGrid());
            mono.StartCoroutine(IE_RefreshGrid());
            return;
        }

        for (int i = 0; i < EquipData.Count; i++)
        {
            var data = EquipData[i];
            WndItemBagMono item = mono.GetEmptyItemMono(i);
            item.SetData(data);
            item.gameObject.SetActive(true);
        }
        // Bag widgets beyond the data count are hidden so a shorter list leaves no stale items;
        // e.g. 12 widgets and 9 items hide widgets 9 to 11.
        for (int i = EquipData.Count; i < mono.lstItem.Count; i++)
        {
            mono.lstItem[i].gameObject.SetActive(false);
        }
    }

    public void ResetScrollPos()
    {
        if (mono.scrollRect)
        {
            // In a vertical ScrollRect, a normalized position of 1 is the top.
            mono.scrollRect.verticalNormalizedPosition = 1f;
        }
    }

    /// <summary>
    /// With false the role model is cleared and the weapon objects are destroyed; with true the
    /// role model is loaded or kept and the weapons are rebuilt.
    /// </summary>
    void ShowModel(bool value, float textureSize = 768)
    {
        if (value)
        {
            ShowRoleModel();
        }
        else
        {
            modelRenderer.SetModel(null, 4f, 0.9f, 0f, 5f);
        }
        ShowWeapons(value);
    }

    /// <summary>
    /// Weapon display roots by slot key; CreateWeapons creates them and each ShowWeapons call
    /// destroys them at its start.
    /// </summary>
    Dictionary<string, GameObject> m_dicWeapons;
    private void ShowWeapons(bool value)
    {
        if (null == m_dicWeapons)
        {
            m_dicWeapons = new Dictionary<string, GameObject>();
        }

        foreach (var kv in m_dicWeapons)
        {
            GameObject.Destroy(kv.Value);
        }

        if (!value) return;

        foreach (var kv in m_dic)
        {
            // Contains matches both "Weapon_" and "SubWeapon_" keys, so main and off-hand weapons
            // are both shown; CreateWeapons tells them apart by prefix.
            if (kv.Key.Contains(EquipType.Weapon.ToString()))
            {
                CreateWeapons(kv.Key, _playerEquips, _playerEquipData);
            }
        }
    }

    /// <summary>
    /// Follows a chain of lookups: slot key to instance id in the equip map, instance id to record
    /// in the equipment data, then the record's EquipId to the reference table. It then loads the
    /// prefab "Model/&lt;ModeName&gt;_L". If any link is missing, it returns without creating
    /// anything.
    /// </summary>
    private void CreateWeapons(string indexName, JsonValue _equipsJson, JsonValue _equipDataJson)
    {
        JsonValue haveEquipId = _equipsJson.Get(indexName);
        if (haveEquipId.IsNull()) return;

        string id = haveEquipId.GetString();
        JsonValue haveEquipJson = _equipDataJson.Get(id);
        if (haveEquipJson.IsNull()) return;

        string equipId = haveEquipJson.Get("EquipId").GetString();        //装备Id
        EquipData equipData =
            BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(int.Parse(equipId));
        if (null == equipData) return;

        GameObject weapons = Resources.Load<GameObject>("Model/" + equipData.ModeName + "_L");
        if (weapons == null) return;

        weapons = GameObject.Instantiate<GameObject>(weapons);
        weapons.SetActive(true);

        // The weapon root goes under the role model's parent, which needs modelRenderer.Model to
        // be set.
        var parent = modelRenderer.Model.transform.parent;
        GameObject otherRoot = new GameObject(equipData.ModeName);
        otherRoot.transform.SetParent(parent);

        // Off-hand weapons sit at x -2.1 and main weapons at x 2.1 in the parent's local space,
        // both 0.5 up.
        if (indexName.StartsWith(EquipType.SubWeapon.ToString()))
        {
            otherRoot.transform.localPosition = new Vector3(-2.1f, .5f, 0f);
        }
        else
        {
            otherRoot.transform.localPosition = new Vector3(2.1f, .5f, 0f);
        }
        otherRoot.transform.localEulerAngles = Vector3.zero;
        otherRoot.transform.localScale = modelRenderer.Model.transform.localScale;

        // FlockEntity is given the role model's transform through Set.
        FlockEntity action = otherRoot.AddComponent<FlockEntity>();
        action.Set(modelRenderer.Model.transform);

        // Stored at once so the next ShowWeapons call can destroy it.
        m_dicWeapons[indexName] = otherRoot;

        Transform weaponAttachPoint = weapons.transform;
        weaponAttachPoint.SetParent(otherRoot.transform);

        Transform[] trans = weaponAttachPoint.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in trans)
        {
            // Layer 5 is Unity's built-in UI layer; every child, inactive ones included, is moved
            // onto it.
            t.gameObject.layer = 5;
        }

        weaponAttachPoint.localPosition = Vector3.zero;
        weaponAttachPoint.localScale = Vector3.one * 0.6f;
        weaponAttachPoint.localEulerAngles = new Vector3(0f, 90f, 90f);
    }

    string curModel;

    /// <summary>
    /// If a model is shown and the role name is unchanged, nothing is reloaded. If the name
    /// changed, the main window's UI model is shown again and the new model loaded. With no model
    /// yet, the name is recorded and the model loaded. The load callback instantiates the prefab
    /// and hands it to the renderer.
    /// </summary>
    private void ShowRoleModel(bool refresh = false)
    {
        if (null != modelRenderer.Model)
        {
            string modelName = GameDataManager.GetRoleModeName();
            if (this.curModel == modelName)
            {
                return;
            }
            this.curModel = modelName;

            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.ShowUIModel(true);
        }
        else
        {
            this.curModel = GameDataManager.GetRoleModeName();
        }

        BaseMgrSingleton<MgrModel>.Instance.GetModelObj(string.Format("Model/{0}", this.curModel), (item) =>
        {
            GameObject go = GameObject.Instantiate(item.obj) as GameObject;
            
            modelRenderer.SetModel(go, 5f, 1.3f, -0.1f, 5f);
            modelRenderer.RandomIdel(1, 6);
        });
    }

    public int Hp { get; private set; }
    public int Atk { get; private set; }

    /// <summary>
    /// With refresh, Hp starts at PlayerPrivateData.BaseHealth and each filled slot adds its flat
    /// Hp, Attack and Defense. Each effect adds either a percentage (the parsed Value times 0.01)
    /// to Hp or attack, or a raw amount to damage reduction. Percentages are applied once at the
    /// end and floored; e.g. Atk 57 with effects 6 and 4 gives floor(57 * 1.10) = 62. Without
    /// refresh, the cached values are only formatted.
    /// </summary>
    string GetAttrStr(bool refresh=false)
    {
        if (refresh)
        {
            Hp = PlayerPrivateData.BaseHealth;
            Atk = 0;
            def = 0;
            damageReduction = 0;
            float Ratk = 0f;
            float Rhp = 0f;
            foreach (var kv in m_dic)
            {
                // SetData also reloads each slot's Info from the JSON read in RefreshData, so this
                // must run after those fields are loaded.
                kv.Value.SetData(kv.Key, _playerEquips, _playerEquipData);
                if (kv.Value.Info != null)
                {
                    if (kv.Value.Info.CanUpgrade)
                    {
                        canUpgrade++;
                    }
                    Hp += kv.Value.Info.Hp;
                    Atk += kv.Value.Info.Attack;
                    def += kv.Value.Info.Defense;
                    foreach (var eff in kv.Value.Info.Effects)
                    {
                        EquipEffectData _effectData =BaseRefDataSingleton<RefEquipEffectList, EquipEffectData>.Instance.Get(eff);

                        if(_effectData != null)
                        { 
                            if (_effectData.Type == (int)EquipEffectType.AddHPMax)
                            {
                                Rhp += (ValueParseTool.ToInt(_effectData.Value) * .01f);
                            }
                            else if (_effectData.Type == (int)EquipEffectType.AddAttackDamage)
                            {
                                Ratk += (ValueParseTool.ToInt(_effectData.Value) * .01f);
                            }
                            else if (_effectData.Type == (int)EquipEffectType.DamageReduction)
                            {
                                damageReduction += ValueParseTool.ToFloat(_effectData.Value);
                            }
                        }
                    }
                }
            }
            Hp = Mathf.FloorToInt(Hp * (1f + Rhp));
            Atk = Mathf.FloorToInt(Atk * (1f + Ratk));
        }
        StringBuilder sb = new StringBuilder();
        sb.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1301, Atk.ToString()));
        sb.Append("  ");
        sb.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1302, Hp.ToString()));
        sb.Append("  ");
        sb.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1306, damageReduction.ToString()));
        // Every "+" in the localized parts becomes ": ".
        return sb.ToString().Replace("+", ": ");

    }

    /// <summary>
    /// Kept between calls with Hp and Atk so GetAttrStr can format without recomputing.
    /// </summary>
    int def;
    float damageReduction;

    /// <summary>
    /// With ignoreNewEquipFlag, or when GameDataManager.NewEquipFlag is empty, the badge shows the
    /// upgrade count (e.g. "3") or stays empty at zero; otherwise it shows "New".
    /// </summary>
    public void RefreshRedDot(bool ignoreNewEquipFlag = false)
    {
        Messenger<string>.Broadcast("RefreshRedDot_EQUIP",
            ignoreNewEquipFlag ? (canUpgrade > 0 ? canUpgrade.ToString() : string.Empty) :
            (string.IsNullOrEmpty(GameDataManager.NewEquipFlag) ? (canUpgrade > 0 ? canUpgrade.ToString() : string.Empty) : "New"));
    }

    public void ClearNewEquipFlag()
    {
        // Hides the goCanUse marker on every bag widget, skipping destroyed ones, then clears the
        // stored flag; the rebroadcast then falls back to the upgrade count.
        for (int i = 0; i < mono.lstItem.Count; i++)
        {
            WndItemBagMono item = mono.lstItem[i];
            if(item)
            {
                CommonFunction.SetObjActive(item.goCanUse, false);
            }
        }

        CommonFunction.ClearNewEquipFlag();
        RefreshRedDot();
    }

    private void RefreshCurrency()
    {
        RefreshEquipGrid();
    }
}
