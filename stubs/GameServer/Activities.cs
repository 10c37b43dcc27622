// Stand-in for the game's servers (not the real server): the activities jobs — the running events
// (1434) with their progress and claimed tiers, and claiming a tier (1435).
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>One running event of the player: an activity_type.csv id, its progress and the tiers
    /// claimed (bit n-1 for tier n).</summary>
    public class ActEvent
    {
        public int Id;
        public int Data;
        public int Award;
        public int Addition;
        public byte Click;
    }

    public partial class Player
    {
        // The running events: 1001 the player's level (tiers at 10/20/40), 401 gold spent (none yet,
        // tiers at 60/300), 1002 the player's level, its tiers (10/50) bought with gold.
        public readonly List<ActEvent> Events = new List<ActEvent>
        {
            new ActEvent { Id = 1001 },
            new ActEvent { Id = 1002 },
            new ActEvent { Id = 401, Data = 0 },
            // The seven-day carnival: day 1 (a hero at level 5; tiers at 3/10) runs, day 2 is not open.
            new ActEvent { Id = 21101, Data = 5 },
            // The gold slots (type 49): the spins used.
            new ActEvent { Id = 4901 },
            // The gold wheel (type 57): its spins are lucky draws (Shops.cs).
            new ActEvent { Id = 5701 },
            // The coin wheel (type 58): its progress is the wheel's coins (none yet).
            new ActEvent { Id = 5801 },
            // The awake box (type 60) and its points (type 59, none yet; chests at 10/50, award type 1059).
            new ActEvent { Id = 6001 },
            new ActEvent { Id = 5901 },
            // The power race: its prizes (type 23) and its standings (type 24).
            new ActEvent { Id = 2301 },
            new ActEvent { Id = 2401 },
            // The spending race: its prizes (type 25, progress the gold spent) and its standings (type 26).
            new ActEvent { Id = 2501 },
            new ActEvent { Id = 2601 },
            // The growth fund (type 16): 0 until bought.
            new ActEvent { Id = 1601 },
            // The first top-up (type 18) and the repeat top-up (type 100): their progress is the gold paid.
            new ActEvent { Id = 1801 },
            new ActEvent { Id = 10001 },
            // The flash sale (layout 111): day 1 runs, day 2 not yet.
            new ActEvent { Id = 111001 },
            // The stage hunt (type 71, layout 45): its rows are the player's event tasks (Common.cs).
            new ActEvent { Id = 71 },
            // The skin collection (type 131, layout 131): its exchanges are the player's event tasks (Tasks.cs).
            new ActEvent { Id = 13101 },
        };
        // Gold spent in all (the spending race's value).
        public int EmoneySpent;
        // The flash sale's goods bought: shop_item.csv id -> times.
        public readonly Dictionary<int, int> RushBought = new Dictionary<int, int>();
        // The gold slots' winners, newest first: name and gold won.
        public readonly List<KeyValuePair<string, int>> SlotWins = new List<KeyValuePair<string, int>>
        {
            new KeyValuePair<string, int>("Second", 150),
        };
    }

    public partial class GameSession
    {
        public const short MSG_QUERY_ACTIVITY = 1434;
        public const short MSG_ACTIVITY_OPT = 1435;

        // CMsgActivityOpt's byte type.
        const byte ACT_OPT_AWARD = 0;
        const byte ACT_OPT_BUY_FUND = 1;
        const byte ACT_OPT_CLICK = 2;
        const int ACT_TYPE_FUND = 16, ACT_COL_DATA = 12;
        const int ACT_CONFIG_FUND_VIP = 157;

        // An event runs from a day ago to six days on.
        const int ACT_RUN_BEFORE = 86400, ACT_RUN_AFTER = 6 * 86400;

        // activity_type.csv columns; award_config.csv columns.
        const int ACT_TYPE_PLAYER_LEV = 10, ACT_TYPE_FIRST_PAY = 18, ACT_TYPE_REPEAT_PAY = 100, ACT_TYPE_SPEND_RACE = 25;
        const int ACT_COL_TYPE = 8, ACT_COL_AWARD_TYPE = 9, ACT_COL_COMPARE1 = 11, ACT_COL_DRAW_TYPE = 19;
        const int AWARD_COL_TYPE = 1, AWARD_COL_DATA0 = 2, AWARD_COL_DATA1 = 3, AWARD_COL_FIRST = 4;

        // CMsgQueryActivity (no body). Reply stActive: byte 1 (full), byte end flag, byte count, then
        // per event: int id, data, award bits, addition, start, end; byte clicked.
        [Handles(MSG_QUERY_ACTIVITY)]
        void OnQueryActivity(MsgReader r)
        {
            List<ActEvent> events = m_server.Player.Events;
            int now = Player.UnixNow();
            MsgWriter w = new MsgWriter().Byte(1).Byte(1).Byte(events.Count);
            foreach (ActEvent e in events)
            {
                w.Int(e.Id).Int(ActProgress(e)).Int(e.Award).Int(e.Addition).Int(now - ACT_RUN_BEFORE).Int(now + ACT_RUN_AFTER).Byte(e.Click);
            }
            Send(MSG_QUERY_ACTIVITY, w);
        }

        // CMsgActivityOpt: byte type, int event id, int data (the tier's data0 for a claim).
        // Reply stActiveOpt: byte type, int id, int data, int draw index. A claim is paid and kept
        // when the event runs, the tier is its award type's, unclaimed and its goal met.
        [Handles(MSG_ACTIVITY_OPT)]
        void OnActivityOpt(MsgReader r)
        {
            byte type = r.Byte();
            int id = r.Int();
            int data = r.Int();
            if (type == ACT_OPT_BUY_FUND)
            {
                BuyFund();
                return;
            }
            ActEvent e = m_server.Player.Events.Find(x => x.Id == id);
            if (e == null)
            {
                m_server.Log("tcp: message " + MSG_ACTIVITY_OPT + " type " + type + ": no event " + id);
                return;
            }
            if (type == ACT_OPT_CLICK)
            {
                e.Click = 1;
                return;
            }
            if (type != ACT_OPT_AWARD)
            {
                m_server.Log("tcp: message " + MSG_ACTIVITY_OPT + " type " + type + " not answered");
                return;
            }
            string[] tier = ActTier(id, data);
            if (tier == null || data < 1 || (e.Award & (1 << (data - 1))) != 0 || !ActGoalMet(id, ActProgress(e), Tables.Int(tier, AWARD_COL_DATA1)))
            {
                m_server.Log("tcp: message " + MSG_ACTIVITY_OPT + " claim " + id + "/" + data + " refused");
                return;
            }
            // A paid tier (the event's special control: activity_award_req.csv's type) costs its gold.
            int drawType = Tables.Int(ActRow(id), ACT_COL_DRAW_TYPE);
            string[] req = Tables.Rows("activity_award_req.csv").Find(row => Tables.Int(row, 0) == drawType && Tables.Int(row, 1) == data);
            if (drawType != 0 && (req == null || !ChangeEmoney(-Tables.Int(req, 2))))
            {
                m_server.Log("tcp: message " + MSG_ACTIVITY_OPT + " paid claim " + id + "/" + data + " refused");
                return;
            }
            for (int i = AWARD_COL_FIRST; i + 1 < tier.Length; i += 3)
            {
                int kind = Tables.Int(tier, i), value = Tables.Int(tier, i + 1);
                if (kind == AWARD_MONEY) ChangeMoney(value);
                else if (kind == AWARD_EMONEY) ChangeEmoney(value);
            }
            e.Award |= 1 << (data - 1);
            Send(MSG_ACTIVITY_OPT, new MsgWriter().Byte(ACT_OPT_AWARD).Int(id).Int(data).Int(0));
        }

        // An event's progress: the player's level for a level event, else what the event counted.
        int ActProgress(ActEvent e)
        {
            string[] act = ActRow(e.Id);
            int type = act == null ? 0 : Tables.Int(act, ACT_COL_TYPE);
            if (type == ACT_TYPE_FIRST_PAY || type == ACT_TYPE_REPEAT_PAY)
            {
                return m_server.Player.EmoneyPay;
            }
            if (type == ACT_TYPE_SPEND_RACE)
            {
                return m_server.Player.EmoneySpent;
            }
            return type == ACT_TYPE_PLAYER_LEV ? m_server.Player.Level : e.Data;
        }

        /// <summary>Test-called: a test that paid (CompletePayment) to reach a top-up event gives back
        /// what the payment counted (not the gold) and the VIP level it raised, so that the VIP level
        /// the other jobs' tests expect stays as it was. False when no such payment was made.</summary>
        public static bool ForgetPayment(int rechargeId)
        {
            GameSession s = s_shopSession;
            string[] row = Tables.Rows("recharge.csv").Find(x => Tables.Int(x, 0) == rechargeId);
            if (s == null || row == null)
                return false;
            Player p = s.m_server.Player;
            lock (p)
            {
                int times, gold = Tables.Int(row, 3);
                if (!p.RechargeTimes.TryGetValue(rechargeId, out times) || times == 0 || p.EmoneyPay < gold)
                    return false;
                p.RechargeTimes[rechargeId] = times - 1;
                p.EmoneyPay -= gold;
                // The VIP level the payments left, then the paid gold's change.
                s.SetVipOfPayments(0);
                s.Send(MSG_PLAYER_ATTRIB_CHANGE, new MsgWriter().Short(ShopMsg.EmoneyPay).Int(-gold));
            }
            return true;
        }

        public const short MSG_ACTIVITY_LOTTERY = 1520;
        public const short MSG_ACTIVITY_LOTTERY_QUERY = 1521;
        const byte ACT_LOTTERY_DRAW = 0, ACT_LOTTERY_QUERY = 1;
        const int ACT_SLOTS_ID = 4901;
        static readonly System.Random s_slots = new System.Random();

        // CMsgActivityLotteryOpt: byte act (0 spin, 1 query), int 0. A query is answered with the
        // winners (1521: byte count, then name[16], int gold); a spin, when the player's VIP allows
        // another (dict_activity_lottery.csv: the row of the next spin, its VIP and cost) and the
        // gold covers it, takes the cost, pays a win between the row's min and max, updates the
        // event (1434 type 2) and answers 1520 (byte act, int gold won).
        [Handles(MSG_ACTIVITY_LOTTERY)]
        void OnActivityLottery(MsgReader r)
        {
            byte act = r.Byte();
            Player p = m_server.Player;
            if (act == ACT_LOTTERY_QUERY)
            {
                MsgWriter w = new MsgWriter().Byte(p.SlotWins.Count);
                foreach (KeyValuePair<string, int> win in p.SlotWins)
                {
                    w.Fixed(win.Key, 16).Int(win.Value);
                }
                Send(MSG_ACTIVITY_LOTTERY_QUERY, w);
                return;
            }
            ActEvent e = p.Events.Find(x => x.Id == ACT_SLOTS_ID);
            string[] row = Tables.Rows("dict_activity_lottery.csv").Find(x => Tables.Int(x, 0) == (e == null ? 0 : e.Data + 1));
            if (act != ACT_LOTTERY_DRAW || row == null || Tables.Int(row, 2) > p.Vip || !ChangeEmoney(-Tables.Int(row, 1)))
            {
                m_server.Log("tcp: message " + MSG_ACTIVITY_LOTTERY + " act " + act + " refused");
                return;
            }
            int won = s_slots.Next(Tables.Int(row, 3), Tables.Int(row, 4) + 1);
            ChangeEmoney(won);
            e.Data++;
            p.SlotWins.Insert(0, new KeyValuePair<string, int>(p.Name, won));
            SendEventUpdate(e);
            Send(MSG_ACTIVITY_LOTTERY, new MsgWriter().Byte(act).Int(won));
        }

        // An event's change told (1434 type 2, the one event).
        void SendEventUpdate(ActEvent e)
        {
            int now = Player.UnixNow();
            Send(MSG_QUERY_ACTIVITY, new MsgWriter().Byte(2).Byte(1).Byte(1)
                .Int(e.Id).Int(e.Data).Int(e.Award).Int(e.Addition).Int(now - ACT_RUN_BEFORE).Int(now + ACT_RUN_AFTER).Byte(e.Click));
        }

        const byte ACT_RANK_OPEN_SVR_FORCE = 22, ACT_RANK_OPEN_SVR_SPEND = 21;

        // CMsgQueryRankRec: byte rank type. The power race's standings (22): the players with a
        // role, by power (ties by id). Reply stRankList: byte type, int value, int value2, byte end,
        // int the player's rank, int old rank, byte count, then per row: int rank, value, value2,
        // int64 id, int face, level, 0, 0, name[16], guild[16], three heroes (int64, 4 ints) left empty.
        // The spending race's standings (21) likewise, by gold spent, each row's level its VIP.
        [Handles(MSG_QUERY_RANK_REC, ACT_RANK_OPEN_SVR_SPEND)]
        [Handles(MSG_QUERY_RANK_REC, ACT_RANK_OPEN_SVR_FORCE)]
        void OnPowerRace(MsgReader r)
        {
            byte type = r.Byte();
            bool spend = type == ACT_RANK_OPEN_SVR_SPEND;
            System.Func<Player, int> value = one => spend ? one.EmoneySpent : one.Power;
            List<Player> players = new List<Player>();
            foreach (string account in new[] { "test", "second" })
            {
                Player one = m_server.Account(account);
                if (one != null) players.Add(one);
            }
            players.Sort((a, b) => value(a) != value(b) ? value(b).CompareTo(value(a)) : a.Id.CompareTo(b.Id));
            Player p = m_server.Player;
            MsgWriter w = new MsgWriter().Byte(type).Int(value(p)).Int(0).Byte(1).Int(players.IndexOf(p) + 1).Int(0).Byte(players.Count);
            for (int i = 0; i < players.Count; i++)
            {
                Player one = players[i];
                w.Int(i + 1).Int(value(one)).Int(0).Int64(one.Id).Int(one.Face).Int(spend ? one.Vip : one.Level).Int(0).Int(0).Fixed(one.Name, 16).Fixed("", 16);
                for (int k = 0; k < 3; k++) w.Int64(0).Int(0).Int(0).Int(0).Int(0);
            }
            Send(MSG_QUERY_RANK_REC, w);
        }

        // The growth fund (1435 type 1, no id): bought once, when the player's VIP meets config.csv
        // type 157 and the gold covers its activity_type Data; answered (1, id, 1, 0), after which
        // the client asks for the events again.
        void BuyFund()
        {
            Player p = m_server.Player;
            ActEvent fund = p.Events.Find(x => ActRow(x.Id) != null && Tables.Int(ActRow(x.Id), ACT_COL_TYPE) == ACT_TYPE_FUND);
            string[] vip = Tables.Rows("config.csv").Find(row => Tables.Int(row, 0) == ACT_CONFIG_FUND_VIP);
            if (fund == null || fund.Data != 0 || (vip != null && Tables.Int(vip, 1) > p.Vip) || !ChangeEmoney(-Tables.Int(ActRow(fund.Id), ACT_COL_DATA)))
            {
                m_server.Log("tcp: message " + MSG_ACTIVITY_OPT + " fund refused");
                return;
            }
            fund.Data = 1;
            Send(MSG_ACTIVITY_OPT, new MsgWriter().Byte(ACT_OPT_BUY_FUND).Int(fund.Id).Int(fund.Data).Int(0));
        }

        public const short MSG_QUERY_NEW_SERVER_SHOP = 1507;
        const byte ACT_RUSH_BUY = 3, ACT_RUSH_SHOP_TYPE = 111;

        // CMsgQueryNewSvrShopOpt: int the sale day's activity id. Reply stNewSvrShopOpt: byte shop
        // type, byte count, {int shop item, short times bought} for the day's goods (shop_item.csv
        // rows of type 111 whose shop flag is the day), short 0.
        [Handles(MSG_QUERY_NEW_SERVER_SHOP)]
        void OnQueryRushShop(MsgReader r)
        {
            int day = r.Int();
            List<string[]> goods = Tables.Rows("shop_item.csv").FindAll(row => Tables.Int(row, ShopColType) == ACT_RUSH_SHOP_TYPE && Tables.Int(row, RUSH_COL_DAY) == day);
            if (m_server.Player.Events.Find(x => x.Id == day) == null)
            {
                goods.Clear();
            }
            MsgWriter w = new MsgWriter().Byte(ACT_RUSH_SHOP_TYPE).Byte(goods.Count);
            foreach (string[] row in goods)
            {
                int bought;
                m_server.Player.RushBought.TryGetValue(Tables.Int(row, 0), out bought);
                w.Int(Tables.Int(row, 0)).Short(bought);
            }
            Send(MSG_QUERY_NEW_SERVER_SHOP, w.Short(0));
        }

        // CMsgShopItem act 3: byte 3, byte 0, int shop item, int 0, int 0. A flash-sale item of a
        // running day, not sold out, the VIP met and its sale price (active point: gold when the row
        // has a gold price, else coins) paid: the coins or gold it holds are given, the purchase
        // counted; reply stShopItemOpt (3, 111, item, item type, 1). Sold out: times 0.
        [Handles(ShopMsg.ShopItemOpt, ACT_RUSH_BUY)]
        void OnRushShopBuy(MsgReader r)
        {
            r.Byte();
            r.Byte();
            int id = r.Int();
            Player p = m_server.Player;
            string[] row = Tables.Rows("shop_item.csv").Find(x => Tables.Int(x, 0) == id && Tables.Int(x, ShopColType) == ACT_RUSH_SHOP_TYPE);
            if (row == null || p.Events.Find(x => x.Id == Tables.Int(row, RUSH_COL_DAY)) == null || Tables.Int(row, RUSH_COL_VIP) > p.Vip)
            {
                m_server.Log("tcp: message " + ShopMsg.ShopItemOpt + " act 3 item " + id + " refused");
                return;
            }
            int bought;
            p.RushBought.TryGetValue(id, out bought);
            int price = Tables.Int(row, ShopColActivePoint);
            bool inGold = Tables.Int(row, ShopColEmoney) > 0;
            if (bought >= Tables.Int(row, ShopColLimit))
            {
                Send(ShopMsg.ShopItemOpt, new MsgWriter().Byte(ACT_RUSH_BUY).Byte(ACT_RUSH_SHOP_TYPE).Int(id).Int(Tables.Int(row, ShopColItem)).Int(0));
                return;
            }
            if (!(inGold ? ChangeEmoney(-price) : ChangeMoney(-price)))
            {
                m_server.Log("tcp: message " + ShopMsg.ShopItemOpt + " act 3 item " + id + ": too little money");
                return;
            }
            int kind = Tables.Int(row, ShopColItem), amount = Tables.Int(row, ShopColAmount);
            if (kind == AWARD_MONEY) ChangeMoney(amount);
            else if (kind == AWARD_EMONEY) ChangeEmoney(amount);
            p.RushBought[id] = bought + 1;
            Send(ShopMsg.ShopItemOpt, new MsgWriter().Byte(ACT_RUSH_BUY).Byte(ACT_RUSH_SHOP_TYPE).Int(id).Int(kind).Int(1));
        }

        // The treasure challenge's fight bought (1450 act 4; its run is Pve.cs's): fun_config.csv
        // 3009's fee at the VIP for the fights bought so far, within its times; reply act 4 after the
        // count (fun-user 27).
        [Handles(MSG_TREASURE_CHALLENGE_OPT, 4)]
        void OnTreasureBuyFight(MsgReader r)
        {
            Player p = m_server.Player;
            string[] fun = ShopFunRow(3009, p.Vip);
            if (fun == null || p.TreasureBought >= Tables.Int(fun, 4) || !ChangeEmoney(-ShopFunFee(fun, p.TreasureBought)))
            {
                m_server.Log("tcp: treasure fight purchase refused");
                OnTreasureQuery(r);
                return;
            }
            p.TreasureBought++;
            SendFunUserTimes(FUN_USER_TREASURE_BUY, p.TreasureBought);
            SendTreasure(4, 0);
        }

        // shop_item.csv: the shop flag (the sale day's activity id), the VIP level.
        const int RUSH_COL_DAY = 14, RUSH_COL_VIP = 2;

        static string[] ActRow(int id)
        {
            return Tables.Rows("activity_type.csv").Find(row => Tables.Int(row, 0) == id);
        }

        // The award_config.csv row of the event's award type whose data0 is the tier.
        static string[] ActTier(int id, int data0)
        {
            string[] act = ActRow(id);
            if (act == null)
            {
                return null;
            }
            int awardType = Tables.Int(act, ACT_COL_AWARD_TYPE);
            return Tables.Rows("award_config.csv").Find(row => Tables.Int(row, AWARD_COL_TYPE) == awardType && Tables.Int(row, AWARD_COL_DATA0) == data0);
        }

        // The event's compare rule (CActiveConditionConstData): 0 not greater (and reached), 1 at
        // least, 2 equal, 3 bit set.
        static bool ActGoalMet(int id, int have, int goal)
        {
            switch (Tables.Int(ActRow(id), ACT_COL_COMPARE1))
            {
                case 0: return have != 0 && have <= goal;
                case 1: return have >= goal;
                case 2: return have == goal;
                default: return (have & (1 << (goal > 0 ? goal : 0))) != 0;
            }
        }
    }
}
