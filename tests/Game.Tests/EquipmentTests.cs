/*
 * Drives the lobby's equipment page: putting gear on and off, upgrading, resolving, combining, and
 * how worn gear reaches the fight. StartAfterTutorial sets the unlock flags before Lobby.Start,
 * OpenEquipPage taps the EQUIP page button, and Grant adds an item and broadcasts RefreshEquipData
 * so open windows redraw. Tests check the windows and the saved JSON: PlayerEquips maps a slot key
 * to an item id, and PlayerEquipData maps an item id to an object holding EquipLvl and EquipId. A
 * fresh save wears item 2 in Weapon_1 at level 1 and holds 1000 gold and 136 of item 3001.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.Lobby;

namespace Game.Tests
{
    public class EquipmentTests
    {
        private static ScrollButton Page(string key)
        {
            // Searches the siblings of the scroll panel's item button for the page whose data key
            // matches. First throws if there is none.
            return MgrNewMain.instance.scrollPanel.btnItem.transform.parent.GetComponentsInChildren<ScrollButton>().First(b => b.Data != null && b.Data.ParamKey == key);
        }

        //the state the tutorial leaves: its fight played, the chest and the equipment page unlocked
        private static void StartAfterTutorial()
        {
            GameDataManager.HandGuideLevel = 6;
            GameDataManager.IsUnLockChest = true;
            GameDataManager.IsUnLockEquip = true;
            GameDataManager.SetInt("ToutorialEquipOver", 1);
            Lobby.Start();
        }

        private static WndNewEquipMono OpenEquipPage()
        {
            // Runs ten steps after the tap so the page is built before its mono is returned.
            Click(Page("EQUIP").gameObject, 2);
            EngineHost.Run(10);
            return BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance.mono;
        }

        //new equipment, granted as the daily shop grants it
        private static void Grant(string id, string equipId, int level = 1)
        {
            // id is the key the item is saved under, and equipId is its table id.
            CommonFunction.AddNewEquip(id, equipId, level, true);
            Messenger.Broadcast(MessengerEvent.RefreshEquipData);
        }

        private static WndItemBagMono[] Bag(WndNewEquipMono equip)
        {
            // Only active cells count, so empty bag cells are not listed.
            return equip.lstItem.Where(i => i.gameObject.activeSelf).ToArray();
        }

        private static WndNewEquipItemMono Slot(WndNewEquipMono equip, string key)
        {
            // Looks up the worn slot by its key, such as Weapon_1 or Ring_1. First throws on an
            // unknown key.
            return equip.equipItem.First(p => p.Key == key).Item;
        }

        [Fact]
        public void PuttingOnARingFillsItsSlotAndTakingItOffReturnsItToTheBag()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            StartAfterTutorial();
            Grant("7", "40001");
            WndNewEquipMono equip = OpenEquipPage();
            // The fresh save already wears a level-1 weapon, while the ring slot starts empty.
            Assert.Equal("Lv.1", Slot(equip, "Weapon_1").txtLvl.text);
            Assert.True(Slot(equip, "Weapon_1").imgIcon.enabled);
            Assert.False(Slot(equip, "Ring_1").imgIcon.enabled);

            Click(Bag(equip).Single().imgQuality.gameObject, 2);
            WndNewEquipInfoMono info = BaseWndSingleton<WndNewEquipInfo, WndNewEquipInfoMono>.Instance.mono;
            Assert.True(info.gameObject.activeInHierarchy);
            Assert.Equal("金戒指", info.itemEquip.txtName.text);
            // For an item in the bag the info window offers equip but not unequip; for a worn item
            // it is the other way round.
            Assert.False(info.btnUnequip.activeSelf);
            Click(info.btnEquip, 2);
            Assert.False(info.gameObject.activeInHierarchy);
            Assert.True(Slot(equip, "Ring_1").imgIcon.enabled);
            // Equipping writes the item id under the slot key and takes the item out of the bag.
            Assert.Equal("7", JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips).Get("Ring_1").GetString());
            Assert.Empty(Bag(equip));

            Click(Slot(equip, "Ring_1").gameObject, 2);
            Assert.False(info.btnEquip.activeSelf);
            Click(info.btnUnequip, 2);
            Assert.False(Slot(equip, "Ring_1").imgIcon.enabled);
            // Unequipping nulls the slot in PlayerEquips and puts item 7 back in the bag.
            Assert.True(JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips).Get("Ring_1").IsNull());
            Assert.Equal("7", Bag(equip).Single().data.Id);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheWornSwordCannotBeTakenOffButASecondSwordReplacesIt()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            StartAfterTutorial();
            Grant("7", "20004");
            WndNewEquipMono equip = OpenEquipPage();
            WndNewEquipInfoMono info = BaseWndSingleton<WndNewEquipInfo, WndNewEquipInfoMono>.Instance.mono;
            Click(Slot(equip, "Weapon_1").gameObject, 2);
            Assert.False(info.btnUnequip.activeSelf);
            // The worn weapon offers neither button, so it cannot be taken off directly; goMask
            // closes the info window.
            Assert.False(info.btnEquip.activeSelf);
            Click(info.goMask, 2);

            Click(Bag(equip).Single().imgQuality.gameObject, 2);
            Click(info.btnEquip, 2);
            Assert.Equal("7", JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips).Get("Weapon_1").GetString());
            // Equipping the granted sword swaps it in: Weapon_1 becomes 7 and the old item 2 goes
            // back to the bag.
            Assert.Equal("2", Bag(equip).Single().data.Id);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheEquipmentPageStaysLockedUntilTheTutorialUnlocksIt()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            Click(Page("EQUIP").gameObject, 2);
            WneNewHintMono hint = BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.mono;
            Assert.True(hint.gameObject.activeInHierarchy);
            Assert.Equal("未解锁", hint.txtMessage.text);
            // The refused tap leaves MAIN selected.
            Assert.False(Page("EQUIP").selected);
            Assert.True(Page("MAIN").selected);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void UpgradingSpendsGoldAndStonesAndWithTooLittleGoldOffersTheExchange()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            StartAfterTutorial();
            WndNewEquipMono equip = OpenEquipPage();
            WndNewEquipInfoMono info = BaseWndSingleton<WndNewEquipInfo, WndNewEquipInfoMono>.Instance.mono;
            Click(Slot(equip, "Weapon_1").gameObject, 2);
            Assert.Equal("x100", info.txtGold.text);
            // Level 1 to 2 costs 100 gold and 5 of item 3001, from the 136 held.
            Assert.Equal("136/5", info.txtMaterial.text);

            Click(info.btnUpgrade, 2);
            Assert.Equal("Lv.2", info.txtLvl.text);
            // 1000 − 100 = 900 gold and 136 − 5 = 131 stones. The next level costs 150.
            Assert.Equal(900, GameDataManager.PlayerCurrencyGD);
            Assert.Equal(131, CommonFunction.GetPlayerItemCount("3001"));
            Assert.Equal(2, JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).Get("2").Get("EquipLvl").GetInt());
            Assert.Equal("x150", info.txtGold.text);

            GameDataManager.PlayerCurrencyGD = 100;
            Click(info.btnUpgrade, 2);
            Assert.True(BaseWndSingleton<WndCurrencyExchange, WndCurrencyExchangeMono>.Instance.mono.gameObject.activeInHierarchy);
            Assert.Equal("Lv.2", info.txtLvl.text);
            // With 100 gold against a cost of 150, the exchange window opens and nothing is spent
            // or upgraded.
            Assert.Equal(100, GameDataManager.PlayerCurrencyGD);
            Assert.Equal(131, CommonFunction.GetPlayerItemCount("3001"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ResolvingASpareSwordGivesBackHalfItsCostAndAWornOneCannotBeResolved()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            StartAfterTutorial();
            Grant("7", "20004");
            WndNewEquipMono equip = OpenEquipPage();
            WndNewEquipInfoMono info = BaseWndSingleton<WndNewEquipInfo, WndNewEquipInfoMono>.Instance.mono;
            Click(Slot(equip, "Weapon_1").gameObject, 2);
            // The worn weapon cannot be resolved, so its resolve button is hidden.
            Assert.False(info.btnResolve.activeSelf);
            Click(info.goMask, 2);

            Click(Bag(equip).Single().imgQuality.gameObject, 2);
            Assert.True(info.btnResolve.activeSelf);
            Click(info.btnResolve, 2);
            WndEquipResolveMono resolve = BaseWndSingleton<WndEquipResolve, WndEquipResolveMono>.Instance.mono;
            Assert.True(resolve.gameObject.activeInHierarchy);
            Assert.Equal("x50", resolve.txtGold.text);
            // The returns are half the level-1 cost of 100 gold and 5 stones: 50 gold, and 2
            // stones for the odd 5.
            Assert.Equal("x2", resolve.txtMaterial.text);

            Click(resolve.btnResolve, 2);
            Assert.False(resolve.gameObject.activeInHierarchy);
            Assert.False(info.gameObject.activeInHierarchy);
            Assert.Equal(1050, GameDataManager.PlayerCurrencyGD);
            // 1000 + 50 = 1050 gold and 136 + 2 = 138 stones. The item is removed from the save
            // and the bag.
            Assert.Equal(138, CommonFunction.GetPlayerItemCount("3001"));
            Assert.True(JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).Get("7").IsNull());
            Assert.Empty(Bag(equip));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ThreeSameSwordsCombineIntoOneOfTheNextQualityAndGiveBackTheirUpgradeCost()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            StartAfterTutorial();
            // Item 7 is granted at level 2, so its upgrade cost is returned when it is combined.
            // Item 10 is a different kind.
            Grant("7", "20004", 2);
            Grant("8", "20004");
            Grant("9", "20004");
            Grant("10", "30001");
            WndNewEquipMono equip = OpenEquipPage();
            Click(equip.btnCombine, 2);
            WndNewEquipCombineMono combine = BaseWndSingleton<WndNewEquipCombine, WndNewEquipCombineMono>.Instance.mono;
            Assert.True(combine.gameObject.activeInHierarchy);
            // The grid lists the four granted items; the worn item 2 is not among them.
            Assert.Equal(4, Grid(combine).Length);

            Click(Grid(combine).First(i => i.data.Id == "7").imgQuality.gameObject, 2);
            WndItemBagMono armor = Grid(combine).First(i => i.data.Id == "10");
            // Once a sword is picked, the armor is locked, and clicking it adds nothing.
            Assert.True(armor.goLock.activeSelf);
            Click(armor.imgQuality.gameObject, 2);
            Click(Grid(combine).First(i => i.data.Id == "8").imgQuality.gameObject, 2);
            Click(combine.btnCombine, 2);
            Assert.False(combine.combineItems[2].imgIcon.enabled);
            // With only two of three slots filled, combining does nothing and item 7 stays saved.
            Assert.False(JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).Get("7").IsNull());

            Click(Grid(combine).First(i => i.data.Id == "9").imgQuality.gameObject, 2);
            Assert.Equal("x100", combine.txtGold.text);
            // The return shown is the level 1→2 cost of item 7: 100 gold and 5 stones.
            Assert.Equal("x5", combine.txtMaterial.text);
            Click(combine.btnCombine, 2);
            Assert.Equal(1100, GameDataManager.PlayerCurrencyGD);
            // 1000 + 100 = 1100 gold and 136 + 5 = 141 stones.
            Assert.Equal(141, CommonFunction.GetPlayerItemCount("3001"));
            WndCombineResultMono result = BaseWndSingleton<WndCombineResult, WndCombineResultMono>.Instance.mono;
            Assert.True(result.gameObject.activeInHierarchy);
            Assert.Equal("精良铁剑", result.itemNew.txtName.text);
            JsonValue datas = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData);
            Assert.True(datas.Get("7").IsNull() && datas.Get("8").IsNull() && datas.Get("9").IsNull());
            // The three 20004 swords are removed, and exactly one new item with EquipId 21004
            // exists.
            Assert.Single(datas.GetKeys(), k => datas.Get(k).Get("EquipId").GetInt() == 21004);
            // Left in the grid are the new sword and the armor.
            Assert.Equal(2, Grid(combine).Length);

            Click(result.goMask, 2);
            Click(combine.btnClose, 2);
            Assert.Contains(Bag(equip), i => i.data.Data.Id == 21004);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ThreeRingsCombineIntoARingOfTheNextQuality()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            StartAfterTutorial();
            Grant("7", "40001");
            Grant("8", "40001");
            Grant("9", "40001");
            Click(OpenEquipPage().btnCombine, 2);
            WndNewEquipCombineMono combine = BaseWndSingleton<WndNewEquipCombine, WndNewEquipCombineMono>.Instance.mono;
            foreach (string id in new[] { "7", "8", "9" })
            {
                Click(Grid(combine).First(i => i.data.Id == id).imgQuality.gameObject, 2);
            }

            Click(combine.btnCombine, 2);

            Assert.Equal("稀有金戒指", BaseWndSingleton<WndCombineResult, WndCombineResultMono>.Instance.mono.itemNew.txtName.text);
            JsonValue datas = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData);
            // Three 40001 rings give one 41001 ring.
            Assert.Single(datas.GetKeys(), k => datas.Get(k).Get("EquipId").GetInt() == 41001);
            Assert.Empty(EngineHost.Exceptions);
        }

        private static WndItemBagMono[] Grid(WndNewEquipCombineMono combine)
        {
            // GetComponentsInChildren without its include-inactive flag returns only active cells.
            return combine.LoopScrollView.GetComponentsInChildren<WndItemBagMono>();
        }

        [Fact]
        public void TheWornEquipmentArmsThePlayerInTheFight()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            StartAfterTutorial();
            Grant("7", "30001");
            WndNewEquipMono equip = OpenEquipPage();
            Click(Bag(equip).Single().imgQuality.gameObject, 2);
            Click(BaseWndSingleton<WndNewEquipInfo, WndNewEquipInfoMono>.Instance.mono.btnEquip, 2);
            // Read from the saved data after equipping, so its stats are the ones the fight should
            // apply.
            EquipInfo armor = new EquipInfo(JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).Get("7"));

            Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnBattle, 2);
            // The fight is ready once the local player exists and has finished init, within 1200
            // steps.
            Assert.True(EngineHost.RunUntil(() => PlayerCtrl.LocalPlayerInstance != null && PlayerCtrl.LocalPlayerInstance.InitDown, 1200));
            PlayerCtrl player = PlayerCtrl.LocalPlayerInstance;
            Assert.Equal(new[] { "200028", "200027", "", "" }, player.WponComponent.WponSkillList);
            Assert.Equal(new[] { "10000001" }, player.WponComponent.EquipSkill);
            Assert.Equal(armor.Defense, player.ppData.Defense);
            // The armor adds its defense and its Hp on top of BaseHealth to the player in the
            // fight.
            Assert.Equal(PlayerPrivateData.BaseHealth + armor.Hp, player.ppData.playerMaxHealth);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
