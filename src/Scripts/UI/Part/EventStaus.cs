/*
 * Shows a trial equipment's remaining uses as a slider and an "x/y" label that can follow the
 * local player on screen. Init stores the equipment and count and shows the counter. Each
 * UpdateOnLevelCompelted call spends one use, and reaching zero hides the counter and has the
 * player's weapon component unwield the equipment.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventStaus : MonoBehaviour
{
    public bool UpdatePos;
    public Slider slider;
    public TextMeshProUGUI text;

    private CharacterBaseCtrl _ctrl;
    private RectTransform _rectTrans;
    private Vector3 globalMousePos;

    public EquipData TrialEquip { get; private set; }

    public int TrialCount { get; private set; }

    public int Current { get; private set; }

    public void Init(EquipData equip, int count)
    {
        _ctrl = PlayerCtrl.LocalPlayerInstance;
        this.TrialEquip = equip;
        TrialCount = Current = count;
        Active(true);
        UpdateValue();
    }

    public void Active(bool active)
    {
        // Unity's overloaded == is true for a destroyed component, so calls after destruction do
        // nothing.
        if (this == null)
        {
            return;
        }
        if (this.gameObject != null && this.gameObject.activeSelf != active)
            this.gameObject.SetActive(active);
    }

    void Update()
    {
        if (_ctrl == null || !UpdatePos)
            return;
        RefreshPos(_ctrl.TranFx.position);
    }

    public void RefreshPos(Vector3 pos)
    {
        if (_ctrl == null || _ctrl.HasDead || Camera.main == null)
        {
            Active(false);
            return;
        }

        // Anchors 3.5 units above the tracked point, then maps that screen point onto this
        // rectangle with a null camera, as for an overlay canvas.
        var _screenPos = Camera.main.WorldToScreenPoint(pos + Vector3.up * 3.5f);
        if (_rectTrans == null)
            _rectTrans = transform as RectTransform;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_rectTrans, _screenPos, null, out globalMousePos))
        {
            transform.position = globalMousePos;
        }
    }

    void UpdateValue()
    {
        if (slider)
            slider.value = (float)Current / (float)TrialCount;
        if (text)
            text.text = string.Format("{0}/{1}", Current, TrialCount);
    }

    public void UpdateOnLevelCompelted()
    {
        // A hidden counter ignores level completion, so after reaching zero it does not count down
        // again.
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        this.Current--;
        if (this.Current == 0)
        {
            Active(false);
            PlayerCtrl.LocalPlayerInstance.WponComponent.UnwieldTrialEquip(this.TrialEquip);
            return;
        }

        this.UpdateValue();
    }
}
