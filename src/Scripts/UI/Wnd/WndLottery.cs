/*
 * Runs a fortune wheel during a fight; its angle math assumes six 60-degree slots. OnOpen fills
 * each LocationItem from lottery table 1, or table 2 in ad mode, and turns the wheel back to 0
 * degrees. A spin picks a slot from the slot chances and turns the wheel with DOTween for 5
 * seconds, then OnGetRewards hides the window and opens the reward or skill panel. isPause blocks
 * input while a spin runs. The mission moves to its next sub-step through OnClose or
 * CloseRewardPanel, but a free spin reopens the wheel in ad mode while ad spins remain.
 */
using Framework;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using System;

/// <summary>
/// One wheel slot: its display widgets, plus the chance, reward type and parameter that OnOpen
/// copies from the table and OnGetRewards pays out.
/// </summary>
[Serializable]

public class LocationItem
{

    public TextMeshProUGUI RewardName;
    public UnityEngine.UI.Image RewardIcon;
    /// <summary>
    /// This weight goes into the slot pick, measured against a total of 100 in GetRewardType.
    /// </summary>
    public float Chance;

    public RewardType Type;
    public int count;
    public string RewardParam;



}


public class WndLottery : MonoBehaviour
{
    public GameObject objLottery;
    public LocationItem[] Locations;
    public TextMeshProUGUI txtTips_1_Language;
    public TextMeshProUGUI txtTips_2_Language;

    public GameObject returnObj;
    public TextMeshProUGUI returnText;

    public GameObject castObj;
    public GameObject vedioObj;
    public TextMeshProUGUI UnAdsBtnTxt;
    public TextMeshProUGUI vedioText;
    public GameObject UnAdsObj;
    public GameObject AdsObj;
    public TextMeshProUGUI RemainTxt;
    public WndLotteryReward RewardPanel;
    /// <summary>
    /// True while no spin is running; every button handler and both spin methods check it.
    /// </summary>
    public bool isPause = true;


    /// <summary>
    /// Full turns added before the landing angle: 10 turns add 3600 degrees.
    /// </summary>
    private int cyclesNum = 10;//旋转的圈数，设了10圈纯属卖萌
    private float duration = 5f;//旋转的时间，设了5秒纯属卖萌
    private Transform mRoolPanel;//圆盘transform

    void Start()
    {
        CommonFunction.SetButtonClick(castObj, (obj) =>
        {
            if (isPause)
            {
                OnClickPlay(null);

            }

        });
        
        CommonFunction.SetButtonClick(vedioObj, (obj) =>
        {
            if (isPause)
            {
                // The ad spin starts only when the rewarded video's callback fires.
                AdsManager.instance.ShowRewardVideo(ADType.Ads_Combat_FortuneWheel, new Callback(()=> {
                    OnClickAdsPlay(null);

                }));

            }
        });

        CommonFunction.SetButtonClick(returnObj, (obj) =>
        {
            if (isPause)
            {
                MgrMusic.Instance.SoundPlayShot("101_Click");
                OnClose();

            }
        });
    }


    /// <summary>
    /// 开启转盘界面
    /// </summary>
    /// <param name="isAds"></param>
    public void OnOpen(bool isAds)
    {
        gameObject.SetActive(true);
        AdsObj.SetActive(isAds);
        UnAdsObj.SetActive(!isAds);
        CommonFunction.SetText(txtTips_1_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1056));
        CommonFunction.SetText(txtTips_2_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1056));
        //设置每个奖励的位置
        int count = Locations.Length;
        List<LotteryData> lotteryDatas = null;
        if (isAds)
        {
            // The list is read by slot index, so it needs at least one entry per slot.
            lotteryDatas = BaseRefDataSingleton<RefLotteryList, LotteryData>.Instance.GetByLotteryId(2);
        }
        else
        {
            lotteryDatas = BaseRefDataSingleton<RefLotteryList, LotteryData>.Instance.GetByLotteryId(1);
        }
        





        for (int i = 0; i < count; i++)
        {
            LotteryData data = lotteryDatas[i];

            Locations[i].Chance = data.Chance;
            // Each table row gives its chance and a reward drawn by the table's Random.
            RewardData rewardData = BaseRefDataSingleton<RefLotteryList, LotteryData>.Instance.Random(data);
            switch ((RewardType)rewardData.RewardType)
            {
                case RewardType.Gold:
                    Locations[i].RewardName.gameObject.SetActive(true);
                    float Number = 0;
                    if (isAds)
                    {
                        // Gold slots show a chapter bonus on top of the table amount, e.g. chapter
                        // 3 adds 200 in ad mode or 100 otherwise.
                        Number = (((GameModeSolo)GameModeManager.Instance.GameMode).CurLevelDt.Chapter - 1) * 100;
                    }else
                    {
                        Number = (((GameModeSolo)GameModeManager.Instance.GameMode).CurLevelDt.Chapter - 1) * 50;
                    }
                    
                    CommonFunction.SetText(Locations[i].RewardName, "x"+((ValueParseTool.ToInt(rewardData.RewardParam))+ Number));
                    Locations[i].RewardIcon.sprite = CommonFunction.loadSprite((rewardData.Icon));
                    break;
                case RewardType.Diamond:
                    Locations[i].RewardName.gameObject.SetActive(true);
                    CommonFunction.SetText(Locations[i].RewardName, "x" + ValueParseTool.ToInt(rewardData.RewardParam));
                    Locations[i].RewardIcon.sprite = CommonFunction.loadSprite((rewardData.Icon));
                    break;
                case RewardType.Skill:
                    // Skill slots show only the passive's icon, with no amount.
                    Locations[i].RewardName.gameObject.SetActive(false);
                    Locations[i].RewardIcon.sprite =
                        CommonFunction.loadSprite(
                            BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(rewardData.RewardParam).Icon_Id);
                    break;

            }

            Locations[i].RewardParam = rewardData.RewardParam;
            Locations[i].Type = (RewardType)rewardData.RewardType;
        }


        CommonFunction.SetText(returnText, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1107));


        CommonFunction.SetText(vedioText, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1005));
        CommonFunction.SetText(UnAdsBtnTxt, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1005));

        mRoolPanel = objLottery.transform;
        //将圆盘设置为0度
        Quaternion quaternion = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        // Each open starts from 0 degrees, and the landing math in both spin methods depends on
        // that.
        mRoolPanel.localRotation = quaternion;
        OnRefreshAdsRewardCount();
    }

    /// <summary>
    /// 刷新看广告获得免费抽奖次数
    /// </summary>
    public void OnRefreshAdsRewardCount()
    {
       
        // Uses network time: if a day or more has passed since the last ad spin, the count refills
        // to LotteryAdsTimes before it is shown.
        MgrNewMain.instance.OnGetNetWebTimeStamp(new Action<long>((l) => { //获取网络时间戳
            if (CommonFunction.GetDays(l, GameDataManager.PlayerAdsRewardTime) >= 1)
            {
                GameDataManager.PlayerAdsRewardCount = MgrNewMain.instance.Params.LotteryAdsTimes;
            }
            RemainTxt.text= BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2101, GameDataManager.PlayerAdsRewardCount);
        }));

    }


    /// <summary>
    /// 关闭转盘界面
    /// </summary>
    public void OnClose()
    {
        gameObject.SetActive(false);
        // Closing without spinning also moves the mission on.
        GameModeManager.Instance.CurMission.NextSubStep();
    }



    private void OnClickPlay(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        //先确定
        if (isPause)
        {
            isPause = false;
            int totalAngle = 0;
            //圆盘旋转360度的整数倍
            int lastAngle = GetRewardType() * 60 + UnityEngine.Random.Range(7, 53 );
            totalAngle = cyclesNum * 360 + lastAngle;
            
            int _index = 0;
            if (totalAngle / 60 == 0)
            {
                _index = totalAngle / 60;

            }
            else
            {
                // Traced: r = 2 and 30 give lastAngle 150 and totalAngle 3750; 3750 / 60 + 1 = 63
                // and 63 % 6 = 3, so _index is r + 1 and points to Locations[2].
                _index = totalAngle / 60 + 1;
            }
            _index %= 6;
            // Slot 5 gives 66 % 6 = 0, which becomes 6, so _index stays in 1 to 6.
            if (_index == 0)
            {
                _index = 6;
            }
            //最后旋转的总度数是反方向的，因为转盘是逆时针旋转的
            //转盘一次旋转60度
           
            totalAngle = -totalAngle;
            DebugGame.Log("本次旋转的度数： " + totalAngle + "\r\n本次随机的结果： " + lastAngle, DebugColor.Cyan);

            // The negative turn is shifted a further 30 degrees, half a slot; FastBeyond360 keeps
            // all ten full turns instead of taking the shortest way.
            totalAngle -= 30;
            mRoolPanel.DORotate(new Vector3(0, 0, totalAngle), duration, RotateMode.FastBeyond360).SetEase(Ease.OutQuart).OnComplete(delegate {
                DebugGame.Log("获得奖励为：" + _index, DebugColor.Blue);
                OnGetRewards(false, _index, new Callback(() =>
                {
                    // After a free spin the wheel reopens in ad mode if ad spins are left;
                    // otherwise the mission moves on.
                    if (GameDataManager.PlayerAdsRewardCount > 0)
                        OnOpen(true);
                    else
                    {
                        CloseRewardPanel();
                    }
                }));
                
            });
        }
    }



    /// <summary>
    /// 抛转盘，最后落在的格子取决于概率
    /// </summary>
    /// <returns></returns>
    private int GetRewardType() {
        int count = Locations.Length;
        float[] chances = new float[count];
        for (int i = 0; i < count; i++) {
            chances[i] = Locations[i].Chance;
        }
        
        // RandomTool.ReturnResultIndex weighs the chances against a fixed total of 100, and its
        // result is the slot index used for the landing angle.
        int sum = 100;

        return RandomTool.ReturnResultIndex(chances,sum);
    }


    /// <summary>
    /// 点击看广告获得额外抽取次数显示
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickAdsPlay(GameObject obj) {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        if (isPause)
        {
            isPause = false;
            // The ad spin is used up before the wheel turns, and the network time saved here is
            // where OnRefreshAdsRewardCount measures the one-day refill from.
            GameDataManager.PlayerAdsRewardCount--;
            RemainTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2101, GameDataManager.PlayerAdsRewardCount);
            MgrNewMain.instance.OnGetNetWebTimeStamp(new System.Action<long>((l)=> {
                GameDataManager.PlayerAdsRewardTime = l;
            }));
            
            int totalAngle = 0;
            //圆盘旋转360度的整数倍
            int lastAngle = GetRewardType() * 60+UnityEngine.Random.Range(7,53);//先确定转盘停在哪个位置
            totalAngle = cyclesNum * 360 + lastAngle;
            //让每格奖励停在一个建设的值，无视第一个，后面几个依次递加
            int _index = 0;
            if (totalAngle / 60 == 0)
            {
                _index = totalAngle / 60;

            }
            else {
                _index = totalAngle / 60 + 1;
            }
            _index %= 6;
            if (_index == 0) {
                _index = 6;
            }
            //最后旋转的总度数是反方向的，因为转盘是逆时针旋转的
            //转盘一次旋转60度

          
            totalAngle = -totalAngle;
            DebugGame.Log("本次旋转的度数： " + totalAngle + "\r\n本次随机的结果： " + lastAngle, DebugColor.Cyan);

            totalAngle -= 30;
            mRoolPanel.DORotate(new Vector3(0, 0, totalAngle), duration, RotateMode.FastBeyond360).SetEase(Ease.OutQuart).OnComplete(delegate {
                DebugGame.Log("获得奖励为：" + _index, DebugColor.Blue);
                // An ad spin always ends the wheel, and the mission moves on when the reward panel
                // calls back.
                OnGetRewards(true, _index,new Callback(CloseRewardPanel));
                

            });
        }
    }

    /// <summary>
    /// 奖励概述
    /// </summary>
    /// <param name="_index"></param>
    private void OnGetRewards(bool isAds,int _index,Callback callback) {
        // The window hides and isPause clears before any reward panel opens.
        gameObject.SetActive(false);
        isPause = true;
        RewardData rewardData = new RewardData();
        // _index counts from 1, hence the - 1.
        rewardData.RewardType = (int)Locations[_index - 1].Type;
        rewardData.RewardParam = Locations[_index - 1].RewardParam;

        switch ((RewardType)rewardData.RewardType)
        {
            case RewardType.Gold:
                int param = 0;
                if (isAds)
                {
                     param = (((GameModeSolo)GameModeManager.Instance.GameMode).CurLevelDt.Chapter - 1) * 100; 
                }
                else
                {
                    param = (((GameModeSolo)GameModeManager.Instance.GameMode).CurLevelDt.Chapter - 1) * 50;
                }
               
                RewardPanel.OnOpen(rewardData, param, callback);
                // The chapter bonus goes with the payout, e.g. chapter 3 in ad mode passes 200,
                // matching the amount OnOpen showed.
                CommonFunction.GetParamByRewardType(Locations[_index - 1].Type, Locations[_index - 1].RewardParam, param, 1);
                break;
            case RewardType.Diamond:
                RewardPanel.OnOpen(rewardData,0,callback);
                CommonFunction.GetParamByRewardType(Locations[_index - 1].Type, Locations[_index - 1].RewardParam, 0, 1);
                break;
            case RewardType.Skill:
                PassiveData passiveData = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(rewardData.RewardParam);
                // Skill rewards go to the fight UI's skill confirm panel, which gets the callback
                // in place of RewardPanel.
                GameModeManager.Instance.UIFightBase.SkillPanel.SkillConfirmPanel.OpenByOtherPanel(passiveData,callback);
              
                break;

        }

    }

    /// <summary>
    /// 通知主界面，转盘点击已结束
    /// </summary>
    private void CloseRewardPanel()
    {

        GameModeManager.Instance.CurMission.NextSubStep();
    }






}
