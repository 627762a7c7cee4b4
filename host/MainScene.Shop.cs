// The shop's editor-built parts: the daily shop's first goods item, which the shop copies for more, the store products that the purchase window's items stand for, and the free diamonds and free chest, which hold only their ad button.
using UnityEngine;

namespace GameHost
{
    public static partial class Scenes
    {
        private static void AddShopParts(WndNewMono ui)
        {
            EngineHost.CreatePlaceholder<WndItemDailyGoods>("WndItemDailyGoods", ui.wndAdShopMono.dailyShop.tranGrid);
            WndNewPurchaseMono purchase = ui.wndNewPurchaseMono;
            purchase.objItem_1.itemId = "diamond_1";
            purchase.objItem_2.itemId = "diamond_2";
            purchase.objGift_999.itemId = "gift_999";
            WndAdShopMono shop = ui.wndAdShopMono;
            foreach (WndItemTreasureChestMono chest in new[] { shop.chestDiamond, shop.chestFree })
            {
                Object.DestroyImmediate(chest.goBtnOpen);
            }
        }
    }
}
