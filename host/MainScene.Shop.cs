// The shop's editor-built parts: the daily shop's first goods item, which the shop copies for more, and the store products that the purchase window's items stand for.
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
        }
    }
}
