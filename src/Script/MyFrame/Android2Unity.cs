/*
 * Thin bridge to an Android Java helper object created in Start. Every call is guarded by
 * Android2Unity.InAndroid, so elsewhere the calls do nothing and GetCountryCode returns "US".
 */
using UnityEngine;
using DG.Tweening;

public class MyAndroidTools : MonoBehaviour
{
    public static MyAndroidTools Ins;
    private AndroidJavaObject _ajc;

    private void Awake()
    {
        // Only the first instance is stored; later ones are not destroyed here but are not
        // referenced either.
        if (Ins == null)
        {
            Ins = this;
        }
    }

    private void Start()
    {
        if (Android2Unity.InAndroid)
        {
            _ajc = new AndroidJavaObject("com.norrivik.tools.Unity2Android");
        }

    }
    /// <summary>
    /// 安卓：Log日志
    /// </summary>
    /// <param name="s"></param>
    public void Log_Android(string s)
    {
        if (Android2Unity.InAndroid)
        {
            // The bool returned by the Java method is discarded.
            _ajc.Call<bool>("showToast", s);
        }
    }

    /// <summary>
    /// 获得安卓端玩家当前所在国家代码
    /// </summary>
    public string GetCountryCode()
    {
        if (Android2Unity.InAndroid)
        {
            return _ajc.Call<string>("GetCountryCode");
        }
        return "US";
    }

    public void LogFromAndroid(string msg)
    {
        DebugGame.Log("安卓Log：" + msg, DebugColor.Custom_PurplePlus);
    }

    /// <summary> 退出 </summary>
    public void AndroidQuit()
    {
        if (Android2Unity.InAndroid)
        {
            _ajc.Call("Quit");
        }
    }
}
