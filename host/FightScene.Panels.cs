// The fight panels' editor-built parts: the hurt flash that the player's health bar plays, the pause window's hidden skill item that it copies, the six prize slots of the lottery wheel, and its prize panel, hidden beside it.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        private static void AddPanelParts(GameModeManager manager)
        {
            UIFightBase ui = manager.UIFightBase;
            Image hurt = EngineHost.CreatePlaceholder<Image>("HurtImage", ui.transform, false);
            hurt.gameObject.AddComponent<HudText>().Destroy = HudText.DestroyType.Hide;
            ui.RoleState.HurtImages = new[] { hurt };
            ui.pauseMono.SkillItemPrefab.gameObject.SetActive(false);
            WndLottery lottery = ui.LotteryPanel;
            lottery.RewardPanel.transform.SetParent(ui.transform, false);
            lottery.RewardPanel.gameObject.SetActive(false);
            lottery.Locations = new LocationItem[6];
            for (int i = 0; i < lottery.Locations.Length; i++)
            {
                Transform slot = new GameObject("Location" + i).transform;
                slot.SetParent(lottery.objLottery.transform, false);
                lottery.Locations[i] = new LocationItem
                {
                    RewardName = EngineHost.CreatePlaceholder<TextMeshProUGUI>("RewardName", slot),
                    RewardIcon = EngineHost.CreatePlaceholder<Image>("RewardIcon", slot),
                };
            }
        }
    }
}
