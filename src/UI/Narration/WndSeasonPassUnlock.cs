/*
 * Confirmation dialog for the season pass unlock. Opening it greys the unlock button once the pass
 * is unlocked and fills the texts with a fixed cost of 300. A click charges 300 through
 * ProcessingPlayerCT, and its callback asks the manager to unlock and closes the dialog.
 */
using UnityEngine;

public class WndSeasonPassUnlock : BaseWndSingleton<WndSeasonPassUnlock, WndSeasonPassUnlockMono>
{
	public override void OnInit(WndSeasonPassUnlockMono _T2)
	{
		base.OnInit(_T2);

        CommonFunction.SetButtonClick(mono.btnClose, obj => OnClose());
        CommonFunction.SetButtonClick(mono.btnUnlock, UnlockOnClick);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnOpen()
    {
        base.OnOpen();

        CommonFunction.SetGray(mono.btnUnlock, MgrSeasonPass.Instance.UnLock);

        CommonFunction.SetText(mono.txtMenu, 2110);
        CommonFunction.SetText(mono.txtTitle, 2137);
        CommonFunction.SetText(mono.txtDesc, 2126);
        CommonFunction.SetText(mono.txtUnlockTip, 2136);
        CommonFunction.SetText(mono.txtUnlockCost, "300");
        
        // Rebuilds the cost text's layout at once so its size fits the new value.
        if (mono.txtUnlockCost)
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(mono.txtUnlockCost.rectTransform);
    }

    void UnlockOnClick(object obj)
    {
        // Once unlocked, the greyed button does nothing.
        if (MgrSeasonPass.Instance.UnLock)
            return;

        CommonFunction.ProcessingPlayerCT(300, false, () => {
            MgrSeasonPass.Instance.PurchaseForUnLock();
            OnClose();
        });
    }
}
