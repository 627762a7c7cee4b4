/*
 * One row in the pause menu showing a learned passive: its name, "Lv.N", a text colour and a
 * background chosen by level, each capped at 5. Level 7 uses colour 5 and "Quality_4", and level 1
 * uses colour 1 and "Quality_0".
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndLearnPassiveItem : MonoBehaviour
{
    public Image Icon;
    public Image IconBg;
    public TextMeshProUGUI Text;
    public TextMeshProUGUI LevelTxt;

    public void RefreshData(PassiveData data, int level)
    {
        Text.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetName(data);
        LevelTxt.text = "Lv." + level;
        if (level == 1)
        {
            LevelTxt.color = CommonFunction.GetQualityColor(1);
            Text.color = CommonFunction.GetQualityColor(1);
        }
        else
        {
            LevelTxt.color = CommonFunction.GetQualityColor(Mathf.Min(5, level));
            Text.color = CommonFunction.GetQualityColor(Mathf.Min(5, level));
        }


        CommonFunction.SetIcon(Icon, data.Icon_Id);
        // Clamped to 1–5 and then shifted down by one, so the background names run from
        // "Quality_0" to "Quality_4".
        CommonFunction.SetIcon(IconBg, "Quality_" + (Mathf.Clamp(level, 1, 5) - 1));
    }
}
