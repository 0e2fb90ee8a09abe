// Stand-in for the game's servers: the answers to the commerce requests. It decides no prices,
// rewards or odds beyond drawing from the shipped table rows, which it reads from the settings'
// dbfPath the way the client reads them (GameDataDB.CovertData). Besides the plain answer:
// - GoodsStoreData (mall 1, special trader 2): sends RS_UpdateGoodsStoreData for the asked store
//   with the Goods rows of that store (up to the GoodsStore row's ListLimit), the role's
//   sold-out slot flags and its resets of the store, then answers iGoodsStoreGUID = the asked
//   iGoodsStoreDBFID.
// - GoodsStoreBuy: sets the bought slot's sold-out flag, sends the store's RS_UpdateGoodsStoreData
//   again and adds the good's item (GiveItemGUID, GoodsHeap) to the role's items, or gives a
//   clothes good's clothes (GiveClothesGUID, RS_UpdateClothesData).
// - GoodsStoreRefresh: clears the store's sold-out flags, counts one more reset of it and sends
//   its RS_UpdateGoodsStoreData again.
// - StoreBuy and StoreShoppingCart (the wardrobe store, one Store row or the cart's rows): gives
//   each row's BuyClothes (RS_UpdateClothesData).
// - ItemMallBuy: for an ItemMall row that sells an item, adds BuyItemCount of BuyItemGUID per
//   bought one to the role's items and pushes the day's bought count (RS_SetValueForInt
//   ItemMallBuyItemResetCount, which the login's base data carries too).
// - ReceiveReward: of the mail the stand-in sent (SendMail), the claimed serial (0: every unclaimed
//   one) is marked claimed, its items are added to the role's items and its clothes given
//   (RS_UpdateClothesData), and sSerial answers the serials.
// - UseItem: takes the used count off the role's items; for a lottery item it draws one row of the
//   item's ItemLotteryData group per use, adds the drawn items, sends the changed item counts
//   (RS_UpdateItemData, RS_DelItemData at zero) and answers sLotteryDataGUID, sAlternates (0 each),
//   iItemDBFID and iValue (the item's GiftItem and GiftItemCountMin per use).
// - DrawingBoxGame: draws one (or DefineValueInt 2101 for ten) of the box's DrawingBoxData rows by
//   AwardRate, adds the drawn items and sends their counts, and answers sDrawingBoxDataGUID,
//   sAlternates (0 each), iTotalPrizePoint (the role's points plus the box's CostDiamond per draw,
//   less PrizePoint once past it) and iNextFreeTime (the free draw's cooldown by FreeType).
//   DrawingBoxInfo answers the same iTotalPrizePoint.
// Clothes given are kept as the role's, and each gift pushes the role's count of pieces
// (RS_SetValueForInt ClothesCount); the login sends them and the count (base data iClothesCount).
// The role's items start empty; GiveItem stands for what the role got before, SendMail for a
// reward mail the server sends the role (RS_UpdateRewardData), which the stand-in keeps. The login
// sends the kept items (RS_UpdateItemData) and the unclaimed mail again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;

namespace GameServer
{
    public partial class GameServerHost
    {
        /// <summary>What a role has of the mail and stores that the stand-in keeps.</summary>
        class CommerceRole
        {
            // The reward mail sent to the role, and the serials claimed of it.
            public List<JSONPG_MtoC_RoleSync_UpdateRewardData> mails = new List<JSONPG_MtoC_RoleSync_UpdateRewardData>();
            public HashSet<string> claimedMails = new HashSet<string>();
            // The stores' sold-out slot flags and resets, by store id.
            public Dictionary<int, uint> soldOut = new Dictionary<int, uint>();
            public Dictionary<int, int> resets = new Dictionary<int, int>();
            // The item mall's items bought, the count the client reads as the day's (no day ends here).
            public int itemMallBuyItemCount;
            // The clothes given the role, by clothes id, as their RS_UpdateClothesData carries them.
            public Dictionary<int, JSONPG_MtoC_RoleSync_UpdateClothesData> clothes = new Dictionary<int, JSONPG_MtoC_RoleSync_UpdateClothesData>();
        }

        /// <summary>
        /// Gives the stored role of that name the item count (as bought or won earlier) and sends it
        /// to the connected main clients; false when no such role is stored.
        /// </summary>
        public bool GiveItem(string roleName, int itemID, int count)
        {
            lock (sync)
            {
                Role role = roles.Values.FirstOrDefault(r => r.strRoleName == roleName);
                if (role == null)
                    return false;
                role.items[itemID] = count;
                foreach (Client client in clients.Where(c => c.service == "main"))
                    SendItem(client, role, itemID);
                return true;
            }
        }

        /// <summary>
        /// Sends the stored role of that name a reward mail of the reward row with that item and count,
        /// and keeps it for the claim; returns its serial, or null when no such role is stored.
        /// </summary>
        public string SendMail(string roleName, int rewardGUID, ENUM_RewardItemType type, int itemID, int count)
        {
            lock (sync)
            {
                Role role = roles.Values.FirstOrDefault(r => r.strRoleName == roleName);
                if (role == null)
                    return null;
                JSONPG_MtoC_RoleSync_UpdateRewardData mail = new JSONPG_MtoC_RoleSync_UpdateRewardData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateRewardData,
                    ui64Serial = (nextID++).ToString(), iRewardGUID = rewardGUID, emItemType = type, iItemGUID = itemID, iItemCount = count };
                role.commerce.mails.Add(mail);
                Push("main", mail);
                return mail.ui64Serial;
            }
        }

        /// <summary>The store's goods from the shipped rows, with the role's sold-out slot flags.</summary>
        JSONPG_MtoC_RoleSync_UpdateGoodsStoreData StoreData(Role role, int storeID)
        {
            S_GoodsStore_Tmp storeRow = Rows<S_GoodsStore_Tmp>("GoodsStore").FirstOrDefault(s => s.GUID == storeID);
            IEnumerable<int> goods = Rows<S_Goods_Tmp>("Goods").Where(g => g.GoodsStoreGUID == storeID).Select(g => g.GUID);
            if (storeRow != null && storeRow.ListLimit > 0)
                goods = goods.Take(storeRow.ListLimit);
            JSONPG_MtoC_RoleSync_UpdateGoodsStoreData data = new JSONPG_MtoC_RoleSync_UpdateGoodsStoreData();
            data.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateGoodsStoreData;
            data.iDBFID = storeID;
            data.sGoods = goods.ToArray();
            if (role != null)
            {
                role.commerce.soldOut.TryGetValue(storeID, out data.uiFlag);
                role.commerce.resets.TryGetValue(storeID, out data.iResetCount);
            }
            return data;
        }

        void AnswerCommerce(Client client, JsonData request, JSONPG_ResultBase result)
        {
            Role role;
            roles.TryGetValue(request.ContainsKey("RID") ? (int)request["RID"] : 0, out role);

            switch (result)
            {
            case JSONPG_MtoC_GoodsStoreDataResult store:
                int storeID = (int)request["iGoodsStoreDBFID"];
                Send(client, StoreData(role, storeID));
                store.iGoodsStoreGUID = storeID;
                break;

            case JSONPG_MtoC_GoodsStoreBuyResult buy:
                S_Goods_Tmp bought = Rows<S_Goods_Tmp>("Goods").FirstOrDefault(g => g.GUID == (int)request["iGoodsDBFID"]);
                if (role == null || bought == null)
                    break;
                uint soldOut;
                role.commerce.soldOut.TryGetValue(bought.GoodsStoreGUID, out soldOut);
                role.commerce.soldOut[bought.GoodsStoreGUID] = soldOut | 1u << (int)request["iGoodsIndex"];
                Send(client, StoreData(role, bought.GoodsStoreGUID));
                if (bought.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Item)
                    AddItem(client, role, bought.GiveItemGUID, bought.GoodsHeap);
                else if (bought.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Clothes)
                    GiveClothes(client, role, bought.GiveClothesGUID);
                break;

            case JSONPG_MtoC_GoodsStoreRefreshResult refresh:
                if (role == null)
                    break;
                int refreshed = (int)request["iGoodsStoreDBFID"], resets;
                role.commerce.soldOut[refreshed] = 0;
                role.commerce.resets.TryGetValue(refreshed, out resets);
                role.commerce.resets[refreshed] = resets + 1;
                Send(client, StoreData(role, refreshed));
                break;

            case JSONPG_MtoC_StoreBuyResult storeBuy:
                if (role != null)
                    StoreClothes(client, role, new[] { (int)request["iDBFID"] });
                break;

            case JSONPG_MtoC_StoreShoppingCartResult cart:
                if (role != null)
                    StoreClothes(client, role, JsonMapper.ToObject<int[]>(request["sStoreDBFID"].ToJson()));
                break;

            case JSONPG_MtoC_ItemMallBuyResult mall:
                S_ItemMall_Tmp mallRow = Rows<S_ItemMall_Tmp>("ItemMall").FirstOrDefault(r => r.GUID == (int)request["iDBFID"]);
                if (role == null || mallRow == null || mallRow.BuyItemGUID <= 0 || mallRow.BuyItemCount <= 0)
                    break;
                int boughtCount = (int)request["iBuyCount"];
                AddItem(client, role, mallRow.BuyItemGUID, mallRow.BuyItemCount * boughtCount);
                role.commerce.itemMallBuyItemCount += boughtCount;
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ItemMallBuyItemResetCount, role.commerce.itemMallBuyItemCount);
                break;

            case JSONPG_MtoC_ReceiveRewardResult reward:
                if (role == null)
                    break;
                string serial = Text(request["ui64Serial"]);
                List<JSONPG_MtoC_RoleSync_UpdateRewardData> claimed = role.commerce.mails
                    .Where(m => (serial == "0" || m.ui64Serial == serial) && !role.commerce.claimedMails.Contains(m.ui64Serial)).ToList();
                foreach (JSONPG_MtoC_RoleSync_UpdateRewardData mail in claimed)
                {
                    role.commerce.claimedMails.Add(mail.ui64Serial);
                    if (mail.emItemType == ENUM_RewardItemType.ENUM_RewardItemType_Item)
                        AddItem(client, role, mail.iItemGUID, mail.iItemCount);
                    else if (mail.emItemType == ENUM_RewardItemType.ENUM_RewardItemType_Clothes)
                        GiveClothes(client, role, mail.iItemGUID);
                }
                reward.sSerial = claimed.Select(m => m.ui64Serial).ToArray();
                break;

            case JSONPG_MtoC_UseItemResult use:
                if (role == null)
                    break;
                int itemID = (int)request["iItemDBFID"];
                int count = (int)request["iCount"];
                S_Item_Tmp item = Rows<S_Item_Tmp>("Item").FirstOrDefault(i => i.GUID == itemID);
                if (item == null)
                    break;
                AddItem(client, role, itemID, -count);
                List<S_ItemLotteryData_Tmp> lottery = Rows<S_ItemLotteryData_Tmp>("ItemLotteryData").Where(l => l.Group == item.ItemLotteryDataGroup).ToList();
                if (item.ItemLotteryDataGroup == 0 || lottery.Count == 0)
                    break;
                List<int> drawn = new List<int>();
                for (int i = 0; i < count; i++)
                {
                    S_ItemLotteryData_Tmp row = lottery[random.Next(lottery.Count)];
                    if (row.AwardType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item)
                        AddItem(client, role, row.AwardGUID, row.AwardCount);
                    drawn.Add(row.GUID);
                }
                if (item.GiftItem != 0)
                    AddItem(client, role, item.GiftItem, item.GiftItemCountMin * count);
                use.iItemDBFID = item.GiftItem;
                use.iValue = item.GiftItem != 0 ? item.GiftItemCountMin * count : 0;
                use.sLotteryDataGUID = drawn.ToArray();
                use.sAlternates = new int[drawn.Count];
                break;

            case JSONPG_MtoC_DrawingBoxInfoResult info:
                if (role != null)
                    info.iTotalPrizePoint = role.iTotalPrizePoint;
                break;

            case JSONPG_MtoC_DrawingBoxGameResult draw:
                if (role == null)
                    break;
                S_DrawingBox_Tmp box = Rows<S_DrawingBox_Tmp>("DrawingBox").FirstOrDefault(b => b.GUID == draw.iDBFID);
                List<S_DrawingBoxData_Tmp> prizes = Rows<S_DrawingBoxData_Tmp>("DrawingBoxData").Where(d => d.DrawingBoxGUID == draw.iDBFID).ToList();
                if (box == null || prizes.Count == 0)
                    break;
                S_DefineValueInt_Tmp ten = Rows<S_DefineValueInt_Tmp>("DefineValueInt").FirstOrDefault(d => d.GUID == 2101);
                int draws = draw.iRunning == 1 && ten != null ? ten.ValueInt : 1;
                List<int> won = new List<int>();
                for (int i = 0; i < draws; i++)
                {
                    int roll = random.Next(Math.Max(1, prizes.Sum(d => d.AwardRate)));
                    S_DrawingBoxData_Tmp prize = prizes.Last();
                    foreach (S_DrawingBoxData_Tmp each in prizes)
                    {
                        if (roll < each.AwardRate)
                        {
                            prize = each;
                            break;
                        }
                        roll -= each.AwardRate;
                    }
                    if (prize.AwardType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item)
                        AddItem(client, role, prize.AwardGUID, prize.AwardCount);
                    won.Add(prize.GUID);
                }
                if (draw.emType == ENUM_ActivityDrawingBoxCostType.ENUM_ActivityDrawingBoxCostType_Item)
                    AddItem(client, role, draw.iRunning == 1 ? DrawingBoxSystem.COUPON_TEN_GUID : DrawingBoxSystem.COUPON_ONCE_GUID, -(int)request["iCostValue"]);
                role.iTotalPrizePoint += box.CostDiamond * draws;
                if (box.PrizePoint > 0 && role.iTotalPrizePoint > box.PrizePoint)
                    role.iTotalPrizePoint -= box.PrizePoint;
                if (draw.emType == ENUM_ActivityDrawingBoxCostType.ENUM_ActivityDrawingBoxCostType_Free)
                {
                    int[] days = { 0, 1, 7, 30, 365 };
                    role.drawingBoxFreeAt[box.GUID] = DateTime.Now.AddDays(days[Math.Min((int)box.FreeType, days.Length - 1)]);
                }
                DateTime freeAt;
                role.drawingBoxFreeAt.TryGetValue(box.GUID, out freeAt);
                draw.sDrawingBoxDataGUID = won.ToArray();
                draw.sAlternates = new int[won.Count];
                draw.iTotalPrizePoint = role.iTotalPrizePoint;
                draw.iNextFreeTime = Math.Max(0, (int)(freeAt - DateTime.Now).TotalSeconds);
                break;
            }
        }

        /// <summary>Gives the BuyClothes of each shipped Store row bought.</summary>
        void StoreClothes(Client client, Role role, int[] storeIDs)
        {
            List<S_Store_Tmp> rows = Rows<S_Store_Tmp>("Store");
            foreach (int storeID in storeIDs)
            {
                S_Store_Tmp row = rows.FirstOrDefault(r => r.GUID == storeID);
                if (row != null)
                    GiveClothes(client, role, row.BuyClothes);
            }
        }

        /// <summary>Keeps a piece of clothing as the role's, got now, sends it and the role's count of pieces.</summary>
        void GiveClothes(Client client, Role role, int clothesID)
        {
            JSONPG_MtoC_RoleSync_UpdateClothesData owned = new JSONPG_MtoC_RoleSync_UpdateClothesData();
            owned.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateClothesData;
            owned.iDBFID = clothesID;
            owned.iTime = (int)DateTimeOffset.Now.ToUnixTimeSeconds();
            role.commerce.clothes[clothesID] = owned;
            Send(client, owned);
            SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ClothesCount, role.commerce.clothes.Count);
        }

        /// <summary>Changes the role's count of an item and sends the new count.</summary>
        void AddItem(Client client, Role role, int itemID, int count)
        {
            int have;
            role.items.TryGetValue(itemID, out have);
            role.items[itemID] = Math.Max(0, have + count);
            SendItem(client, role, itemID);
        }

        void SendItem(Client client, Role role, int itemID)
        {
            if (role.items[itemID] > 0)
            {
                JSONPG_MtoC_RoleSync_UpdateItemData update = new JSONPG_MtoC_RoleSync_UpdateItemData();
                update.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateItemData;
                update.iDBFID = itemID;
                update.iCount = role.items[itemID];
                update.emSyncType = ENUM_SyncItemDataType.ENUM_SyncItemDataType_Update;
                Send(client, update);
            }
            else
            {
                role.items.Remove(itemID);
                JSONPG_MtoC_RoleSync_DelItemData del = new JSONPG_MtoC_RoleSync_DelItemData();
                del.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_DelItemData;
                del.iDBFID = itemID;
                Send(client, del);
            }
        }
    }
}
