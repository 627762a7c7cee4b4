/*
 * Exposes killer and victim text fields and the Obj_Times GameObject list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WndComboItemMono : BaseMono
{
    public Text Txt_Killer, Txt_Victim;

    public List<GameObject> Obj_Times;
}
