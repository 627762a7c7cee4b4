/*
 * Confirms dismantling one piece of equipment. Show caches the item, asks it for the gold and
 * material amounts, fills the texts and the material icon, then opens. The resolve button deletes
 * the item from the saved equipment JSON and passes both amounts to CommonFunction's gold and item
 * processing. It then closes this window and the equipment info window and broadcasts
 * RefreshEquipData. Show must run before the button is pressed, since the click reads the cached
 * fields.
 */
using UnityEngine;

//装备分解：返还一半升级花费的金币和材料
public class WndEquipResolve : BaseWndSingleton<WndEquipResolve, WndEquipResolveMono>
{
    EquipInfo info;
    int gold;
    int mat;
    int matId;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.goMask, delegate (GameObject obj)
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.btnResolve, ResolveOnClick);
    }

    public void Show(EquipInfo _info)
    {
        info = _info;
        // Reset first so nothing from the previous item reaches the ref call.
        gold = mat = 0;
        info.GetResolveMatsNum(ref gold, ref mat);
        matId = info.Data.GetMaterialId();

        mono.itemEquip.SetEquipData(info.Data, false);
        CommonFunction.SetText(mono.itemEquip.txtLv, "Lv." + info.Lvl);
        CommonFunction.SetText(mono.txtDesc, 2084);
        CommonFunction.SetText(mono.txtResolve, 1108);
        CommonFunction.SetText(mono.txtGold, "x" + gold);
        CommonFunction.SetText(mono.txtMaterial, "x" + mat);
        EquipData matData = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(matId);
        // A material id with no entry gives an empty icon name instead of reading null.
        CommonFunction.SetIcon(mono.imgMaterial, matData != null ? matData.IconName : "");

        OnOpen();
    }

    void ResolveOnClick(GameObject go)
    {
        JsonValue datas = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData);
        datas.Remove(info.Id);
        GameDataManager.PlayerEquipData = JsonUtilityPlus.ToString(datas);

        CommonFunction.ProcessingPlayerGold(gold, true);
        CommonFunction.ProcessingPlayerItem(matId.ToString(), mat, true);

        OnClose();
        BaseWndSingleton<WndNewEquipInfo, WndNewEquipInfoMono>.Instance.OnClose();
        Messenger.Broadcast(MessengerEvent.RefreshEquipData);
    }
}
