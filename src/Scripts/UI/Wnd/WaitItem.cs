/*
 * Shows a nickname and a localized waiting text, slides up from y -677 to -444 while the text
 * fades out over 0.3 seconds, then destroys its own GameObject.
 */
using DG.Tweening;
using Framework;
using UnityEngine;

public class WaitItem : MonoBehaviour
{
    public TMPro.TextMeshProUGUI WaitTxt;
    public TMPro.TextMeshProUGUI NickName;
    public void Init(string nickName)
    {
        NickName.text = nickName;
        WaitTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100903);
        transform.localPosition = new Vector3(0, -677, 0);
        transform.DOLocalMoveY(-444, 0.3f).SetEase(Ease.OutExpo).onComplete= delegate
        {
            Destroy(this.gameObject);
        };
        WaitTxt.DOColor(new Color(1, 1, 1, 0), 0.3f).SetEase(Ease.OutExpo);
    }
}
