/*
 * Drives the single equipment-detail popup. OnInit wires the mask and buttons and caches the
 * effect rows once; SetData stores the EquipInfo, fills the view through Refresh and opens the
 * window. Equip and unequip edit the player's part-to-id JSON in GameDataManager, then close and
 * redraw the equipment grid. Upgrade pays gold through a callback, writes the new level into the
 * per-equipment JSON, broadcasts the change and redraws in place.
 */
using UnityEngine;

//装备详情：穿上/卸下、升级、分解
public class WndNewEquipInfo : BaseWndSingleton<WndNewEquipInfo, WndNewEquipInfoMono>
{
    EquipInfo info;
    WndItemEquipEffectMono[] equipEffects;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.goMask, (go) => {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.btnEquip, EquipOnClick);
        CommonFunction.SetButtonClick(mono.btnUnequip, EquipOnClick);
        CommonFunction.SetButtonClick(mono.btnUpgrade, UpgradeOnClick);
        CommonFunction.SetButtonClick(mono.btnResolve, (go) => {
            BaseWndSingleton<WndEquipResolve, WndEquipResolveMono>.Instance.Show(info);
        });

        // Includes inactive children, so hidden rows are found too; Refresh fills them by index.
        equipEffects = mono.goEffect.GetComponentsInChildren<WndItemEquipEffectMono>(true);
    }

    public void SetData(EquipInfo _info)
    {
        info = _info;
        // Refresh runs before OnOpen, so the window opens already showing this item.
        Refresh();
        OnOpen();
    }

    void Refresh()
    {
        // An item counts as equipped when the equipment window maps its id to some part.
        bool equipped = !string.IsNullOrEmpty(BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance.GetEquipPart(info.Id));

        mono.itemEquip.SetEquipData(info.Data);
        CommonFunction.SetText(mono.txtLvl, "Lv." + info.Lvl);
        CommonFunction.SetText(mono.txtAttr, info.GetAttrStr());
        CommonFunction.SetText(mono.txtDesc, info.Data.Desc_Local);

        var _effs = info.GetEffectData();
        for (int i = 0; i < equipEffects.Length; i++)
        {
            // Rows beyond the item's effect count get null, e.g. 2 effects and 4 rows clear rows 2
            // and 3.
            equipEffects[i].SetData(i < _effs.Count ? _effs[i] : null);
        }

        CommonFunction.SetText(mono.txtEquip, 2055);
        CommonFunction.SetObjActive(mono.btnEquip, !equipped);
        //两把武器战斗必须带着，只能换不能卸
        bool weapon = info.Data.EquipType == EquipType.Weapon || info.Data.EquipType == EquipType.SubWeapon;
        CommonFunction.SetObjActive(mono.btnUnequip, equipped && !weapon);
        // Equipped items cannot be resolved.
        CommonFunction.SetObjActive(mono.btnResolve, !equipped);

        bool maxLvl = info.Lvl >= info.Data.MaxLevel;
        CommonFunction.SetObjActive(mono.btnUpgrade, !maxLvl);
        if (maxLvl)
        {
            // At max level the upgrade text takes the level cap as its argument.
            CommonFunction.SetText(mono.txtUpgrade, 1065, info.Data.MaxLevel);
        }
        else
        {
            CommonFunction.SetText(mono.txtUpgrade, 1062);
        }
        CommonFunction.SetText(mono.txtGold, "x" + info.CostGD);
        int matId = info.Data.GetMaterialId();
        EquipData matData = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(matId);
        // A missing material entry leaves the icon name empty.
        CommonFunction.SetIcon(mono.imgMaterial, matData != null ? matData.IconName : "");
        int count = CommonFunction.GetPlayerItemCount(matId.ToString());
        CommonFunction.SetText(mono.txtMaterial, count + "/" + info.UpgradeMat);
        // The count turns red when short, e.g. 3 held against 5 needed.
        CommonFunction.SetColor(mono.txtMaterial, count >= info.UpgradeMat ? Color.white : CommonFunction.colorRed);
    }

    //没穿就穿上（部位满了则进入换装），穿着就卸下
    void EquipOnClick(GameObject go)
    {
        WndNewEquip equipWnd = BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance;
        JsonValue equips = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips);
        string part = equipWnd.GetEquipPart(info.Id);
        if (!string.IsNullOrEmpty(part))
        {
            // Worn items are unequipped by removing their part key.
            equips.Remove(part);
        }
        else
        {
            part = equipWnd.TryGetEmptyPart(info.Data.EquipType.ToString());
            // A null part stops here with the popup still open.
            if (part == null)
            {
                return;
            }
            if (part == string.Empty)
            {
                // Closes first, then lets the equipment window start an exchange for this item;
                // nothing is saved on this path.
                OnClose();
                equipWnd.StartExchange(info);
                return;
            }
            equips.Add(part, info.Id);
        }
        // Saves the edited mapping before the grid refresh and tutorial step check.
        GameDataManager.PlayerEquips = JsonUtilityPlus.ToString(equips);
        OnClose();
        equipWnd.RefreshEquipGrid();
        WndToutorial.CheckStep();
    }

    void UpgradeOnClick(GameObject go)
    {
        string matId = info.Data.GetMaterialId().ToString();
        int mat = info.UpgradeMat;
        // Level and material are checked here; gold is left to ProcessingPlayerGold, and the rest
        // runs only inside its callback.
        if (info.Lvl >= info.Data.MaxLevel || CommonFunction.GetPlayerItemCount(matId) < mat)
        {
            return;
        }
        CommonFunction.ProcessingPlayerGold(info.CostGD, false, () =>
        {
            CommonFunction.ProcessingPlayerItem(matId, mat, false);
            JsonValue datas = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData);
            // Reads this item's JSON entry, sets EquipLvl one above the current level and writes
            // the entry back under the same id.
            JsonValue json = datas.Get(info.Id);
            json.Add("EquipLvl", info.Lvl + 1);
            datas.Add(info.Id, json);
            GameDataManager.PlayerEquipData = JsonUtilityPlus.ToString(datas);

            // The in-memory level rises only after saving, then upgradability is rechecked before
            // the broadcasts and the redraw.
            info.Lvl++;
            info.CheckUpgradable();
            MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.EquipUpgrade);
            Messenger.Broadcast(MessengerEvent.RefreshEquipData);
            Refresh();
        });
    }
}
