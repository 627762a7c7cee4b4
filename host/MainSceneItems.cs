// The main scene's editor-built parts that the windows expect beyond their serialized fields: the first item under each list, which the windows copy for more, the components that sit beside a window's script, and the energy window's video button, which both its fields name.
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        private static void AddEditorParts(WndNewMono ui)
        {
            EngineHost.CreatePlaceholder<WndItemTalent>("WndItemTalent", ui.wndTalentMono.gridTalent);
            WndItemTimerTaskMono task = EngineHost.CreatePlaceholder<WndItemTimerTaskMono>("WndItemTimerTask", ui.wndTimerTaskMono.tranGrid);
            EngineHost.CreatePlaceholder<WndItemRewardMono>("WndItemReward", task.transGrid);
            WndNewPurchaseMono purchase = ui.wndNewPurchaseMono;
            foreach (WndNewPurchaseItemMono item in new[] { purchase.objItem_1, purchase.objItem_2, purchase.objItem_3, purchase.objItem_4, purchase.objItem_5, purchase.objItem_6 })
            {
                item.gameObject.AddComponent<Button>();
            }
            WndAddEnergyMono energy = ui.wndAddEnergyMono;
            Object.DestroyImmediate(energy.goVideo);
            energy.goVideo = energy.btnVideo;
        }
    }
}
