/*
 * Shows one talent slot. The talent's current level comes from BasePrefData<TalentData>, and the
 * texts are filled only when that level is above 0; otherwise the slot is cleared and its icon
 * grayed. A click callback can be attached that receives the talent ID.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndItemTalent : MonoBehaviour
{
    public Image imgQuality;   
    public Image imgIcon;
    public TextMeshProUGUI txtLv;
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtDesc;
    public GameObject goMask;

    /// <summary>
    /// Write-only. True shows goMask and false hides it. Without a mask assigned it does nothing.
    /// </summary>
    public bool Selected
    {
        set
        {
            if (goMask)
            {
                goMask.SetActive(value);
            }        
        }
    }
    public void SetData(TalentEffectData data, System.Action<object> callback = null)
    {
        var info = BasePrefData<TalentData>.Instance.GetInfo(data.ID);
        // A missing record and a level of 0 are both treated as not yet learned.
        if (info != null && info.Level > 0)
        {
            CommonFunction.SetText(txtName, data.GetName());
            CommonFunction.SetText(txtDesc, data.GetDescriptionByLevel(info.Level));
            CommonFunction.SetText(txtLv, string.Format("Lv.{0}", info.Level));
            // Sets txtLv.color directly, so txtLv must be assigned on this path.
            txtLv.color = CommonFunction.GetQualityColor(data.Quality);
            CommonFunction.SetGray(imgIcon.gameObject, false);
        }
        else
        {
            CommonFunction.SetText(txtName, string.Empty);
            CommonFunction.SetText(txtDesc, string.Empty);
            CommonFunction.SetText(txtLv, string.Empty);
            CommonFunction.SetGray(imgIcon.gameObject, true);
        }
        // The callback gets data.ID as its argument. Without a callback, no click handler is
        // registered here.
        if (callback != null)
            ClickEventListener.Get(imgIcon.gameObject).RegistOnClick(callback, data.ID);
    }

    /// <summary>
    /// Looks the talent up by id and shows it with no click callback.
    /// </summary>
    public void SetData(int id)
    {
        this.SetData(BaseRefDataSingleton<RefTalentEffectList, TalentEffectData>.Instance.Get(id));
    }
}
