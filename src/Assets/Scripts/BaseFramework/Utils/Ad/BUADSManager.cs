/*
 * Loads and shows rewarded video ads through the ad SDK, keeping the one loaded ad in rewardAd.
 * Awake registers the first instance as Ins and Start requests an ad. The SDK's load callback then
 * stores the ad into Ins.rewardAd, which makes IsRewardAdReady true. ShowRewardAd plays the ad and
 * drops the reference at once, so another LoadRewardAd is needed before the next show. The nested
 * listener classes forward playback outcomes to AdsManager.instance.
 */
using ByteDance.Union;
using UnityEngine;


/// <summary>
/// 字节广告管理器
/// </summary>
public class BUADSManager : MonoBehaviour
{
    public static BUADSManager Ins;
    /// <summary>
    /// Set in Start once this component is running; it does not wait for an ad to finish loading.
    /// </summary>
    public static bool InitDown = false;
    #region SDK初始化
    public void BuSDKInit()
    {
    }
    #endregion

    #region 广告位初始化
    /// <summary>
    /// Created on first use and reused for every later load request.
    /// </summary>
    private AdNative AdNative
    {
        get
        {
            if (adNative == null)
            {
                adNative = SDK.CreateAdNative();
            }

            return adNative;
        }
    }
    #endregion

    #region 广告监听回调
    [HideInInspector]
    public RewardVideoAd rewardAd;
    #endregion
    #region 辅助方法

    /// <summary>
    /// 释放当前已加载的广告资源【广告另一端对应主动加载的一方】
    /// 释放时机：视频播放完毕 或 视频播放出错时，此时被动方应主动释放持有资源
    /// </summary>
    public void DisposeAds()
    {
        // Only clears this manager's reference; nothing is called on the ad object itself.
        if (rewardAd != null)
        {
            //模拟主动加载方释放资源，主动加载方加载时会持有广告资源的引用，在一定时机释放会减少资源占用量。
            rewardAd = null;
        }
    }
    #endregion
    private AdNative adNative;

    private void Awake()
    {
        // A later instance leaves Ins alone but still runs Start, and its load callback also
        // stores into Ins.rewardAd.
        if (Ins == null)
        {
            Ins = this;
            BuSDKInit();
        }
    }

    private void Start()
    {
        InitDown = true;
        LoadRewardAd();
    }

    /// <summary>
    /// 加载激励视频广告
    /// </summary>
    public void LoadRewardAd()
    {

        // Loads are requested only on iPhone or Android, so elsewhere rewardAd stays null and
        // IsRewardAdReady stays false.
        if (!(Android2Unity.InIPhone || Android2Unity.InAndroid)) return;
        // Drops any previously loaded ad before a new one is requested.
        DisposeAds();
        AdSlot slot = new AdSlot.Builder()
            .SetCodeId("YOUR_AD_CODE_ID") //广告位id
            .SetSupportDeepLink(true) // 是否支持DeepLink跳转
            .SetImageAcceptedSize(Screen.width, Screen.height)
            .SetRewardName("金币") // 奖励的名称
            .SetRewardAmount(3) // 奖励的数量
            .SetUserID("user123") // 用户id,必传参数
            .SetMediaExtra("media_extra") // 附加参数，可选
            .SetOrientation(AdOrientation.Vertical) // 必填参数，期望视频的播放方向：AdOrientation.Horizontal 或 AdOrientation.Vertical
            .Build();
        // Each request gets a fresh listener; the result arrives later through that listener, not
        // as a return value.
        AdNative.LoadRewardVideoAd(slot, new RewardVideoAdListener());
    }

    /// <summary>
    /// 展示激励广告
    /// </summary>
    public void ShowRewardAd()
    {
        if (rewardAd == null)
        {
            Debug.LogError("请先加载广告");
            return;
        }
        // The reference is released right after the show call, so IsRewardAdReady is already false
        // during playback.
        rewardAd.ShowRewardVideoAd();
        DisposeAds();
    }

    /// <summary>
    /// 激励广告是否已经加载
    /// </summary>
    public bool IsRewardAdReady
    {
        get
        {
            return rewardAd != null;
        }
    }

    #region 视频广告监听
    class RewardVideoAdListener : IRewardVideoAdListener
    {
        public void OnError(int code, string message)
        {
            Debug.LogError("OnRewardError: " + message);
            // Load errors and playback errors both end in AdsManager.instance.OnLoadFailed.
            AdsManager.instance.OnLoadFailed();
        }

        public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad)
        {
        }

        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            Debug.Log("OnRewardVideoAdLoad");
            // The playback and download listeners are attached before the ad is published to
            // Ins.rewardAd, so any ad that ShowRewardAd can reach already has them.
            ad.SetRewardAdInteractionListener(new RewardAdInteractionListener());
            ad.SetDownloadListener(new AppDownloadListener());
            Ins.rewardAd = ad;
        }

        public void OnRewardVideoCached()
        {
            Debug.Log("OnRewardVideoCached");
        }
    }
    #endregion

    #region 视频广告交互监听
    class RewardAdInteractionListener : IRewardAdInteractionListener
    {
        public void OnAdShow()
        {
            Debug.Log("rewardVideoAd show");
        }

        public void OnAdVideoBarClick()
        {
            Debug.Log("rewardVideoAd bar click");
        }

        public void OnAdClose()
        {
            Debug.Log("rewardVideoAd close");
            AdsManager.instance.OnRewardVideoClose();
        }

        public void OnVideoComplete()
        {
            Debug.Log("rewardVideoAd complete");
            // Completion and close are reported to AdsManager separately, while OnRewardVerify
            // only logs.
            AdsManager.instance.OnRewardCompleted();
        }

        public void OnVideoError()
        {
            Debug.LogError("rewardVideoAd error");
            AdsManager.instance.OnLoadFailed();
        }

        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
        {
            Debug.Log("verify:" + rewardVerify + " amount:" + rewardAmount +
                    " name:" + rewardName);
        }
    }
    #endregion

    #region 视频广告app下载监听
    /// <summary>
    /// Only logs download progress; nothing is forwarded.
    /// </summary>
    class AppDownloadListener : IAppDownloadListener
    {
        public void OnIdle()
        {
            // Empty
        }

        public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.Log("下载中，点击下载区域暂停");
        }

        public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.Log("下载暂停，点击下载区域继续");
        }

        public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.LogError("下载失败，点击下载区域重新下载");
        }

        public void OnDownloadFinished(long totalBytes, string fileName, string appName)
        {
            Debug.Log("下载完成，点击下载区域重新下载");
        }

        public void OnInstalled(string fileName, string appName)
        {
            Debug.Log("安装完成，点击下载区域打开");
        }
    }
    #endregion
}
