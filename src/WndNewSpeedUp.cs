/*
 * Speed-up purchase window. Paying 3 currency units through ProcessingPlayerCT, or finishing a
 * reward video, calls BuyBuff. BuyBuff adds 150 to a buff time kept in PlayerPrefs and redraws
 * both this window and the main window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
public class WndNewSpeedUp : BaseWndSingleton<WndNewSpeedUp, WndNewSpeedUpMono>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.closeButton, (obj)=>{
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.castButton, (obj)=>{
            CommonFunction.ProcessingPlayerCT(_currCT, false, () =>
            {
                BuyBuff();
            });
        });
        CommonFunction.SetButtonClick(mono.videoButton, (obj)=>{
            AdsManager.instance.ShowRewardVideo(ADType.NULL, () =>
            {
                BuyBuff();
            });
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        mono.textContent.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1037);
        mono.textDescription.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1038);
        mono.title.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1025);
        mono.txtAds_Language.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1005);
        mono.txtDiamond.text = _currCT.ToString();
        RefreshBuffTimeText();
    }

    public override void OnClose()
    {
        base.OnClose();
    }
    public void BuyBuff()
    {
        // Adds 150 and caps the total at 3600, so 3500 becomes 3600, not 3650. The value persists
        // because BuffTime reads and writes PlayerPrefs directly.
        WndNewSpeedUp.BuffTime = Mathf.Clamp(WndNewSpeedUp.BuffTime + 150, 0, 3600);
        WndNewMain.Instance.RefreshBuffTimeText();
        RefreshBuffTimeText();
        WndNewMain.Instance.RefreshPlayerRights();
    }
    public static int BuffTime
    {
        get {
            return PlayerPrefs.GetInt("WndNewSpeedUpTime", 0); 
        }
        set {
            PlayerPrefs.SetInt("WndNewSpeedUpTime", value);
        }
    }
    /// <summary>
    /// Shows the stored value as two-digit minutes and seconds, with the bar filled against the
    /// 3600 cap: 150 gives "02:30" and a fill of about 0.042.
    /// </summary>
    public void RefreshBuffTimeText()
    {
        int num = WndNewSpeedUp.BuffTime;
        string text = (num / 60).ToString("D2");
        string text2 = (num % 60).ToString("D2");
        mono.textTime.text = text + ":" + text2;
        mono.sliderImage.fillAmount = num / 3600f;
    }
    private int _currCT = 3;
}
