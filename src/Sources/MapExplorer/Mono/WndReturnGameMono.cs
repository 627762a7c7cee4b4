/*
 * View references for WndReturnGame: the description, the button labels and both buttons.
 */
using TMPro;
using UnityEngine;

public class WndReturnGameMono : BaseMono
{
    public TextMeshProUGUI DescTxt;
    public TextMeshProUGUI BtnOKTxt;
    public TextMeshProUGUI BtnCancelTxt;
    public GameObject BtnOk;
    public GameObject BtnCancel;
}
