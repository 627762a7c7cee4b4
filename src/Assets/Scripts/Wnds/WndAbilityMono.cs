/*
 * Inspector references for the ability window: title text, grid and cell prefab, two section
 * headers, close button and two detail panels.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;



public class WndAbilityMono :BaseMono
{
    public TextMeshProUGUI txtTitle;

    public Transform GridTrans;
    public GameObject ItemPrefab;

    [SerializeField]
    public AbilityTitle Title1;
    [SerializeField]
    public AbilityTitle Title2;


    public GameObject CloseBtn;
    public WndAbilityDetail AbilityDetailPanel;
    public WndPassiveDetail PassiveDetailPanel;
    
}
