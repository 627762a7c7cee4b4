/*
 * Presents the revive choice: revive by spending a revive card, revive by watching a rewarded ad,
 * or exit. Each time the panel is enabled, it refreshes its labels and shows each revive button
 * only when its count is above zero. It also starts an eight-second countdown, and when that runs
 * out, GameOver is called on the current game mode. Each button handler that acts removes the
 * timer first, so the countdown cannot end the game after a revive or an exit.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndReborn : MonoBehaviour
{
	public TextMeshProUGUI CountDownTxt;
	public GameObject RebornBtn;
	public TextMeshProUGUI txtRevive_Language;
	public GameObject RebornReviveCardBtn;
	public TextMeshProUGUI txtReviveCard_Language;
	public TextMeshProUGUI txtReviveCardNum;
	public GameObject ExitBtn;
	public TextMeshProUGUI txtExit_Language;
	
	/// <summary>
	/// Seconds shown on CountDownTxt; it starts at 8 and the timer's interval callback lowers it.
	/// </summary>
	private int _countDown;
	private TimerSystem.Timer _timer;

	void Start ()
	{
		CommonFunction.SetButtonClick(RebornBtn, OnRebornForAds);
		CommonFunction.SetButtonClick(RebornReviveCardBtn, OnRebornForCard);
		CommonFunction.SetButtonClick(ExitBtn, Exit);
	}

	private void OnEnable()
	{
		CommonFunction.SetText(txtRevive_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage((int) LanguageEnum.RebornReviveBtn));
		CommonFunction.SetText(txtReviveCard_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage((int) LanguageEnum.RebornReviveBtn));
		CommonFunction.SetText(txtExit_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage((int) LanguageEnum.ExitBtn));

		// 复活卡
		if (GameDataManager.GameDataReviveCardNum > 0)
		{
			CommonFunction.SetObjActive(RebornReviveCardBtn, true);
			CommonFunction.SetText(txtReviveCard_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage((int) LanguageEnum.RebornReviveBtn));
			CommonFunction.SetText(txtReviveCardNum, GameDataManager.GameDataReviveCardNum.ToString());
		}
		else
		{
			CommonFunction.SetObjActive(RebornReviveCardBtn, false);
		}
		
		// 广告
		if (LaunchManager.instance.gameRoomCanReviveForAdsNum > 0)
			CommonFunction.SetObjActive(RebornBtn, true);
		else
			CommonFunction.SetObjActive(RebornBtn, false);

		
		// 倒计时
		_countDown = 8;
		CountDownTxt.text = _countDown.ToString();
		_timer = new TimerSystem.Timer();
		// The 8000 ms life and the 1000 ms interval match the starting count of 8. Each interval
		// tick lowers the shown number by one toward 0, and at expiry the callback ends the game.
		_timer.lifeTime = 8*1000;
		_timer.interval = 1*1000;
		_timer.intervalCallback = (int dt)=>
		{
			_countDown--;
			CountDownTxt.text = _countDown.ToString();
		};
		_timer.callback = ExitToMainUI;
		TimerSystem.Inst.AddModeTimer(_timer);
	}
	
	private void OnRebornForAds(GameObject go)
	{
		if (LaunchManager.instance.gameRoomCanReviveForAdsNum > 0)
		{
			// Removed before the ad plays, so the countdown cannot call GameOver while the video
			// is showing. The ad count is decremented only inside the completion callback.
			TimerSystem.Inst.Remove(_timer);
			
			MyGameManager.Instance.LookAds = true;
			AdsManager.instance.ShowRewardVideo(ADType.Ads_Combat_Revive, () =>
			{
				LaunchManager.instance.gameRoomCanReviveForAdsNum--;
				
				PlayerCtrl.LocalPlayerInstance.Reborn();
				
				// 关闭自己
				gameObject.SetActive(false);
			});
		}
	}
	
	private void OnRebornForCard(GameObject go)
	{
		if (GameDataManager.GameDataReviveCardNum > 0)
		{
			// 禁止广告
			MyGameManager.Instance.LookAds = true;
			
			GameDataManager.GameDataReviveCardNum--;
			
			PlayerCtrl.LocalPlayerInstance.Reborn();
			
			TimerSystem.Inst.Remove(_timer);

			// 关闭自己
			gameObject.SetActive(false);
		}
	}
	
	private void Exit(GameObject go)
	{
		// Because the timer is removed before ExitToMainUI is called directly, the countdown
		// cannot trigger GameOver a second time.
		TimerSystem.Inst.Remove(_timer);

		// 关闭自己
		gameObject.SetActive(false);
		
		ExitToMainUI();
	}

	private void ExitToMainUI()
	{
		GameModeManager.Instance.GameMode.GameOver();
	}
}
