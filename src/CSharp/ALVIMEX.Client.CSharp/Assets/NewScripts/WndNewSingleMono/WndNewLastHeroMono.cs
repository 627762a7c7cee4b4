/*
 * Holds a dialog's close, OK and cancel buttons, plus a hero's icon, name and level displays.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class WndNewLastHeroMono : BaseMono
{
    public GameObject objClose;
    
    public GameObject btnOK;
    public GameObject btnCancel;
    
    public Image imgHeroIcon;
    public TextMeshProUGUI txtHeroName;
    public TextMeshProUGUI txtHeroLvl;
}
