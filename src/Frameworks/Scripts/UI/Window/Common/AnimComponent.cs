/*
 * Wraps the PlaySound, BtnScaleMono and Button components found on one GameObject so they can be
 * switched on or off together; any that is missing is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 延用原本的接口我要关闭动画播放，防止越界
/// </summary>
public class AnimComponent
{
    public PlaySound sound;
    public BtnScaleMono scale;
    public Button btn;

    public AnimComponent(GameObject go)
    {
        sound = go.GetComponent<PlaySound>();
        scale = go.GetComponent<BtnScaleMono>();
        btn = go.GetComponent<Button>();
    }

    public void SetActive(bool value)
    {
        if (sound)
        {
            sound.enabled = value;
        }

        if (scale)
        {
            scale.enabled = value;
        }

        if (btn)
        {
            btn.interactable = value;
        }
    }
}
