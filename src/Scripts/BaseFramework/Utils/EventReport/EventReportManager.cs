/*
 * Sends custom analytics events to TapDB. Awake starts the TapDB session with the channel read
 * from a GlobalParams asset in Resources, and application pause, resume and quit stop or resume
 * that session. Start sends a one-time Init_Game event per install. The Report overloads wrap
 * their arguments in a dictionary before sending and are skipped on iPhone, while the ad counter,
 * user and level calls are not.
 */
using UnityEngine;
using System.Collections;
using TapDBInternal;
using System.Collections.Generic;

/// <summary>
/// 用户行为自定义事件上报
/// </summary>
public class EventReportManager : MonoBehaviour
{
    private void Awake()
    {
        // Every Awake overwrites ins, so the most recently awakened instance wins; Ins falls back
        // to a scene search when none has awakened yet.
        ins = this;
        GlobalParams scriptObj = Resources.Load("ScriptableObjectData/global") as GlobalParams;
        TapDB.onStart("YOUR_TAPDB_APP_ID", scriptObj.Channel, "");
    }
    public static EventReportManager ins;
    public static EventReportManager Ins
    {
        get
        {
            if (ins == null)
            {
                ins = FindObjectOfType<EventReportManager>();
            }
            return ins;
        }
    }

    IEnumerator Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            yield break;        
        yield return new WaitForSeconds(1f);//延迟1秒发起第一次上报
        // 888 is the default returned for a missing key, so the event fires until the key is first
        // written as 1.
        if (PlayerPrefs.GetInt("ReportType_Init_Game", 888) == 888)
        {
            Report(ReportType.Init_Game, "Game");
            PlayerPrefs.SetInt("ReportType_Init_Game", 1);
        }
    }
    /// <summary>
    /// 事件上报：1个参数
    /// </summary>
    /// <param name="reportType">事件类型枚举</param>
    /// <param name="param1">事件参数</param>
    public void Report(ReportType reportType, object param1)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return;
        Dictionary<string, object> jsonObject = new Dictionary<string, object>();
        jsonObject.Add("param", param1);
        TapDB.onEvent(reportType.ToString(), jsonObject);
    }

    #region 自定义
    public void Report(ReportType reportType, string key, object value)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return;
        Dictionary<string, object> jsonObject = new Dictionary<string, object>();
        jsonObject.Add(key, value);
        TapDB.onEvent(reportType.ToString(), jsonObject);
    }

    public void ReportTapDB(string code, params KeyValuePair<string, object>[] dic)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return;
        Dictionary<string, object> jsonObject = new Dictionary<string, object>();
        // Dictionary.Add throws on a repeated key, so duplicate pairs abort the report.
        foreach (var item in dic)
        {
            jsonObject.Add(item.Key, item.Value);
        }
        TapDB.onEvent(code, jsonObject);
    }
    #endregion

    #region 广告累计
    public void ReportAdsCountByType(ADType type)
    {
        string str = type.ToString();
        // The counter is keyed by the enum name. If the stored count is 4, it becomes 5 and two
        // events go out: Ads_TypeCount with the type and Count 5, then an event named after the
        // type with param 1 and total 5.
        int count = PlayerPrefs.GetInt(str, 0);
        count += 1;
        PlayerPrefs.SetInt(str, count);
        Dictionary<string, object> jsonObject = new Dictionary<string, object>();
        jsonObject.Add("Type", str);
        jsonObject.Add("Count", count);
        TapDB.onEvent(ReportType.Ads_TypeCount.ToString(), jsonObject);

        jsonObject.Clear();
        jsonObject.Add("param", 1);
        jsonObject.Add("total", count);
        TapDB.onEvent(str, jsonObject);
    }

    #endregion

    #region 从reftable直接提取的
    /// <summary>
    /// 用户唯一来源ID上报，为后台统计做准备，无后台统计平台则可不上报
    /// </summary>
    /// <param name="id">用户设备唯一来源标识</param>
    public void ReportUser(string id)
    {
        TapDB.setUser(id);
    }

    /// <summary>
    /// 用户角色等级上报，上报用户角色等级
    /// </summary>
    /// <param name="lvl">用户角色等级</param>
    public void ReportLevel(int lvl)
    {
        TapDB.setLevel(lvl);
        // Also sends Data_PlayerLevel through Report, which is skipped on iPhone even though
        // setLevel is not.
        Report(ReportType.Data_PlayerLevel, lvl);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            TapDB.onStop();
        }
        else
        {
            TapDB.onResume();
        }
    }
    private void OnApplicationQuit()
    {
        TapDB.onStop();
    }
    #endregion
}
