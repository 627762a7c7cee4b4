/*
 * Fills one gift-pack cell of the purchase window from the gift table entry that matches the
 * cell's item id, and runs a countdown to the end of the current 24-hour cycle, measured from the
 * player's registration time. Show calls OnData, which writes the reward texts first. For entry
 * ids 1 to 3 it then either asks the parent WndNewPurchase window to rebuild, when that gift's buy
 * counter is above zero, or shows the buy button, price, localized name and countdown. OnShowTimes
 * and OnRefreshTimes call each other through a 1000 ms timer for as long as objTimes stays active.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WndNewPurchaseGiftItem : BaseSubWndItem<WndNewPurchaseGiftItemMono>
{
    public WndNewPurchaseGiftItem(WndNewPurchaseGiftItemMono _mono) : base(_mono)
    {
        // Registered once in the constructor, so the handler reads mono.itemId when clicked rather
        // than the value the cell had at construction.
        CommonFunction.SetButtonClick(mono.btnBuy, obj =>
        {
            MgrMusic.Instance.SoundPlayShot("101_Click");

            RefNewGift _info = BaseRefDataSingleton<RefGiftList>.Instance.GetRefNewGiftByItemId(mono.itemId);
            
        });
    }

    public override void Show()
    {
        base.Show();

        // Data is reloaded every time the cell becomes visible, so buy counters and prices reflect
        // their current values.
        OnData();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Discard()
    {
        base.Discard();
    }

    public void OnData()
    {
        // A null result (no gift entry for this item id) hides the whole cell in the else branch
        // below.
        RefNewGift _info = BaseRefDataSingleton<RefGiftList>.Instance.GetRefNewGiftByItemId(mono.itemId);
        
        if (_info != null)
        {
            // rewards is a ';'-separated list of "tag|value" pairs, e.g. "CT|500;ADS|1" yields tag
            // CT with value "500" and tag ADS with value "1"; every pair needs a '|' or indexing
            // _rewards[1] throws.
            string[] _split = _info.rewards.Split(';');

            for (int i = 0; i < _split.Length; i++)
            {
                string[] _rewards = _split[i].Split('|');
                string tag = _rewards[0];
                string value = _rewards[1];

                // Hero and Arms are accepted but change nothing; ADS always shows language text
                // 100803 and ignores its value; CT and CT2 write their value unchanged.
                switch (tag)
                {
                    case "Hero":
                        break;
                    case "Arms":
                        break;
                    case "ADS":

                        if (mono.txtAds_Language != null)
                        {
                            CommonFunction.SetText(mono.txtAds_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100803));
                        }
                     

                        break;
                    case "CT":

                        if (mono.txtCT_1 != null)
                        {
                            CommonFunction.SetText(mono.txtCT_1, value);
                        }
                     
                        break;
                    case "CT2":

                        if (mono.txtCT_2 != null)
                        {
                            CommonFunction.SetText(mono.txtCT_2, value);
                        }
                      

                        break;
                    default:
                        break;
                }
            }

            // Both start hidden so that only the not-yet-bought branch below turns them on; for
            // ids other than 1, 2 and 3 they stay hidden.
            CommonFunction.SetObjActive(mono.objTimes, false);
            CommonFunction.SetObjActive(mono.btnBuy, false);

            int _id = _info.id;

            // Ids 1, 2 and 3 each check their own GameDataManager buy counter; apart from that
            // counter the three cases run the same steps.
            switch (_id)
            {
                case 1:

                    // A counter above zero makes the parent window rebuild its list instead of
                    // showing this cell's buy controls.
                    if (GameDataManager.SystemGiftBuyTime1 > 0)
                    {
                        BaseWndSingleton<WndNewPurchase, WndNewPurchaseMono>.Instance.OnData();
                    }
                    else
                    {
                        CommonFunction.SetObjActive(mono.btnBuy, true);

                        CommonFunction.SetText(mono.txtBuyPrice, UnityIAPManeger.instance.GetPriceString(_info.itemId, 1));

                        // Chinese and any unlisted language use displayName, English uses
                        // description, and Chinese2 uses chinese2.
                        if (GameDataManager.SystemLanguage == "Chinese")
                        {
                            CommonFunction.SetText(mono.txtGiftName, _info.displayName);
                        }
                        else if (GameDataManager.SystemLanguage == "English")
                        {
                            CommonFunction.SetText(mono.txtGiftName, _info.description);
                        }
                        else if (GameDataManager.SystemLanguage == "Chinese2")
                        {
                            CommonFunction.SetText(mono.txtGiftName, _info.chinese2);
                        }
                        else
                        {
                            CommonFunction.SetText(mono.txtGiftName, _info.displayName);
                        }

                        CommonFunction.SetObjActive(mono.objTimes, true);

                        CommonFunction.SetText(mono.txtTimes_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100804));

                        CommonFunction.SetText(mono.txtGiftTips_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100808));

                        // The first tick is drawn immediately; OnShowTimes then schedules the
                        // following ticks itself.
                        OnShowTimes();
                    }

                    
                    break;
                case 2:

                    if (GameDataManager.SystemGiftBuyTime2 > 0)
                    {
                        BaseWndSingleton<WndNewPurchase, WndNewPurchaseMono>.Instance.OnData();
                    }
                    else
                    {
                        CommonFunction.SetObjActive(mono.btnBuy, true);

                        CommonFunction.SetText(mono.txtBuyPrice, UnityIAPManeger.instance.GetPriceString(_info.itemId, 1));

                        if (GameDataManager.SystemLanguage == "Chinese")
                        {
                            CommonFunction.SetText(mono.txtGiftName, _info.displayName);
                        }
                        else if (GameDataManager.SystemLanguage == "English")
                        {
                            CommonFunction.SetText(mono.txtGiftName, _info.description);
                        }
                        else if (GameDataManager.SystemLanguage == "Chinese2")
                        {
                            CommonFunction.SetText(mono.txtGiftName, _info.chinese2);
                        }
                        else
                        {
                            CommonFunction.SetText(mono.txtGiftName, _info.displayName);
                        }

                        CommonFunction.SetObjActive(mono.objTimes, true);

                        CommonFunction.SetText(mono.txtTimes_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100804));

                        CommonFunction.SetText(mono.txtGiftTips_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100808));

                        OnShowTimes();
                    }
                    break;
                case 3:

                    if (GameDataManager.SystemGiftBuyTime3 > 0)
                    {
                        BaseWndSingleton<WndNewPurchase, WndNewPurchaseMono>.Instance.OnData();
                    }
                    else
                    {
                        CommonFunction.SetObjActive(mono.btnBuy, true);

                        CommonFunction.SetText(mono.txtBuyPrice, UnityIAPManeger.instance.GetPriceString(_info.itemId, 1));

                        if (GameDataManager.SystemLanguage == "Chinese")
                        {
                            CommonFunction.SetText(mono.txtGiftName, _info.displayName);
                        }
                        else if (GameDataManager.SystemLanguage == "English")
                        {
                            CommonFunction.SetText(mono.txtGiftName, _info.description);
                        }
                        else if (GameDataManager.SystemLanguage == "Chinese2")
                        {
                            CommonFunction.SetText(mono.txtGiftName, _info.chinese2);
                        }
                        else
                        {
                            CommonFunction.SetText(mono.txtGiftName, _info.displayName);
                        }

                        CommonFunction.SetObjActive(mono.objTimes, true);

                        CommonFunction.SetText(mono.txtTimes_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100804));

                        CommonFunction.SetText(mono.txtGiftTips_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100808));

                        OnShowTimes();
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// The chain continues only while objTimes is active; once it is hidden no new timer is added
    /// and the countdown stops.
    /// </summary>
    public void OnRefreshTimes()
    {
        if (mono.objTimes.activeSelf)
        {
            TimerSystem.Inst.AddTimer(1000, OnShowTimes);
        }
    }

    void OnShowTimes()
    {
        string _times = "";

        // Seconds since SystemRegisterDate, taken modulo 86400, give the position inside the
        // current day-long cycle; e.g. 90000 elapsed seconds gives 3600.
        int _endTime = (int)((CommonFunction.GetLongTime(DateTime.Now) - GameDataManager.SystemRegisterDate) % 86400L);

        // Remaining seconds in the cycle, e.g. 86400 - 3600 = 82800.
        _endTime = 86400 - _endTime;

        // Above one hour it shows hours and minutes (82800 gives 23 and 0); otherwise minutes and
        // seconds, so exactly 3600 shows 60 and 0. Language ids 100805, 100806 and 100807 supply
        // the unit labels.
        if (_endTime > 3600)
        {
            int _hour = (_endTime / 3600);
            int _min = (_endTime % 3600) / 60;

            _times = _hour + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100805) +
                   _min + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100806);
        }
        else
        {
            int _min1 = (_endTime / 60);
            int _sec1 = (_endTime) % 60;

            _times = _min1 + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100806)
                + _sec1 + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100807);
        }

        // With one second left, the parent window rebuilds 2000 ms later, after the cycle has
        // rolled over.
        if (_endTime == 1)
        {
            TimerSystem.Inst.AddTimer(2000, () =>
            {
                BaseWndSingleton<WndNewPurchase, WndNewPurchaseMono>.Instance.OnData();
            });

        }

        CommonFunction.SetText(mono.txtTimes, _times);

        // Every tick recomputes the value from DateTime.Now, so timer delays do not add up in the
        // shown time.
        OnRefreshTimes();
    }
}
