/*
 * Settings window that binds the music, sound-effect and language toggles to values stored in
 * GameDataManager and MgrMusic. OnInit wires each toggle's listener once. Each listener writes its
 * setting and plays the click sound when switching on, then calls OnData, which reads the stored
 * values back into the toggles and labels. Language changes also run OnRefreshLanguage so other
 * views redraw their text. Opening hides the main window's model root and closing shows it again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;

public class WndNewSetting : BaseWndSingleton<WndNewSetting, WndNewSettingMono>
{


    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.objClose, (obj) =>
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.objCloseBg, (obj) =>
        {
            OnClose();
        });

        // Music on stores "1" and starts the main BGM; off stores "0" and stops it. OnData then
        // sets the toggle from MgrMusic.isPlayBGM, not from the value just received.
        mono.objToggleMusic.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                MgrMusic.Instance.SoundPlayShot("101_Click");
                GameDataManager.SystemBGM = "1";
                MgrMusic.Instance.BGMPlay("100_Music_Main");
            }
            else
            {
                GameDataManager.SystemBGM = "0";
                MgrMusic.Instance.BGMStop();
            }
            OnData();
        });
        // Only the stored flag changes here; unlike the music toggle, no MgrMusic call is made
        // when switching off.
        mono.objToggleMusicBg.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                MgrMusic.Instance.SoundPlayShot("101_Click");
                GameDataManager.SystemSoundFx = "1";
            }
            else
            {
                GameDataManager.SystemSoundFx = "0";
            }
            OnData();
        });
        // The three language toggles behave as a radio group: the one switched on forces the other
        // two off. Only the isOn true branch does anything, so the false events this raises on the
        // others are ignored.
        mono.objToggleChinese.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                mono.objToggleChinese.isOn = true;
                mono.objToggleEnglish.isOn = false;
                mono.objToggleChinese2.isOn = false;
                // This early return stops a re-broadcast when the language is already current, for
                // example when OnData re-assigns these toggles.
                if (GameDataManager.SystemLanguage == "Chinese")
                {
                    return;
                }
                MgrMusic.Instance.SoundPlayShot("101_Click");
                GameDataManager.SystemLanguage = "Chinese";
                OnRefreshLanguage();
            }
        });
        mono.objToggleEnglish.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                mono.objToggleEnglish.isOn = true;
                mono.objToggleChinese.isOn = false;
                mono.objToggleChinese2.isOn = false;
                if (GameDataManager.SystemLanguage == "English")
                {
                    return;
                }
                MgrMusic.Instance.SoundPlayShot("101_Click");
                GameDataManager.SystemLanguage = "English";
                OnRefreshLanguage();
            }
        });
        mono.objToggleChinese2.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                mono.objToggleChinese2.isOn = true;
                mono.objToggleChinese.isOn = false;
                mono.objToggleEnglish.isOn = false;
                if (GameDataManager.SystemLanguage == "Chinese2")
                {
                    return;
                }
                MgrMusic.Instance.SoundPlayShot("101_Click");
                GameDataManager.SystemLanguage = "Chinese2";
                OnRefreshLanguage();
            }
        });
        // The language label and the parents of all three language toggles are hidden, so the
        // language choice can't be reached from this window even though its listeners are wired.
        // The null checks let prefabs that lack these objects still load.
        if(mono.txtLanguage)
        {
            mono.txtLanguage.gameObject.SetActive(false);
        }      
        if(mono.objToggleChinese)
        {
            mono.objToggleChinese.transform.parent.gameObject.SetActive(false);
        }
        if(mono.objToggleChinese2)
        {
            mono.objToggleChinese2.transform.parent.gameObject.SetActive(false);
        }
        if(mono.objToggleEnglish)
        {
            mono.objToggleEnglish.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws this window first, then tells the rank, battle-record and rights views and the
    /// "RefreshLocalText" listeners to update text that is already shown.
    /// </summary>
    private void OnRefreshLanguage()
    {
        OnData();
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshPlayerRankData);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshBattleRecords);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshRights);
        Messenger.Broadcast("RefreshLocalText");
    }

    public override void OnOpen()
    {
        base.OnOpen();
        OnData();
        CommonFunction.SetObjActive(WndNewMain.Instance.mono.goModelRoot, false);
    }

    public override void OnClose()
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        base.OnClose();
        CommonFunction.SetObjActive(WndNewMain.Instance.mono.goModelRoot, true);
    }

    /// <summary>
    /// Assigning isOn raises a toggle's onValueChanged listeners when the value actually changes,
    /// so this refresh can re-enter the handlers above.
    /// </summary>
    private void OnData()
    {
        mono.objToggleMusic.isOn = MgrMusic.Instance.isPlayBGM;
        mono.objToggleMusicBg.isOn = MgrMusic.Instance.isPlayClip;
        mono.objToggleChinese.isOn = GameDataManager.SystemLanguage == "Chinese";
        mono.objToggleEnglish.isOn = GameDataManager.SystemLanguage == "English";
        mono.objToggleChinese2.isOn = GameDataManager.SystemLanguage == "Chinese2";

        CommonFunction.SetText(mono.txtMusic_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1100));
        // The state label uses entry 2022 when the toggle is on and 2023 when it is off; the
        // sound-effect row below does the same.
        CommonFunction.SetText(mono.txtMusicState_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(mono.objToggleMusic.isOn ? 2022 : 2023));

        CommonFunction.SetText(mono.txtMusicBg_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1101));
        CommonFunction.SetText(mono.txtMusicBgState_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(mono.objToggleMusicBg.isOn ? 2022 : 2023));


        CommonFunction.SetText(mono.txtLanguage, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2024));

        CommonFunction.SetText(mono.txtBuy_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100303));
        // The buy entry is hidden every time, though its label is still filled.
        CommonFunction.SetObjActive(mono.objBuy, false);
    }
}
