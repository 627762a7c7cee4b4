/*
 * Editor-set id, value and text targets for one odds row, read by WndNewChanceItem.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndNewChanceItemMono : BaseMono
{
    public int itemId;
    public int itemValue;
    public TextMeshProUGUI txtItemName;
    public TextMeshProUGUI txtItemValue;
}
