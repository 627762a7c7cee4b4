/*
 * Battle-mode picker. Each of the two mode buttons writes 1 or 2 into WndNewMain's
 * _selectBattleMode and then closes the window. Every close, the back button included, then calls
 * WndNewMain.SetBattleMode, so the main window applies whatever mode is currently stored. Each
 * open refills the button captions from the language table and from two battle-tip helpers.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class WndNewBattle : BaseWndSingleton<WndNewBattle, WndNewBattleMono>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.objBtn_Back, delegate (GameObject obj)
        {
            MgrMusic.Instance.SoundPlayShot("101_Click");
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.objBtn_Question, delegate (GameObject obj)
        {
            MgrMusic.Instance.SoundPlayShot("101_Click");
            BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.OnOpen();
        });
        CommonFunction.SetButtonClick(mono.objBtn_1, delegate (GameObject obj)
        {
            MgrMusic.Instance.SoundPlayShot("101_Click");
            // The mode is stored before OnClose runs because OnClose is what makes WndNewMain
            // apply it; if the two lines were swapped, the previous selection would be applied.
            WndNewMain.Instance._selectBattleMode = 1;
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.objBtn_2, delegate (GameObject obj)
        {
            MgrMusic.Instance.SoundPlayShot("101_Click");
            WndNewMain.Instance._selectBattleMode = 2;
            OnClose();
        });
    }
    public override void OnOpen()
    {
        base.OnOpen();
        OnData();
    }
    public override void OnClose()
    {
        base.OnClose();
        // This runs on every close path, so backing out without picking re-applies the mode
        // already stored.
        WndNewMain.Instance.SetBattleMode();
    }
    private void OnData()
    {
        CommonFunction.SetText(mono.txtBtn_Name_1_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(101201));
        CommonFunction.SetText(mono.txtBtn_1_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(101202));
        CommonFunction.SetText(mono.txtBtn_Desc_1_Language, CommonFunction.GetBattleTips_1());
        CommonFunction.SetText(mono.txtBtn_Name_2_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(101204));
        CommonFunction.SetText(mono.txtBtn_2_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(101202));
        CommonFunction.SetText(mono.txtBtn_Desc_2_Language, CommonFunction.GetBattleTips_3());
    }
}
