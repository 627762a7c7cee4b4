/*
 * In-fight pause menu. Opening sets Time.timeScale to 0, shows the window and lists every learned
 * passive from UIFightBase.LearnDic in pooled WndLearnPassiveItem rows. Continue restores
 * timeScale to 1 and hides the window. Home opens the confirm panel, whose OK exits the game. The
 * window is hidden at init and shown only through OnOpen.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndFightPause : BaseWndSingleton<WndFightPause, WndFightPauseMono>
{
    /// <summary>
    /// Row pool. It grows when more passives are learned and never shrinks; unused rows are hidden.
    /// </summary>
    private List<WndLearnPassiveItem> _itemList;
    public override void OnInit(WndFightPauseMono _T2)
    {
        base.OnInit(_T2);

        // Hidden right after init so the menu appears only when opened.
        wnd.SetActive(false);
        _itemList = new List<WndLearnPassiveItem>();
        CommonFunction.SetText(mono.txtContinue, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2019));
        CommonFunction.SetText(mono.txtHome, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2021));
        CommonFunction.SetText(mono.txtPause, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2093));
  
        CommonFunction.SetText(mono.txtTitle, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2094));


        CommonFunction.SetButtonClick(mono.btnContinue, () =>
        {
            Continue();
        }, false);
        CommonFunction.SetButtonClick(mono.btnHome, () => {
             OpenCofirmPanel();
         }, false);

     }

    public override void OnOpen()
    {
        base.OnOpen();

        // Freezes scaled time while paused; only Continue sets it back to 1.
        Time.timeScale = 0;
        wnd.SetActive(true);
        var dic = GameModeManager.Instance.UIFightBase.LearnDic;
        int index = 0;
        // `index` advances only for keys found in RefPassiveDataList, so unknown ids leave no gaps
        // between rows.
        foreach (var kv in dic)
        {
            var data = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(kv.Key);
            if (data != null)
            {
                if (_itemList.Count > index)
                {
                    _itemList[index].RefreshData(data, kv.Value);
                    _itemList[index].gameObject.SetActive(true);
                }
                else
                {
                    var item = GameObject.Instantiate(mono.SkillItemPrefab, mono.Grid);
                    item.gameObject.SetActive(true);
                    item.RefreshData(data, kv.Value);
                    _itemList.Add(item);
                }
                index++;
            }
        }

        var itemNum = _itemList.Count;
        // Hides rows left over from an earlier open that listed more passives.
        if (index <= itemNum - 1)
        {
            for (int i = index; i < itemNum; i++)
            {
                _itemList[i].gameObject.SetActive(false);
            }
        }
    }

    private void Continue()
    {
        Time.timeScale = 1;
        wnd.SetActive(false);
    }

    public void OpenCofirmPanel()
    {
        // The confirm panel's OK ends the mission; its Cancel just hides the panel.
        mono.ConfirmPanel.Active(true);
    }
}
