/*
 * Waiting-room window that fills slots as players join. OnOpen resets a pool of slot indices 1 to
 * 10, sets the labels and the join counter to 0 of the room's MaxPlayers, and sets the ads revive
 * count to 3. Each Update call draws a random free index, spawns a name item, and reveals the
 * matching slot's icon and name. OnClose empties the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;

public class WndNewWait : BaseWndSingleton<WndNewWait, WndNewWaitMono>
{
    private float _time;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void OnOpen()
    {
        base.OnOpen();
        CommonFunction.SetObjActive(mono.objList, false);
        _intList.Clear();
        _intList.Add(1);
        _intList.Add(2);
        _intList.Add(3);
        _intList.Add(4);
        _intList.Add(5);
        _intList.Add(6);
        _intList.Add(7);
        _intList.Add(8);
        _intList.Add(9);
        _intList.Add(10);
        CommonFunction.SetText(mono.txtWait_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100901));

        CommonFunction.SetText(mono.ReadyTxt, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100902));
        WndNewWait.Instance.RefreshNum(0, GCenter.Pun.GCenterNetwork.CurrentRoom.MaxPlayers);
        LaunchManager.instance.gameRoomCanReviveForAdsNum = 3;
    }
    
    /// <summary>
    /// The drawn index is removed from the pool, so no two players share a slot. Each call uses up
    /// one index, so at most ten calls fit between opens.
    /// </summary>
    public void Update(int modelId, string nickName)
    {
        int leng = UnityEngine.Random.Range(0, _intList.Count);
        int _index = _intList[leng];
        _intList.RemoveAt(leng);
        var obj = GameObject.Instantiate(mono.ItemPrefab.gameObject, mono.transform);
        var ic = obj.GetComponent<WaitItem>();
        obj.SetActive(true);
        ic.Init(nickName);
        UpdateInfo(_index, modelId, nickName);

    }
    /// <summary>
    /// Reveals only the first info entry whose index matches. The icon appears only when the model
    /// id resolves to an entry.
    /// </summary>
    private void UpdateInfo(int _index, int _modelId, string _nickName)
    {
        foreach (var item in mono._infoList)
        {
            if (item.index == _index)
            {
                CommonFunction.SetObjActive(item.objCover, false);
                CommonFunction.SetObjActive(item.txtItemName.gameObject, true);
                var _modelInfo = BaseRefDataSingleton<RefModelList, ModelData>.Instance.Get(_modelId);
                if (_modelInfo != null)
                {
                    CommonFunction.SetObjActive(item.imgItemIcon.gameObject, true);
                    CommonFunction.SetIcon(item.imgItemIcon, _modelInfo.IconName);
                }
                CommonFunction.SetText(item.txtItemName, _nickName);
                break;
            }
        }
    }
    List<int> _intList = new List<int>();
    public void RefreshNum(int num,int total)
    {
        // Multiplying by 1.0f forces float division: 3 of 10 gives a fill of 0.3 and the text
        // "3/10".
        mono.FillImage.fillAmount = num*1.0f / total;
        mono.CheckNum.text = $"{num}/{total}";
    }
    public override void OnClose()
    {
        base.OnClose();
        _intList.Clear();
    }
    public void ActiveRoot(bool active)
    {
        mono.Root.SetActive(active);
    }
    public void SetTextInfo(string _timesContent)
    {
        CommonFunction.SetText(mono.txtWaitTime, _timesContent);
    }
}
