/*
 * CheckStep moves the tutorial on from saved flags and sets the window to match. Below hand guide
 * level 6 it closes. Otherwise it switches the chest on once, unlocks equipment once the guide
 * equipment 11003 is owned, and ends the equip step once that equipment is worn. The window then
 * shows the chest tip or the equip tip, or closes when neither step is current.
 */
using UnityEngine;

//大厅新手引导：战斗引导结束后，先引导开宝箱（必出引导装备），再引导穿上它
public class WndToutorial : BaseWndSingleton<WndToutorial, WndToutorialMono>
{
    private const int GuideEquipId = 11003;
    private const string PrefKey_EquipGuideOver = "ToutorialEquipOver";

    //引导开宝箱中
    public static bool ChestIsUnLock
    {
        get { return GameDataManager.IsUnLockChest && !GameDataManager.IsUnLockEquip; }
    }

    //引导穿装备中
    public static bool CombatGuideOver
    {
        get { return GameDataManager.IsUnLockEquip && GameDataManager.GetInt(PrefKey_EquipGuideOver, 0) == 0; }
    }

    public static void CheckStep()
    {
        if (GameDataManager.HandGuideLevel < 6)
        {
            Instance.OnClose();
            return;
        }
        if (!GameDataManager.IsUnLockChest)
        {
            GameDataManager.IsUnLockChest = true;
            CommonFunction.SetObjActive(WndAdShop.Instance.mono.goRootChest, true);
        }
        // Read after the flag above may have changed, so a single call can unlock the chest and
        // the equipment together.
        if (ChestIsUnLock && FindEquip(JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).GetKeys()))
        {
            GameDataManager.IsUnLockEquip = true;
            Messenger<string>.Broadcast(MessengerEvent.UnlockScrollButton, "EQUIP");
            Messenger.Broadcast(MessengerEvent.RefreshEquipData);
        }
        // Worn equipment is a JSON object whose values are keys into PlayerEquipData; ValuesOf
        // collects those values.
        if (CombatGuideOver && FindEquip(ValuesOf(JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips))))
        {
            // While this reads 1, CombatGuideOver is false and the window closes.
            GameDataManager.SetInt(PrefKey_EquipGuideOver, 1);
        }

        if (ChestIsUnLock || CombatGuideOver)
        {
            Instance.Show(ChestIsUnLock);
        }
        else
        {
            Instance.OnClose();
        }
    }

    //这些存档 Id 里有没有引导装备
    private static bool FindEquip(string[] ids)
    {
        JsonValue datas = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData);
        foreach (string id in ids)
        {
            if (datas.Get(id).Get("EquipId").GetInt() == GuideEquipId)
            {
                return true;
            }
        }
        return false;
    }

    private static string[] ValuesOf(JsonValue json)
    {
        // Values come back in key order as strings; an empty object gives an empty array, so
        // FindEquip returns false.
        string[] keys = json.GetKeys();
        string[] values = new string[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            values[i] = json.Get(keys[i]).GetString();
        }
        return values;
    }

    private void Show(bool chest)
    {
        OnOpen();
        mono.transform.SetAsLastSibling();
        CommonFunction.SetText(mono.txtTitle, 2083);
        CommonFunction.SetText(mono.txtTip, chest ? 1087 : 1088);
        CommonFunction.SetObjActive(mono.goChest, chest);
        CommonFunction.SetObjActive(mono.goEquip, !chest);
    }
}
