/*
 * First-run guide panel driven by GameDataManager.HandGuideLevel. CheckGuide fills the texts, the
 * rank name, and model 1's icon and price. It then opens at step 1 for level 0 or step 2 for level
 * 1; for level 2 it hands off to the CombineGuideLogic component on the main window without
 * opening. Step 1's button closes the panel and opens the guide window, while step 2's button acts
 * only once the level has reached 2.
 */
using TMPro;
using UnityEngine;

public class WndNewbiePanel : BaseWndSingleton<WndNewbiePanel, WndNewbieMono>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.Step1Btn, ShowGuideGame);
        CommonFunction.SetButtonClick(mono.Step2Btn, BuyHero);
    }

    public void CheckGuide()
    {
        mono.Step1StartTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1023);
        mono.Step1Tips.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1048);
        mono.Step2Tips.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1049);

        RefNewRank currRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(GameDataManager.PlayerRank);
        CommonFunction.SetText(mono.RankTxt,currRank.GetName());

        // The price comes from the PlayerModelRecords JSON, entry "1", field "GDPrice", read as a
        // string and shown as it is.
        string BuyTotalCT = JsonUtilityPlus.ToObject(GameDataManager.PlayerModelRecords).Get("1").Get("GDPrice").GetString();
        ModelData modelData = BaseRefDataSingleton<RefModelList, ModelData>.Instance.Get(1);
            
        CommonFunction.SetIcon(mono.BuyIcon, modelData.IconName);

            CommonFunction.SetText(mono.BuyPrice, BuyTotalCT);

        if (GameDataManager.HandGuideLevel == 0)
        {
            OnOpen();
            CommonFunction.SetObjActive(mono.Step1, true);
            CommonFunction.SetObjActive(mono.Step2, false);
            mono.Anim1.Play("newbie1");
        }
        else if (GameDataManager.HandGuideLevel == 1)
        {
            OnOpen();
            CommonFunction.SetObjActive(mono.Step1, false);
            CommonFunction.SetObjActive(mono.Step2, true);
            mono.Anim2.Play("newbie2");
        }
        else if (GameDataManager.HandGuideLevel == 2)
        {
            WndNewMain.Instance.mono.GetComponent<CombineGuideLogic>().Show();
        }
    }

    private void ShowGuideGame(GameObject go)
    {
        OnClose();
        BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.OnOpen();
    }

    private void BuyHero(GameObject go)
    {
        // At levels 0 or 1 the click does nothing, so the level must be advanced elsewhere before
        // this step can finish.
        if (GameDataManager.HandGuideLevel == 2)
        {
            CommonFunction.SetObjActive(mono.Step2, false);
            OnClose();
            WndNewMain.Instance.mono.GetComponent<CombineGuideLogic>().Show();
        }
    }
}
