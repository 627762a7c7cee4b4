/*
 * Upgrade offer window. OnData shows the current hero level next to a target level, and OnClose
 * passes the chosen level to the callback given to OnData. The close button chooses the old level.
 * A completed reward video, or paying 3 currency units through ProcessingPlayerCT, chooses the new
 * one.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class WndNewUpgrade : BaseWndSingleton<WndNewUpgrade, WndNewUpgradeMono>
{
    private System.Action<int> _clickOK;
    /// <summary>
    /// The level handed to the callback on close, copied from one of the two values OnData
    /// computes.
    /// </summary>
    private int _currTempLvl;
    private int _currTempOldLvl;
    private int _currTempNewLvl;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.objClose, (obj)=>{
            // Set before OnClose because OnClose reads _currTempLvl when invoking the callback.
            _currTempLvl = _currTempOldLvl;
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.btnAds, (obj) =>
        {
            AdsManager.instance.ShowRewardVideo(ADType.NULL, () =>
            {
                _currTempLvl = _currTempNewLvl;
                OnClose();
            });
        });
        CommonFunction.SetButtonClick(mono.btnDiamond, (obj) => 
        {
            CommonFunction.ProcessingPlayerCT(_currCT, false, () => 
            {
                _currTempLvl = _currTempNewLvl;
                OnClose();
            });
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
        if (_clickOK != null)
        {
            _clickOK(_currTempLvl);
        }
    }

    /// <summary>
    /// Opens the window itself, then stores the callback. The target is the current level plus 3,
    /// capped first by PlayerMaxModelId and then by the model list size: level 5 with a maximum of
    /// 6 and 20 models gives 6.
    /// </summary>
    public void OnData(int _lvl, Action<int> _ac)
    {
        OnOpen();
        _clickOK = _ac;
        CommonFunction.SetText(mono.txtTitleDesc_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1063));
        CommonFunction.SetText(mono.txtTitleName_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1062));
        CommonFunction.SetText(mono.txtAds_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1005));
        CommonFunction.SetText(mono.txtDiamon, _currCT.ToString());

        var oldModel = BaseRefDataSingleton<RefModelList, ModelData>.Instance.Get(_lvl);
        if (oldModel != null)
        {
            CommonFunction.SetIcon(mono.imgHeroIcon_1, oldModel.IconName);
            CommonFunction.SetText(mono.txtHeroName_1, oldModel.GetName());
            CommonFunction.SetText(mono.txtHeroLvl_1, "lv." + _lvl);
        }
        _currTempOldLvl = _lvl;
        int _addLvl = 3;
        int nextLvl = _lvl + _addLvl;
        if (nextLvl > GameDataManager.PlayerMaxModelId)
        {
            nextLvl = GameDataManager.PlayerMaxModelId;
        }
        if (nextLvl > BaseRefDataSingleton<RefModelList, ModelData>.Instance.refList.Count)
        {
            nextLvl = BaseRefDataSingleton<RefModelList, ModelData>.Instance.refList.Count;
        }
        _currTempNewLvl = nextLvl;
        var nextModel = BaseRefDataSingleton<RefModelList, ModelData>.Instance.Get(nextLvl);
        if (nextModel != null)
        {
            CommonFunction.SetIcon(mono.imgHeroIcon_2, nextModel.IconName);
            CommonFunction.SetText(mono.txtHeroName_2, nextModel.GetName());
            CommonFunction.SetText(mono.txtHeroLvl_2, "lv." + nextLvl);
        }
    }

    private int _currCT = 3;
}
