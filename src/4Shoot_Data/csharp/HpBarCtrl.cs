/*
 * Keeps a current and a maximum hp. SetValue subtracts damage down to no less than 0, and each
 * change redraws the slider as current over maximum and the text as "current/max", skipping
 * whichever is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

//Boss 血条：记录 Boss（含分裂体）的总血量，按受到的伤害扣减
public class HpBarCtrl : MonoBehaviour
{
    public Slider HpSlider;
    public Text HpText;

    private int _maxHp;
    private int _curHp;

    public int CurHp
    {
        get { return _curHp; }
    }

    public void Init(int monsterId, int maxHp)
    {
        // Max is at least 1 so the slider never divides by zero; Init with 0 shows 0/1.
        _maxHp = Mathf.Max(1, maxHp);
        _curHp = maxHp;
        Refresh();
    }

    public void SetValue(int damage)
    {
        _curHp = Mathf.Max(0, _curHp - damage);
        Refresh();
    }

    public void Clear()
    {
        _curHp = 0;
        Refresh();
        gameObject.SetActive(false);
    }

    private void Refresh()
    {
        if (HpSlider != null)
        {
            HpSlider.value = (float)_curHp / _maxHp;
        }
        if (HpText != null)
        {
            HpText.text = _curHp + "/" + _maxHp;
        }
    }
}
