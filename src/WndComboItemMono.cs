using System.Collections.Generic;
using Manager;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class WndComboItemMono : BaseMono
{
    public Text Txt_Killer, Txt_Victim;

    public List<GameObject> Obj_Times;
}
