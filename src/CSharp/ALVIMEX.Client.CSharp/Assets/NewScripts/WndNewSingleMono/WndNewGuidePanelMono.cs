/*
 * Holds a guide panel's countdown text and object, a close button with its label, a guide text
 * object, a title, and a tips object with its text.
 */
using TMPro;
using UnityEngine;

public partial class WndNewGuidePanelMono : BaseMono
{
    public TextMeshProUGUI TxtCountDownTime;
    public GameObject CloseBtn;
    public TextMeshProUGUI CloseBtnTxt;
    public GameObject CountDownObj;
    public GameObject GuideTxtObj;
    public TextMeshProUGUI TitleTxt;
    public GameObject TipsObj;
    public TextMeshProUGUI TipsTxt;
}
