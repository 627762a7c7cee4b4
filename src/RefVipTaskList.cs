/*
 * Keeps task rows parsed from JSON text in one list and filters them by task type. Add appends
 * each parsed array without clearing, so entries from repeated loads accumulate until InitLogout
 * clears them. A parse failure throws to the caller.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using Newtonsoft.Json;

public class RefVipTaskList : BaseRefDataSingleton<RefVipTaskList>
{

    public List<RefVipTask> refList = new List<RefVipTask>();

    public void InitLogout ()
    {
        this.refList.Clear();
    }
    /// <summary>
    /// 文本路径
    /// </summary>
    protected override string AssetPath
    {
        get
        {
            return "VipTask_List";
        }
    }
    /// <summary>
    /// 将ReferDB数据库里的数据字符串读取成参考数据
    /// </summary>
    protected override void Add(string dt)
    {
        RefVipTask[] list = JsonConvert.DeserializeObject<RefVipTask[]>(dt);
        this.refList.AddRange(list);
    }

    /// <summary>
    /// Returns a new list on each call, empty when nothing matches. The list holds the same
    /// RefVipTask objects as refList, so edits to them reach the cached rows.
    /// </summary>
    public List<RefVipTask> GetTaskListByTaskType (int _taskType)
    {
        List<RefVipTask> list = new List<RefVipTask>();

        foreach (RefVipTask item in refList) {
            if (item.taskType == _taskType) {
                list.Add (item);
            }
        }
        return list;
    }
}

[System.Serializable]
public class RefVipTask{
    public int itemId;
    public string displayName;
    public string description;
    public int condition;
    public string rewards;
    public int taskType;        //0:普通，1：月，2：周
    public string runeData;

}
