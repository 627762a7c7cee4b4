/*
 * Daily shop offers kept in PlayerPrefs. On first load, it asks MgrNewMain for the web timestamp.
 * Once GetDays reports a day since Timespan, Count is reset to RefreshCount, and ItemCount new
 * offers are rolled and saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DailyShopData : BasePrefData<DailyShopData>
{
    public static int RefreshCount = 3;
    public static int ItemCount = 3;

    [Serializable]
    public class Info
    {
        public int Uid;
        public int Id;
        public int Num;
        public float Discount;
        public bool IsMaterial;
        public bool UseGold;
        public bool Purchased;
    }

    public long Timespan;
    public int Count;
    public List<Info> Data = new List<Info>();

    protected override void OnInit()
    {
        base.OnInit();

        MgrNewMain.instance.OnGetNetWebTimeStamp((dt) => { IsTimeOut(dt); }, false);
    }

    public bool IsTimeOut(long now)
    {
        if (CommonFunction.GetDays(now, Timespan) >= 1)
        {
            Count = RefreshCount;
            Timespan = now;
            Refresh();
            return true;
        }

        return false;
    }

    public void Refresh()
    {
        Data.Clear();

        // 生成数据
        List<EquipData> toList = RefEquipList.Instance.refList.Where(i =>
        {
            // 过滤材料类型
            if (i.TypeString == "Material")
            {
                return true;
            }

            // 过滤道具类型
            if (i.TypeString == "Item")
            {
                return false;
            }

            // 过滤掉白装
            if (i.Quality < 2 || i.Quality == 5)
            {
                // Equipment of quality below 2 or exactly 5 is excluded; materials pass regardless
                // of quality, and items never do.
                return false;
            }

            return true;
        }).ToList();

        for (int i = 0; i < ItemCount; i++)
        {
            // 根据生成数量随机出装备
            var dataIndex = RandomTool.Range(0, toList.Count);
            // The chosen entry is removed below, so offers never repeat; toList must hold at least
            // ItemCount entries.
            var data = toList[dataIndex];
            var info = new Info();
            // Uid is the slot index, 0 to ItemCount - 1, and Purchased matches on it.
            info.Uid = i;
            info.Id = data.Id;
            info.IsMaterial = data.TypeString == "Material";
            // Unity's integer Range excludes its maximum, so the multiplier is 1 to 4 and Discount
            // is 0.95, 0.90, 0.85 or 0.80.
            info.Discount = 1f - UnityEngine.Random.Range(1, 5) * 0.05f;
            if (info.IsMaterial)
            {
                // Materials come in stacks of 10, 20, 30 or 40 and are priced in gold; equipment
                // is sold singly.
                info.Num = UnityEngine.Random.Range(1, 5) * 10;
                info.UseGold = true;
            }
            else
            {
                info.Num = 1;
            }

            toList.RemoveAt(dataIndex);
            Data.Add(info);
        }

        Save();
    }

    public void Purchased(int id)
    {
        for (int i = 0; i < Data.Count; i++)
        {
            if (Data[i].Uid == id)
            {
                Data[i].Purchased = true;
                Save();
                break;
            }
        }
    }
}
