/*
 * Shared base for passive-choice panels. It counts pending choices in _passivePoint, builds the
 * '|'-joined id strings the subclasses cache, and on close resumes the mission and time scale.
 * After the confirm panel finishes, CheckPassiveItem uses up one point and either shows a new
 * offer or hides the panel.
 */
using System.Text;
using UnityEngine;

public class SkillPanelBase : MonoBehaviour
{
    public TMPro.TextMeshProUGUI TitleTxt;
    public TMPro.TextMeshProUGUI TitleDescTxt;
    public UIPassiveItem[] ItemArr;
    public SkillConfirmPanel SkillConfirmPanel;
    protected bool _isTest;
    protected int _passivePoint = 0;

    public virtual void OnOpen(bool isTest)
    {
        _isTest = isTest;
        _passivePoint++;
    }

    /// <summary>
    /// With isNeedShow false, only a pending point is recorded. The one-argument call below binds
    /// to the virtual OnOpen(bool), because C# prefers the overload that needs no filled-in
    /// defaults.
    /// </summary>
    public void OnOpen(bool isTest = false, bool isNeedShow = true)
    {
        if (isNeedShow)
        {
            OnOpen(isTest);
            return;
        }
        _isTest = isTest;
        _passivePoint++;
    }

    public virtual PassiveData[] GetPassives(int resultCount = 3)
    {
        return null;
    }

    public PassiveData[] GetRandomPassives(int resultCount = 3)
    {
        return BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetRandomPassives(GameModeManager.Instance.UIFightBase.CustomDic,
            resultCount);
    }


    /// <summary>
    /// Ids "1", "2" and "3" give "1|2|3"; an empty array gives an empty string.
    /// </summary>
    public string GetChoosenStr(PassiveData[] passives)
    {
        var length = passives.Length;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < length; i++)
        {
            sb.Append(passives[i].Id);
            if (i < length - 1)
            {
                sb.Append("|");
            }
        }

        return sb.ToString();
    }

    public virtual void Close()
    {
        GameModeManager.Instance.GameMode.SetModeState(GameModeBase.ModeState.MissionStart);
        Time.timeScale = 1f;
        gameObject.SetActive(false);
    }


    public virtual void CheckPassiveItem()
    {
        _passivePoint--;
        if (_passivePoint > 0)
        {
            ShowItem(true);
        }
        else
        {
            ShowItem(false);
        }
    }

    public virtual void ShowItem(bool isShow)
    {
    }
}
