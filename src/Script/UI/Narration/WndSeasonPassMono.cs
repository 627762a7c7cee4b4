/*
 * Holds the season pass window's scene references, grouped under inspector headers, which
 * WndSeasonPass reads through its mono. Opening through OpenAsMdiWnd also opens the controller and
 * registers both scroll views with ScrollRepeater.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WndSeasonPassMono : BaseMono
{
    public TextMeshProUGUI txtTitle;

    [Header("关闭按钮")]
    public GameObject goClose;
    public TextMeshProUGUI txtClose;

    [Header("购买按钮")]
    public GameObject goPurchase;
    public TextMeshProUGUI txtName;
    public GameObject goPurchaseTip;
    public TextMeshProUGUI txtPurchase;

    [Header("倒计时")]
    public TextMeshProUGUI txtCountdown;

    [Header("经验条")]
    public TextMeshProUGUI txtPoint;
    public Slider sliderExp;
    public TextMeshProUGUI txtProgress;
    public TextMeshProUGUI txtLevel;

    [Header("选项卡")]
    public Toggle toggleTask;
    public TextMeshProUGUI txtTask;
    public Toggle toggleReward;
    public TextMeshProUGUI txtReward;
    public GameObject goRedPoint;

    [Header("数据容器")]
    public ScrollRect scrollTask;
    /// <summary>
    /// Template cloned for task rows, and also shown as the special task row.
    /// </summary>
    public WndItemSPTaskMono wndItemSPTaskMono;
    public ScrollRect scrollReward;
    /// <summary>
    /// Fixed first reward row. The second row is also the template cloned for further rows.
    /// </summary>
    public WndItemSPRewardMono wndItemSPRewardMono1;
    public WndItemSPRewardMono wndItemSPRewardMono2;

    [Header("奖励提示")]
    public GameObject goRewardTip;
    public WndItemRewardMono wndItemRewardTip;
    public TextMeshProUGUI txtRewardTip;

    [Header("UI特效")]
    public GameObject goRewardFx;
    public Transform tranFlyTo;
    public GameObject goUnlockFx;

    public override void OpenAsMdiWnd()
    {
        base.OpenAsMdiWnd();
        WndSeasonPass.Instance.OnOpen();
        ScrollRepeater.RegistOnDrag(this, scrollTask, false);
        ScrollRepeater.RegistOnDrag(this, scrollReward, false);
    }
}
