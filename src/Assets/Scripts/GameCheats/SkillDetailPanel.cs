/*
 * Shows the name, formatted description and icon of one passive, then starts the HudText display
 * on this object. UIFightBase.AddDic opens it for each newly combined skill.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkillDetailPanel : MonoBehaviour
{
    public TextMeshProUGUI NameTxt;
    public TextMeshProUGUI DescTxt;
    public GameObject[] ImageBgs;
    public Image Icon;

    public void OnOpen(PassiveData dt)
    {
        gameObject.SetActive(true);
        NameTxt.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetName(dt);
        DescTxt.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetDesc(dt, BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance
            .GetDescValue( dt.Type,dt.Value,dt.Value2).ToArray());
        Icon.sprite = CommonFunction.loadSprite(dt.Icon_Id);
        GetComponent<HudText>().Show();
    }
}
