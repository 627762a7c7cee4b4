/*
 * Shows the icon, name and level of the model stored for a given level and offers OK or cancel.
 * OnData opens the window and stores two actions. OK runs the first action, and the close and
 * cancel buttons run the second, each after the window closes.
 */
using System;
using UnityEngine;

public class WndNewLastHero : BaseWndSingleton<WndNewLastHero, WndNewLastHeroMono>
{
    private Action _currAc;
    private Action _currAc2;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.objClose, (GameObject obj) =>
        {
            OnClose();

            if (_currAc2 != null)
            {
                _currAc2();
            }
        });

        CommonFunction.SetButtonClick(mono.btnCancel, (GameObject obj) =>
        {
            OnClose();

            if (_currAc2 != null)
            {
                _currAc2();
            }
        });
        CommonFunction.SetButtonClick(mono.btnOK, (GameObject obj) =>
        {
            OnClose();
            if (_currAc != null)
            {
                _currAc();
            }
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        _currAc = null;
        _currAc2 = null;
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public void OnData(int _lvl, Action ac, Action ac2)
    {
        // OnOpen clears both actions, so it must run before they are stored here.
        OnOpen();
        _currAc = ac;
        _currAc2 = ac2;
        ModelData model = BaseRefDataSingleton<RefModelList, ModelData>.Instance.Get(_lvl);

        // If no model exists for the level, the icon, name and level keep whatever they showed
        // before.
        if (model != null)
        {
            CommonFunction.SetIcon(mono.imgHeroIcon, model.IconName);
            CommonFunction.SetText(mono.txtHeroName, model.GetName());
            CommonFunction.SetText(mono.txtHeroLvl, "Lv." + _lvl.ToString());
        }
    }
}
