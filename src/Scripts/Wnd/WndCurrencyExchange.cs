/*
 * A popup that converts diamonds into gold at CommonFunction.Diamond2Gold per diamond, then runs a
 * callback supplied by the opener.
 */
using UnityEngine;

public class WndCurrencyExchange : BaseWndSingleton<WndCurrencyExchange, WndCurrencyExchangeMono>
{
	int cost;
	System.Action callback;

	public override void OnInit(WndCurrencyExchangeMono _T2)
	{
		base.OnInit(_T2);

		CommonFunction.SetButtonClick(mono.btnClose, delegate (GameObject obj)
		{
			OnClose();
		});
		CommonFunction.SetButtonClick(mono.btnExchange, ExchangeOnClick);
	}

	public override void OnOpen()
	{
		base.OnOpen();
		CommonFunction.SetText(mono.txtTitle, 2166);
		CommonFunction.SetText(mono.txtDesc, 2167);
	}

	public void Show(int diamond, System.Action cb)
	{
		cost = diamond;
		callback = cb;

		mono.txtCost.text = cost.ToString();
		// The cost turns red when the player cannot afford it; the click is still checked again.
		mono.txtCost.color = GameDataManager.PlayerCurrencyCT >= cost ? Color.white : CommonFunction.colorRed;

		OnOpen();
	}
	/// <summary>
	/// 兑换
	/// </summary>
	/// <param name="obj"></param>
	void ExchangeOnClick(object obj)
	{
		if (GameDataManager.PlayerCurrencyCT >= cost)
		{
			CommonFunction.ProcessingPlayerCT(cost, false, delegate ()
			{
				// Gold is granted only inside the charge callback, e.g. cost 5 gives 5 ×
				// Diamond2Gold gold. The window closes before the caller's callback runs.
				GameDataManager.PlayerCurrencyGD += CommonFunction.Diamond2Gold * cost;

				OnClose();
				if (callback != null)
					callback();
			});
		}
		else
		{
			BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(1010);   //宝石不足
		}
	}
}
