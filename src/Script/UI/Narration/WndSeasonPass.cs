/*
 * Drives the season pass window. A task tab and a reward tab share one panel, a one-second timer
 * refreshes the season countdown, and messenger events push level, reward, unlock and red-dot
 * changes into the view. OnInit wires the buttons and toggles and adds a CanvasGroup to each
 * scroll view. OnOpen fills the texts, starts the timer and asks the manager to check reward
 * state. Task and reward rows are built by coroutines on the first fill, one row per frame, and
 * later refreshes reuse the pooled rows. Scrolling the reward list shows a floating tip for a
 * tipped reward row still below the visible area, and clicking the tip scrolls to that row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WndSeasonPass : BaseWndSingleton<WndSeasonPass,WndSeasonPassMono>
{
    /// <summary>
    /// Added to the two scroll views in OnInit. ToggleOnValueChanged sets their alpha and raycast
    /// blocking to show one tab and hide the other.
    /// </summary>
    CanvasGroup cgReward;
    CanvasGroup cgTask;

    /// <summary>
    /// SetSeasonLevel writes the level and progress only while this is false. It is reset only in
    /// OnInit, so later level changes reach the bar only through UpdateSeasonLevelSlider.
    /// </summary>
    bool hasInit;
    /// <summary>
    /// Elapsed time and per-level duration, in seconds, for UpdateExpSlider's interpolation.
    /// </summary>
    float deltaTime;
    float addTime = 0.5f;
    /// <summary>
    /// Repeating one-second countdown timer. OnOpen creates it, and OnClose deletes it, as does
    /// SeasonCountdown once the window is gone.
    /// </summary>
    Timer timer;

    /// <summary>
    /// Pool of task rows cloned from the template. Index i in this list is task row i.
    /// </summary>
    List<WndItemSPTaskMono> taskLst = new List<WndItemSPTaskMono>();
    bool hasTaskLoaded;
    /// <summary>
    /// Row indexes of reward entries whose reference data has a non-empty Tip, in list order. It is
    /// rebuilt on every reward fill.
    /// </summary>
    List<int> lstTip = new List<int>();
    /// <summary>
    /// The tip currently shown, where 0 means none. RefreshRewardTip rebuilds the tip only when a
    /// different value arrives.
    /// </summary>
    int currentTip;
    /// <summary>
    /// Reward rows from index 1 up, so row i is rewardLst[i - 1]. Row 0 is the fixed
    /// wndItemSPRewardMono1.
    /// </summary>
    List<WndItemSPRewardMono> rewardLst = new List<WndItemSPRewardMono>();
    bool hasRewardLoaded;
    /// <summary>
    /// Seconds the reward fly effect takes. The slider animations wait this long first, so the bar
    /// moves as the effect lands.
    /// </summary>
    float flyDuration = 0.3f;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnInit(WndSeasonPassMono _T2)
    {
        base.OnInit(_T2);

        CommonFunction.SetButtonClick(mono.goClose, obj => OnClose());
        CommonFunction.SetButtonClick(mono.goPurchase, PurchaseOnClick);

        mono.toggleReward.onValueChanged.AddListener(ToggleOnValueChanged);
        mono.toggleTask.onValueChanged.AddListener(ToggleOnValueChanged);

        CommonFunction.SetButtonClick(mono.goRewardTip, RewardTipOnClick);
        lstTip.Clear();
        taskLst.Clear();
        rewardLst.Clear();
        mono.scrollReward.onValueChanged.AddListener(GridRewardOnValueChanged);
        // The tabs are switched through these groups rather than SetActive, so both scroll views
        // stay active and keep their content and scroll position.
        cgReward = mono.scrollReward.gameObject.AddComponent<CanvasGroup>();
        cgTask = mono.scrollTask.gameObject.AddComponent<CanvasGroup>();
        // Applies the current toggle state to the new CanvasGroups. This runs before the three
        // flags below are reset.
        ToggleOnValueChanged(true);
        hasInit = false;
        hasTaskLoaded = false;
        hasRewardLoaded = false;

        CommonFunction.SetObjActive(mono.goRewardFx, false);
    }

    protected override void AddListener()
    {
        base.AddListener();
        Messenger<string>.AddListener("RefreshRedDot_SEASONPASS", RefreshSPRedDot);
        Messenger.AddListener("RefreshSeasonInfo", RefreshSeasonInfo);
        Messenger.AddListener("RefreshSeasonReward", RefreshSeasonReward);
        // An unlock refreshes the purchase tip and plays the unlock effect.
        Messenger.AddListener("UnlockSeason", RefreshSeasonState);
        Messenger<int[]>.AddListener("UpdateSeasonLevelSlider", UpdateSeasonLevelSlider);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
        Messenger<string>.RemoveListener("RefreshRedDot_SEASONPASS", RefreshSPRedDot);
        Messenger.RemoveListener("RefreshSeasonInfo", RefreshSeasonInfo);
        Messenger.RemoveListener("RefreshSeasonReward", RefreshSeasonReward);
        Messenger.RemoveListener("UnlockSeason", RefreshSeasonState);
        Messenger<int[]>.RemoveListener("UpdateSeasonLevelSlider", UpdateSeasonLevelSlider);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        RefreshLocalText();
        // Opens on the task tab. If this changes the toggle, its listener re-applies the tab
        // visibility.
        mono.toggleTask.isOn = true;
        mono.goRewardTip.SetActive(false);
        // Called once directly so the countdown text is filled before the first timer tick a
        // second later.
        SeasonCountdown();

        // The null check keeps a reopen without a close from adding a second timer.
        if (timer == null)
            timer = Timer.AddTimer(1f, "SeasonCountdown", true, false).OnCompleted(SeasonCountdown);

        // 初始化解锁状态
        RefreshUnlockState();

        MgrSeasonPass.Instance.CheckSeasonRewardState();
    }

    void SetLocalText()
    {
        CommonFunction.SetText(mono.txtTitle, 2110);
        CommonFunction.SetText(mono.txtName, 2111);
        CommonFunction.SetText(mono.txtPurchase, 2112);
        CommonFunction.SetText(mono.txtPoint, 2116);
        CommonFunction.SetText(mono.txtTask, 2117);
        CommonFunction.SetText(mono.txtReward, 2118);
        CommonFunction.SetText(mono.txtClose, 2044);
    }

    void RefreshLocalText()
    {
        SetLocalText();
        RefreshSeasonInfo();
        // Cleared so that the scroll check below sets the tip again from scratch, instead of being
        // skipped as an unchanged target.
        currentTip = 0;
        if (mono.toggleReward.isOn)
            GridRewardOnValueChanged(Vector2.zero);
    }

    public override void OnClose()
    {
        base.OnClose();
        if (timer != null)
        {
            Timer.DelTimer(timer);
            timer = null;
        }
    }

    void PurchaseOnClick(object obj)
    {
        WndSeasonPassUnlock.Instance.OnOpen();
    }

    void RefreshUnlockState()
    {
        CommonFunction.SetObjActive(mono.goPurchaseTip, !MgrSeasonPass.Instance.UnLock);
    }

    void RefreshSeasonState()
    {
        RefreshUnlockState();
        PlayUnlockAni();
    }

    /// <summary>
    /// Both toggles call this with their new value. Only a call with true does work, and it reads
    /// both toggles' isOn, so the call from the toggle turning off changes nothing.
    /// </summary>
    void ToggleOnValueChanged(bool value)
    {
        if (value)
        {
            if (mono.toggleReward.isOn)
            {
                cgReward.alpha = 1;
                cgReward.blocksRaycasts = true;
            }
            else
            {
                cgReward.alpha = 0;
                cgReward.blocksRaycasts = false;
            }

            if (mono.toggleTask.isOn)
            {
                cgTask.alpha = 1;
                cgTask.blocksRaycasts = true;
            }
            else
            {
                cgTask.alpha = 0;
                cgTask.blocksRaycasts = false;
            }

            if (mono.toggleReward.isOn)
            {
                // Shows the tip again for the remembered target. Because the target equals
                // currentTip, only the tip object is re-activated and no content or animation is
                // replayed.
                if (currentTip > 0)
                    RefreshRewardTip(currentTip);

                // The first visit builds the reward rows through the coroutine. Later visits only
                // refresh the existing rows.
                if (!hasRewardLoaded)
                    FillData_Reward();
                else
                    RefreshSeasonReward();
            }
            else
            {
                // Leaving the reward tab hides the tip and turns off each reward row's effect
                // object.
                RefreshRewardTip(0);

                foreach (var ui in rewardLst)
                {
                    CommonFunction.SetObjActive(ui.goFx, false);
                }
            }
        }
    }

    /// <summary>
    /// Data.Lv is taken as the reached level, so row Lv + 1 gives the points still needed. For
    /// example, Lv 3 with 120 points, where level 4 needs 200, shows level 4, progress 120/200 and
    /// a slider at 0.6. With no row for the next level, the progress text is empty and the bar is
    /// full.
    /// </summary>
    void SetSeasonLevel()
    {
        if (!hasInit)
        {
            int currentLv = MgrSeasonPass.Instance.Data.Lv + 1;
            CommonFunction.SetText(mono.txtLevel, currentLv.ToString());
            SeasonPassData nextPass = RefSeasonPassList.Instance.Get(currentLv);
            if (nextPass == null)
            {
                CommonFunction.SetText(mono.txtProgress, string.Empty);
                mono.sliderExp.value = 1;
            }
            else
            {
                CommonFunction.SetText(mono.txtProgress, string.Format("{0}/{1}", MgrSeasonPass.Instance.Data.Point, nextPass.Points));
                mono.sliderExp.value = (float)MgrSeasonPass.Instance.Data.Point / nextPass.Points;
            }

            hasInit = true;
        }
    }

    /// <summary>
    /// The data holds start points, end points, start level and end level. pointsArr[k] holds the
    /// points needed for level startLv + k + 1, or 0 past the last row. endValue becomes a running
    /// total by adding the need of each level crossed. For example, start 150, end 50, levels 3 to
    /// 4, level 4 needing 200 and level 5 needing 300 give pointsArr [200, 300] and endValue 250,
    /// so the tween runs from 150 to 250.
    /// </summary>
    void UpdateSeasonLevelSlider(int[] data)
    {
        var startValue = data[0];
        int endValue = data[1];
        int startLv = data[2];
        int endLv = data[3];

        // Without a row for the next level there is no bar to animate.
        SeasonPassData passData = RefSeasonPassList.Instance.Get(startLv + 1);
        if (passData == null)
        {
            return;
        }

        int[] pointsArr = new int[endLv - startLv + 1];
        for (int i = startLv; i <= endLv; i++)
        {
            passData = RefSeasonPassList.Instance.Get(i + 1);

            if (passData == null)
            {
                pointsArr[i - startLv] = 0;
                continue;
            }

            if (i < endLv)
            {
                endValue += passData.Points;
            }

            pointsArr[i - startLv] = passData.Points;
        }

        // The tween starts after flyDuration, so the bar follows the fly effect, and then eases
        // over one second.
        DOTween.To(() => startValue, x => startValue = x, endValue, 1f).SetDelay(flyDuration).SetEase(Ease.OutCubic).OnUpdate(() => {
            int tmp = Mathf.RoundToInt(startValue);

            int pointMax = 0;
            int realLv = 0;
            // Subtracts each level's need until the remainder is below it. With tmp 220 in the
            // example above, the loop gives 20/300 at realLv 2, so the level text shows 3 + 2 = 5.
            // A need of 0 means the next level has no row, and the bar is shown full with empty
            // text.
            for (int i = 0; i < pointsArr.Length; i++)
            {
                pointMax = pointsArr[i];
                realLv++;

                if (tmp < pointMax)
                {
                    break;
                }

                tmp -= pointMax;
            }

            CommonFunction.SetText(mono.txtProgress, pointMax == 0 ? string.Empty : string.Format("{0}/{1}", tmp, pointMax));
            mono.sliderExp.value = pointMax == 0 ? 1 : (float)tmp / pointMax;

            // 如果变动涉及到级数变化

            CommonFunction.SetText(mono.txtLevel, (startLv + realLv).ToString());
        });
    }

    /// <summary>
    /// Frame-by-frame variant using the same data layout. While levels remain to cross, it fills
    /// the bar from startValue to the current level's need over addTime seconds, then restarts at 0
    /// on the next level. On the final level it lerps to endValue and stops once the rounded value
    /// reaches it.
    /// </summary>
    IEnumerator UpdateExpSlider(int[] data)
    {
        int startValue = data[0];
        int endValue = data[1];
        int startLv = data[2];
        int endLv = data[3];

        SeasonPassData passData = RefSeasonPassList.Instance.Get(startLv+1);
        if (passData == null)
        {
            yield break;
        }

        deltaTime = 0;
        yield return new WaitForSeconds(flyDuration);

        while(true)
        {
            deltaTime += Time.deltaTime;

            if (endLv > startLv)
            {
                // 每帧计算插值
                int tmp = Mathf.RoundToInt(Mathf.Lerp(startValue, passData.Points, deltaTime / addTime));
                CommonFunction.SetText(mono.txtProgress, string.Format("{0}/{1}", tmp, passData.Points));
                mono.sliderExp.value = (float)tmp / passData.Points;
                if (deltaTime >= addTime)
                {
                    deltaTime = 0;
                    startValue = 0;
                    ++startLv;
                    passData = RefSeasonPassList.Instance.Get(startLv+1);
                    CommonFunction.SetText(mono.txtLevel, (startLv + 1).ToString());
                    // When no row exists for the next level, the bar is shown full and the
                    // coroutine ends.
                    if (passData == null)
                    {
                        CommonFunction.SetText(mono.txtProgress, string.Empty);
                        mono.sliderExp.value = 1;
                        yield break;
                    }
                }
            }
            else
            {
                // 每帧计算插值
                int tmp = Mathf.RoundToInt(Mathf.Lerp(startValue, endValue, deltaTime / addTime));
                // This branch shows passData.ID as the level, while the branch above shows startLv
                // + 1.
                CommonFunction.SetText(mono.txtLevel, passData.ID.ToString());
                CommonFunction.SetText(mono.txtProgress, string.Format("{0}/{1}", tmp, passData.Points));
                mono.sliderExp.value = (float)tmp / passData.Points;
                if (tmp == endValue)
                    yield break;
            }

            yield return null;
        }
    }

    void SeasonCountdown()
    {
        // A null wnd means the window is gone, so the timer removes itself.
        if (wnd == null)
        {
            Timer.DelTimer(timer);
            timer = null;
            return;
        }

        // A negative result from GetSeconds for EndDate shows N/A in text 2113. Otherwise the
        // seconds are formatted into it.
        float second = (float)NetworkTime.Instance.GetSeconds(MgrSeasonPass.Instance.Data.EndDate);
        if (second < 0)
        {
            CommonFunction.SetText(mono.txtCountdown, 2113, "N/A");
            return;
        }

        CommonFunction.SetText(mono.txtCountdown, RefLanguageList.Instance.GetNewLanguage(2113, CommonFunction.ParseSecondsToString((int)second)));
    }

    void RefreshSPRedDot(string count)
    {
        // Any non-empty count string shows the red dot.
        CommonFunction.SetObjActive(mono.goRedPoint, !string.IsNullOrEmpty(count));
    }

    /// <summary>
    /// Waits until the end of a frame after fetching each row and before filling it, spreading the
    /// building over frames. hasTaskLoaded is set only after the loop, so a refresh during loading
    /// goes back through this coroutine.
    /// </summary>
    IEnumerator IE_FillData_Task()
    {
        var lst = MgrSeasonPass.Instance.Data.Tasks;
        for (int i=0;i<lst.Count;i++)
        {
            var item = GetTaskItem(i);
            yield return new WaitForEndOfFrame();
            item.SetData(lst[i]);
            item.imgBg.enabled = true;
        }

        hasTaskLoaded = true;
    }

    void FillData_Task()
    {
        if (!hasTaskLoaded)
        {
            mono.StopCoroutine(IE_FillData_Task());
            mono.StartCoroutine(IE_FillData_Task());
        }
        else
        {
            var lst = MgrSeasonPass.Instance.Data.Tasks;
            for (int i = 0; i < lst.Count; i++)
            {
                var data = lst[i];
                var item = GetTaskItem(i);
                item.SetData(data);
                item.imgBg.enabled = true;
            }
        }
        // The template row is also the special task row filled in RefreshSeasonInfo, so it is kept
        // active.
        mono.wndItemSPTaskMono.gameObject.SetActive(true);
        mono.scrollTask.verticalNormalizedPosition = 1f;
    }

    /// <summary>
    /// The pool grows by one row per call, so callers ask for indexes in ascending order from 0.
    /// Each clone goes under the task content with reset scale and position and is named by its
    /// index.
    /// </summary>
    WndItemSPTaskMono GetTaskItem(int index)
    {
        if (index >= taskLst.Count)
        {
            var go = GameObject.Instantiate<WndItemSPTaskMono>(mono.wndItemSPTaskMono);
            taskLst.Add(go);
            go.transform.SetParent(mono.scrollTask.content);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.name = index.ToString();
        }

        return taskLst[index];
    }

    /// <summary>
    /// Row 0 is the fixed first reward row. Row 1 is the scene's second row, added to the pool on
    /// first request, and rows from 2 on are clones of it. Indexes must be requested in ascending
    /// order, because the pool grows by one at a time.
    /// </summary>
    WndItemSPRewardMono GetRewardItem(int index)
    {
        if (index == 0)
            return mono.wndItemSPRewardMono1;

        if (index > rewardLst.Count)
        {
            if (index == 1)
                rewardLst.Add(mono.wndItemSPRewardMono2);
            else
            {
                var go = GameObject.Instantiate<WndItemSPRewardMono>(mono.wndItemSPRewardMono2);
                rewardLst.Add(go);
                go.transform.SetParent(mono.scrollReward.content);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        }

        return rewardLst[index - 1];
    }

    /// <summary>
    /// Builds one reward row per reference row, one per frame, and collects tipped row indexes for
    /// the scroll check.
    /// </summary>
    IEnumerator IE_FillData_Reward()
    {
        var lst = RefSeasonPassList.Instance.refList;
        lstTip.Clear();
        for (int i = 0; i < lst.Count; i++)
        {
            var item = GetRewardItem(i);
            yield return new WaitForEndOfFrame();
            SeasonPassData info = lst[i];
            item.SetData(info);

            if (!string.IsNullOrEmpty(info.Tip))
                lstTip.Add(i);
        }

        hasRewardLoaded = true;
    }

    void FillData_Reward()
    {
        if (!hasRewardLoaded)
        {
            mono.StopCoroutine(IE_FillData_Reward());
            mono.StartCoroutine(IE_FillData_Reward());
        }
        else
        {
            var lst = RefSeasonPassList.Instance.refList;
            lstTip.Clear();
            for (int i = 0; i < lst.Count; i++)
            {
                var info = lst[i];
                var item = GetRewardItem(i);
                item.SetData(info);

                if (!string.IsNullOrEmpty(info.Tip))
                    lstTip.Add(i);
            }
            // Only the synchronous path resets the list to the top.
            mono.scrollReward.verticalNormalizedPosition = 1f;
        }
    }

    void RefreshSeasonInfo()
    {
        // Events that arrive while the window is not built or not open are ignored.
        if (wnd == null || !isOpen)
            return;

        // Sorts the manager's task list in place. Status 1 comes first, then other statuses below
        // 2, then 2 and above, each group ordered by Id. For example, statuses 2, 0 and 1 end up
        // in the order 1, 0, 2.
        MgrSeasonPass.Instance.Data.Tasks.Sort((a, b) => {
            if (a.Status != b.Status)
            {
                if (a.Status == 1)
                    return -1;
                else if (b.Status == 1)
                    return 1;
                else if (a.Status > 1 && b.Status < 2)
                    return 1;
                else if (b.Status > 1 && a.Status < 2)
                    return -1;
                else
                    return a.Id.CompareTo(b.Id);
            }
            else
            {
                return a.Id.CompareTo(b.Id);
            }
        });

        // Only acts on the first call after OnInit.
        SetSeasonLevel();

        mono.wndItemSPTaskMono.SetData(MgrSeasonPass.Instance.Data.SpecialTask);
        mono.wndItemSPTaskMono.imgBg.enabled = false;

        FillData_Task();
    }

    void RefreshSeasonReward()
    {
        mono.wndItemSPRewardMono1.Refresh();

        foreach(var ui in rewardLst)
            ui.Refresh();
    }

    /// <summary>
    /// A target of 0 hides the tip. Content and the slide from y -40 to 60 run only when the target
    /// changes, so repeated scroll events for the same row don't restart the animation.
    /// </summary>
    void RefreshRewardTip(int target)
    {
        if (target == 0)
        {
            CommonFunction.SetObjActive(mono.goRewardTip, false);
            return;
        }

        CommonFunction.SetObjActive(mono.goRewardTip, true);
        if (currentTip != target)
        {
            currentTip = target;
            var passInfo = RefSeasonPassList.Instance.Get(currentTip);
            var info = RefRewardList.Instance.Get(passInfo.Reward);
            if (info == null)
                return;

            mono.wndItemRewardTip.SetData(info, false, 0);
            CommonFunction.SetText(mono.txtRewardTip, 2123, currentTip, WndItemRewardMono.GetName(info));

            mono.goRewardTip.transform.localPosition = Vector3.up * -40;
            mono.goRewardTip.transform.DOLocalMove(Vector3.up * 60, 0.5f);
        }
    }

    /// <summary>
    /// Takes the first tipped row, in lstTip order, whose lower edge lies below the scroll view's
    /// lower edge at minus half its height in its local space, and shows its tip. If none
    /// qualifies, target stays 0 and the tip hides.
    /// </summary>
    void GridRewardOnValueChanged(Vector2 vector)
    {
        int target = 0;
        foreach (var index in lstTip)
        {
            RectTransform rt = GetRewardItem(index).transform as RectTransform;
            var point = GetWorldPointInWidget(mono.scrollReward.transform as RectTransform, rt);
            if (point.y - rt.rect.height * 0.5f < (mono.scrollReward.transform as RectTransform).rect.height * (-0.5f))
            {
                target = index;
                break;
            }


        }

        RefreshRewardTip(target);
    }

    void RewardTipOnClick(object obj)
    {
        // Scrolls the reward list over half a second to the row of the shown tip.
        WndItemSPRewardMono ui = GetRewardItem(currentTip);
        MoveToItem(mono.scrollReward, ui.transform as RectTransform, 0.5f, false);
    }

    /// <summary>
    /// Takes the distance from the target's center to the viewport's center in the scroll rect's
    /// space and divides it by the scrollable range, content size minus viewport size. For example,
    /// with content 2000 high, viewport 500 and the target 300 below the viewport's center,
    /// offset.y is 300 and 300 / 1500 = 0.2. The new y is then the current one minus 0.2, clamped
    /// to 0..1.
    /// </summary>
    void MoveToItem(ScrollRect scrollRect, RectTransform target, float moveTime,bool toTop)
    {
        RectTransform scrollTr = scrollRect.transform as RectTransform;
        RectTransform viewport = scrollRect.viewport;
        RectTransform content = scrollRect.content;

        // 计算目标相对于rect的为止
        Vector3 targetInWidget = GetWorldPointInWidget(scrollTr, target);
        Vector3 offset = GetWorldPointInWidget(scrollTr, viewport) - targetInWidget;
        offset.z = 0;
        
        if (toTop)
        {
            // Shifts by half the height difference so the target's top edge meets the viewport's
            // top instead of the centers meeting.
            offset += Vector3.up * (viewport.rect.height - target.rect.height) * 0.5f;
        }

        Vector2 screenPoint = new Vector2(offset.x / (content.rect.width - viewport.rect.width), offset.y / (content.rect.height - viewport.rect.height));
        // Zero range with zero offset gives NaN, which keeps the current position on that axis.
        if (float.IsNaN(screenPoint.x))
            screenPoint.x = scrollRect.normalizedPosition.x;
        if (float.IsNaN(screenPoint.y))
            screenPoint.y = scrollRect.normalizedPosition.y;

        // 移动方向相反
        screenPoint = scrollRect.normalizedPosition - screenPoint;
        screenPoint.x = Mathf.Clamp01(screenPoint.x);
        screenPoint.y = Mathf.Clamp01(screenPoint.y);

        if (moveTime > 0)
            DOTween.To(() => scrollRect.normalizedPosition, x => scrollRect.normalizedPosition = x, screenPoint, moveTime);
        else
            scrollRect.normalizedPosition = screenPoint;
    }

    /// <summary>
    /// Returns the center of transform's rect in widget's local space. The pivot term moves
    /// localPosition from the pivot to the rect center; for example, pivot y 1 on a 100-high rect
    /// adds -50. The point then goes through world space. It needs a parent.
    /// </summary>
    Vector3 GetWorldPointInWidget(RectTransform widget, RectTransform transform)
    {
        Vector3 pivot = new Vector3((0.5f - transform.pivot.x) * transform.rect.size.x, (0.5f - transform.pivot.y) * transform.rect.size.y, 0f);
        Vector3 localPosition = transform.localPosition + pivot;
        Vector3 pointWorld = transform.parent.TransformPoint(localPosition);
        return widget.InverseTransformPoint(pointWorld);
    }

    public void PlayTaskRewardAni(Transform start)
    {
        // Clones the hidden effect under the same parent, flies it from the claimed task's button
        // to tranFlyTo, and destroys it on arrival.
        var go = GameObject.Instantiate(mono.goRewardFx);
        go.SetActive(true);
        go.transform.SetParent(mono.goRewardFx.transform.parent);
        go.transform.localScale = Vector3.one;
        go.transform.position = start.position;
        go.transform.DOMove(mono.tranFlyTo.position, flyDuration).OnComplete(() => {
                GameObject.Destroy(go);
        });
    }

    public void PlayUnlockAni()
    {
        var go = GameObject.Instantiate(mono.goUnlockFx);
        go.SetActive(true);
        go.transform.SetParent(mono.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        // The clone is destroyed after ten seconds.
        GameObject.Destroy(go, 10);
    }
}
