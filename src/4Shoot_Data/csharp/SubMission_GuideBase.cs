/*
 * Base for tutorial steps. Start shows the LanguageId tip, and end shows the EndLanguageId tip and
 * marks the step ended. After EndDelayTime seconds, or at once, it moves to the next sub-step and
 * saves GuideStep as the guide level.
 */
using UnityEngine;

public class SubMission_GuideBase : SubMission
{
	//0：第一次进来
    //1：判断前进的距离+1
    //2：停下射击
    //3：第二波+1
    //4：第三波+1
    //5：boss+1
    //10: 停止走动 +1 （停下射击的新手，停下走动引导）
    public int GuideStep;
    public int LanguageId;
    public int EndLanguageId;
    public float EndDelayTime = 0;

    public override void SubMissionStart()
    {
        base.SubMissionStart();
        GameModeManager.Instance.UIFightBase.WndGuide.SetTips(RefLanguageList.Instance.GetNewLanguage(LanguageId));
    }

    /// <summary>
    /// Does not call the base end, because progress is handled here. On the last map the experience
    /// slider is set to StartExpPercent + ExpPercent.
    /// </summary>
    public override void SubMissionEnd()
    {
        GameModeManager.Instance.UIFightBase.WndGuide.SetTips(
            RefLanguageList.Instance.GetNewLanguage(EndLanguageId));//会被下一步覆盖，暂存上一步提示，保持引导连续性
        if (_missionState != MissionState.End)
        {
            _missionState = MissionState.End;
        }
        
        if (EndDelayTime > 0)
        {
            TimerSystem.Inst.AddModeTimer((int)(EndDelayTime * 1000), () => {
                if (IsLastMap)
                {
                    WndGameConsole.Instance.SetAbsSlider(StartExpPercent + ExpPercent);
                }
                GameModeManager.Instance.CurMission.NextSubStep();
                GameDataManager.HandGuideLevel = GuideStep;
            });
        }
        else
        {
            if (IsLastMap)
            {
                WndGameConsole.Instance.SetAbsSlider(StartExpPercent + ExpPercent);
            }
            GameModeManager.Instance.CurMission.NextSubStep();
            GameDataManager.HandGuideLevel = GuideStep;
        }
    }
}
