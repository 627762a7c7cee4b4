/*
 * Scene references for the unlock dialog's texts, close and unlock buttons and cost display.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WndSeasonPassUnlockMono : BaseMono
{
    public TextMeshProUGUI txtMenu;
    public GameObject btnClose;
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtDesc;

    public TextMeshProUGUI txtUnlockTip;
    public GameObject btnUnlock;
    public Image imgUnlockCost;
    public TextMeshProUGUI txtUnlockCost;
}
