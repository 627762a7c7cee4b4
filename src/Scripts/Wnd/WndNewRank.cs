/*
 * Leaderboard window with two tabs, "1" and "2", each with its own panel, pooled row list and self
 * row. Opening selects tab "1", and a tab click switches only on change before calling OnData.
 * OnData sets the localized headings, hides both panels and self rows, then shows the chosen panel
 * and POSTs to that tab's endpoint: GetLeaderboard4 for tab 1 and GetLeaderboard3 for tab 2. Each
 * response is handled in a coroutine callback on the window's MonoBehaviour, where a successful
 * reply is parsed as a JSON array. Every entry fills a reused or new row, the entry matching this
 * device's DeviceUniqueId fills the self row, and surplus rows are hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class WndNewRank : BaseWndSingleton<WndNewRank, WndNewRankMono>
{
    List<WndNewRankItem> itemList;
    List<WndNewRankItem> itemList2;

    WndNewRankItem itemSelf;
    WndNewRankItem itemSelf2;
    /// <summary>
    /// Holds "1" or "2" and is also passed to each row as its board type.
    /// </summary>
    public string _currSelectType = "1";

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        itemList = new List<WndNewRankItem>();
        itemList2 = new List<WndNewRankItem>();

        // The self rows wrap fixed scene objects and are created only once.
        itemSelf = new WndNewRankItem(mono.objSelf_1);
        itemSelf2 = new WndNewRankItem(mono.objSelf_2);

        CommonFunction.SetButtonClick(mono.btnClose, (obj) => { OnClose(); });
        CommonFunction.SetButtonClick(mono.btnCloseBg, (obj) => { OnClose(); });

        CommonFunction.SetButtonClick(mono.objToggle_1, (obj) =>
        {
            if (_currSelectType == "1")
            {
                return;
            }

            _currSelectType = "1";
            OnData();
        });

        CommonFunction.SetButtonClick(mono.objToggle_2, (obj) =>
        {
            if (_currSelectType == "2")
            {
                return;
            }

            _currSelectType = "2";
            OnData();
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();

        _currSelectType = "1";

        OnData();
    }

    /// <summary>
    /// The click sound plays inside OnClose, so every close path plays it, including both close
    /// buttons.
    /// </summary>
    public override void OnClose()
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");

        base.OnClose();
    }

    void OnData()
    {
        CommonFunction.SetText(mono.txtTitleName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100404));

        CommonFunction.SetText(mono.txtRank_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100401));
        CommonFunction.SetText(mono.txtName_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100402));

        CommonFunction.SetText(mono.txtToggleName_1, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(200509));
        CommonFunction.SetText(mono.txtToggleName_2, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(200510));

        CommonFunction.SetObjActive(mono.objPanel_1, false);
        CommonFunction.SetObjActive(mono.objPanel_2, false);

        // Self rows stay hidden until a successful response arrives, so an error or an empty reply
        // leaves them hidden.
        CommonFunction.SetObjActive(mono.objSelf_1.gameObject, false);
        CommonFunction.SetObjActive(mono.objSelf_2.gameObject, false);

        CommonFunction.SetObjActive(mono.objToggleBg_1, false);
        CommonFunction.SetObjActive(mono.objToggleBg_2, false);

        if (_currSelectType == "1")
        {
            CommonFunction.SetText(mono.txtSorce_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100403));

            CommonFunction.SetObjActive(mono.objPanel_1, true);
            CommonFunction.SetObjActive(mono.objToggleBg_1, true);

            OnGetPlayerLeaderboardData();
        }
        else if (_currSelectType == "2")
        {
            CommonFunction.SetText(mono.txtSorce_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(200508));

            CommonFunction.SetObjActive(mono.objPanel_2, true);
            CommonFunction.SetObjActive(mono.objToggleBg_2, true);

            OnGetPlayerLeaderboardData2();
        }
    }

    void OnGetPlayerLeaderboardData()
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        // Requests send a JSON content type and the device id as a header, with a null body.
        headers["Content-Type"] = "application/json";
        headers["charset"] = "utf-8";
        headers.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);

        string url = ServerConfig.LeaderboardUrl + "/Offine/GetLeaderboard4.ashx";

        // Post runs as a coroutine on mono and passes the response text to the callback; an empty
        // text, "error" or "errorDeviceUniqueId" leaves the panel unchanged.
        mono.StartCoroutine(CommonFunction.Post(url, null, headers, (s) =>
        {
            if (!string.IsNullOrEmpty(s) && s != "error" && s != "errorDeviceUniqueId")
            {
                JsonValue _array = JsonUtilityPlus.ToObject(s);
                // Stays null when this device is not in the list, and is passed to
                // OnUpdateSelfData as null.
                JsonValue _self = null;

                if (!_array.IsNull() && _array.GetLength() > 0)
                {
                    int dataCount = _array.GetLength();
                    int cellCount = itemList.Count;

                    // Rows are pooled as in the quest window; e.g. 20 entries with 15 cells
                    // creates 5 new rows.
                    for (int i = 0; i < dataCount; i++)
                    {
                        JsonValue _info = _array.Get(i);

                        // If the device id appears more than once, the last matching entry fills
                        // the self row.
                        if (_info.Get("DeviceUniqueId").GetString()== MgrGameDataLogin.DeviceUniqueId)
                        {
                            _self = _info;
                        }

                        if (i > cellCount - 1)
                        {
                            var itemData = new WndNewRankItem(CommonFunction.GetItemWnd(mono.objGrid_1, mono.objItem_1.gameObject).GetComponent<WndNewRankItemMono>());
                            itemData.Show();
                            itemData.OnUpdateData(_info, "1");

                            itemList.Add(itemData);
                        }
                        else
                        {
                            itemList[i].Show();
                            itemList[i].OnUpdateData(_info, "1");
                        }
                    }

                    itemSelf.Show();
                    itemSelf.OnUpdateSelfData(_self, "1");

                    // Rows beyond the received count are hidden but kept for reuse.
                    for (int i = dataCount; i < cellCount; i++)
                    {
                        itemList[i].Hide();
                    }
                }
            }

        }));
    }

    void OnGetPlayerLeaderboardData2()
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "application/json";
        headers["charset"] = "utf-8";
        headers.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);

        string url = ServerConfig.LeaderboardUrl + "/Offine/GetLeaderboard3.ashx";

        // Each callback writes only to its own tab's list, panel and self row, so a reply that
        // arrives after a tab switch still fills its own tab.
        mono.StartCoroutine(CommonFunction.Post(url, null, headers, (s) =>
        {
            if (!string.IsNullOrEmpty(s) && s != "error" && s != "errorDeviceUniqueId")
            {
                JsonValue _array = JsonUtilityPlus.ToObject(s);
                JsonValue _self = null;

                if (!_array.IsNull() && _array.GetLength() > 0)
                {
                    int dataCount = _array.GetLength();
                    int cellCount = itemList2.Count;

                    for (int i = 0; i < dataCount; i++)
                    {
                        JsonValue _info = _array.Get(i);

                        if (_info.Get("DeviceUniqueId").GetString() == MgrGameDataLogin.DeviceUniqueId)
                        {
                            _self = _info;
                        }

                        if (i > cellCount - 1)
                        {
                            var itemData = new WndNewRankItem(CommonFunction.GetItemWnd(mono.objGrid_2, mono.objItem_2.gameObject).GetComponent<WndNewRankItemMono>());
                            itemData.Show();
                            itemData.OnUpdateData(_info, "2");

                            itemList2.Add(itemData);
                        }
                        else
                        {
                            itemList2[i].Show();
                            itemList2[i].OnUpdateData(_info, "2");
                        }
                    }

                    itemSelf2.Show();
                    itemSelf2.OnUpdateSelfData(_self, "2");

                    for (int i = dataCount; i < cellCount; i++)
                    {
                        itemList2[i].Hide();
                    }
                }
            }

        }));
    }

}
