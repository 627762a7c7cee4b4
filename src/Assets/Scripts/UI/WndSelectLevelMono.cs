/*
 * Inspector references for the chapter selection window: chapter grid, info and endless panels
 * with titles and close buttons, drop grid, and item templates.
 */
using UnityEngine;
using SuperScrollView;
using UnityEngine.UI;
using TMPro;

public class WndSelectLevelMono : BaseMono
{
    public GameObject goBGMask;
    public LoopGridView gridViewCharpter;
    public RectTransform rectContent;
    /// <summary>
    /// WndSelectLevel requests grid items by this object's name.
    /// </summary>
    public WndItemCharpterMono charpterMono;

    [Space(10)]
    public GameObject goInfo;
    public GameObject goEndlessInfo;

    public TextMeshProUGUI wndTitleTxt;
    public TextMeshProUGUI infoTitleTxt;
    public TextMeshProUGUI endlessInfoTitleTxt;
    public TextMeshProUGUI endlessContentTxt;
    public Button btnInfoClose;
    public Button btnEndlessInfoClose;
    public LoopGridView gridViewDrop;
    public Transform tranContent;

    /// <summary>
    /// Template whose name WndSelectLevel uses to request drop-grid items.
    /// </summary>
    public WndItemRewardMono wndItemMono;
}
