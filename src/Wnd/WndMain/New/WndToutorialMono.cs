/*
 * References that WndToutorial fills: the title and tip texts and the chest and equip guides.
 */
using TMPro;
using UnityEngine;

public class WndToutorialMono : BaseMono
{
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtTip;
    public GameObject goChest;
    public GameObject goEquip;
}
