/*
 * Tutorial-guide tests: with a save past the tutorial fight, the guide leads from the free chest
 * to the equipment page and ends once the chest's item is worn; a new save shows neither the guide
 * nor the chests. Each test runs in a fresh copy of the game through Fresh.Enter.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.Lobby;

namespace Game.Tests
{
    public class GuideTests
    {
        [Fact]
        public void AfterTheTutorialFightTheGuideLeadsFromTheFreeChestToWearingItsEquipment()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            //the save once the tutorial fight is over and the first level has been entered
            GameDataManager.RetryInitData = 0;
            // Both values are set before Lobby.Start, so the lobby opens with this save.
            GameDataManager.HandGuideLevel = 6;
            Lobby.Start();
            WndToutorialMono guide = BaseWndSingleton<WndToutorial, WndToutorialMono>.Instance.mono;
            WndAdShopMono shop = BaseWndSingleton<WndAdShop, WndAdShopMono>.Instance.mono;
            // The guide is on its chest step, and the shop's chest root is showing.
            Assert.True(guide.gameObject.activeInHierarchy);
            Assert.Equal("宝箱", guide.txtTip.text);
            Assert.True(guide.goChest.activeSelf);
            Assert.True(shop.goRootChest.activeSelf);

            Click(shop.chestFree.gameObject, 2);
            // 300 frames let the chest's reward window open before its item name is read.
            EngineHost.Run(300);
            WndChestRewardMono chest = BaseWndSingleton<WndChestReward, WndChestRewardMono>.Instance.mono;
            Assert.Equal("精良飞刀", chest.wndItem.txtName.text);
            Click(chest.btnReturn.gameObject, 2);
            // Returning from the chest moves the guide to its equipment step.
            Assert.Equal("装备", guide.txtTip.text);
            Assert.True(guide.goEquip.activeSelf);

            // The equipment tab is found among the scroll buttons next to the item button, by its
            // EQUIP key.
            ScrollButton page = MgrNewMain.instance.scrollPanel.btnItem.transform.parent.GetComponentsInChildren<ScrollButton>().First(b => b.Data.ParamKey == "EQUIP");
            Click(page.gameObject, 2);
            Assert.True(page.selected);
            WndItemBagMono first = BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance.mono.lstItem[0];
            Assert.Equal(11003, first.data.Data.Id);
            // The first bag item has data id 11003; its own id is kept to check which item ends up
            // worn.
            string id = first.data.Id;
            Click(first.imgQuality.gameObject, 2);
            Click(BaseWndSingleton<WndNewEquipInfo, WndNewEquipInfoMono>.Instance.mono.btnEquip, 2);
            // Wearing it fills the SubWeapon_1 slot with that id, and the guide closes.
            Assert.Equal(id, JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips).Get("SubWeapon_1").GetString());
            Assert.False(guide.gameObject.activeInHierarchy);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ANewPlayerSeesNoGuideAndNoChestsBeforeTheTutorialFight()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // With no save set up, the lobby shows neither the guide nor the chests, and the chest
            // stays locked.
            Lobby.Start();
            Assert.False(BaseWndSingleton<WndToutorial, WndToutorialMono>.Instance.mono.gameObject.activeInHierarchy);
            Assert.False(BaseWndSingleton<WndAdShop, WndAdShopMono>.Instance.mono.goRootChest.activeSelf);
            Assert.False(GameDataManager.IsUnLockChest);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
