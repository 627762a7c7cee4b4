/*
 * View references read by WndPassReward: the close button and titles, the level scroll view, and
 * the reward grid. The grid's rewardMono is both the first reward slot and the template for
 * clones. The remaining fields are the normal, ad and IAP claim controls.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndPassRewardMono : BaseMono
{
    public GameObject btnClose;
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtDesc;

    [Space]
    public RectTransform rectContent;
    public WndItemLevelMono wndItemMono;
    public ScrollView scrollView;

    [Space]
    public TextMeshProUGUI txtReward;
    public Transform tranRewardGird;
    public WndItemRewardMono rewardMono;

    [Space]
    public TextMeshProUGUI txtRecvTip;
    public GameObject goRecv;
    public Button btnRecv;
    public TextMeshProUGUI txtRecv;
    public Button btnAdRecv;
    public TextMeshProUGUI txtAdRecv;
    public GameObject goRecv_IAP;
    public TextMeshProUGUI txtRecv_IAP;
}
