/*
 * Fills one reward slot in the UI from a RewardData row or an EquipData row, and can add a glow
 * effect behind it. SetData picks the icon, name, count, quality frame and level text for each
 * reward type. It also records a quality value in m_quality and the amount in Num. AttachFx reads
 * m_quality to choose the glow prefab, so it should be called after SetData or SetEquipData.
 * GetName resolves only the display name, with no UI, and its name rules differ slightly from
 * SetData's for some reward types.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WndItemRewardMono : MonoBehaviour
{
    public Image imgQuality;
    public Image imgIcon;
    public Image imgType;
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtNum;
    public TextMeshProUGUI txtDesc;
    public TextMeshProUGUI txtLv;

    /// <summary>
    /// Amount the slot shows. It is 1 for equipment and chests, and the parsed amount plus addCount
    /// for counted rewards.
    /// </summary>
    public int Num { get; private set; }

    /// <summary>
    /// Glow instance created by AttachFx and parented under this slot. SetData and the next
    /// AttachFx call destroy it.
    /// </summary>
    private GameObject m_goFx;


    /// <summary>
    /// chestReward switches to the framed chest layout: it shows quality frames and currency names
    /// and hides the equipment level. addCount is added to the parsed amount, so a Gold param of
    /// "100" with addCount 20 shows "x120".
    /// </summary>
    public void SetData(RewardData data, bool chestReward = false, int addCount = 0)
    {
        // Drops any glow from earlier data, because the new reward may have a different quality.
        Destroy(m_goFx);
        if (imgIcon)
        {
            // Several branches lift the icon 10 units. Resetting it first keeps a reused slot from
            // keeping that offset when it shows a reward that is not lifted.
            imgIcon.transform.localPosition = Vector3.zero;
        }
        RewardType type = (RewardType)data.RewardType;
        switch (type)
        {
            case RewardType.Equip:
                {
                    // For equipment, RewardParam is a single equipment id.
                    EquipData info = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(ValueParseTool.ToInt(data.RewardParam));
                    if (info == null)
                    {
                        // An unknown equipment id hides the whole slot and returns early. Num and
                        // m_quality then keep their previous values.
                        gameObject.SetActive(false);
                        return;
                    }
                    CommonFunction.SetText(txtName, info.Name_Local);
                    CommonFunction.SetColor(txtName, CommonFunction.GetQualityColor(info.Quality));
                    CommonFunction.SetText(txtNum, string.Empty);
                    // The chestReward flag picks which frame variant GetQualityImgName returns.
                    CommonFunction.SetIcon(imgQuality, CommonFunction.GetQualityImgName(info.Quality, chestReward));
                    CommonFunction.SetIcon(imgIcon, info.IconName);
                    CommonFunction.SetIcon(imgType, CommonFunction.GetEquipTypeIcon(info.EquipType));
                    CommonFunction.SetText(txtDesc, info.Desc_Local);
                    CommonFunction.SetText(txtLv, chestReward ? string.Empty : "Lv.1");

                    // A positive quality makes AttachFx use the quality-specific glow instead of
                    // the currency glow.
                    m_quality = info.Quality;
                    Num = 1;
                }
                break;
            case RewardType.Gold:
                {
                    // Gold shows its name only in chest layout. Outside it, the slot shows just
                    // the icon and the "x" count.
                    CommonFunction.SetText(txtName, chestReward ? BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2013) : "");
                    Num = ValueParseTool.ToInt(data.RewardParam) + addCount;
                    CommonFunction.SetText(txtNum, "x" + Num);
                    CommonFunction.SetColor(txtName, Color.white);
                    // An empty icon name is passed here when the layout is not a chest reward.
                    CommonFunction.SetIcon(imgQuality, chestReward ? "Quality_Gold" : "");
                    CommonFunction.SetIcon(imgIcon, "Icon_Gold");
                    if (imgIcon)
                    {
                        imgIcon.transform.localPosition = Vector3.up * 10;
                    }
                    CommonFunction.SetIcon(imgType, string.Empty);
                    CommonFunction.SetText(txtDesc, string.Empty);
                    CommonFunction.SetText(txtLv, string.Empty);

                    // 0 makes AttachFx choose the currency glow.
                    m_quality = 0;
                }
                break;
            case RewardType.Diamond:
                {
                    // Diamond follows the same layout as Gold, with its own language entry and
                    // icons.
                    CommonFunction.SetText(txtName, chestReward ? BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1054) : "");
                    Num = ValueParseTool.ToInt(data.RewardParam) + addCount;
                    CommonFunction.SetText(txtNum, "x" + Num);
                    CommonFunction.SetColor(txtName, Color.white);
                    CommonFunction.SetIcon(imgQuality, chestReward ? "Quality_Diamond" : "");
                    CommonFunction.SetIcon(imgIcon, "Icon_Diamond");
                    if (imgIcon)
                    {
                        imgIcon.transform.localPosition = Vector3.up * 10;
                    }
                    CommonFunction.SetIcon(imgType, string.Empty);
                    CommonFunction.SetText(txtDesc, string.Empty);
                    CommonFunction.SetText(txtLv, string.Empty);

                    m_quality = 0;
                }
                break;
            case RewardType.Energy:
                {
                    // Energy always shows its name, tinted with the quality-2 color, unlike Gold
                    // and Diamond.
                    CommonFunction.SetText(txtName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2045));
                    CommonFunction.SetColor(txtName, CommonFunction.GetQualityColor(2));
                    Num = ValueParseTool.ToInt(data.RewardParam) + addCount;
                    CommonFunction.SetText(txtNum, "x" + Num);
                    CommonFunction.SetIcon(imgQuality, chestReward ? "Quality_Normal" : "");
                    CommonFunction.SetIcon(imgIcon, "Icon_Energy");
                    if (imgIcon)
                    {
                        imgIcon.transform.localPosition = Vector3.up * 10;
                    }
                    CommonFunction.SetIcon(imgType, string.Empty);
                    CommonFunction.SetText(txtDesc, string.Empty);
                    CommonFunction.SetText(txtLv, string.Empty);

                    m_quality = 0;
                }
                break;
            // Key rewards show their name with fixed quality colors (4 and 5) and keep the icon at
            // its reset position.
            case RewardType.Key_1:
                {
                    CommonFunction.SetText(txtName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2046));
                    CommonFunction.SetColor(txtName, CommonFunction.GetQualityColor(4));
                    Num = ValueParseTool.ToInt(data.RewardParam) + addCount;
                    CommonFunction.SetText(txtNum, "x" + Num);
                    CommonFunction.SetIcon(imgQuality, chestReward ? "Quality_Normal" : "");
                    CommonFunction.SetIcon(imgIcon, "Icon_Key_1");
                    CommonFunction.SetIcon(imgType, string.Empty);
                    CommonFunction.SetText(txtDesc, string.Empty);
                    CommonFunction.SetText(txtLv, string.Empty);

                    m_quality = 0;
                }
                break;
            case RewardType.Key_2:
                {
                    CommonFunction.SetText(txtName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2047));
                    CommonFunction.SetColor(txtName, CommonFunction.GetQualityColor(5));
                    Num = ValueParseTool.ToInt(data.RewardParam) + addCount;
                    CommonFunction.SetText(txtNum, "x" + Num);
                    CommonFunction.SetIcon(imgQuality, chestReward ? "Quality_Normal" : "");
                    CommonFunction.SetIcon(imgIcon, "Icon_Key_2");
                    CommonFunction.SetIcon(imgType, string.Empty);
                    CommonFunction.SetText(txtDesc, string.Empty);
                    CommonFunction.SetText(txtLv, string.Empty);

                    m_quality = 0;
                }
                break;
            case RewardType.Item:
            case RewardType.Chest:
                {
                    // RewardParam is "id_count", so "3001_5" gives id 3001 and count 5. A Chest
                    // only reads the id, but an Item also needs the second part.
                    int[] paramArray = ValueParseTool.ToInts(data.RewardParam, '_');
                    EquipData info = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(paramArray[0]);
                    // Name priority: a positive data.Name language id, then the equipment name,
                    // then an empty string.
                    CommonFunction.SetText(txtName, data.Name > 0 ? BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(data.Name) : info!=null? info.Name_Local:"");
                    CommonFunction.SetText(txtDesc, info != null ? info.Desc_Local : string.Empty);
                    // Quality 1 is the fallback color when the id matches no equipment.
                    CommonFunction.SetColor(txtName, CommonFunction.GetQualityColor(info!=null? info.Quality : 1));
                    // An Item uses the parsed count plus addCount. A Chest always counts as 1.
                    Num = (data.RewardType == (int)RewardType.Item) ? paramArray[1] + addCount : 1;
                    // A count of 1 shows no "x" text.
                    CommonFunction.SetText(txtNum, Num > 1 ? "x" + Num : string.Empty);
                    CommonFunction.SetIcon(imgQuality, chestReward ? "Quality_Normal" : "");
                    // A non-empty data.Icon overrides the equipment's icon.
                    CommonFunction.SetIcon(imgIcon, !string.IsNullOrEmpty(data.Icon) ? data.Icon : info!=null? info.IconName:"");
                    if (imgIcon && data.RewardType == (int)RewardType.Item)
                    {
                        imgIcon.transform.localPosition = Vector3.up * 10;
                    }
                    CommonFunction.SetIcon(imgType, string.Empty);
                    CommonFunction.SetText(txtLv, string.Empty);

                    m_quality = 0;
                }
                break;
            case RewardType.Skill:
                {
                    // For a skill, RewardParam is passed straight to the passive table lookup.
                    // This branch sets only the name and icon, and leaves Num and m_quality as
                    // they were.
                    PassiveData info = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(data.RewardParam);
                    CommonFunction.SetText(txtName, BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetName(info));
                    CommonFunction.SetIcon(imgIcon, info.Icon_Id);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows an EquipData directly without a RewardData. noLv plays the role of chestReward: it
    /// picks the frame variant and hides "Lv.1". It does not touch txtDesc, Num or the existing
    /// glow.
    /// </summary>
    public void SetEquipData(EquipData equip, bool noLv = true)
    {
        CommonFunction.SetText(txtName, equip.Name_Local);
        CommonFunction.SetColor(txtName, CommonFunction.GetQualityColor(equip.Quality));
        CommonFunction.SetText(txtNum, string.Empty);
        CommonFunction.SetIcon(imgQuality, CommonFunction.GetQualityImgName(equip.Quality, noLv));
        CommonFunction.SetIcon(imgIcon, equip.IconName);
        CommonFunction.SetIcon(imgType, CommonFunction.GetEquipTypeIcon(equip.EquipType));
        CommonFunction.SetText(txtLv, noLv ? string.Empty : "Lv.1");

        m_quality = equip.Quality;
    }

    /// <summary>
    /// -1 until some data is set. Values of 0 or below all map to the currency glow.
    /// </summary>
    int m_quality = -1;
    /// <summary>
    /// scale above 0 multiplies every child particle system's start size, so 0.5 halves it. 0 or
    /// less leaves the prefab's sizes as they are.
    /// </summary>
    public void AttachFx(float scale = 0)
    {
        string str;
        if (m_quality <= 0)
        {
            str = "Quality_glow_Currency";
        }
        else
        {
            // Turns the frame sprite name into the glow prefab name by renaming the prefix, so a
            // name like Quality_X becomes Quality_glow_X.
            str = CommonFunction.GetQualityImgName(m_quality, false).Replace("Quality_", "Quality_glow_");
        }
        
        // Loads the prefab from Resources/Effect/UI. If it is not found, the method returns and
        // leaves any current glow in place.
        GameObject go = Resources.Load("Effect/UI/" + str) as GameObject;
        if (go == null)
        {
            return;
        }
        if (m_goFx)
        {
            Destroy(m_goFx);
        }
        m_goFx = Instantiate(go);
        if (scale > 0)
        {
            ParticleSystem[] pss = m_goFx.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < pss.Length; i++)
            {
                ParticleSystem.MainModule ePMP = pss[i].main;
                ePMP.startSizeMultiplier *= scale;
            }
        }
        m_goFx.transform.SetParent(transform);
        // As the first sibling it is drawn before the slot's other children, so it sits behind the
        // frame and icon.
        m_goFx.transform.SetAsFirstSibling();
        m_goFx.transform.position = transform.position;
        // Resets the local scale to 1 after parenting.
        m_goFx.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Returns a display name only. Gold and Diamond always return their language text here, while
    /// SetData shows it only in chest layout. Item and Chest ignore data.Name and use the equipment
    /// name. Skill and any other type fall through to an empty string.
    /// </summary>
    public static string GetName(RewardData data)
    {
        RewardType type = (RewardType)data.RewardType;
        switch (type)
        {
            case RewardType.Equip:
                {
                    EquipData info = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(ValueParseTool.ToInt(data.RewardParam));
                    return info!=null? info.Name_Local:"";
                }
            case RewardType.Gold:
                {
                    return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2013);
                }
            case RewardType.Diamond:
                {
                    return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1054);
                }
            case RewardType.Energy:
                {
                    return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2045);
                }
            case RewardType.Key_1:
                {
                    return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2046);
                }
            case RewardType.Key_2:
                {
                    return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2047);
                }
            case RewardType.Item:
                {
                    int[] paramArray = ValueParseTool.ToInts(data.RewardParam, '_');
                    EquipData info = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(paramArray[0]);
                    return info!=null? info.Name_Local:"";
                }
            case RewardType.Chest:
                {
                    int[] paramArray = ValueParseTool.ToInts(data.RewardParam, '_');
                    EquipData info = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(paramArray[0]);
                    return info!=null? info.Name_Local:"";
                }
            default:
                break;
        }
        return string.Empty;
    }
}
