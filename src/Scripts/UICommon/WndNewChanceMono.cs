/*
 * Inspector references for the odds window: its close button, its title text, and the six row
 * monos that WndNewChance wraps one-to-one in OnInit.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndNewChanceMono : BaseMono
{
    public GameObject btnClose;
    public TextMeshProUGUI txtTitle;
    public WndNewChanceItemMono item_1;
    public WndNewChanceItemMono item_2;
    public WndNewChanceItemMono item_3;
    public WndNewChanceItemMono item_4;
    public WndNewChanceItemMono item_5;
    public WndNewChanceItemMono item_6;
}
