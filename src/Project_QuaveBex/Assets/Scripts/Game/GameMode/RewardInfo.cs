/*
 * Plain data record for one reward: item id, type and value, an optional per-player instance id,
 * and a converted id, type and value that itemIsConvert selects.
 */
using UnityEngine;

public class RewardInfo
{
    public string itemId; //金币ID
    public string itemType; //类型
    public string itemValue;
    public string itemInstanceId; //玩家个人装备Id，没有则为空
    public int itemIsConvert; //是否可转换。
                              //等于1时，前端显示为itemConvertId+itemConvertType*itemValue
                              //等于0时， 前端显示为itemId+itemType*itemValue
    public string itemConvertId;
    public string itemConvertType;
    public int itemConvertValue;
}
