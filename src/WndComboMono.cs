/*
 * Exposes a panel object and killer, killed and kill-name text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndComboMono : BaseMono
{
    public GameObject Obj_Panel;

    public Text Txt_Killer, Txt_Killed,Txt_KillName_Language;

}
