/*
 * Tracks the local player's last known health so that a drop shows the hurt images. It also places
 * pooled fast-kill text over the UI. Init must run before SetRoleHp, so the first comparison
 * starts from the player's maximum health.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class RoleState
{
    public GridLayoutGroup Grid;
    public GameObject HeartPrefab;
    public Image[] HurtImages;

    public HpItem RoleHp;

    private int _oldHp;

    public void Init()
    {
        _oldHp = PlayerCtrl.LocalPlayerInstance.MaxHealth;
    }

    public void ShowHurtImage()
    {
        for (int i = 0, length = HurtImages.Length; i < length; i++)
        {
            HurtImages[i].GetComponent<HudText>().Show();
        }
    }

    public void PlayFastKill(RectTransform rectTrans, Vector3 startPos)
    {
        var screenPos = Camera.main.WorldToScreenPoint(startPos);
        var ht = GamePool.instance.GetGO("FastKillTxt", true, GamePool.PoolType.Effect).GetComponent<HudText>();
        ht.transform.parent = rectTrans;

        RectTransformUtility.ScreenPointToWorldPointInRectangle(ht.transform as RectTransform, screenPos, null,
            out var tempPos);
        ht.StartPosAnim(tempPos + Vector3.up * 20, tempPos + Vector3.up * 40);
        TimerSystem.Inst.AddModeTimer((int) (ht.AnimTime * 1000), () =>
        {
            GamePool.instance.RecycleGO(ht.name, ht.transform);
        }, false);
    }

    /// <summary>
    /// Only a decrease shows hurt images. With _oldHp at 100, hp 80 shows them; a following 90 does
    /// not, and 90 becomes the new baseline.
    /// </summary>
    public void SetRoleHp(int hp)
    {
        if (hp < _oldHp)
        {
            ShowHurtImage();
        }

        _oldHp = hp;
    }
}
