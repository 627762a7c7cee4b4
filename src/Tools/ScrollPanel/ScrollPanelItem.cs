/*
 * Per-page settings held in ScrollPanel's list. IsLock is worked out on every read, ParamKey is
 * matched without regard to case, and any other key never locks.
 */
using System;
using UnityEngine;

//主界面的一个分页：按钮的标题、图标、红点，和分页窗口
[Serializable]
public class ScrollPanelItem
{
    public int TitleId;
    public Sprite IconSelected;
    public string ParamKey;
    public Color colorRedDot;
    public BaseMono WndMono;
    public int LockTip = 2193;

    //装备分页要等新手引导解锁，赛季分页要等赛季开启的等级
    public bool IsLock
    {
        get
        {
            return string.Equals(ParamKey, "EQUIP", StringComparison.OrdinalIgnoreCase) && !GameDataManager.IsUnLockEquip
                || string.Equals(ParamKey, "SEASONPASS", StringComparison.OrdinalIgnoreCase) && MgrSeasonPass.Instance.UnlockLevel > GameDataManager.PlayerLevel;
        }
    }
}
