/*
 * Unlock window for a hero. OnSetData looks up a ModelData entry, fills in its name, description,
 * three percentage stats and ad reward, and loads a display copy of the model under objParent. The
 * ad button, after a reward video, grants the entry's RewardCT through ProcessingPlayerCT and then
 * closes. Closing makes the player's highest model id the current one and broadcasts a hero
 * refresh. While open, the window hides the main model root.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.EventSystems;

using UnityEngine.UI;

using DG.Tweening;
using Pathfinding;
using Newtonsoft.Json;


public class WndNewUnLock : BaseWndSingleton<WndNewUnLock, WndNewUnLockMono>
{
    GameObject model;
    /// <summary>
    /// Set by the last OnSetData call and read by the ad reward; it stays null until a lookup
    /// succeeds.
    /// </summary>
    ModelData currDataInfo;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.objOK, (obj) =>
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.objAds, (obj) =>
        {           
            AdsManager.instance.ShowRewardVideo(ADType.NULL, () =>
             {
                 // With no entry, the video still plays but grants nothing and the window stays
                 // open.
                 if (currDataInfo != null)
                 {
                     CommonFunction.ProcessingPlayerCT(currDataInfo.RewardCT, true, () => 
                     {
                         OnClose();
                     });
                 }
             });
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        CommonFunction.SetObjActive(WndNewMain.Instance.mono.goModelRoot, false);
    }

    public override void OnClose()
    {
        // Whichever unlock was shown, the current model becomes PlayerMaxModelId.
        GameDataManager.PlayerCurrModelId = GameDataManager.PlayerMaxModelId;
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshCommonHero);
        MgrMusic.Instance.SoundPlayShot("101_Click");
        base.OnClose();
        CommonFunction.SetObjActive(WndNewMain.Instance.mono.goModelRoot, true);
    }


    /// <summary>
    /// Resets a positive BattleLevel to 0, then opens the window itself before filling it, so
    /// callers don't call OnOpen.
    /// </summary>
    public void OnSetData(int lvl)
    {
        if (GameDataManager.BattleLevel > 0)
        {
            GameDataManager.BattleLevel = 0;
        }
        OnOpen();
        CommonFunction.SetText(mono.txtTitleName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1013));
        CommonFunction.SetText(mono.txtOK_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1014));

        var modelInfo = BaseRefDataSingleton<RefModelList, ModelData>.Instance.Get(lvl);
        currDataInfo = modelInfo;
        if (modelInfo != null)
        {
            CommonFunction.SetText(mono.txtItemName, modelInfo.GetName());
            CommonFunction.SetText(mono.txtItemDesc, modelInfo.GetDesc());
            // Each stat is the model Id times the matching _paramArr factor: Id 4 gives 12%, 12%
            // and 4%.
            CommonFunction.SetText(mono.txtItemParam_1, (modelInfo.Id * _paramArr[0]) + "%");
            CommonFunction.SetText(mono.txtItemParam_2, (modelInfo.Id * _paramArr[1]) + "%");
            CommonFunction.SetText(mono.txtItemParam_3, (modelInfo.Id * _paramArr[2]) + "%");
            CommonFunction.SetText(mono.txtAdsReward, modelInfo.RewardCT.ToString());
            UpdateHeroModel(modelInfo.ModelName);
        }
    }

    int[] _paramArr = new int[] { 3, 3, 1 };
    /// <summary>
    /// Destroys the previous copy before the asynchronous load. The callback then instantiates the
    /// model, strips its gameplay components, parents it under objParent and moves every descendant
    /// to layer 5, Unity's built-in UI layer.
    /// </summary>
    private void UpdateHeroModel(string _modelName)
    {
        GameObject.Destroy(model);
        MgrModel.Instance.GetModelObj(_modelName, (item)=> 
        {
            model = GameObject.Instantiate(item.obj);
            model = RemoveAllComponent(model);
            model.transform.SetParent(mono.objParent.transform);
            List<Transform> _childList = new List<Transform>();
            foreach (Transform child in model.GetComponentsInChildren<Transform>(true))
            {
                _childList.Add(child);
            }
            foreach (var child in _childList)
            {
                child.gameObject.layer = 5;
            }
            model.transform.localPosition = new Vector3(0, 100, -200);
            model.transform.localRotation = new Quaternion(0, 180, 0, 0);
            model.transform.localScale = Vector3.one * 350;
        });
    }

    /// <summary>
    /// Looks up a fixed set of movement, physics and networking components, some by type-name
    /// string, and destroys each. It returns the same object so the call can be chained.
    /// </summary>
    private GameObject RemoveAllComponent(GameObject obj)
    {
        var _list = new List<Component>();
        _list.Add(obj.GetComponent<CharacterController>());
        _list.Add(obj.GetComponent("PlayerCtrl"));
        _list.Add(obj.GetComponent<Rigidbody>());
        _list.Add(obj.GetComponent("PhotonTransformView"));
        _list.Add(obj.GetComponent("GCView"));
        _list.Add(obj.GetComponent("PhotonReceive"));
        foreach (var component in _list)
        {
            GameObject.Destroy(component);
        }
        return obj;
    }

}
