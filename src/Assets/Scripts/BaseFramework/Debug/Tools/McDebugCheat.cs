/*
 * Draws the cheat half of the debug GUI, which is shown while McDebug's own panel is hidden and
 * this class's isShow is set, and lays it out with McDebug's static geometry. Values typed into
 * its controls persist across runs through PlayerPrefs: the cheat string, the server address and a
 * guide-and-cutscene toggle. The static properties cache their PlayerPrefs values and write back
 * only on change, which matters because OnGUI reassigns them on every GUI event.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;

public class McDebugCheat : MonoBehaviour
{
    public static bool isShow = false;
    public static string IpAndPort
    {
        get
        {
            // An empty cache triggers a PlayerPrefs read; if the stored value is also empty, every
            // get repeats the read.
            if (ipAndPort.Equals(string.Empty))
            {
                ipAndPort = PlayerPrefs.GetString("localSetIpPort");
                return ipAndPort;
            }
            return ipAndPort;
        }
        set
        {
            // Compares against the stored preference rather than the cache, so redrawing the text
            // field with an unchanged value writes nothing.
            if (!PlayerPrefs.GetString("localSetIpPort").Equals(value))
            {
                ipAndPort = value;
                PlayerPrefs.SetString("localSetIpPort", value);
            }
        }
    }
    private static string ipAndPort = "";
    private static bool isOpenGuideAndCG = true;
    public static bool IsOpenGuideAndCG
    {
        get
        {
            // Defaults to true while the key has never been written; once it exists, the stored 1
            // or 0 overrides the cache on each read.
            if (PlayerPrefs.HasKey("localSetIsOpenGuideAndCG"))
            {
                isOpenGuideAndCG = PlayerPrefs.GetInt("localSetIsOpenGuideAndCG") == 1 ? true : false;
            }
            return isOpenGuideAndCG;
        }
        set
        {
            if (PlayerPrefs.HasKey("localSetIsOpenGuideAndCG"))
            {
                if ((PlayerPrefs.GetInt("localSetIsOpenGuideAndCG") == 1 ? true : false) != value)
                {
                    if (value)
                        PlayerPrefs.SetInt("localSetIsOpenGuideAndCG", 1);
                    else PlayerPrefs.SetInt("localSetIsOpenGuideAndCG", 0);
                }
            }
            else
            {
                PlayerPrefs.SetInt("localSetIsOpenGuideAndCG", value == true ? 1 : 0);
            }
            // The cache is updated even when the stored value already matched and nothing was
            // written.
            isOpenGuideAndCG = value;
        }
    }
    private string ItemInfo = "";
    private string UserId = "";
    public McDebugCheat()
    {
        // Restores the last submitted cheat string, which is saved when Cheat is pressed.
        ItemInfo = PlayerPrefs.GetString("cheatSting");
    }
    public void OnGuiUpdate()
    {
        if (isShow)
        {
            if (GUI.Button(new Rect(McDebug.xOffset, McDebug.yOffset, McDebug.width, McDebug.height), "Back"))
            {
                isShow = false;
                McDebug.isShow = true;
            }
            // Text fields start 150 pixels from the right edge on rows 1, 2 and 5, beside buttons
            // on rows 0, 3, 4 and 6.
            ItemInfo = GUI.TextField(new Rect(Screen.width - 150, McDebug.yOffset + McDebug.height, 200, McDebug.height), ItemInfo);
            UserId = GUI.TextField(new Rect(Screen.width - 150, McDebug.yOffset + 2 * McDebug.height, 200, McDebug.height), UserId);
            if (GUI.Button(new Rect(McDebug.xOffset, McDebug.yOffset + 3 * McDebug.height, McDebug.width, McDebug.height), "Cheat"))
            {
                JsonValue text = new JsonValue();
                text.Add("MailTitle", "gmtest1");
                text.Add("MailContent", "i am gm");
                text.Add("MailRewardString", ItemInfo);
                text.Add("MailSenderName", "gm");
                text.Add("MailSenderIcon", "Avatar_1");
                text.Add("MailSendToId", UserId);

                PlayerPrefs.SetString("cheatSting", ItemInfo);
            }
            
            // Hides both panels, so McDebug.OnGUI draws nothing until one of the two flags is set
            // again.
            if (GUI.Button(new Rect(McDebug.xOffset, McDebug.yOffset + 4 * McDebug.height, McDebug.width, McDebug.height), "CloseDebug"))
            {
                McDebug.isShow = false;
                isShow = false;
            }
            IpAndPort = GUI.TextField(new Rect(Screen.width - 150, McDebug.yOffset + 5 * McDebug.height, 200, McDebug.height), IpAndPort);
            if (GUI.Button(new Rect(McDebug.xOffset, McDebug.yOffset + 6 * McDebug.height, McDebug.width, McDebug.height), "SetIPAndPort"))
            { }

            IsOpenGuideAndCG = GUI.Toggle(new Rect(Screen.width - 150, McDebug.yOffset + 6 * McDebug.height, 200, McDebug.height), IsOpenGuideAndCG, "OpenGuideAndCG");
        }
    }
}
