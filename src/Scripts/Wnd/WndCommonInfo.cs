/*
 * A basic info popup whose title and content are set by language id before it opens.
 */
using UnityEngine;

public class WndCommonInfo : BaseWndSingleton<WndCommonInfo, WndCommonInfoMono>
{
	public override void OnInit(WndCommonInfoMono _T2)
	{
		base.OnInit(_T2);

		CommonFunction.SetButtonClick(mono.btnClose, delegate(GameObject obj)
		{
            OnClose();
        });
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void OnOpen()
	{
		base.OnOpen();
	}

	public void OnOpen(int title, int content)
	{
		// Texts are set before the window opens, so it never shows stale text.
		CommonFunction.SetText(mono.txtTitle, title);
		CommonFunction.SetText(mono.txtContent, content);

		base.OnOpen();
	}
}
