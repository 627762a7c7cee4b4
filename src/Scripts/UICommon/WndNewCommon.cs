/*
 * Shared main-screen hub. OnInit subscribes eleven broadcast types, each forwarding to a
 * WndNewMain setter, so other code can refresh parts of the main screen by broadcasting instead of
 * calling WndNewMain. OnData makes the same refresh calls directly, after closing the WndNewWait3
 * wait window that the parameterless OnInit opened. The class also owns the preview hero model
 * placed under objHeroParanct, tweens the 3D camera's yaw, and gates a once-per-launch battle buff
 * behind a reward video unless ads are removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
public class WndNewCommon : BaseWndSingleton<WndNewCommon, WndNewCommonMono>
{
    public GameObject model;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshRedDot, UpdateRedDot);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshRedFree, UpdateRedFree);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshBattleRecords, UpdatePlayerBattleRecords);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshRights, UpdatePlayerRights);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshPlayerRankData, UpdatePlayerRankData);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshCommonCurrency, UpdateCurrency);

        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshPlayerLevelUp, SetPlayerLevelUp);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshBestToBuyModelData, SetBestToBuyModelData);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshCommonCurrency2, UpdateCurrency2);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshCommonCurrency3, UpdateCurrency3);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshCommonHero, UpdateHero);
    }
    public override void OnOpen()
    {
        base.OnOpen();
    }

    IEnumerator DelayShowInput()
    {
        yield return new WaitForSeconds(0.3f);
        WndNewMain.Instance.mono.inputFieldPlayerName.gameObject.SetActive(true);
    }
    public override void OnClose()
    {
        base.OnClose();
    }
    /// <summary>
    /// This parameterless overload is separate from OnInit(GameObject). It only opens the wait
    /// window that OnData later closes, so the two calls bracket a data load.
    /// </summary>
    public void OnInit()
    {
        BaseWndSingleton<WndNewWait3, WndNewWaitMono2>.Instance.OnOpen();
    }
    public void OnData(bool _isLogin, bool _isPause, long _sec = 0)
    {
        // The wait window is closed first, then every refresh is pushed in turn through the same
        // setters the broadcasts reach.
        BaseWndSingleton<WndNewWait3, WndNewWaitMono2>.Instance.OnClose();

        WndNewMain.Instance.SetPlayerName();
        UpdatePlayerRankData();
        UpdatePlayerRights();
        UpdatePlayerBattleRecords();
        UpdateRedDot();
        UpdateRedFree();
        UpdateHero();
        UpdateCurrency();
        SetPlayerLevelUp();
        SetBestToBuyModelData();
    }
    void OnSelfAdaption()
    {
        RectTransform parent = MgrNewMain.instance.wndMono.gameObject.transform.parent.gameObject.GetComponent<RectTransform>();
        DebugGame.Log("Canvas:" + parent.sizeDelta.x + " , UI_Offline right: " + parent.sizeDelta.y, DebugColor.Blue);
        float width = parent.sizeDelta.x;
        float height = parent.sizeDelta.y;
        // When the canvas is more than twice as tall as it is wide, the window is inset at top and
        // bottom so its height becomes twice the width. For example, a 1080x2400 canvas gives n =
        // (2400 - 2160) / 2 = 120, so the offsets are (0,120) and (0,-120).
        if (height / width > 2f)
        {
            RectTransform transform = MgrNewMain.instance.wndMono.gameObject.GetComponent<RectTransform>();
            DebugGame.Log("UI_Offline left:" + transform.offsetMin.y + " , UI_Offline right: " + transform.offsetMax.y, DebugColor.Null);
            width = width * 2;
            float n = (height - width) / 2;
            transform.offsetMin = new Vector2(0, n);
            transform.offsetMax = new Vector2(0, -n);
            DebugGame.Log("UI_Offline new left:" + transform.offsetMin.y + " , UI_Offline new right: " + transform.offsetMax.y, DebugColor.Null);
        }
    }
    private void UpdatePlayerRights(params object[] _temp)
    {
        WndNewMain.Instance.RefreshPlayerRights();
    }
    private void UpdatePlayerBattleRecords(params object[] _temp)
    {
        WndNewMain.Instance.SetPlayerBattleRecords();
    }
    private void UpdatePlayerRankData(params object[] _temp)
    {
        WndNewMain.Instance.SetPlayerRankData();
    }
    private void UpdateRedDot(params object[] _temp)
    {
        WndNewMain.Instance.SetRedDot();
    }
    private void UpdateRedFree(params object[] _temp)
    {
        WndNewMain.Instance.SetRedFree();
    }
    /// <summary>
    /// Looks up the current model id in the model table and rebuilds the preview only when a row
    /// exists; if the id has no row, the old preview stays in place.
    /// </summary>
    private void UpdateHero(params object[] _temp)
    {
        int id = GameDataManager.PlayerCurrModelId;
        ModelData modelData = BaseRefDataSingleton<RefModelList, ModelData>.Instance.Get(id);
        if(modelData != null)
        {
            UpdateHeroModel(modelData.ModelName);
        }
    }
    private void UpdateHeroModel(string _modelName)
    {
        if(mono == null || mono.objHeroParanct == null)
        {
            Debug.LogWarning("UI模型节点为空");
            return;
        }
        // The old preview is destroyed before the load request, so no model is shown until the
        // callback assigns a new one.
        GameObject.Destroy(this.model);
        BaseMgrSingleton<MgrModel>.Instance.GetModelObj(_modelName, delegate (UiModelItem item)
        {
            model = (GameObject)GameObject.Instantiate(item.obj);
            model = RemoveAllComponent(model);
            model.transform.SetParent(mono.objHeroParanct.transform);
            // Every descendant, inactive ones included, is moved to layer 5, Unity's built-in UI
            // layer.
            var cc = new List<Transform>();
            foreach (Transform c in model.GetComponentsInChildren<Transform>(true))
            {
                cc.Add(c);
            }
            foreach (Transform c in cc)
            {
                c.gameObject.layer = 5;
            }
            model.transform.localPosition = new Vector3(0f, 150f, -200f);
            model.transform.localRotation = new Quaternion(0, 180, 0, 0);
            model.transform.localScale = Vector3.one * 60f;
        });
    }
    /// <summary>
    /// Collects up to six components, found by type or by string name, and schedules them for
    /// destruction. Unity's Destroy takes effect at the end of the frame, so the returned object
    /// still has them for the rest of the current frame.
    /// </summary>
    private GameObject RemoveAllComponent(GameObject obj)
    {
        List<Component> list = new List<Component>();
        list.Add(obj.GetComponent<CharacterController>());
        list.Add(obj.GetComponent("PlayerCtrl"));
        list.Add(obj.GetComponent<Rigidbody>());
        list.Add(obj.GetComponent("PhotonTransformView"));
        list.Add(obj.GetComponent("GCView"));
        list.Add(obj.GetComponent("PhotonReceive"));
        foreach(Component c in list)
        {
            GameObject.Destroy(c);
        }
        return obj;
    }
    private void UpdateCurrency(params object[] _temp)
    {
        WndNewMain.Instance.SetCurrencyCT();
    }
    private void SetPlayerLevelUp(params object[] _temp)
    {
        WndNewMain.Instance.SetPlayerLevelUp();
    }
    private void SetBestToBuyModelData(params object[] _temp)
    {
        WndNewMain.Instance.SetBestToBuyModelData();
    }
    private void UpdateCurrency2(params object[] _temp)
    {
        WndNewMain.Instance.SetCurrencyCT2();
    }
    private void UpdateCurrency3(params object[] _temp)
    {
        WndNewMain.Instance.SetCurrencyCT3();
    }
    public void Update3DCameraRotation(float _retationY)
    {
        // tranpTime is in milliseconds; for example, 500 gives a 0.5 s tween.
        float tranpSec = mono.tranpTime / 1000f;
        float tempVector = mono.obj3DCamera.transform.localRotation.eulerAngles.y;

        // Tweens a local float copy of the current yaw to the target and rebuilds the rotation on
        // each update with pitch and roll set to 0, so any existing tilt on the camera is
        // replaced. For example, going from 90 to 0, the yaw is 45 halfway through.
        DOTween.To(() => tempVector, x => tempVector = x, _retationY, tranpSec).OnUpdate(delegate ()
        {
            Quaternion rotation = Quaternion.Euler(new Vector3(0, tempVector, 0));
            mono.obj3DCamera.transform.localRotation = rotation;
        });
    }
    public void OnShowModel(bool b)
    {
        if (mono)
        {
            CommonFunction.SetObjActive(mono.objHeroParanct, b);
        }
    }
    /// <summary>
    /// Grants the battle buff at most once per LaunchManager flag; if HadBattleBuffFormAds is
    /// already set, nothing happens. When IsRemoveAds is 1, the flag is set and _ac runs at once.
    /// Otherwise a confirmation with language entry 200108 opens, and only after OK and a completed
    /// reward video does the code close that dialog, clear its OK callback, set the flag and run
    /// _ac.
    /// </summary>
    public void AddBattleBuff(Action _ac)
    {
        if (!LaunchManager.instance.HadBattleBuffFormAds)
        {
            if (GameDataManager.IsRemoveAds==1)
            {
                LaunchManager.instance.HadBattleBuffFormAds = true;
                if (_ac != null)
                {
                    _ac();
                }
            }
            else
            {
                BaseWndSingleton<WndNewConfirmation2, WndNewConfirmationMono>.Instance.Show(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(200108), delegate ()
                {
                    AdsManager.instance.ShowRewardVideo(ADType.NULL, delegate
                    {
                        BaseWndSingleton<WndNewConfirmation2, WndNewConfirmationMono>.Instance.OnClose();
                        BaseWndSingleton<WndNewConfirmation2, WndNewConfirmationMono>.Instance._clickOK = null;

                        LaunchManager.instance.HadBattleBuffFormAds = true;
                        if (_ac != null)
                        {
                            _ac();
                        }
                    });
                });
            }
        }
    }
}
