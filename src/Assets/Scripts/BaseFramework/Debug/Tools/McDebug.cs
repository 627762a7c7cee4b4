/*
 * Draws an on-screen debug panel with Unity's immediate-mode GUI and keeps a running
 * frames-per-second average. Its button geometry and show flag are public statics that
 * McDebugCheat reads for its own layout. The two panels hand control back and forth by flipping
 * each other's isShow flags, and OnGUI passes drawing to the McDebugCheat created in Start
 * whenever this panel is hidden. Coroutines fetch a test page from the debug server and read a
 * config file from persistent storage into ResPath.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class McDebug : MonoBehaviour
{
    public static float width = 80;
    public static float height = 30;
    public static float yOffset = 80;
    public static float yInterval = 20;
    public static string ResPath = "";
    public static bool StartRefreshCombat = false;

    float updateInterval = 1.0f;
    void Start()
    {
        // Reuses the vertical offset as a right margin, so on a 1920-pixel-wide screen the buttons
        // start at x = 1840.
        xOffset = Screen.width - yOffset;
        isShow = true;

        debugCheat = new McDebugCheat();
    }
    string connectIp = "";
    void Update()
    {
        // Sums the instantaneous rate timeScale / deltaTime each frame; at a steady 60 frames per
        // second and timeScale 1, one second adds about 60 × 60 = 3600 over 60 frames, which gives
        // "60.00".
        timeLeft -= Time.deltaTime;
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeLeft <= 0.0f)
        {
            // display two fractional digits (f2 format)
            fps = (accum / frames).ToString("f2");
            // Restarts the one-second window; timeLeft starts at 0, so the very first frame
            // publishes a single-frame reading.
            timeLeft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
    public string Name = "";
    McDebugCheat debugCheat;
    public static bool isShow = false;
    public static float xOffset = 0;
    void OnGUI()
    {
        if (isShow)
        {                       
            // Buttons sit on rows yOffset + n × height, here rows 0, 2, 3 and 5, which is y = 80,
            // 140, 170 and 230 with the defaults; openDebug swaps this panel for the cheat panel.
            if (GUI.Button(new Rect(xOffset, yOffset, width, height), "openDebug"))
            {
                isShow = false;
                McDebugCheat.isShow = true;
            }

            if (GUI.Button(new Rect(xOffset, yOffset + 2 * height, width, height), "AllHero"))
            {
                JsonValue text = new JsonValue();
                text.Add("MailTitle", "gmtest1");
                text.Add("MailContent", "i am gm");
                string str = "";
                if (str.Length > 0)
                    str = str.Remove(str.Length - 1);
                text.Add("MailRewardString", str);
                text.Add("MailSenderName", "gm");
                text.Add("MailSenderIcon", "Avatar_1");
            }
            
            if (GUI.Button(new Rect(xOffset, yOffset + 3 * height, width, height), "Allskill"))
            {               
                JsonValue text = new JsonValue();
                text.Add("MailTitle", "gmtest1");
                text.Add("MailContent", "i am gm");
                string str = "";

                // Collects every active skill as "itemId:0;", so active skills 101 and 102 give
                // "101:0;102:0" once the trailing semicolon is cut below.
                for (int i = 0; i < BaseRefDataSingleton<RefSkillList>.Instance.refList.Count; i++)
                {
                    if (BaseRefDataSingleton<RefSkillList>.Instance.refList[i].skillType == SkillItemType.Active)
                    {
                        str += BaseRefDataSingleton<RefSkillList>.Instance.refList[i].itemId + ":" + 0 + ";";
                    }
                }
                str = str.Remove(str.Length - 1);
                text.Add("MailRewardString", str);
                text.Add("MailSenderName", "gm");
                text.Add("MailSenderIcon", "Avatar_1");
            }

            if (GUI.Button(new Rect(xOffset, yOffset + 5 * height, width, height), Name))
            {
                StartCoroutine(GetText());
            }

        }
        else
        {
            // Runs whenever this panel is hidden, but it only draws while McDebugCheat.isShow is
            // true.
            debugCheat.OnGuiUpdate();
        }
    }
    IEnumerator GetText()
    {
        WWW myWWW = new WWW(ServerConfig.DebugUrl + "/helloWorld.php");
        yield return myWWW;
        // Only an exact "Hello World!" body hides this panel, and McDebugCheat.isShow is left as
        // it is.
        if (myWWW.text.Equals("Hello World!"))
        {
            isShow = false;
        }
        print(myWWW.text);
    }
    public void Success(string[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {
            DebugGame.Log("Success" + datas[i]);
        }
    }
    public void Error(string errorMessage)
    {
        DebugGame.Log("Error" + errorMessage);
    }
    /// <summary>
    /// 记录文件写入到需要存储的路径
    /// </summary>
    /// <returns></returns>
    string GetWriteToTxtPath()
    {
        return Application.persistentDataPath + "/DebugConfig.txt";
    }
    public IEnumerator dealCoroutine()
    {        //第一步：获得文件的默认读取能力
        string filePath = GetWriteToTxtPath();
        WWW _m_wDownloadingObj = new WWW(filePath);
        if (_m_wDownloadingObj == null)
            yield break;
        // Polls once per frame until the request finishes, then either logs the error or takes a
        // non-empty body as the new ResPath; an empty file leaves ResPath unchanged.
        while (_m_wDownloadingObj.isDone == false)
        {
            yield return 0;
        }

        if (!string.IsNullOrEmpty(_m_wDownloadingObj.error))
        {
            Debug.Log(_m_wDownloadingObj.error);
        }
        else //没有错误
        {
            Debug.Log(_m_wDownloadingObj.text);
            if (!_m_wDownloadingObj.text.Equals(""))
            {
                ResPath = _m_wDownloadingObj.text;
            }
        }
    }

    int frames;
    string fps;
    float accum;
    float timeLeft;
}
