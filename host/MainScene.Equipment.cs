// The equipment windows' editor-built parts: the bag's first item, the worn-equipment slots, the combine slots, and the combine grid's item template.
using UnityEngine;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// Appends the bag's own wndItem to lstItem, so a second call would list it twice. Six worn
        /// slots follow in EquipType order, each named after its type plus "_1", e.g. "Weapon_1",
        /// then three combine items, CombineItem0 to CombineItem2, each under its window's own
        /// transform.
        /// </summary>
        private static void AddEquipmentParts(WndNewMono ui)
        {
            WndNewEquipMono equip = ui.wndNewEquipMono;
            equip.lstItem.Add(equip.wndItem);
            EquipType[] types = { EquipType.Weapon, EquipType.SubWeapon, EquipType.Armor, EquipType.Ring, EquipType.Necklace, EquipType.Bracelet };
            equip.equipItem = new EquipPartData[types.Length];
            for (int i = 0; i < types.Length; i++)
            {
                equip.equipItem[i] = new EquipPartData { Type = types[i], Item = EngineHost.CreatePlaceholder<WndNewEquipItemMono>(types[i] + "_1", equip.transform) };
            }
            WndNewEquipCombineMono combine = ui.wndNewEquipCombineMono;
            combine.combineItems = new WndNewEquipItemMono[3];
            for (int i = 0; i < 3; i++)
            {
                combine.combineItems[i] = EngineHost.CreatePlaceholder<WndNewEquipItemMono>("CombineItem" + i, combine.transform);
            }
            combine.wndItem.name = "WndItemBag_Combine";
        }
    }
}
