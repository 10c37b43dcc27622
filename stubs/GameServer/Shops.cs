// Stand-in for the game's servers (not the real server): shops, draws and pay. It sells the goods of
// the shipped shop_item.csv (shop tabs, VIP bundles, the mystery shop, bulk buys), stamina, action
// points and coins (fun_config, fun_config_cost, award_config) and draws from the pools of
// lucky_draw.csv into the player's state, taking the price (coins, gold, a tab's own points) and refusing
// what the player can't pay; it keeps what was bought and answers the next query with it. Honor: the
// six war areas' honor, raised with honor medals (dict_honor_against.csv takes the rival area's share). Recharge:
// the SDK stand-in never pays, so gold comes only from a test's own call of CompletePayment, which
// credits recharge.csv's gold as the payment server does. A new day is likewise a test's call
// (NewDay); the mystery shop opens and closes by the server's clock (MysteryTick).
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    public partial class Player
    {
        // Shop type -> shop item id -> times bought (stQueryUserBuyShop).
        public readonly Dictionary<int, Dictionary<int, int>> ShopBuyTimes = new Dictionary<int, Dictionary<int, int>>();
        // Item type -> amount the shops and draws gave (until the item state of stubs/GameServer/Items.cs).
        public readonly Dictionary<int, int> ShopGoods = new Dictionary<int, int>();
        // When the next free hero / equipment draw comes (0: now).
        public int DrawGeneralsFreeTime;
        public int DrawItemFreeTime;
        // The coin wheel's spins today (fun-user count 89).
        public int CoinWheelSpins;
        // Recharge id -> times paid (stChargeShop); gold paid in all.
        public readonly Dictionary<int, int> RechargeTimes = new Dictionary<int, int>();
        public int EmoneyPay;
        // Purchases today: stamina, action points, coins (Midas) and Midas chests opened.
        public int StrengthBuys;
        public int ProactiveBuys;
        public int CoinBuys;
        public int CoinChests;
        // The treasure shop's currency (treasure challenge points).
        public int TreasureScore = 1000;
        // The salary shop's and the march shop's currencies (stPlayerInfo.nOfficalMoney, nExpeditionScore).
        public int OfficalMoney = 500;
        public int ExpeditionScore = 500;
        // VIP gifts claimed: bit (level - 1) (stVipOpt.VipLevAward).
        public int VipGifts;
        // The mystery shop open now: its type (stShopOpt.TYPE 2..5, 0: none), closing time, goods on
        // sale (shop item id -> sold) and today's refreshes.
        public int MysteryShopType;
        public int MysteryShopEnd;
        public readonly Dictionary<int, bool> MysteryStock = new Dictionary<int, bool>();
        public int MysteryRefreshes;
        // Honor in each war area (dict_honor.csv ids 1..6): the first area's at dict_honor_lvl.csv's
        // level 2.
        public readonly int[] AreaHonor = { 150, 0, 0, 0, 0, 0 };
    }

    public partial class GameSession
    {
        static class ShopMsg
        {
            public const short TipStrInfo = 1045;           // stTipStrInfo
            public const short RechargeBuySuccess = 1070;   // stRechargeBuySuccess
            public const short LuckyDrawOpt = 1401;         // stLuckyDrawOpt
            public const short StrengthOpt = 1402;          // stStrengthOpt
            public const short QueryShopItem = 1428;        // stQueryShopItemOpt
            public const short ShopItemOpt = 1429;          // stShopItemOpt
            public const short QueryUserRecharge = 1433;    // stChargeShop
            public const short QueryUserBuyItem = 1462;     // stQueryUserBuyShop
            public const short TreasureChallengeOpt = 1450; // stTreasureChallengeOpt
            public const byte TreasureScore = 3;            // eTreasureChallengeOpt.eQueryScore
            public const short VipLevReward = 1421;         // stVipOpt
            public const short Vip = 8;                     // PLAYER_INFO_CHANGE_TYPE_VIP (set)
            public const short MysteryShopOpt = 1465;       // stMysteryShopOpt
            public const byte MysteryQuery = 3;
            public const int MysteryRefreshFun = 3021;      // fun_config: refreshes and their fee
            public const int MysteryRefreshTimes = 48;      // FUN_TIMES_TYPE_SMYSTER_REFRUSH
            public const int MysteryStockSize = 4;
            public const byte MysteryFirst = 2, MysteryLast = 5;   // stShopOpt.TYPE SHOP_MYSTERY_NORMAL..GOLD
            public const int MysteryShopCity = 101;         // where it stands: Luoyang (city_type.csv)
            public const short MoneyBuy = 1500;             // stCoinBuyOpt
            public const short Action = 1011;               // stAction
            public const byte ActionFunTimes = 9;           // MSG_ACTION_WEIBO: a fun-user count (type, times)

            // PLAYER_INFO_CHANGE_TYPE
            public const short EmoneyPay = 7;
            public const short Strength = 3;
            public const short Proactive = 0xb;
            public const short OfficalMoney = 0x16;
            public const short ExpeditionScore = 0x19;
        }

        // fun_config.csv: the row of a function for a VIP level (id * 100 + vip), else its own row;
        // columns: id, name, level, cost type, times, base fee, grow fee, fee cap, cost flag.
        static string[] ShopFunRow(int funId, int vip)
        {
            return Tables.Row("fun_config.csv", funId * 100 + vip) ?? Tables.Row("fun_config.csv", funId);
        }

        // The fee of the purchase after `times` (CFunConfigUnitConfig.GetFunFeeByTimes): cost flag 0
        // reads fun_config_cost.csv (id * 1000 + times), else base + times * grow up to the cap.
        static int ShopFunFee(string[] fun, int times)
        {
            if (Tables.Int(fun, 8) == 0)
            {
                string[] cost = Tables.Row("fun_config_cost.csv", Tables.Int(fun, 0) / 100 * 1000 + times);
                return cost == null ? 0 : Tables.Int(cost, 1);
            }
            return Math.Min(Tables.Int(fun, 5) + times * Tables.Int(fun, 6), Tables.Int(fun, 7));
        }

        // shop_item.csv columns (CShopItemUnitConfig.Init).
        const int ShopColType = 1, ShopColLev = 2, ShopColItem = 3, ShopColAmount = 4, ShopColActivePoint = 9, ShopColEmoney = 10,
            ShopColMoney = 11, ShopColConsumeItem = 12, ShopColConsumeAmount = 13, ShopColGift = 16, ShopColLimitType = 17, ShopColLimit = 18;
        // The heroes' fragment exchange (SHOP_TYPE_GENERALS_FRAGMENT_CONVERT): soul stones for a hero's
        // fragments, both hero items.
        const byte ShopFragmentConvert = 15;
        // The first honor shop (ENUM_SHOP_HONOR: area n's is 29 + n - 1); CMsgHonor (1502) acts.
        const int ShopHonor = 29;
        const short MsgHonor = 1502;
        const byte HonorQuery = 2;

        // dict_honor_lvl.csv (lev, exp, name): the highest level whose honor the value reaches.
        static int HonorLevel(int honor)
        {
            int level = 0;
            foreach (string[] row in Tables.Rows("dict_honor_lvl.csv"))
            {
                if (honor >= Tables.Int(row, 1) && Tables.Int(row, 0) > level)
                    level = Tables.Int(row, 0);
            }
            return level;
        }

        // CMsgHonor query (at login): stHonor act 2, the six areas' honor.
        [Handles(MsgHonor, HonorQuery)]
        void OnHonorQuery(MsgReader r)
        {
            MsgWriter w = new MsgWriter().Byte(HonorQuery);
            foreach (int honor in m_server.Player.AreaHonor)
                w.Int(honor);
            Send(MsgHonor, w);
        }

        // CMsgHonor exchange: byte 1, int amount, int area. The honor items (config.csv 2041's data1)
        // are taken, the area gains amount x the item's EXP (dict_item_type.csv), the area against it
        // (dict_honor_against.csv: area, against, rate in thousandths) loses its share; the six areas
        // follow (act 2), then stHonor act 1 {amount, area} (amount -1: refused, too few items).
        const byte HonorExchange = 1;
        const int ConfigHonorItem = 2041, ItemTypeColExp = 26;

        [Handles(MsgHonor, HonorExchange)]
        void OnHonorExchange(MsgReader r)
        {
            r.Byte();
            int amount = r.Int();
            int area = r.Int();
            Player p = m_server.Player;
            string[] config = Tables.Row("config.csv", ConfigHonorItem);
            int itemType = config == null ? 0 : Tables.Int(config, 1);
            Item medals = p.Items.Find(i => i.TypeId == itemType);
            string[] type = Tables.Row("dict_item_type.csv", itemType);
            if (amount <= 0 || area < 1 || area > p.AreaHonor.Length || medals == null || medals.Amount < amount || type == null)
            {
                Send(MsgHonor, new MsgWriter().Byte(HonorExchange).Int(-1).Int(area).Int(0).Int(0).Int(0).Int(0));
                return;
            }
            TakeItem(medals, amount);
            int added = amount * Tables.Int(type, ItemTypeColExp);
            p.AreaHonor[area - 1] += added;
            foreach (string[] row in Tables.Rows("dict_honor_against.csv"))
            {
                int against = Tables.Int(row, 0) == area ? Tables.Int(row, 1) : Tables.Int(row, 1) == area ? Tables.Int(row, 0) : 0;
                if (against >= 1 && against <= p.AreaHonor.Length)
                    p.AreaHonor[against - 1] = Math.Max(0, p.AreaHonor[against - 1] - added * Tables.Int(row, 2) / 1000);
            }
            OnHonorQuery(r);
            Send(MsgHonor, new MsgWriter().Byte(HonorExchange).Int(amount).Int(area).Int(0).Int(0).Int(0).Int(0));
        }

        // The session that asked for its recharges (at login): the payment server credits its player.
        static GameSession s_shopSession;

        // A shop's tip text (stTipStrInfo, type 0: a tip line), for a refusal the client has no code for.
        void ShopTip(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            MsgWriter w = new MsgWriter().Byte(0).Short(bytes.Length);
            foreach (byte b in bytes)
                w.Byte(b);
            Send(ShopMsg.TipStrInfo, w);
        }

        // Goods into the player's state.
        void ShopGive(int itemTypeId, int amount)
        {
            if (GiveShopItem(itemTypeId, amount))
                return;
            Dictionary<int, int> goods = m_server.Player.ShopGoods;
            int had;
            goods.TryGetValue(itemTypeId, out had);
            goods[itemTypeId] = had + amount;
        }

        int ShopTimes(int shopType, int shopItemId)
        {
            Dictionary<int, int> times;
            int n = 0;
            if (m_server.Player.ShopBuyTimes.TryGetValue(shopType, out times))
                times.TryGetValue(shopItemId, out n);
            return n;
        }

        // CMsgQueryUserBuyShop: byte shop type. stQueryUserBuyShop: byte type, int count, {int item, int times}.
        [Handles(ShopMsg.QueryUserBuyItem)]
        void OnQueryUserBuyShop(MsgReader r)
        {
            byte shopType = r.Byte();
            Dictionary<int, int> times;
            if (!m_server.Player.ShopBuyTimes.TryGetValue(shopType, out times))
                times = new Dictionary<int, int>();
            MsgWriter w = new MsgWriter().Byte(shopType).Int(times.Count);
            foreach (KeyValuePair<int, int> t in times)
                w.Int(t.Key).Int(t.Value);
            Send(ShopMsg.QueryUserBuyItem, w);
        }

        // A shop tab's own points (stShopOpt.TYPE, as CItemData.CheckSpecialShopSuccess reads them): the
        // arena's 1, the treasure shop's 8, the guild's 7 (contribution), the salary shop's 10, the march
        // shop's 21; the other tabs have none.
        int ShopPoints(byte shopType)
        {
            Player p = m_server.Player;
            switch (shopType)
            {
                case 1: return p.ArenaScore;
                case 8: return p.TreasureScore;
                case 7: return p.CorpsDonate;
                case 10: return p.OfficalMoney;
                case 21: return p.ExpeditionScore;
                default: return 0;
            }
        }

        // CMsgShopItem buy: byte 2, byte shop type, int shop item, int item type, int times. The price
        // is the row's coins, gold and shop points times the count; a gift row gives its contents.
        // stShopItemOpt reply: act 2, shop type, shop item, item type, times.
        [Handles(ShopMsg.ShopItemOpt, 2)]
        void OnShopItemBuy(MsgReader r)
        {
            byte act = r.Byte();
            byte shopType = r.Byte();
            int shopItemId = r.Int();
            r.Int();
            int times = Math.Max(1, r.Int());
            Player p = m_server.Player;
            string[] row = Tables.Row("shop_item.csv", shopItemId);
            if (row == null || Tables.Int(row, ShopColType) != shopType)
            {
                ShopTip("This item is not sold here.");
                return;
            }
            // The mystery shop sells only while it is open, each good of its stock once.
            bool sold = false;
            if (shopType >= ShopMsg.MysteryFirst && shopType <= ShopMsg.MysteryLast
                && (shopType != p.MysteryShopType || !p.MysteryStock.TryGetValue(shopItemId, out sold) || sold))
            {
                ShopTip(shopType != p.MysteryShopType ? "The mystery shop is closed." : sold ? "This item is sold out." : "This item is not sold here.");
                return;
            }
            // A hero the player already has is not sold again.
            int good = Tables.Int(row, ShopColItem);
            if (Tables.Row("dict_generals_type.csv", good) != null && p.Heroes.Exists(h => h.Partner == good / 1000))
            {
                ShopTip("You already have this hero.");
                return;
            }
            int limitType = Tables.Int(row, ShopColLimitType);
            if (limitType != 0 && ShopTimes(shopType, shopItemId) + times > Tables.Int(row, ShopColLimit))
            {
                ShopTip("No purchases of this item are left.");
                return;
            }
            int money = Tables.Int(row, ShopColMoney) * times;
            int emoney = Tables.Int(row, ShopColEmoney) * times;
            if (money > p.Money)
            {
                ShopTip("Not enough coins.");
                return;
            }
            if (emoney > p.Emoney)
            {
                ShopTip("Not enough gold.");
                return;
            }
            // An honor shop's goods (types 29.. for areas 1..6) ask its area's honor level (shop_lev).
            int area = shopType - ShopHonor + 1;
            if (area >= 1 && area <= p.AreaHonor.Length && HonorLevel(p.AreaHonor[area - 1]) < Tables.Int(row, ShopColLev))
            {
                ShopTip("Your honor is too low.");
                return;
            }
            // A row's consumed item: the fragment exchange's soul stones are hero items, other shops' a bag item.
            int consumeType = Tables.Int(row, ShopColConsumeItem);
            int consume = shopType == ShopFragmentConvert ? Tables.Int(row, ShopColConsumeAmount) * times : 0;
            if (consume > 0 && p.HeroItemAmount(consumeType) < consume)
            {
                ShopTip("Not enough soul stones.");
                return;
            }
            int points = Tables.Int(row, ShopColActivePoint) * times;
            if (points > 0 && points > ShopPoints(shopType))
            {
                ShopTip("Not enough points.");
                return;
            }
            Item consumed = null;
            int consumedAmount = 0;
            if (shopType != ShopFragmentConvert && !ShopConsumable(row, times, out consumed, out consumedAmount))
            {
                ShopTip("Not enough materials.");
                return;
            }
            if (consumed != null)
                TakeItem(consumed, consumedAmount);
            ChangeMoney(-money);
            ChangeEmoney(-emoney);
            if (points > 0 && shopType == 1)
                ChangeArenaScore(-points);
            else if (points > 0 && shopType == 8)
                p.TreasureScore -= points;
            else if (points > 0 && shopType == 7)
            {
                p.CorpsDonate -= points;
                SendAttrib(GUILD_ATTRIB_CORPSDONATE, -points);
            }
            else if (points > 0 && shopType == 10)
            {
                p.OfficalMoney -= points;
                SendAttrib(ShopMsg.OfficalMoney, -points);
            }
            else if (points > 0 && shopType == 21)
            {
                p.ExpeditionScore -= points;
                SendAttrib(ShopMsg.ExpeditionScore, -points);
            }
            if (consume > 0)
                TakeHeroItem(consumeType, consume);
            int itemTypeId = Tables.Int(row, ShopColItem);
            string gift = ShopColGift < row.Length ? row[ShopColGift] : string.Empty;
            if (gift.Length > 0)
            {
                foreach (string part in gift.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] pair = part.Split('#');
                    if (pair.Length >= 2)
                        ShopGive(int.Parse(pair[0]), int.Parse(pair[1]) * times);
                }
            }
            else if (shopType == ShopFragmentConvert)
            {
                GiveHeroItem(itemTypeId, Tables.Int(row, ShopColAmount) * times);
            }
            else
            {
                ShopGive(itemTypeId, Tables.Int(row, ShopColAmount) * times);
            }
            Dictionary<int, int> bought;
            if (!p.ShopBuyTimes.TryGetValue(shopType, out bought))
                p.ShopBuyTimes[shopType] = bought = new Dictionary<int, int>();
            bought[shopItemId] = ShopTimes(shopType, shopItemId) + times;
            if (shopType == p.MysteryShopType && p.MysteryStock.ContainsKey(shopItemId))
                p.MysteryStock[shopItemId] = true;
            Send(ShopMsg.ShopItemOpt, new MsgWriter().Byte(act).Byte(shopType).Int(shopItemId).Int(itemTypeId).Int(times));
        }

        // CMsgMysteryShopOpt act 3: the mystery shop open now. stMysteryShopOpt: act, city, end, type.
        [Handles(ShopMsg.MysteryShopOpt, ShopMsg.MysteryQuery)]
        void OnMysteryShopQuery(MsgReader r)
        {
            Player p = m_server.Player;
            int city = p.MysteryShopType == 0 ? 0 : ShopMsg.MysteryShopCity;
            Send(ShopMsg.MysteryShopOpt, new MsgWriter().Byte(ShopMsg.MysteryQuery).Int(city).Int(p.MysteryShopEnd).Int(p.MysteryShopType));
        }

        // The mystery shop's goods: MysteryStockSize rows of its type in shop_item.csv, drawn anew
        // on a refresh. stQueryShopItemOpt: type, refresh time, count, {shop item id, byte 0 on sale / 1 sold}.
        void SendMysteryStock(bool draw)
        {
            Player p = m_server.Player;
            if (draw || p.MysteryStock.Count == 0)
            {
                List<int> pool = new List<int>();
                foreach (string[] row in Tables.Rows("shop_item.csv"))
                    if (Tables.Int(row, ShopColType) == p.MysteryShopType)
                        pool.Add(Tables.Int(row, 0));
                Random random = new Random();
                p.MysteryStock.Clear();
                while (pool.Count > 0 && p.MysteryStock.Count < ShopMsg.MysteryStockSize)
                {
                    int i = random.Next(pool.Count);
                    p.MysteryStock[pool[i]] = false;
                    pool.RemoveAt(i);
                }
            }
            MsgWriter w = new MsgWriter().Byte(p.MysteryShopType).Int(p.MysteryShopEnd).Byte(p.MysteryStock.Count);
            foreach (KeyValuePair<int, bool> item in p.MysteryStock)
                w.Int(item.Key).Byte(item.Value ? 1 : 0);
            Send(ShopMsg.QueryShopItem, w);
        }

        // The mystery shop's daily hours by the server's clock (seconds into the day): no table or
        // config of the game gives them, so the stand-in's are 03:00-03:20 (--clock 03:00 reaches
        // them), and the shop they bring is of shop_item.csv's type 2 (a test may choose another).
        const int MysteryOpens = 3 * 3600, MysteryCloses = MysteryOpens + 20 * 60;
        static int s_mysteryType = 2;

        static bool MysteryHours()
        {
            int now = (int)Server.Now.TimeOfDay.TotalSeconds;
            return now >= MysteryOpens && now < MysteryCloses;
        }

        /// <summary>The server's clock moves to the start of the mystery shop's hours, which bring a
        /// shop of `type`, or (type 0) back, out of them; the client is told the time as by a
        /// heartbeat, and the clock's ticks open and close the shop (only a test calls this). False
        /// without a session.</summary>
        public static bool OpenMysteryShop(int type)
        {
            GameSession s = s_playerSession;
            if (s == null)
                return false;
            lock (s.m_server.Player)
            {
                if (type != 0)
                    s_mysteryType = type;
                Server.ClockShift = type != 0 ? Server.ClockAt(MysteryOpens) : Server.ClockBase;
                if (type == 0 && MysteryHours())
                    Server.ClockShift = Server.ClockAt(MysteryCloses);
                s.Send(MSG_ACTION, new MsgWriter().Byte(ACT_HEART_BEAT).Int(Player.UnixNow()).Int(0));
            }
            return true;
        }

        // A tick of the server's clock: the mystery shop opens in MysteryShopCity when the clock
        // enters its hours, until their end, and closes when it leaves them. The client is told
        // (stMysteryShopOpt act 1 start, 2 end) and, on a close, the shop's state (act 3).
        void MysteryTick()
        {
            Player p = m_server.Player;
            int type = MysteryHours() ? s_mysteryType : 0;
            if ((type == 0) == (p.MysteryShopType == 0))
                return;
            p.MysteryShopType = type;
            p.MysteryShopEnd = type == 0 ? 0 : Player.UnixNow() + MysteryCloses - (int)Server.Now.TimeOfDay.TotalSeconds;
            p.MysteryStock.Clear();
            Send(ShopMsg.MysteryShopOpt, new MsgWriter().Byte(type == 0 ? 2 : 1).Int(type == 0 ? 0 : ShopMsg.MysteryShopCity).Int(p.MysteryShopEnd).Int(type));
            if (type == 0)
                Send(ShopMsg.MysteryShopOpt, new MsgWriter().Byte(ShopMsg.MysteryQuery).Int(0).Int(0).Int(0));
        }

        // CMsgQueryShopItem: byte shop type (the mystery shop's).
        [Handles(ShopMsg.QueryShopItem)]
        void OnQueryShopItem(MsgReader r)
        {
            byte shopType = r.Byte();
            if (shopType == 0 || shopType != m_server.Player.MysteryShopType)
            {
                m_server.Log("tcp: message " + ShopMsg.QueryShopItem + " shop " + shopType + ": no such mystery shop, not answered");
                return;
            }
            SendMysteryStock(false);
        }

        // CMsgShopItem refresh: byte 1, byte shop type. The fee is fun 3021's for the refreshes made,
        // in gold, within the VIP's times; new goods follow. stShopItemOpt reply: act 1, type, 0, 0, 0.
        [Handles(ShopMsg.ShopItemOpt, 1)]
        void OnShopItemRefresh(MsgReader r)
        {
            r.Byte();
            byte shopType = r.Byte();
            Player p = m_server.Player;
            string[] fun = ShopFunRow(ShopMsg.MysteryRefreshFun, p.Vip);
            if (shopType != p.MysteryShopType || fun == null || p.MysteryRefreshes >= Tables.Int(fun, 4))
            {
                ShopTip("No refreshes are left today.");
                return;
            }
            int price = ShopFunFee(fun, p.MysteryRefreshes);
            if (!ChangeEmoney(-price))
            {
                ShopTip("Not enough gold.");
                return;
            }
            p.MysteryRefreshes++;
            Send(ShopMsg.Action, new MsgWriter().Byte(ShopMsg.ActionFunTimes).Int(ShopMsg.MysteryRefreshTimes).Int(p.MysteryRefreshes));
            Send(ShopMsg.ShopItemOpt, new MsgWriter().Byte(1).Byte(shopType).Int(0).Int(0).Int(0));
            SendMysteryStock(true);
        }

        // The treasure shop tab's own query: CMsgTreasureChallengeOpt act 3 (the score). Reply
        // stTreasureChallengeOpt: act, duplicate, data1 = the points, data2..6, three general ids.
        [Handles(ShopMsg.TreasureChallengeOpt, ShopMsg.TreasureScore)]
        void OnTreasureScore(MsgReader r)
        {
            MsgWriter w = new MsgWriter().Byte(ShopMsg.TreasureScore).Int(0).Int(m_server.Player.TreasureScore);
            w.Int(0).Int(0).Int(0).Int(0).Int(0).Int64(0).Int64(0).Int64(0);
            Send(ShopMsg.TreasureChallengeOpt, w);
        }

        // CMsgLuckyDrawOpt: int draw type, int data (1: pay with the draw item). The pool is the
        // draw type's rows of lucky_draw.csv; single draws cost config.csv's single price in gold,
        // ten draws its multi price (type 2: heroes, type 1: equipment, type 600: extreme), a free
        // draw nothing once its time has come. stLuckyDrawOpt reply: type, next free time, {draw id, byte fragment, int num}.
        [Handles(ShopMsg.LuckyDrawOpt)]
        void OnLuckyDraw(MsgReader r)
        {
            int type = r.Int();
            int data = r.Int();
            Player p = m_server.Player;
            int now = Player.UnixNow();
            List<string[]> pool = new List<string[]>();
            // The gold wheel (60) draws from its two lucky_draw.csv pools, 67 and 68.
            foreach (string[] row in Tables.Rows("lucky_draw.csv"))
                if (Tables.Int(row, 1) == type || (type == 60 && (Tables.Int(row, 1) == 67 || Tables.Int(row, 1) == 68))
                    || (type == 61 && (Tables.Int(row, 1) == 69 || Tables.Int(row, 1) == 70)))
                    pool.Add(row);
            int count = 1, price = 0;
            bool hero = type >= 5 && type <= 7;
            string[] costRow = Tables.Row("config.csv", hero ? 2 : 1);
            // The extreme draws (51 once, 52 ten): config.csv type 600's prices.
            string[] extremeRow = Tables.Row("config.csv", 600);
            switch (type)
            {
                case 60:
                    // config.csv type 353: a spin's gold.
                    string[] wheelRow = Tables.Row("config.csv", 353);
                    price = wheelRow == null ? 0 : Tables.Int(wheelRow, 1);
                    break;
                case 61:
                    // The coin wheel: config.csv type 354's free spins a day, then its coins a
                    // spin, paid from the wheel's event (5801).
                    string[] coinRow = Tables.Row("config.csv", 354);
                    ActEvent wheel = p.Events.Find(e => e.Id == 5801);
                    int cost = coinRow == null ? 0 : Tables.Int(coinRow, 2);
                    if (pool.Count > 0 && p.CoinWheelSpins >= (coinRow == null ? 0 : Tables.Int(coinRow, 1)))
                    {
                        if (wheel == null || wheel.Data < cost)
                        {
                            ShopTip("No wheel coins left.");
                            return;
                        }
                        wheel.Data -= cost;
                    }
                    if (pool.Count > 0)
                    {
                        p.CoinWheelSpins++;
                        Send(ShopMsg.Action, new MsgWriter().Byte(ShopMsg.ActionFunTimes).Int(89).Int(p.CoinWheelSpins));
                    }
                    break;
                case 62:
                case 63:
                    // The awake box: config.csv type 355's price for one / ten boxes (one free a
                    // day is not kept here); each box adds 10 points to its event (5901), told first.
                    string[] boxRow = Tables.Row("config.csv", 355);
                    count = type == 63 ? 10 : 1;
                    price = boxRow == null ? 0 : Tables.Int(boxRow, type == 63 ? 3 : 2);
                    ActEvent points = p.Events.Find(e => e.Id == 5901);
                    if (pool.Count > 0 && price <= p.Emoney && points != null)
                    {
                        points.Data += 10 * count;
                        SendEventUpdate(points);
                    }
                    break;
                case 51:
                    price = extremeRow == null ? 0 : Tables.Int(extremeRow, 1);
                    break;
                case 52:
                    count = 10;
                    price = extremeRow == null ? 0 : Tables.Int(extremeRow, 2);
                    break;
                case 1:
                case 5:
                    if ((hero ? p.DrawGeneralsFreeTime : p.DrawItemFreeTime) > now)
                    {
                        ShopTip("The free draw is not ready yet.");
                        return;
                    }
                    break;
                case 2:
                case 6:
                    price = data == 1 ? 0 : (costRow == null ? 0 : Tables.Int(costRow, 2));
                    // Paid with the draw item (config.csv 2301: data1 heroes, data2 equipment).
                    string[] freeRow = Tables.Row("config.csv", 2301);
                    Item token = data != 1 || freeRow == null || pool.Count == 0 ? null
                        : p.Items.Find(i => i.TypeId == Tables.Int(freeRow, hero ? 1 : 2));
                    if (data == 1 && token == null)
                    {
                        ShopTip("No draw item left.");
                        return;
                    }
                    if (token != null)
                        TakeItem(token, 1);
                    break;
                case 3:
                case 7:
                    count = 10;
                    price = costRow == null ? 0 : Tables.Int(costRow, 3);
                    break;
            }
            if (pool.Count == 0)
            {
                m_server.Log("tcp: message " + ShopMsg.LuckyDrawOpt + " draw type " + type + ": no pool in lucky_draw.csv, not answered");
                return;
            }
            if (price > p.Emoney)
            {
                ShopTip("Not enough gold.");
                return;
            }
            ChangeEmoney(-price);
            int nextFree = 0;
            if (type == 5)
                nextFree = p.DrawGeneralsFreeTime = now + 86400;
            else if (type == 1)
                nextFree = p.DrawItemFreeTime = now + 86400;
            else
                nextFree = hero ? p.DrawGeneralsFreeTime : p.DrawItemFreeTime;
            MsgWriter w = new MsgWriter().Int(type).Int(nextFree).Byte(count);
            Random random = new Random();
            for (int i = 0; i < count; i++)
            {
                string[] row = pool[random.Next(pool.Count)];
                int amount = Math.Max(1, Tables.Int(row, 4));
                ShopGive(Tables.Int(row, 3), amount);
                w.Int(Tables.Int(row, 0)).Byte(1).Int(amount);
            }
            Send(ShopMsg.LuckyDrawOpt, w);
        }

        // CMsgStrengthOpt: byte op. 0 buys stamina (fun 3001, config.csv type 3's buy amount), 7 action
        // points (fun 3003, type 30); 6 and 8 ask today's purchases. The price is the function's fee
        // for the purchases made, in gold; none is sold past the VIP's times. stStrengthOpt reply:
        // op, purchases made, 0; the client's count of the function follows (MSG_ACTION 9).
        [Handles(ShopMsg.StrengthOpt)]
        void OnStrengthOpt(MsgReader r)
        {
            byte op = r.Byte();
            Player p = m_server.Player;
            bool strength = op == 0 || op == 6;
            if (op == 6 || op == 8)
            {
                Send(ShopMsg.StrengthOpt, new MsgWriter().Byte(op).Byte(strength ? p.StrengthBuys : p.ProactiveBuys).Byte(0));
                return;
            }
            if (op != 0 && op != 7)
            {
                m_server.Log("tcp: message " + ShopMsg.StrengthOpt + " op " + op + " not answered");
                return;
            }
            int bought = strength ? p.StrengthBuys : p.ProactiveBuys;
            string[] fun = ShopFunRow(strength ? 3001 : 3003, p.Vip);
            string[] gain = Tables.Row("config.csv", strength ? 3 : 30);
            if (fun == null || bought >= Tables.Int(fun, 4))
            {
                ShopTip("No purchases are left today.");
                return;
            }
            int price = ShopFunFee(fun, bought);
            if (price > p.Emoney)
            {
                ShopTip("Not enough gold.");
                return;
            }
            ChangeEmoney(-price);
            int amount = gain == null ? 0 : Tables.Int(gain, 3);
            if (strength)
            {
                p.Strength += amount;
                bought = ++p.StrengthBuys;
            }
            else
            {
                p.ProactivePoint += amount;
                bought = ++p.ProactiveBuys;
            }
            Send(MSG_PLAYER_ATTRIB_CHANGE, new MsgWriter().Short(strength ? ShopMsg.Strength : ShopMsg.Proactive).Int(amount));
            Send(ShopMsg.StrengthOpt, new MsgWriter().Byte(op).Byte(bought).Byte(0));
            Send(ShopMsg.Action, new MsgWriter().Byte(ShopMsg.ActionFunTimes).Int(strength ? 3 : 9).Int(bought));
        }

        // CMsgCoinBuyOpt: byte op, short, byte, int, int times. 0 asks today's purchases, 1 buys coins
        // `times` times (fun 2007: its fee per purchase in gold, the VIP's times; award_config.csv
        // type 56 at the player's level: the coins of one), 2 opens the next chest. stCoinBuyOpt
        // reply: op, short purchases, byte chests opened, int coins gained, int times.
        [Handles(ShopMsg.MoneyBuy)]
        void OnMoneyBuy(MsgReader r)
        {
            byte op = r.Byte();
            r.Short();
            r.Byte();
            r.Int();
            int times = Math.Max(1, r.Int());
            Player p = m_server.Player;
            int gained = 0;
            if (op == 1)
            {
                string[] fun = ShopFunRow(2007, p.Vip);
                if (fun == null || p.CoinBuys + times > Tables.Int(fun, 4))
                {
                    ShopTip("No purchases are left today.");
                    return;
                }
                int price = 0;
                for (int i = 0; i < times; i++)
                    price += ShopFunFee(fun, p.CoinBuys + i);
                if (price > p.Emoney)
                {
                    ShopTip("Not enough gold.");
                    return;
                }
                int each = 0;
                foreach (string[] row in Tables.Rows("award_config.csv"))
                    if (Tables.Int(row, 1) == 56 && Tables.Int(row, 2) == p.Level)
                        each = Tables.Int(row, 5);
                ChangeEmoney(-price);
                gained = each * times;
                ChangeMoney(gained);
                p.CoinBuys += times;
                Send(ShopMsg.Action, new MsgWriter().Byte(ShopMsg.ActionFunTimes).Int(49).Int(p.CoinBuys));
            }
            else if (op == 2)
            {
                // The next chest opens once the purchases reach its count (config.csv type 205).
                string[] chests = Tables.Row("config.csv", 205);
                int need = chests == null ? 0 : Tables.Int(chests, 1 + p.CoinChests);
                if (need == 0 || p.CoinBuys < need)
                {
                    ShopTip("This chest is not ready yet.");
                    return;
                }
                // Its prizes: award_config.csv type 58 (AWARD_TYPE_BUY_COIN_OPEN_CHEST), data0 the chest
                // (0 the first), given and shown on the channel of that type (the award window).
                GiveAward(58, p.CoinChests, 0);
                SendPrizeList(58, 58, p.CoinChests);
                p.CoinChests++;
            }
            else if (op != 0)
            {
                m_server.Log("tcp: message " + ShopMsg.MoneyBuy + " op " + op + " not answered");
                return;
            }
            Send(ShopMsg.MoneyBuy, new MsgWriter().Byte(op).Short(p.CoinBuys).Byte(p.CoinChests).Int(gained).Int(times));
        }

        // CMsgVipLevOpt: byte act (0 query, 1 claim), int64 level, int64 0. A claim gives award_config
        // type 4's row of the level (coins, gold) once, to a player of that VIP level or above.
        // stVipOpt reply: act, level, the claimed bits.
        [Handles(ShopMsg.VipLevReward)]
        void OnVipLevReward(MsgReader r)
        {
            byte act = r.Byte();
            int level = (int)r.Int64();
            Player p = m_server.Player;
            if (act == 1)
            {
                int bit = 1 << (level - 1);
                if (level < 1 || level > p.Vip || (p.VipGifts & bit) != 0)
                {
                    ShopTip("This gift can't be claimed.");
                    return;
                }
                foreach (string[] row in Tables.Rows("award_config.csv"))
                {
                    if (Tables.Int(row, 1) != 4 || Tables.Int(row, 2) != level)
                        continue;
                    for (int c = 4; c + 1 < row.Length; c += 3)
                    {
                        if (Tables.Int(row, c) == 1)
                            ChangeMoney(Tables.Int(row, c + 1));
                        else if (Tables.Int(row, c) == 2)
                            ChangeEmoney(Tables.Int(row, c + 1));
                    }
                }
                p.VipGifts |= bit;
            }
            Send(ShopMsg.VipLevReward, new MsgWriter().Byte(act).Int(level).Int(p.VipGifts));
        }

        // CMsgQueryUserRecharge (no body). stChargeShop: byte count, {int recharge id, int times, int end time}.
        [Handles(ShopMsg.QueryUserRecharge)]
        void OnQueryUserRecharge(MsgReader r)
        {
            s_shopSession = this;
            Dictionary<int, int> paid = m_server.Player.RechargeTimes;
            MsgWriter w = new MsgWriter().Byte(paid.Count);
            foreach (KeyValuePair<int, int> t in paid)
                w.Int(t.Key).Int(t.Value).Int(0);
            Send(ShopMsg.QueryUserRecharge, w);
        }

        /// <summary>The day turns (only a test calls this): today's purchases and arena attempts start
        /// again at 0 and the client is told its counts (stamina, action points, coins, the arena's);
        /// false without a session.</summary>
        public static bool NewDay()
        {
            GameSession s = s_shopSession;
            if (s == null)
                return false;
            Player p = s.m_server.Player;
            lock (p)
            {
                p.StrengthBuys = p.ProactiveBuys = p.CoinBuys = p.CoinChests = p.MysteryRefreshes = p.CoinWheelSpins = 0;
                foreach (Dictionary<int, int> times in p.ShopBuyTimes.Values)
                    foreach (int id in new List<int>(times.Keys))
                        if (Tables.Int(Tables.Row("shop_item.csv", id) ?? new string[0], ShopColLimitType) == 3)
                            times.Remove(id);
                foreach (int type in new[] { 3, 9, 49, 89, ShopMsg.MysteryRefreshTimes })
                    s.Send(ShopMsg.Action, new MsgWriter().Byte(ShopMsg.ActionFunTimes).Int(type).Int(0));
                s.NewDayOfArena(p);
                s.NewDayOfGuild(p);
            }
            return true;
        }

        /// <summary>A payment that went through (only a test calls this: the SDK stand-in never pays):
        /// the payment server credits recharge.csv's gold to the player who opened the recharge shop
        /// and tells the client (stRechargeBuySuccess). False when there is no such session or row.</summary>
        // The VIP level is the highest of vip.csv whose gold the payments reach (not below floor); told when it changes.
        void SetVipOfPayments(int floor)
        {
            Player p = m_server.Player;
            int vip = floor;
            foreach (string[] level in Tables.Rows("vip.csv"))
                if (Tables.Int(level, 1) <= p.EmoneyPay && Tables.Int(level, 0) > vip)
                    vip = Tables.Int(level, 0);
            if (vip != p.Vip)
            {
                p.Vip = vip;
                Send(MSG_PLAYER_ATTRIB_CHANGE, new MsgWriter().Short(ShopMsg.Vip).Int(vip));
            }
        }

        public static bool CompletePayment(int rechargeId)
        {
            GameSession s = s_shopSession;
            string[] row = Tables.Row("recharge.csv", rechargeId);
            if (s == null || row == null)
                return false;
            Player p = s.m_server.Player;
            lock (p)
            {
                int times;
                p.RechargeTimes.TryGetValue(rechargeId, out times);
                int gold = Tables.Int(row, 3);
                p.RechargeTimes[rechargeId] = times + 1;
                p.EmoneyPay += gold;
                s.ChangeEmoney(gold);
                // The VIP level first: the client's VIP screen redraws on the paid gold's change.
                s.SetVipOfPayments(p.Vip);
                s.Send(MSG_PLAYER_ATTRIB_CHANGE, new MsgWriter().Short(ShopMsg.EmoneyPay).Int(gold));
                s.Send(ShopMsg.RechargeBuySuccess, new MsgWriter().Int(rechargeId).Int(p.Emoney).LowStr("standin-" + rechargeId + "-" + (times + 1)));
            }
            return true;
        }
    }
}
