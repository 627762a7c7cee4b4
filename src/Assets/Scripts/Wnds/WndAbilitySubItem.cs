/*
 * One skill entry. It shows the passive's name and icon, or a "? ? ?" placeholder when locked.
 * Clicking it opens a detail panel on the ability window singleton.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using TMPro;

public class WndAbilitySubItem : MonoBehaviour
{
    public TextMeshProUGUI SkillName;
    public Image Icon;

    public GameObject Empty;

    /// <summary>
    /// The lock state is kept in a field, so the click handler reads the value from the latest
    /// SetData call.
    /// </summary>
    bool _isLock;
    public void SetData(PassiveData passive, string learnSkill, bool isLock = true)
    {
        _isLock = isLock;
        if (!_isLock)
        {
            SkillName.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetName(passive);
            Icon.transform.parent.gameObject.SetActive(true);
            Icon.sprite = CommonFunction.loadSprite(passive.Icon_Id);
            Empty.SetActive(false);
        }
        else
        {
            SkillName.text = "? ? ?";
            Icon.transform.parent.gameObject.SetActive(false);
            Empty.SetActive(true);
        }
        //绑定详细
        CommonFunction.SetButtonClick(gameObject, (GameObject go) =>
        {
            // A non-empty learnSkill string means the skill has a recipe, so the recipe panel
            // opens. Otherwise the plain passive detail panel opens.
            if (!string.IsNullOrEmpty(learnSkill))
            {
                 BaseWndSingleton<WndAbility, WndAbilityMono>.Instance.mono.AbilityDetailPanel.gameObject.SetActive(true);
                 BaseWndSingleton<WndAbility, WndAbilityMono>.Instance.mono.AbilityDetailPanel.RefreshData(passive, learnSkill, _isLock);
            }
            else
            {
                BaseWndSingleton<WndAbility, WndAbilityMono>.Instance.mono.PassiveDetailPanel.gameObject.SetActive(true);
                BaseWndSingleton<WndAbility, WndAbilityMono>.Instance.mono.PassiveDetailPanel.RefreshData(passive, _isLock);
            }

        });
    }
}
