// The reward, task, season pass, talent and ability windows' editor-built parts: the reward info's item grid, the clear rewards' level item template, the achievement list's item template, the sign-in days' numbers, the ability list's two titles, its item templates and the frames that hold the skill icons.
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        private static void AddRewardParts(WndNewMono ui)
        {
            WndRewardInfoMono info = ui.wndRewardInfoMono;
            GameObject grid = new GameObject("Grid");
            grid.transform.SetParent(info.transform, false);
            // The reward item is wrapped in a new "Grid" child of the info window.
            info.wndItemReward.transform.SetParent(grid.transform, false);
            WndPassRewardMono pass = ui.wndPassRewardMono;
            pass.wndItemMono.transform.SetParent(pass.scrollView.content, false);
            // The pass item moves into the scroll content and becomes the scroll view's item
            // template.
            pass.scrollView.itemTemplate = (RectTransform)pass.wndItemMono.transform;
            WndNewQuestMono quest = ui.wndNewQuestMono;
            // The quest sub-item gets a LoopGridViewItem for SuperScrollView's loop list.
            EngineHost.CreatePlaceholder<WndNewQuestItemMono>("Subitem", quest.LoopScrollView.transform, false).gameObject.AddComponent<LoopGridViewItem>();
            WndNewEightDayMono day = ui.wndNewEightDayMono;
            WndNewEightDayItemMono[] days = { day.dayItem_1, day.dayItem_2, day.dayItem_3, day.dayItem_4, day.dayItem_5, day.dayItem_6, day.dayItem_7 };
            for (int i = 0; i < days.Length; i++)
            {
                // Days get ids 1 to 7, dayItem_1 getting 1.
                days[i].itemId = i + 1;
            }
            WndAbilityMono ability = ui.wndAbilityMono;
            foreach (AbilityTitle title in new[] { ability.Title1, ability.Title2 })
            {
                title.Root = new GameObject("Title");
                // Each title gets a new root beside the grid, under its parent, holding a Title
                // and a Percent text.
                title.Root.transform.SetParent(ability.GridTrans.parent, false);
                title.Title = EngineHost.CreatePlaceholder<TextMeshProUGUI>("Title", title.Root.transform);
                title.Percent = EngineHost.CreatePlaceholder<TextMeshProUGUI>("Percent", title.Root.transform);
            }
            WndAbilityItem item = ability.ItemPrefab.AddComponent<WndAbilityItem>();
            EngineHost.FillPlaceholder(item);
            // The item's Prefab is hidden only after FillPlaceholder has run on the item.
            item.Prefab.gameObject.SetActive(false);
            foreach (Image icon in new[] { item.Prefab.Icon, ability.PassiveDetailPanel.Icon, ability.AbilityDetailPanel.Icon })
            {
                // The frame is placed under the icon's old parent with default local values, then
                // the icon moves into it with its own local values kept, so it ends one level
                // deeper in the same place.
                GameObject frame = new GameObject("IconFrame");
                frame.transform.SetParent(icon.transform.parent, false);
                icon.transform.SetParent(frame.transform, false);
            }
            // Templates and detail panels are hidden last, once every part under them is in place.
            ability.ItemPrefab.SetActive(false);
            EngineHost.FillPlaceholder(ability.AbilityDetailPanel.ItemPrefab.AddComponent<WndAbilityDetailItem>());
            ability.AbilityDetailPanel.ItemPrefab.SetActive(false);
            ability.AbilityDetailPanel.Plus.SetActive(false);
            ability.AbilityDetailPanel.gameObject.SetActive(false);
            ability.PassiveDetailPanel.gameObject.SetActive(false);
        }
    }
}
