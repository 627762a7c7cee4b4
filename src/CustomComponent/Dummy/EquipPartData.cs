/*
 * Binds an equipment type and slot index to one slot widget, keyed like "Weapon_1".
 */
using UnityEngine;

[System.Serializable]
public class EquipPartData
{
    public string Key
    {
        get { return Type.ToString() + "_" + Index; }
    }
    public EquipType Type;
    [Range(1, 2)]
    public int Index = 1;
    public WndNewEquipItemMono Item;
}
