/*
 * Confirms one chosen passive at a time and grants it to the local player, either by a normal
 * claim or, after a reward video, with extra stacks. Opening with a list steps through it by
 * _index, and each Close moves on to the next entry. After the last entry the panel hides, asks
 * its owning panel to check for further pending choices, and runs any one-shot close callback.
 * Picks opened from the endless panel are also appended to a persisted JSON record.
 */
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkillConfirmPanel : MonoBehaviour
{
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI NameTxt;
    public TextMeshProUGUI DescTxt;
    public GameObject NormalGetBtn;
    public GameObject VideoBtn;
    public Image Icon;
    public Image QualityIcon;
    

    public TextMeshProUGUI Language_Get;
    public TextMeshProUGUI Language_Video;
    public TextMeshProUGUI Language_VideoDesc;

    private PassiveData _curDt;
    private List<PassiveData> _dts = new List<PassiveData>();
    private int _index;
    private SkillPanelBase _panel;
    private Callback _closeCallBack;

    private void OnEnable()
    {
        txtTitle.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2095);
    }

    /// <summary>
    /// dts must hold at least one entry, because the first is shown at once. The list is stored by
    /// reference, and Close later clears it.
    /// </summary>
    public void OnOpen(SkillPanelBase panel, List<PassiveData> dts, int curPage = 1)
    {
        _panel = panel;
        _dts = dts;
        _index = 0;
        OnOpen(_panel, dts[_index]);
        
        if(panel is NineSkillsPanel)
        {
            SaveEndlessHaveChoosen(curPage,dts.ToArray());
        }
    }

    /// <summary>
    /// Appends ids to the saved record's '|'-joined list: saved Passives "1|2" plus new ids "3" and
    /// "4" gives "1|2|3|4". A curPage of -1 leaves the saved Level unchanged.
    /// </summary>
    public void SaveEndlessHaveChoosen(int curPage ,params PassiveData[] passives)
    {
        int length = passives.Length;

        StringBuilder sb = new StringBuilder();

        SkillChooseData sc = new SkillChooseData();
        if (!string.IsNullOrEmpty(GameDataManager.EndlessHaveChoosen))
        {
            sc = JsonUtility.FromJson<SkillChooseData>(GameDataManager.EndlessHaveChoosen);
            
            sb.Append(sc.Passives);
            sb.Append("|");
        }
        
        for (int i = 0; i < length; i++)
        {
            sb.Append(passives[i].Id);
            if (i < length - 1)
            {
                sb.Append("|");
            }
        }

        if (curPage!=-1)
        {
            sc.Level = curPage;
        }

        sc.Passives = sb.ToString();
        GameDataManager.EndlessHaveChoosen = JsonUtility.ToJson(sc);
    }

    /// <summary>
    /// Shows one passive without touching _index or _dts, so a queue opened earlier keeps its
    /// position.
    /// </summary>
    public void OnOpen(SkillPanelBase panel, PassiveData dt)
    {
        _panel = panel;
        _curDt = dt;
        gameObject.SetActive(true);
        NameTxt.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetName(_curDt);
        DescTxt.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetDesc(_curDt,BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance
            .GetDescValue( _curDt.Type,_curDt.Value,_curDt.Value2).ToArray() );
        Icon.sprite = CommonFunction.loadSprite(_curDt.Icon_Id);
        CommonFunction.SetButtonClick(NormalGetBtn, OnClick);
        CommonFunction.SetButtonClick(VideoBtn, OnVideoClick);

        Language_Get.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2071);
        Language_Video.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2072);
        Language_VideoDesc.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2073);

        VideoBtn.SetActive(_curDt.IsProperty==1);
    }

    /// <summary>
    /// With no owning panel, Close skips CheckPassiveItem and only runs the callback.
    /// </summary>
    public void OpenByOtherPanel(PassiveData dt, Callback closeCallBack)
    {
        _closeCallBack = closeCallBack;
        _panel = null;
        _curDt = dt;
        gameObject.SetActive(true);
        NameTxt.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetName(_curDt);
        DescTxt.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetDesc(_curDt,BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance
            .GetDescValue( _curDt.Type,_curDt.Value,_curDt.Value2).ToArray() );
        Icon.sprite = CommonFunction.loadSprite(_curDt.Icon_Id);
        CommonFunction.SetButtonClick(NormalGetBtn, OnClick);
        CommonFunction.SetButtonClick(VideoBtn, OnVideoClick);

        Language_Get.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2071);
        Language_Video.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2072);
        Language_VideoDesc.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2073);

        VideoBtn.SetActive(_curDt.IsProperty==1);
    }

    public void OnClick(GameObject go)
    {
        // Grants one stack more than the count GetEquipPassiveSkill returns for this id. If it
        // returns 2, the skill is sent three times and recorded three times.
        int addCount = PlayerCtrl.LocalPlayerInstance.ppData.GetEquipPassiveSkill(_curDt.Id) + 1;
        for (int i = 0; i < addCount; ++i)
        {
            PlayerCtrl.LocalPlayerInstance.RPC_SetPassiveSkillIdList(_curDt.Id);
            GameModeManager.Instance.UIFightBase.AddDic(_curDt, 1);
        }


        MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.SkillLearn);
        Close();
    }

    public void OnVideoClick(GameObject go)
    {
        AdsManager.instance.ShowRewardVideo(ADType.Ads_Combat_DoubleStats, () =>
        {
            // The video reward grants two stacks over that count, one more than a normal claim; if
            // it returns 2, that makes four.
            int curSkillPropertyMulti = PlayerCtrl.LocalPlayerInstance.ppData.GetEquipPassiveSkill(_curDt.Id);
            int addCount = curSkillPropertyMulti + 2;
            for (int i = 0; i < addCount; ++i)
            {
                PlayerCtrl.LocalPlayerInstance.RPC_SetPassiveSkillIdList(_curDt.Id);
                GameModeManager.Instance.UIFightBase.AddDic(_curDt, 1);
            }

            // Passing -1 keeps the saved Level, so only this id is appended.
            SaveEndlessHaveChoosen(-1,new PassiveData[]{_curDt});
            Close();

            MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.SkillLearn);
        });
    }

    public void Close()
    {
        // Advancing before the check lets a queue of three show entries 0, 1 and 2 and finish on
        // the third Close.
        _index++;
        if (_index < _dts.Count)
        {
            OnOpen(_panel, _dts[_index]);
        }
        else
        {
            // Clearing empties the list that was passed to OnOpen, so later single-item opens go
            // straight to this branch.
            _dts.Clear();
            gameObject.SetActive(false);
            if (_panel != null)
            {
                _panel.CheckPassiveItem();
            }
            
            if (_closeCallBack != null)
            {
                _closeCallBack();
                // Reset after running, so the callback fires at most once per OpenByOtherPanel.
                _closeCallBack = null;
            }
        }
    }
}
