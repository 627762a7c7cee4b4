/*
 * One shared instance keeps a single pending ad: ShowRewardVideo stores its type and callback and
 * clears the completed flag. Off phones it completes and closes at once, so the callback runs
 * before ShowRewardVideo returns. On phones it shows BUADSManager's ad if ready; otherwise
 * OnLoadFailed drops the callback and asks for a new load.
 */
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager instance = new AdsManager();

    private ADType _type;
    private Callback _onRewarded;
    private bool _completed;

    public void ShowRewardVideo(ADType type, Callback onRewarded)
    {
        _type = type;
        _onRewarded = onRewarded;
        _completed = false;
        if (!(Android2Unity.InIPhone || Android2Unity.InAndroid))
        {
            //非手机平台没有广告，直接视为看完
            OnRewardCompleted();
            OnRewardVideoClose();
        }
        else if (BUADSManager.Ins != null && BUADSManager.Ins.IsRewardAdReady)
        {
            BUADSManager.Ins.ShowRewardAd();
        }
        else
        {
            OnLoadFailed();
        }
    }

    public void OnRewardCompleted()
    {
        _completed = true;
    }

    public void OnRewardVideoClose()
    {
        // The callback is cleared before it runs, so it fires at most once per show, only after
        // OnRewardCompleted, and only after the ad count is reported.
        Callback onRewarded = _onRewarded;
        _onRewarded = null;
        if (_completed && onRewarded != null)
        {
            EventReportManager.Ins.ReportAdsCountByType(_type);
            onRewarded();
        }
    }

    public void OnLoadFailed()
    {
        _onRewarded = null;
        Debug.LogWarning("广告未加载成功");
        if (BUADSManager.Ins != null)
        {
            BUADSManager.Ins.LoadRewardAd();
        }
    }
}
