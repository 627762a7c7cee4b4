/*
 * Holds the scene references for the equipment combine window: close and combine buttons, title
 * and description text, the combine slot widgets, the gold and material return display, and the
 * scrolling grid with its cell template.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using UnityEngine.EventSystems;
using TMPro;
using SuperScrollView;
public class WndNewEquipCombineMono : BaseMono
{
    public GameObject btnClose;
    public TextMeshProUGUI txtTitle;
    [Space]
    public WndNewEquipItemMono[] combineItems;
    public GameObject btnCombine;
    public TextMeshProUGUI txtCombine;
    [Space]
    public TextMeshProUGUI txtDesc;
    public GameObject goMaterial;
    
    public Image imgGold;
    public TextMeshProUGUI txtGold;
    public Image imgMaterial;
    public TextMeshProUGUI txtMaterial;
    [Space]
    public LoopGridView LoopScrollView;
    public WndItemBagMono wndItem;
}
