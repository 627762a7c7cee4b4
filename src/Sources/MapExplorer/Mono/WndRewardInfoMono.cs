/*
 * View references for WndRewardInfo. Reward slots are placed under the parent of wndItemReward,
 * and goBtn holds the claim buttons.
 */
using TMPro;
using UnityEngine;

public class WndRewardInfoMono : BaseMono
{
    public TextMeshProUGUI txtTitle;
    public GameObject btnClose;
    public TextMeshProUGUI txtTip;
    public WndItemRewardMono wndItemReward;
    public GameObject goBtn;
    public GameObject btnAdRecv;
    public TextMeshProUGUI txtAdRecv;
    public GameObject btnRecv;
    public TextMeshProUGUI txtRecv;
    public GameObject goSpace;
}
