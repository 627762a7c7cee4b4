/*
 * Shows a lottery reward panel. OnOpen stores the reward, an extra amount and a close callback,
 * fills the title, the button text and the item view, and activates the panel. Pressing OK grants
 * gold or diamonds through the game console window at the local player's position, hides the panel
 * and runs the close callback once.
 */
using TMPro;
using UnityEngine;

public class WndLotteryReward : MonoBehaviour
{
    public GameObject BtnOk;
    public TextMeshProUGUI TxtTitle;
    public TextMeshProUGUI TxtBtnOk;
    public WndItemRewardMono wndItem;
    
    public Callback _closeCallBack;
    private RewardData _reward;
    /// <summary>
    /// Extra amount that ClickOk adds on top of the parsed reward parameter, for gold rewards only.
    /// </summary>
    private int _rewardParamAdd;
    
    void Start()
    {
        CommonFunction.SetButtonClick(BtnOk, ClickOk);
    }
    
    public void OnOpen(RewardData reward, int addCount, Callback closeCallBack)
    {
        _reward = reward;
        _rewardParamAdd = addCount;
        gameObject.SetActive(true);

        CommonFunction.SetText(TxtTitle, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage((int) LanguageEnum.LotteryRewardTitle));
        CommonFunction.SetText(TxtBtnOk, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage((int) LanguageEnum.ClaimBtn));
        
        wndItem.SetData(reward, true, addCount);

        _closeCallBack = closeCallBack;
    }
    
    private void ClickOk(GameObject go)
    {
        if (_reward != null)
        {
            switch ((RewardType)_reward.RewardType)
            {
                case RewardType.Gold:
                    // For example, a RewardParam of "50" with an addCount of 10 grants 60 gold.
                    // Diamond rewards ignore the extra amount, and other reward types grant
                    // nothing here.
                    BaseWndSingleton<WndGameConsole, WndGameConsoleMono>.Instance.AddGold(RewardType.Gold, PlayerCtrl.LocalPlayerInstance.SelfTrans.position, ValueParseTool.ToInt(_reward.RewardParam) + _rewardParamAdd);
                    break;
                case RewardType.Diamond:
                    BaseWndSingleton<WndGameConsole, WndGameConsoleMono>.Instance.AddGold(RewardType.Diamond, PlayerCtrl.LocalPlayerInstance.SelfTrans.position, ValueParseTool.ToInt(_reward.RewardParam));
                    break;
            }
        }
        
        gameObject.SetActive(false);
        
        if (_closeCallBack != null)
        {
            _closeCallBack();
            // Cleared after the call, so a repeated click cannot run the callback twice.
            _closeCallBack = null;
        }
    }
}
