/*
 * One ingredient cell in the recipe panel. When learned it shows the passive's name and icon;
 * otherwise it shows a "? ? ?" name with the icon parent hidden and the Empty marker shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using TMPro;

public class WndAbilityDetailItem : MonoBehaviour
{
    public TextMeshProUGUI SkillName;
    public Image Icon;
    public GameObject IconParent;
    public GameObject Empty;

    /// <summary>
    /// The unlearned branch leaves Icon.sprite unchanged; only its parent is hidden.
    /// </summary>
    public void SetData(PassiveData passive, bool hasLearn = true)
    {
        if (hasLearn)
        {
            SkillName.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetName(passive);
            Icon.sprite = CommonFunction.loadSprite(passive.Icon_Id);
            Empty.SetActive(false);
            IconParent.SetActive(true);
        }
        else
        {
            Empty.SetActive(true);
            SkillName.text = "? ? ?";
            IconParent.SetActive(false);
        }
    }
}
