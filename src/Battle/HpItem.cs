/*
 * Health bar that polls its character every frame and shows health as a 0 to 1 fraction.
 */
using UnityEngine;
using UnityEngine.UI;

//角色头顶血条，跟随角色血量
public class HpItem : MonoBehaviour
{
    public Slider HpSlider;

    private CharacterBaseCtrl _ctrl;

    public float Value { get; private set; }

    public void Init(CharacterBaseCtrl ctrl)
    {
        _ctrl = ctrl;
        Refresh();
    }

    public void Active(bool active)
    {
        if (gameObject.activeSelf != active)
        {
            gameObject.SetActive(active);
        }
    }

    void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
        // Without a character or with a non-positive max nothing is divided, and Value keeps its
        // last figure.
        if (_ctrl == null || _ctrl.MaxHealth <= 0)
        {
            return;
        }
        // For example, 250 of 1000 gives 0.25.
        Value = (float)_ctrl.Health / _ctrl.MaxHealth;
        if (HpSlider != null)
        {
            HpSlider.value = Value;
        }
    }
}
