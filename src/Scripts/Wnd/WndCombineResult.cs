/*
 * Shows the result of combining equipment: the used item in three slots, the result item with an
 * effect, and an old-versus-new comparison of one stat. Show fills every field first and only then
 * opens the window. Effect rows are collected once at init and reused, and rows beyond the new
 * item's effect count are hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WndCombineResult : BaseWndSingleton<WndCombineResult, WndCombineResultMono>
{
	WndItemEquipEffectMono[] equipEffects;

	public override void OnInit(WndCombineResultMono _T2)
	{
		base.OnInit(_T2);

		// Tapping the mask anywhere closes the result.
		CommonFunction.SetButtonClick(mono.goMask, delegate (GameObject obj)
		{
			OnClose();
		});

		// Inactive children are included because SetData(null) deactivates unused rows, and they
		// must still be found for later results.
		equipEffects = mono.goAttr.GetComponentsInChildren<WndItemEquipEffectMono>(true);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public void Show(EquipInfo usedEquip, EquipInfo newEquip)
	{
		mono.itemUsed1.SetEquipData(usedEquip.Data);
		mono.itemUsed2.SetEquipData(usedEquip.Data);
		mono.itemUsed3.SetEquipData(usedEquip.Data);

		mono.itemResult.SetEquipData(newEquip.Data, false);
		mono.itemResult.AttachFx(0f);

		mono.itemOld.SetEquipData(usedEquip.Data);
		mono.itemNew.SetEquipData(newEquip.Data);

		List<EquipEffectData> _effs;
		_effs = newEquip.GetEffectData();
		for (int i = 0; i < equipEffects.Length; i++)
		{
			// Extra rows get null, which hides them.
			equipEffects[i].SetData(i < _effs.Count ? _effs[i] : null);
		}

		int _type;
		int _old;
		int _new;
		_type = 0;
		_old = 0;
		_new = 0;
		// Only one stat is compared: the first of attack, hp, speed, gold and defense that the new
		// item's data has above zero picks the label id, and its value is read from both items. If
		// none is positive the label id stays 0 and both values show 0.
		if (newEquip.Data.Attack > 0)
		{
			_type = 1301;
			_old = usedEquip.Attack;
			_new = newEquip.Attack;
		}
		else if (newEquip.Data.Hp > 0)
		{
			_type = 1302;
			_old = usedEquip.Hp;
			_new = newEquip.Hp;
		}
		else if (newEquip.Data.Speed > 0)
		{
			_type = 1303;
			_old = usedEquip.Speed;
			_new = newEquip.Speed;
		}
		else if (newEquip.Data.Gold > 0)
		{
			_type = 1304;
			_old = usedEquip.Gold;
			_new = newEquip.Gold;
		}
		else if (newEquip.Data.Defense > 0)
		{
			_type = 1305;
			_old = usedEquip.Defense;
			_new = newEquip.Defense;
		}
		// The plus sign is stripped from the label because the values appear separately.
		CommonFunction.SetText(mono.txtAttr, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(_type, string.Empty).Replace("+", ""));
		CommonFunction.SetText(mono.txtValueOld, _old.ToString());
		CommonFunction.SetText(mono.txtValueNew, _new.ToString());

		CommonFunction.SetText(mono.txtDetail, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2065));

		OnOpen();
	}
}
