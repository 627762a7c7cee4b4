/*
 * Asks whether to resume saved progress. OK restarts the game through LaunchManager using the
 * saved progress's game mode and closes the window. Cancel clears the saved progress, closes the
 * window and then runs the tutorial step check.
 */
using UnityEngine;

public class WndReturnGame : BaseWndSingleton<WndReturnGame, WndReturnGameMono>
{
    public override void OnOpen()
    {
        base.OnOpen();
        CommonFunction.SetText(mono.DescTxt, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2177));
        CommonFunction.SetText(mono.BtnOKTxt, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1108));
        CommonFunction.SetText(mono.BtnCancelTxt, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1109));

        // The button handlers are set on every open rather than once at init.
        CommonFunction.SetButtonClick(mono.BtnOk, OnBtnOK);
        CommonFunction.SetButtonClick(mono.BtnCancel, OnBtnCancel);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    private void OnBtnOK(GameObject go)
    {
        LaunchManager.instance.GameStartButton(MgrNewMain.GameProgressData.GameMode, false);
        OnClose();
    }

    private void OnBtnCancel(GameObject go)
    {
        // Progress is cleared before closing, and the tutorial check runs last.
        MgrNewMain.instance.ClearProgressData();
        OnClose();
        WndToutorial.CheckStep();
    }
}
