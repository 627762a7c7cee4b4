// The main scene's list items as the editor saved them: the first item under each window's grid, which the windows copy for more.
using UnityEngine;

namespace GameHost
{
    public static partial class Scenes
    {
        private static void AddListItems(WndNewMono ui)
        {
            EngineHost.CreatePlaceholder<WndItemTalent>("WndItemTalent", ui.wndTalentMono.gridTalent);
            WndItemTimerTaskMono task = EngineHost.CreatePlaceholder<WndItemTimerTaskMono>("WndItemTimerTask", ui.wndTimerTaskMono.tranGrid);
            EngineHost.CreatePlaceholder<WndItemRewardMono>("WndItemReward", task.transGrid);
        }
    }
}
