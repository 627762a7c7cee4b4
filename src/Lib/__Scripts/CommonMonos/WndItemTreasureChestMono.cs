/*
 * Holds the inspector references that WndItemTreasureChest drives: title, description, reward and
 * remaining-count labels; a cost button with icon; an ad button with free-count tip; a cooldown
 * mask with countdown; and a guarantee label.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WndItemTreasureChestMono : MonoBehaviour
{
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtDesc;
    public TextMeshProUGUI txtGet;
    public TextMeshProUGUI txtResidual;

    [Space(20)] //按钮开启
    public GameObject goBtnOpen;
    public TextMeshProUGUI txtOpen;
    public Image imgCost;
    public TextMeshProUGUI txtCost;

    [Space(20)] //广告和免费开启
    public GameObject goBtnAdOpen;
    public TextMeshProUGUI txtAdOpen;
    public GameObject goTipFree;
    public TextMeshProUGUI txtTipFree;

    [Space(20)] //广告冷却时间
    public GameObject goCountDownMask;
    public TextMeshProUGUI txtCountDown;

    [Space(20)]
    public TextMeshProUGUI txtGuarant;
}
