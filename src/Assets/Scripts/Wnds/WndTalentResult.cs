/*
 * Shows the popup that follows a talent upgrade. Close hides it and passes the learned id to the
 * callback, which refreshes the item and lowers the blocker. Retry shows a reward video, then
 * demotes the learned talent and starts a new upgrade roll.
 */
using System;
using TMPro;
using UnityEngine;

public class WndTalentResult : BaseWndSingleton<WndTalentResult, WndTalentResultMono>
{
	private Action<int> callback;

	private int id;

	public override void OnInit(WndTalentResultMono _T2)
	{
		base.OnInit(_T2);
		CommonFunction.SetButtonClick(mono.btnClose, delegate
		{
			Close();
		});
		CommonFunction.SetButtonClick(mono.btnRetry, delegate
		{
			AdsManager.instance.ShowRewardVideo(ADType.Ads_TalentRetry, delegate
			{
				// OnClose is used instead of Close so the callback does not run. The blocker stays
				// up until the new roll's result is closed.
				OnClose();
				BasePrefData<TalentData>.Instance.Demotion(id);
				BaseWndSingleton<WndTalent, WndTalentMono>.Instance.UpgradeTalent();
			});
		});
	}

	public override void OnOpen()
	{
		base.OnOpen();
		CommonFunction.SetText(mono.txtClose, 1108);
		CommonFunction.SetText(mono.txtRetry, 2186);
		// Retry is offered only above level 1.
		CommonFunction.SetObjActive(mono.btnRetry, BasePrefData<TalentData>.Instance.Level > 1);
	}

	public void Show(int id, Sprite icon, Action<int> cb)
	{
		mono.itemTalent.SetData(id);
		mono.itemTalent.imgIcon.sprite = icon;
		this.id = id;
		callback = cb;
		OnOpen();
	}

	public void Close()
	{
		OnClose();
		if (callback != null)
		{
			callback(id);
		}
	}
}
