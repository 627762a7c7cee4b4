/*
 * Season challenge window with five reward rows. Its action area shows one of three buttons,
 * chosen from GameDataManager season state: the ads button when PlayerSeasonCanBattle is zero or
 * less, the battle button while PlayerSeasonAiLevel is below 5, or the disabled button once it
 * reaches 5. A finished reward video resets the AI level to 0 and the battle flag to 1, then
 * redraws. Each WndNewChallengeItem row reads the same AI level to decide whether it is locked,
 * current or cleared. Its claim button pays the row's itemValue and records the claim in a per-row
 * season flag.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndNewChallenge : BaseWndSingleton<WndNewChallenge, WndNewChallengeMono>
{
    private WndNewChallengeItem _item_1;
    private WndNewChallengeItem _item_2;
    private WndNewChallengeItem _item_3;
    private WndNewChallengeItem _item_4;
    private WndNewChallengeItem _item_5;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.btnClose, delegate (GameObject obj)
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.btnBattle, delegate (GameObject obj)
        {
            // The battle button asks MgrNewMain for a network timestamp and stores it as
            // PlayerSeasonTime when the callback fires. OnClose runs at once and does not wait for
            // that callback.
            MgrNewMain.instance.OnGetNetWebTimeStamp(l =>
            {
                GameDataManager.PlayerSeasonTime = l;
            });
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.btnAds, delegate (GameObject obj)
        {
            // The season values are reset only inside the reward callback, which returns the AI
            // level to 0 and re-enables battling. OnData then swaps the ads button for the battle
            // button.
            AdsManager.instance.ShowRewardVideo(ADType.NULL, delegate
            {
                GameDataManager.PlayerSeasonAiLevel = 0;
                GameDataManager.PlayerSeasonCanBattle = 1;

                OnData();
            });
        });

        _item_1 = new WndNewChallengeItem(mono.item_1);
        _item_2 = new WndNewChallengeItem(mono.item_2);
        _item_3 = new WndNewChallengeItem(mono.item_3);
        _item_4 = new WndNewChallengeItem(mono.item_4);
        _item_5 = new WndNewChallengeItem(mono.item_5);
    }
    public override void OnOpen()
    {
        base.OnOpen();
        OnData();
    }
    public override void OnClose()
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        base.OnClose();
    }
    private void OnData()
    {
        CommonFunction.SetText(mono.txtBattleName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1081));
        CommonFunction.SetText(mono.txtAdsName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1082));
        CommonFunction.SetText(mono.txtDisableName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1081));
        CommonFunction.SetText(mono.txtCloseName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100201));
        CommonFunction.SetText(mono.txtTips, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1089));

        // All three buttons are hidden first so that exactly one is switched back on below. For
        // example, CanBattle 1 with AiLevel 3 shows btnBattle, CanBattle 1 with AiLevel 5 shows
        // btnDisable, and CanBattle 0 shows btnAds at any level.
        CommonFunction.SetObjActive(mono.btnAds, false);
        CommonFunction.SetObjActive(mono.btnBattle, false);
        CommonFunction.SetObjActive(mono.btnDisable, false);
        if (GameDataManager.PlayerSeasonCanBattle > 0)
        {
            if (GameDataManager.PlayerSeasonAiLevel >= 5)
            {
                CommonFunction.SetObjActive(mono.btnDisable, true);
            }
            else
            {
                CommonFunction.SetObjActive(mono.btnBattle, true);
            }
        }
        else
        {
            CommonFunction.SetObjActive(mono.btnAds, true);
        }

        _item_1.SetData();
        _item_2.SetData();
        _item_3.SetData();
        _item_4.SetData();
        _item_5.SetData();
    }
    public void SetDataInit(List<PlayerPrivateData> _dataList)
    {
        WndNewMain.Instance.OnShowAds(true);
    }
}

/// <summary>
/// One reward row. Its mono's itemIndex (1 to 5 in the switches below) fixes the caption and which
/// claim flag is used, and itemValue is the currency amount the row pays.
/// </summary>
public class WndNewChallengeItem : BaseSubWndItem<WndNewChallengeItemMono>
{
    public WndNewChallengeItem(WndNewChallengeItemMono _mono) : base(_mono)
    {
        // Claim handler: it pays itemValue through ProcessingPlayerCT when that value is positive,
        // sets the matching PlayerSeasonGetReward flag for rows 3, 4 and 5, and redraws the row so
        // its button state reflects the new flag.
        CommonFunction.SetButtonClick(mono.btnGet, delegate (GameObject obj)
        {
            if (mono.itemValue > 0)
            {
                CommonFunction.ProcessingPlayerCT(mono.itemValue, true);
            }
            switch (mono.itemIndex)
            {
                case 3:
                    GameDataManager.PlayerSeasonGetReward3 = 1;
                    break;
                case 4:
                    GameDataManager.PlayerSeasonGetReward4 = 1;
                    break;
                case 5:
                    GameDataManager.PlayerSeasonGetReward5 = 1;
                    break;
            }
            SetData();
        });
    }
    public override void Show()
    {
        base.Show();
    }
    public override void Hide()
    {
        base.Hide();

    }
    public override void Discard()
    {
        base.Discard();
    }
    public void SetData()
    {
        switch (mono.itemIndex)
        {
            case 1:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1084));
                break;
            case 2:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1085));
                break;
            case 3:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1086));
                break;
            case 4:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1087));
                break;
            case 5:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1088));
                break;
        }
        CommonFunction.SetText(mono.txtGetName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1014));
        CommonFunction.SetText(mono.txtDisableName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1014));

        // Both buttons are hidden on each redraw, and at most one is shown again further down.
        CommonFunction.SetObjActive(mono.btnGet, false);
        CommonFunction.SetObjActive(mono.btnDisable, false);

        // The amount text is always set, but the currency icon group is shown only for a positive
        // itemValue.
        CommonFunction.SetText(mono.txtCurrency, mono.itemValue.ToString());
        if (mono.itemValue <= 0)
        {
            CommonFunction.SetObjActive(mono.objCurrency, false);
        }
        else
        {
            CommonFunction.SetObjActive(mono.objCurrency, true);
        }

        // Row state compares itemIndex with PlayerSeasonAiLevel + 1. With AiLevel 2 the maximum is
        // 3: rows 4 and 5 show the lock, row 3 shows neither lock nor tick, and rows 1 and 2 show
        // the tick and may offer a claim.
        int maxAILevel = GameDataManager.PlayerSeasonAiLevel + 1;
        if (mono.itemIndex > maxAILevel)
        {
            CommonFunction.SetObjActive(mono.objItemLock, true);
            CommonFunction.SetObjActive(mono.objItemToggle, false);
        }
        else if (mono.itemIndex == maxAILevel)
        {
            CommonFunction.SetObjActive(mono.objItemLock, false);
            CommonFunction.SetObjActive(mono.objItemToggle, false);
        }
        else
        {
            CommonFunction.SetObjActive(mono.objItemLock, false);
            CommonFunction.SetObjActive(mono.objItemToggle, true);

            // Only cleared rows with a positive itemValue get a claim button. flag becomes true
            // when that row's season reward flag is already 1, and then btnDisable is shown
            // instead of btnGet. For itemIndex 1 or 2 no case matches, so flag stays false.
            if (mono.itemValue>0)
            {
                bool flag = false;
                switch (mono.itemIndex)
                {
                    case 3:
                        if (GameDataManager.PlayerSeasonGetReward3 == 1)
                        {
                            flag = true;
                        }
                        break;
                    case 4:
                        if (GameDataManager.PlayerSeasonGetReward4 == 1)
                        {
                            flag = true;
                        }
                        break;
                    case 5:
                        if (GameDataManager.PlayerSeasonGetReward5 == 1)
                        {
                            flag = true;
                        }
                        break;
                }
                if (flag)
                {
                    CommonFunction.SetObjActive(mono.btnDisable, true);
                }
                else
                {
                    CommonFunction.SetObjActive(mono.btnGet, true);
                }
            }
        }
    }
}
