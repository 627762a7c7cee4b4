using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one effect line of an equipment item: a skill icon for passive-skill effects and a
/// description text.
/// </summary>
public class WndItemEquipEffectMono : MonoBehaviour
{
    public Image Icon;
    public TextMeshProUGUI Text;

    public void SetData(EquipEffectData data)
    {
        // Null hides the whole row, so callers can pass null for unused rows.
        if (data == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        // Type 1 is a passive skill looked up by Value for its icon; other types hide the icon.
        if (data.Type == 1)
        {
            PassiveData skillData = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(data.Value);
            if (skillData != null)
            {
                this.Icon.sprite = CommonFunction.loadSprite(skillData.Icon_Id);
            }
            this.Icon.gameObject.SetActive(true);
        }
        else
        {
            this.Icon.gameObject.SetActive(false);
        }
        this.Text.text = data.GetDesc();
        this.gameObject.SetActive(true);
    }
}
