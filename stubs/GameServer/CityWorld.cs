// Stand-in for the game's servers (not the real server): the city and world area. The world's
// cities (city_type.csv's ids) and who holds them, as Server state; the player's trade, tavern and
// salary, as Player state; the handlers that answer the city and world jobs from them.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A city's master (prefect), as the city list carries it; PrefectId 0: nobody holds it.</summary>
    public class CityHold
    {
        public int CityId;
        public long PrefectId;
        public string PrefectName = "";
        public string CorpName = "";
        public int Face = 1;
        public int Level;
        public int Force;
        public int LifePercent = 1000;   // thousandths
        public int OccupyTime;
        public int PrefectEmoney;
    }

    /// <summary>One of a city's posts: 1 the master, 2..5 its generals, 6 and up soldiers.</summary>
    public class CityOfficer
    {
        public int Index;
        public long PlayerId;
        public string Name = "";
        public int Level;
        public int Face = 1;
        public int OccupyTime;
        public int[] Heroes = new int[3];   // dict_generals_type.csv's heroes
        public long[] Guards = new long[6]; // for the player's own post: its heroes (ids) guarding it
    }

    public partial class Server
    {
        /// <summary>Who holds each city's posts, by city id; an account's posts' force is their guards' (OfficerForce).</summary>
        public readonly Dictionary<int, List<CityOfficer>> CityOfficers = new Dictionary<int, List<CityOfficer>>
        {
            { 101, new List<CityOfficer>
                {
                    new CityOfficer { Index = 1, PlayerId = 20001, Name = "CaoCao", Level = 40, OccupyTime = Player.UnixNow() - 3600, Heroes = new[] { 101010, 102010, 0 } },
                    new CityOfficer { Index = 2, PlayerId = 20002, Name = "XiahouDun", Level = 35, OccupyTime = Player.UnixNow() - 1800, Heroes = new[] { 101010, 0, 0 } },
                }
            },
            { 103, new List<CityOfficer>
                {
                    new CityOfficer { Index = 1, PlayerId = 20003, Name = "LiuBei", Level = 45, OccupyTime = Player.UnixNow() - 7200, Heroes = new[] { 102010, 101010, 0 } },
                    new CityOfficer { Index = 2, PlayerId = 20004, Name = "ZhangFei", Level = 38, OccupyTime = Player.UnixNow() - 3600, Heroes = new[] { 101010, 0, 0 } },
                }
            },
            // The player (Player's Id, Name, Level) holds Changan's third post, its hero 20003 guarding it.
            { 102, new List<CityOfficer>
                {
                    new CityOfficer { Index = 3, PlayerId = 10001, Name = "StandIn", Level = 30, OccupyTime = Player.UnixNow() - 600, Guards = new long[] { 20003, 0, 0, 0, 0, 0 } },
                }
            },
        };

        /// <summary>The world's cities by id (city_type.csv): 101 and 103 held by other players, 102 free.</summary>
        public readonly SortedDictionary<int, CityHold> Cities = new SortedDictionary<int, CityHold>
        {
            { 101, new CityHold { CityId = 101, PrefectId = 20001, PrefectName = "CaoCao", CorpName = "Wei", Level = 40, OccupyTime = Player.UnixNow() - 3600 } },
            { 102, new CityHold { CityId = 102 } },
            { 103, new CityHold { CityId = 103, PrefectId = 20003, PrefectName = "LiuBei", CorpName = "Shu", Level = 45, PrefectEmoney = 300, OccupyTime = Player.UnixNow() - 7200 } },
        };
    }

    /// <summary>A monster roaming the world map (dict_monster_npc.csv's batch and NPC); Status 0 free, 1 in a fight, 2 beaten (gone).</summary>
    public class WorldMonster
    {
        public int Id;
        public int BatchId;
        public int NpcId;
        public byte Status;
    }

    /// <summary>Another player (Server.Others' id) standing on the world map, at X, Z (thousandths).</summary>
    public class WorldWalker
    {
        public long Id;
        public int X, Z;
        public int HeroTypeId = 101010;   // dict_generals_type.csv's hero he shows as
    }

    public partial class Server
    {
        /// <summary>Who stands on the world map besides the player.</summary>
        public readonly List<WorldWalker> WorldWalkers = new List<WorldWalker>
        {
            new WorldWalker { Id = 20004, X = 8000, Z = 2800 },   // north of Luoyang
        };

        /// <summary>The world monsters' event runs all day; these roam the world map.</summary>
        public readonly List<WorldMonster> WorldMonsters = new List<WorldMonster>
        {
            new WorldMonster { Id = 1, BatchId = 1, NpcId = 1 },
            new WorldMonster { Id = 2, BatchId = 1, NpcId = 2 },
        };
    }

    /// <summary>Another player digging in the mine (a rob fights his heroes, dict_generals_type.csv's);
    /// for a robber of the player, what was taken and when.</summary>
    public class MineDigger
    {
        public long Id;
        public string Name = "";
        public int Level;
        public int Force;
        public int[] Heroes = new int[3];
        public int ItemTypeId;
        public int Amount;
        public int RobbedAt;
    }

    public partial class Server
    {
        /// <summary>Who digs in the mine beside the player, and who robbed the player there.</summary>
        public readonly List<MineDigger> MineDiggers = new List<MineDigger>
        {
            new MineDigger { Id = 20005, Name = "ZhangJiao", Level = 25, Force = 9000, Heroes = new[] { 103010, 0, 0 } },
            new MineDigger { Id = 20001, Name = "CaoCao", Level = 40, Force = 52000, Heroes = new[] { 101010, 102010, 0 } },
        };

        public readonly List<MineDigger> MineRobbers = new List<MineDigger>
        {
            new MineDigger { Id = 20002, Name = "XiahouDun", Level = 35, Force = 31000, ItemTypeId = 240001, Amount = 2, RobbedAt = Player.UnixNow() - 1800 },
        };
    }

    public partial class Player
    {
        // Robs in the mine made today (of MineRobsADay).
        public int MineRobsMade;

        // The mine's picks (dict_item_type.csv): a dig uses one up.
        public const int ItemPickCopper = 400001, ItemPickSilver = 400002, ItemPickGold = 400003;

        // What the player's digs found in the mine (the mine's bag, 1431): item type, amount.
        public readonly Dictionary<int, int> MineFinds = new Dictionary<int, int>();

        // Trade (CCityTradeInfo): goods are bought in TradeBuyCity and sold in TradeSaleCity;
        // TradeGoods 0 while the player carries none; the news level (1..5) raises the sale price.
        public const int TradeBuysADay = 3;          // task_template.csv's trade task (require type 1006), data11
        public const int TradeRefreshCost = 10;      // fun_config's 300600 base fee
        public int TradeBuyCity = 101;
        public int TradeSaleCity = 102;
        public int TradeGoods;
        public int TradeNewsLevel = 1;
        public int TradeBuyTimes;
        public int TradeRefreshTimes;

        // Tavern (CCityPubInfo): the heroes met there (each game played out or hero sent away brings
        // the next: GameSession.PubHero), today's games played, this game's rounds and wins (bit per round).
        public int PubCity = 101;
        public int PubHeroesMet = 1;
        public int PubGames;
        public int PubRounds;
        public int PubWinFlag;
        public int PubAwardFlag;
        public int PubSureWins;

        // Challenges of cities' posts made today (config.csv's type 83 allows 5).
        public int CityFightsMade;

        // Challenges of cities' posts bought today (fun_config.csv's 3005).
        public int CityFightsBought;

        // Potions bought today by the city's master (fun_config.csv's 3026).
        public int CityPotionsBought;

        // Where the player stands on its map (thousandths), as its last move said.
        public int PosX, PosY, PosZ;

        // City tasks: the one offered to publish (task_template.csv), those published today {publish id,
        // template, city, times other players completed it, rewards of those drawn}.
        public int CityTaskOffer = 7001;
        public List<int[]> CityTasksPublished = new List<int[]>();
        public int NextCityTaskPublishId = 1;

        // Salary (world prize): ordinary payouts not yet drawn.
        public int SalaryPayouts = 1;
        // The post's salary (prize type 2) in its city: payouts not yet drawn.
        public int CitySalaryPayouts = 1;

        // When the cooldown after a world monster's fight ends (unix seconds; config.csv's 907).
        public int WorldMonsterCDEnd;

        // The world monster (its id) of the player's last fight with one.
        public int WorldMonsterFought;

        // The city and post of the player's last challenge of a post.
        public int ChallengedCity, ChallengedPost;
    }

    public partial class GameSession
    {
        public const short MSG_PLAYER_MOVE = 1007;
        public const short MSG_WORLD_PRIZE_OPT = 1042;
        public const short MSG_AWARD_COMMON_PRIZE = 1027;
        public const short MSG_CITY_LIST = 1037;
        public const short MSG_OCCUPY_CITY_GENERALS_OPT = 1036;
        public const short MSG_QUERY_USER_TRADE_INFO = 1446;
        public const short MSG_USER_TRADE_OPT = 1447;
        public const short MSG_QUERY_DRUNKERY_INFO = 1448;
        public const short MSG_DRUNKERY_OPT = 1449;
        public const short MSG_QUERY_DRUNKERY_RANK = 1490;

        // CMsgPlayerMove: long id, int map, x, y, z (thousandths), short direction. The server keeps
        // the player's place (no other client is on the map to be told).
        [Handles(MSG_PLAYER_MOVE)]
        void OnPlayerMove(MsgReader r)
        {
            long id = r.Int64();
            int map = r.Int();
            int x = r.Int(), y = r.Int(), z = r.Int();
            short dir = r.Short();
            Player p = m_server.Player;
            p.MapId = map;
            p.PosX = x;
            p.PosY = y;
            p.PosZ = z;
        }

        public const short MSG_MONSTER_EVENT = 1517;
        public const short MSG_MONSTER_LST = 1518;
        public const short MSG_FIGHT_WORLD_MONSTER = 1519;
        const byte ACT_SET_RECV_BIG_WORLD_MSG = 12;

        // CMsgAction act 12 {int 1 on / 0 off, 0}: the client wants the world map's news (on going out
        // to the world). The world monsters' event state (stWorldMonsterEvent: int 1 started) and
        // its monsters (stWorldMonsterList type 0: byte type, byte count, int next refresh, each {int id,
        // int batch, int NPC, byte status}) are sent; nothing is answered to "off".
        [Handles(MSG_ACTION, ACT_SET_RECV_BIG_WORLD_MSG)]
        void OnBigWorldNews(MsgReader r)
        {
            r.Byte();
            if (r.Int() != 1)
                return;
            s_worldSession = this;
            Send(MSG_MONSTER_EVENT, new MsgWriter().Int(1));
            SendWorldMonsters(0, m_server.WorldMonsters);
            SendWorldWalkers();
        }

        // The session that last went out to the world (MineHoursEndIn tells its client).
        static GameSession s_worldSession;

        /// <summary>The server's clock moves to SECONDS before the end of today's hours of
        /// dict_fix_activity.csv's mine row (fun 1015), or back (SECONDS below 0); the client is told
        /// the time as by a heartbeat (only a test calls this). False without a session or row.</summary>
        public static bool MineHoursEndIn(int seconds)
        {
            GameSession s = s_worldSession;
            string[] row = null;
            foreach (string[] r in Tables.Rows("dict_fix_activity.csv"))
            {
                if (Tables.Int(r, 11) == 1015)
                    row = r;
            }
            if (s == null || row == null)
                return false;
            lock (s.m_server.Player)
            {
                Server.ClockShift = seconds < 0 ? Server.ClockBase : Server.ClockAt(Tables.Int(row, 5) - seconds);
                s.Send(MSG_ACTION, new MsgWriter().Byte(ACT_HEART_BEAT).Int(Player.UnixNow()).Int(0));
            }
            return true;
        }

        public const short MSG_MAP_PLAYER_LIST = 1008;
        const int WORLD_MAP = 1000;

        // stMapPlayerList: int map, byte count, each {long id, int x, y, z (thousandths), short
        // direction, byte status, int hero type, int skin, int VIP, int level, int title, int mount,
        // name (16), corps name (16)}: the other players on the world map.
        void SendWorldWalkers()
        {
            var walkers = new List<KeyValuePair<WorldWalker, OtherPlayer>>();
            foreach (WorldWalker w in m_server.WorldWalkers)
            {
                OtherPlayer o = m_server.FindOther(w.Id);
                if (o != null && o.Online)
                    walkers.Add(new KeyValuePair<WorldWalker, OtherPlayer>(w, o));
            }
            MsgWriter m = new MsgWriter().Int(WORLD_MAP).Byte(walkers.Count);
            foreach (KeyValuePair<WorldWalker, OtherPlayer> w in walkers)
            {
                m.Int64(w.Value.Id).Int(w.Key.X).Int(0).Int(w.Key.Z).Short(0).Byte(0);
                m.Int(w.Key.HeroTypeId).Int(0).Int(w.Value.Vip).Int(w.Value.Level).Int(0).Int(0);
                m.Fixed(w.Value.Name, NameSize).Fixed("", NameSize);
            }
            Send(MSG_MAP_PLAYER_LIST, m);
        }

        void SendWorldMonsters(byte type, List<WorldMonster> monsters)
        {
            MsgWriter w = new MsgWriter().Byte(type).Byte(monsters.Count).Int(Player.UnixNow() + 3600);
            foreach (WorldMonster m in monsters)
                w.Int(m.Id).Int(m.BatchId).Int(m.NpcId).Byte(m.Status);
            Send(MSG_MONSTER_LST, w);
        }

        // CMsgFightWorldMonster {int monster}: a fight with a world monster. A monster that is gone is
        // answered stFightWorldMonster {int 1: refreshed}, one already in a fight {int 2}, any while
        // the player's cooldown runs {int 3}. Otherwise the monster is in this player's fight (its
        // state sent to the map, stWorldMonsterList type 1), the cooldown starts and the fight
        // starts: the stage line-up (establish type 1) against the monster's duplicate
        // (dict_monster_npc.csv), whose monsters (monster_type.csv) fight with monster_data.csv's
        // level, life, attack and defence, shown as a hero (dict_generals_type.csv) as the stand-in's
        // other monsters are.
        [Handles(MSG_FIGHT_WORLD_MONSTER)]
        void OnFightWorldMonster(MsgReader r)
        {
            int id = r.Int();
            WorldMonster m = m_server.WorldMonsters.Find(x => x.Id == id);
            Player p = m_server.Player;
            if (m == null || m.Status == 1 || p.WorldMonsterCDEnd > Player.UnixNow())
            {
                Send(MSG_FIGHT_WORLD_MONSTER, new MsgWriter().Int(m == null ? 1 : m.Status == 1 ? 2 : 3));
                return;
            }
            string[] npc = MonsterNpc(m);
            Battle b = new Battle { DuplicateId = npc == null ? 0 : Tables.Int(npc, 3), Type = 0 };
            b.Own.AddRange(StageFighters(p));
            foreach (string[] type in Tables.Rows("monster_type.csv"))
            {
                string[] data = Tables.Int(type, 1) == b.DuplicateId ? Tables.Row("monster_data.csv", Tables.Int(type, 2)) : null;
                if (data != null)
                    b.Enemy.Add(new Fighter { Id = Tables.Int(type, 0), TypeId = 104010, Level = Tables.Int(data, 6), Life = Tables.Int(data, 7), Attack = Tables.Int(data, 8), Defend = Tables.Int(data, 10) });
            }
            if (b.Own.Count == 0 || b.Enemy.Count == 0)
            {
                m_server.Log("tcp: world monster " + id + " fight refused");
                return;
            }
            m.Status = 1;
            p.WorldMonsterCDEnd = Player.UnixNow() + Tables.Int(Tables.Row("config.csv", CD_WORLD_MONSTER), 1);
            p.WorldMonsterFought = m.Id;
            SendWorldMonsters(1, new List<WorldMonster> { m });
            StartStageBattle(b, npc[9]);
        }

        // A world monster's row of dict_monster_npc.csv (its batch and NPC), or null.
        static string[] MonsterNpc(WorldMonster m)
        {
            return Tables.Rows("dict_monster_npc.csv").Find(o => Tables.Int(o, 0) == m.BatchId && Tables.Int(o, 1) == m.NpcId);
        }

        const int CONFIG_WORLD_MONSTER_PRIZE = 331;

        // The fight's end, as the client's report judged it: beaten, the monster is gone (status 2:
        // the map takes it off) and its prize (config.csv's 331: the item of its class, data1-3,
        // dict_monster_npc.csv) goes to the bag, told as the fight's award (1021) before its result;
        // not beaten, it is free again.
        void EndWorldMonsterFight(Battle b, bool won)
        {
            Player p = m_server.Player;
            WorldMonster m = m_server.WorldMonsters.Find(x => x.Id == p.WorldMonsterFought);
            if (m == null)
                return;
            m.Status = (byte)(won ? 2 : 0);
            if (won)
            {
                m_server.WorldMonsters.Remove(m);
                string[] npc = MonsterNpc(m);
                int item = Tables.Int(Tables.Row("config.csv", CONFIG_WORLD_MONSTER_PRIZE), Tables.Int(npc, 11));
                if (item != 0)
                {
                    GiveItem(item, 1);
                    SendAwardPrize(new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(item, 1) });
                }
            }
            SendWorldMonsters(1, new List<WorldMonster> { m });
        }

        // The world monsters' fight cooldown, config.csv's 907 (seconds; data3 the clearing's gold),
        // asked (1019 op 1) and cleared (op 2) by the map; the cooldown handlers (Guild.cs,
        // Battle.cs) hand the type over here: true when it is this one.
        const int CD_WORLD_MONSTER = 907;

        bool AnswerWorldMonsterCD(int type, byte op)
        {
            if (type != CD_WORLD_MONSTER)
                return false;
            Player p = m_server.Player;
            if (op == 2 && (p.WorldMonsterCDEnd <= Player.UnixNow() || !ChangeEmoney(-Tables.Int(Tables.Row("config.csv", CD_WORLD_MONSTER), 3))))
            {
                m_server.Log("tcp: clearing the world monsters' cooldown refused");
                return true;
            }
            if (op == 2)
                p.WorldMonsterCDEnd = 0;
            Send(MSG_USER_CD_TIME_OPT, new MsgWriter().Byte(op).Byte(1).Int(CD_WORLD_MONSTER).Int(Math.Max(p.WorldMonsterCDEnd - Player.UnixNow(), 0)).Byte(0));
            return true;
        }

        public const short MSG_MIN_OCCUPY = 1432;
        public const short MSG_MIN_PLAYER_LIST = 1475;
        public const short MSG_MIN_REVENGE_PLAYER_LIST = 1476;
        public const int MineRobsADay = 5;
        // What a won rob takes from the digger, and what a dig finds: dict_item_type.csv's Forge Stone.
        const int MineRobItem = 240001, MineRobAmount = 1;

        public const short MSG_QUERY_MIN_ITEM = 1431;
        public const int MineMap = 1021;        // map.csv's mine

        static bool IsPick(int typeId)
        {
            return typeId == Player.ItemPickCopper || typeId == Player.ItemPickSilver || typeId == Player.ItemPickGold;
        }

        // A dig (1005 act 9 of a pick, sent at the end of the HUD's dig bar): the pick is used up (1005
        // act 11: the HUD's pick counts follow), what it finds (Forge Stones, one a dig with copper, two
        // with silver, three with gold) goes to the mine's bag and is told as an award (1021: the HUD's
        // tip). Outside the mine, or short of picks, refused with no answer.
        void Dig(Item pick, int amount)
        {
            Player p = m_server.Player;
            if (p.MapId != MineMap || amount <= 0 || pick.Amount < amount)
            {
                m_server.Log("tcp: dig with " + pick.TypeId + " x" + amount + " on map " + p.MapId + ": refused");
                return;
            }
            TakeItem(pick, amount);
            int found = (pick.TypeId - Player.ItemPickCopper + 1) * amount;
            int had;
            p.MineFinds.TryGetValue(MineRobItem, out had);
            p.MineFinds[MineRobItem] = had + found;
            SendAwardPrize(new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(MineRobItem, found) });
        }

        // CMsgQueryMinItem (empty). stMinItem: byte end flag 1, byte count, each {int item type, int amount}:
        // what the player's digs found.
        [Handles(MSG_QUERY_MIN_ITEM)]
        void OnQueryMineFinds(MsgReader r)
        {
            Player p = m_server.Player;
            MsgWriter w = new MsgWriter().Byte(1).Byte(p.MineFinds.Count);
            foreach (KeyValuePair<int, int> find in p.MineFinds)
                w.Int(find.Key).Int(find.Value);
            Send(MSG_QUERY_MIN_ITEM, w);
        }

        // CMsgQueryMinPlayerList (empty). stMinPlayerList: byte type, byte robs left, byte count, each
        // {long id, byte level, byte VIP, int force, name (16)}: the other diggers in the mine.
        [Handles(MSG_MIN_PLAYER_LIST)]
        void OnQueryMineDiggers(MsgReader r)
        {
            Player p = m_server.Player;
            MsgWriter w = new MsgWriter().Byte(0).Byte(MineRobsADay - p.MineRobsMade).Byte(m_server.MineDiggers.Count);
            foreach (MineDigger d in m_server.MineDiggers)
                w.Int64(d.Id).Byte(d.Level).Byte(0).Int(d.Force).Fixed(d.Name, NameSize);
            Send(MSG_MIN_PLAYER_LIST, w);
        }

        // CMsgQueryMinRevengePlayerList (empty). stMinRevengePlayerList: byte type, byte robs left,
        // byte count, each {long id, int face, int force, int robbed at, int item type, int amount, name (16)}.
        [Handles(MSG_MIN_REVENGE_PLAYER_LIST)]
        void OnQueryMineRobbers(MsgReader r)
        {
            Player p = m_server.Player;
            MsgWriter w = new MsgWriter().Byte(0).Byte(MineRobsADay - p.MineRobsMade).Byte(m_server.MineRobbers.Count);
            foreach (MineDigger d in m_server.MineRobbers)
                w.Int64(d.Id).Int(1).Int(d.Force).Int(d.RobbedAt).Int(d.ItemTypeId).Int(d.Amount).Fixed(d.Name, NameSize);
            Send(MSG_MIN_REVENGE_PLAYER_LIST, w);
        }

        // CMsgMinOccupy act 1 {long target, 0, 0}: the player robs a digger: a fight of the stage
        // line-up (establish type 1) against the digger's heroes (duplicate_type.csv's mine rob).
        // A target not in the mine is answered stMinOccupyOpt {byte act 5, long target, int item
        // type, int amount}; with no robs left the diggers' list is sent again (its robs left, 0).
        [Handles(MSG_MIN_OCCUPY, 1)]
        void OnMineRob(MsgReader r)
        {
            r.Byte();
            long target = r.Int64();
            Player p = m_server.Player;
            if (p.MineRobsMade >= MineRobsADay)
            {
                OnQueryMineDiggers(r);
                return;
            }
            MineDigger d = m_server.MineDiggers.Find(x => x.Id == target);
            if (d == null)
            {
                Send(MSG_MIN_OCCUPY, new MsgWriter().Byte(5).Int64(target).Int(0).Int(0));
                return;
            }
            Battle b = new Battle { DuplicateId = MineRobDuplicateId, Type = 0, RivalId = d.Id, Foe = CityFoe(d.Id, d.Name, d.Level, 1, d.Heroes) };
            b.Own.AddRange(StageFighters(p));
            b.Enemy.AddRange(b.Foe.Heroes);
            if (b.Own.Count == 0 || b.Enemy.Count == 0)
            {
                m_server.Log("tcp: mine rob of " + target + " refused");
                return;
            }
            p.MineRobsMade++;
            StartBattle(b);
        }

        const int MineRobDuplicateId = 190001;

        // The rob's end, as the client's report judged it: won, the digger's stone is the player's (the
        // mine's bag); either way stMinOccupyOpt tells it (3 won: the item type and amount robbed, shown
        // by the fight's result; 4 lost) before the result.
        void EndMineRob(Battle b, bool won)
        {
            Player p = m_server.Player;
            if (won)
            {
                int had;
                p.MineFinds.TryGetValue(MineRobItem, out had);
                p.MineFinds[MineRobItem] = had + MineRobAmount;
            }
            Send(MSG_MIN_OCCUPY, new MsgWriter().Byte(won ? 3 : 4).Int64(b.RivalId).Int(won ? MineRobItem : 0).Int(won ? MineRobAmount : 0));
        }

        // Another player of the city world (a digger, a post's holder) as a fight's enemy: his heroes
        // (dict_generals_type.csv's types; 0 none) fight as the arena's players' do (Server.NewRival),
        // at his level, their life by it.
        static Rival CityFoe(long id, string name, int level, int face, int[] heroes)
        {
            Rival foe = new Rival { Id = id, Name = name, Level = level, Lookface = face };
            for (int i = 0; i < heroes.Length; i++)
                if (heroes[i] != 0)
                    foe.Heroes.Add(new Fighter { Id = id * 10 + i, TypeId = heroes[i], Level = level, Life = 60 * level, Attack = 50, Defend = 20 });
            return foe;
        }

        // The city world's fights, by their duplicate_type.csv type: a city post's challenge (6, the
        // city guard), the mine's rob (19), a world monster's (23).
        static bool IsCityWorldFight(int duplicate)
        {
            int type = Tables.Int(Tables.Row("duplicate_type.csv", duplicate) ?? new string[0], 2);
            return type == 6 || type == 19 || type == 23;
        }

        void EndCityWorldFight(Battle b, bool won)
        {
            int type = Tables.Int(Tables.Row("duplicate_type.csv", b.DuplicateId), 2);
            if (type == 19)
                EndMineRob(b, won);
            else if (type == 23)
                EndWorldMonsterFight(b, won);
            else
                EndCityPostFight(b, won);
        }

        // CMsgCityList: byte type (0 all cities, 2 one city), byte 0, byte count, [int city, ...].
        // stCityInfo: byte type, byte flag (1: last batch), byte count, the cities.
        [Handles(MSG_CITY_LIST)]
        void OnCityList(MsgReader r)
        {
            byte type = r.Byte();
            r.Byte();
            byte count = r.Byte();
            var cities = new List<CityHold>();
            if (count > 0)
            {
                CityHold one;
                if (m_server.Cities.TryGetValue(r.Int(), out one))
                    cities.Add(one);
            }
            else
                cities.AddRange(m_server.Cities.Values);
            MsgWriter w = new MsgWriter().Byte(type).Byte(1).Byte(cities.Count);
            foreach (CityHold c in cities)
            {
                List<CityOfficer> posts;
                CityOfficer master = m_server.CityOfficers.TryGetValue(c.CityId, out posts) ? posts.Find(o => o.Index == 1) : null;
                w.Int(c.CityId).Int64(c.PrefectId).Int(c.PrefectEmoney).Int(c.OccupyTime).Int(master != null ? OfficerForce(master) : c.Force);
                w.Byte(c.Level).Int(c.Face).Int(c.LifePercent);
                w.Fixed(c.PrefectName, NameSize).Fixed(c.CorpName, NameSize);
            }
            Send(MSG_CITY_LIST, w);
        }

        public const short MSG_OCCUPY_CITY_OPT = 1035;

        // CMsgOccupyCityOpt type 1 {byte 1, int city, int 0, 3 + 3 hero ids}: the city's posts.
        // stOccupyCityOpt: byte type, byte end flag, int city, int the player's post, int CD, int
        // fights left, int fights bought, int master's gold, int life (thousandths), int prize flag,
        // int change time, int life bought, byte count, the player's 3 + 3 hero ids, then each post
        // {long id, int force, int face, int level, int post, int world hero, int skin, int held since,
        // name (16), 3 hero types, 3 ranks, 3 hero types, 3 ranks}.
        [Handles(MSG_OCCUPY_CITY_OPT, 1)]
        void OnQueryCityPosts(MsgReader r)
        {
            r.Byte();
            r.Byte();
            SendCityPosts(r.Int());
        }

        void SendCityPosts(int city)
        {
            List<CityOfficer> posts;
            if (!m_server.CityOfficers.TryGetValue(city, out posts))
                posts = new List<CityOfficer>();
            Player p = m_server.Player;
            CityOfficer mine = posts.Find(o => o.PlayerId == p.Id);
            CityHold hold;
            m_server.Cities.TryGetValue(city, out hold);
            MsgWriter w = new MsgWriter().Byte(1).Byte(1).Int(city).Int(mine != null ? mine.Index : 0).Int(0);
            w.Int(p.CityFightsMade).Int(p.CityFightsBought).Int(hold != null ? hold.PrefectEmoney : 0).Int(hold != null ? hold.LifePercent : 1000).Int(0).Int(0).Int(0);
            w.Byte(posts.Count);
            for (int i = 0; i < 6; i++)
                w.Int64(0);
            foreach (CityOfficer o in posts)
            {
                w.Int64(o.PlayerId).Int(OfficerForce(o)).Int(o.Face).Int(o.Level).Int(o.Index).Int(0).Int(0).Int(o.OccupyTime);
                w.Fixed(o.Name, NameSize);
                // Each team's types, then ranks: an account's, his guards' (team 2: guards 4-6); another player's, his heroes'.
                Player owner = m_server.Role(o.PlayerId);
                for (int i = 0; i < 12; i++)
                {
                    int g = i / 6 * 3 + i % 3;
                    Hero h = owner != null ? owner.FindHero(o.Guards[g]) : null;
                    if (owner == null)
                        w.Int(g >= 3 ? 0 : i % 6 < 3 ? o.Heroes[g] : 1);
                    else
                        w.Int(h == null ? 0 : i % 6 < 3 ? h.TypeId : h.Rank);
                }
            }
            Send(MSG_OCCUPY_CITY_OPT, w);
        }

        // Challenges of a city's posts a day (config.csv's type 83, data2).
        public const int CityFightsADay = 5;

        // CMsgOccupyCityOpt type 2 {byte 2, byte 1, int city, int post, 3 attacking hero ids, 3 zeros}:
        // a challenge of one of the city's posts: counted and answered (stOccupyCityOpt type 2, the
        // city, the fights made), then fought: the attacking heroes against the holder's
        // (duplicate_type.csv's city post). An empty post (2 and up) is taken at once, uncounted, as a won
        // challenge takes a held one. A challenge with no fights left, of the player's own post or a city
        // with no posts, or with no hero is answered with the city's posts again (type 1).
        [Handles(MSG_OCCUPY_CITY_OPT, 2)]
        void OnChallengeCityPost(MsgReader r)
        {
            r.Byte();
            r.Byte();
            int city = r.Int();
            int post = r.Int();
            Player p = m_server.Player;
            Battle b = new Battle { DuplicateId = CityPostDuplicateId, Type = 0 };
            for (int i = 0; i < 3; i++)
            {
                Fighter f = OwnFighter(p, r.Int64());
                if (f != null)
                    b.Own.Add(f);
            }
            List<CityOfficer> posts;
            CityOfficer held = m_server.CityOfficers.TryGetValue(city, out posts) ? posts.Find(o => o.Index == post && o.PlayerId != p.Id) : null;
            bool empty = posts != null && post > 1 && !posts.Exists(o => o.Index == post);
            if (!empty && (p.CityFightsMade >= CityFightsADay + p.CityFightsBought || held == null) || b.Own.Count == 0)
            {
                SendCityPosts(city);
                return;
            }
            p.ChallengedCity = city;
            p.ChallengedPost = post;
            if (empty)
                EndCityPostFight(b, true);
            else
                p.CityFightsMade++;
            MsgWriter w = new MsgWriter().Byte(2).Byte(1).Int(city).Int(0).Int(0).Int(p.CityFightsMade).Int(p.CityFightsBought).Int(0).Int(1000).Int(0).Int(0).Int(0).Byte(0);
            for (int i = 0; i < 6; i++)
                w.Int64(0);
            Send(MSG_OCCUPY_CITY_OPT, w);
            if (empty)
                return;
            b.RivalId = held.PlayerId;
            b.Foe = OfficerFoe(held);
            b.Enemy.AddRange(b.Foe.Heroes);
            StartBattle(b);
        }

        const int CityPostDuplicateId = 60001;

        // The challenge's end, as the client's report judged it: won, the post (its holder's, or an
        // empty one: no rival) is the player's (his post in that city, if any, left for it), its
        // attacking heroes guarding it; the city's master post makes him the city's master. Lost, the
        // post stays its holder's.
        void EndCityPostFight(Battle b, bool won)
        {
            Player p = m_server.Player;
            List<CityOfficer> posts;
            CityOfficer held = m_server.CityOfficers.TryGetValue(p.ChallengedCity, out posts) ? posts.Find(o => o.Index == p.ChallengedPost && o.PlayerId == b.RivalId) : null;
            if (!won || held == null && (b.RivalId != 0 || posts == null))
                return;
            posts.Remove(held);
            posts.RemoveAll(o => o.PlayerId == p.Id);
            long[] guards = new long[6];
            for (int i = 0; i < b.Own.Count && i < 3; i++)
                guards[i] = b.Own[i].Id;
            var mine = new CityOfficer { Index = p.ChallengedPost, PlayerId = p.Id, Name = p.Name, Level = p.Level, OccupyTime = Player.UnixNow(), Guards = guards };
            SetMasterHeroes(mine);
            posts.Add(mine);
            CityHold hold;
            if (mine.Index == 1 && m_server.Cities.TryGetValue(p.ChallengedCity, out hold))
            {
                hold.PrefectId = p.Id;
                hold.PrefectName = p.Name;
                hold.CorpName = MyGuild() != null ? MyGuild().Name : "";
                hold.Level = p.Level;
                hold.Force = GuardsForce(guards);
                hold.OccupyTime = mine.OccupyTime;
            }
        }

        // CMsgOccupyCityOpt type 3 {byte 3, byte 1, int 0, ...}: one more challenge bought at fun_config.csv's
        // price for the player's VIP level (3005 * 100 + VIP): BaseFee + GrowFee per one bought before, at
        // most LimitFee; Times a day. Answered stOccupyCityOpt type 3 (the client counts the one bought);
        // refused (none left, not enough gold) with no answer.
        [Handles(MSG_OCCUPY_CITY_OPT, 3)]
        void OnBuyCityFight(MsgReader r)
        {
            Player p = m_server.Player;
            string[] row = Tables.Rows("fun_config.csv").Find(o => Tables.Int(o, 0) == 3005 * 100 + p.Vip);
            int cost = row == null ? 0 : Math.Min(Tables.Int(row, 5) + Tables.Int(row, 6) * p.CityFightsBought, Tables.Int(row, 7));
            if (row == null || p.CityFightsBought >= Tables.Int(row, 4) || !ChangeEmoney(-cost))
            {
                m_server.Log("tcp: city challenge buy refused");
                return;
            }
            p.CityFightsBought++;
            MsgWriter w = new MsgWriter().Byte(3).Byte(1).Int(0).Int(0).Int(0).Int(p.CityFightsMade).Int(p.CityFightsBought).Int(0).Int(1000).Int(0).Int(0).Int(0).Byte(0);
            for (int i = 0; i < 6; i++)
                w.Int64(0);
            Send(MSG_OCCUPY_CITY_OPT, w);
        }

        // CMsgOccupyCityOpt type 6 {byte 6, byte 1, int city, int post, 3 master and 3 defender hero ids}:
        // the player takes the city's master seat (post 1) at once (no fight): an empty seat, or one
        // whose holder's force the team's (GuardsForce) passes by config.csv's 424 (data3 thousandths of
        // it, as the client's picker asks), its holder put out. The player's post in the city is left
        // (the picker locks its heroes out); the heroes sent guard the seat; the city's master is the
        // player. Answered stOccupyCityOpt type 6 (the client asks the posts again); a seat the team
        // does not pass, or a team with no hero, is answered with the city's posts (type 1).
        [Handles(MSG_OCCUPY_CITY_OPT, 6)]
        void OnTakeCityMasterSeat(MsgReader r)
        {
            r.Byte();
            r.Byte();
            int city = r.Int();
            r.Int();
            long[] guards = new long[6];
            for (int i = 0; i < 6; i++)
                guards[i] = r.Int64();
            Player p = m_server.Player;
            List<CityOfficer> posts;
            CityHold hold;
            m_server.CityOfficers.TryGetValue(city, out posts);
            CityOfficer held = posts != null ? posts.Find(o => o.Index == 1) : null;
            if (posts == null || !m_server.Cities.TryGetValue(city, out hold) || held != null && (held.PlayerId == p.Id
                || GuardsForce(guards) < OfficerForce(held) * Tables.Int(Tables.Row("config.csv", 424), 3) / 1000) || guards[0] + guards[1] + guards[2] == 0 || guards[3] + guards[4] + guards[5] == 0)
            {
                SendCityPosts(city);
                return;
            }
            posts.RemoveAll(o => o.PlayerId == p.Id || o.Index == 1);
            var seat = new CityOfficer { Index = 1, PlayerId = p.Id, Name = p.Name, Level = p.Level, OccupyTime = Player.UnixNow(), Guards = guards };
            SetMasterHeroes(seat);
            posts.Add(seat);
            hold.PrefectId = p.Id;
            hold.PrefectName = p.Name;
            hold.CorpName = MyGuild() != null ? MyGuild().Name : "";
            hold.Level = p.Level;
            hold.Force = GuardsForce(guards);
            hold.OccupyTime = seat.OccupyTime;
            MsgWriter w = new MsgWriter().Byte(6).Byte(1).Int(city).Int(1).Int(0).Int(p.CityFightsMade).Int(p.CityFightsBought).Int(0).Int(hold.LifePercent).Int(0).Int(0).Int(0).Byte(0);
            for (int i = 0; i < 6; i++)
                w.Int64(0);
            Send(MSG_OCCUPY_CITY_OPT, w);
        }

        // The force of the player's heroes guarding a post: their forces together, as the client's
        // picker adds them (GetRoleForce, each hero's HeroForce).
        int GuardsForce(long[] guards)
        {
            Player owner = m_server.Player;
            int force = 0;
            foreach (long id in guards)
            {
                Hero h = owner.FindHero(id);
                if (h != null)
                    force += HeroForce(owner, h);
            }
            return force;
        }

        // A post holder's force: his heroes' as he fights (OfficerFoe).
        int OfficerForce(CityOfficer o)
        {
            return OfficerFoe(o).Power;
        }

        // A post holder as he fights: an account, his guards (each at his force, HeroForce; ids as
        // CityFoe gives them); another player, his heroes (CityFoe).
        Rival OfficerFoe(CityOfficer o)
        {
            Player owner = m_server.Role(o.PlayerId);
            Rival foe = CityFoe(o.PlayerId, o.Name, o.Level, o.Face, owner != null ? new int[0] : o.Heroes);
            for (int i = 0; owner != null && i < o.Guards.Length; i++)
            {
                Fighter f = OwnFighter(owner, o.Guards[i]);
                if (f != null)
                {
                    f.Id = o.PlayerId * 10 + i;
                    foe.Heroes.Add(f);
                }
            }
            return foe;
        }

        // The master's first three heroes (dict_generals_type.csv's types) as the posts show them.
        void SetMasterHeroes(CityOfficer seat)
        {
            for (int i = 0; i < 3; i++)
            {
                Hero h = m_server.Player.Heroes.Find(o => o.Id == seat.Guards[i]);
                seat.Heroes[i] = h != null ? h.TypeId : 0;
            }
        }

        public const short MSG_CITY_PREFECT_OPT = 1051;
        const int FUN_USER_CITY_POTIONS_BOUGHT = 79, FUN_USER_CITY_LIFE_POOL = 80;

        // CMsgCityPrefectOpt type 1 {byte 1, int potions, int 0}: the city's master buys potions for its
        // life, each at fun_config_cost.csv's 3026 price for the ones bought before (3026000 + n), at most
        // fun_config.csv's 3026 (VIP row) times. Answered with the bought count (fun-user counter
        // 79), the life they add (counter 80: each config.csv's 402 data3, thousandths) and
        // stCityPrefectOpt type 1; not the master, none left or short of gold: refused, no answer.
        [Handles(MSG_CITY_PREFECT_OPT, 1)]
        void OnBuyMasterPotions(MsgReader r)
        {
            r.Byte();
            int n = r.Int();
            Player p = m_server.Player;
            CityOfficer post = PlayerPost();
            string[] row = Tables.Rows("fun_config.csv").Find(o => Tables.Int(o, 0) == 3026 * 100 + p.Vip);
            int cost = 0;
            for (int i = 0; i < n; i++)
            {
                string[] price = Tables.Rows("fun_config_cost.csv").Find(o => Tables.Int(o, 0) == 3026000 + p.CityPotionsBought + i);
                cost += price != null ? Tables.Int(price, 1) : 0;
            }
            if (post == null || post.Index != 1 || row == null || n <= 0 || p.CityPotionsBought + n > Tables.Int(row, 4) || !ChangeEmoney(-cost))
            {
                m_server.Log("tcp: master's potions refused");
                return;
            }
            p.CityPotionsBought += n;
            SendFunUserTimes(FUN_USER_CITY_POTIONS_BOUGHT, p.CityPotionsBought);
            SendFunUserTimes(FUN_USER_CITY_LIFE_POOL, p.CityPotionsBought * Tables.Int(Tables.Row("config.csv", 402), 3));
            Send(MSG_CITY_PREFECT_OPT, new MsgWriter().Byte(1).Int(n).Int(0).Byte(0));
        }

        // CMsgCityPrefectOpt type 3 {byte 3, int city, int 0}: the life of the city's master's heroes.
        // stCityPrefectOpt type 3: byte type, int city, int 0, byte count, each {int hero type, int life,
        // int max life}; the stand-in's heroes are not hurt (full life).
        [Handles(MSG_CITY_PREFECT_OPT, 3)]
        void OnQueryMasterLife(MsgReader r)
        {
            r.Byte();
            int city = r.Int();
            List<CityOfficer> posts;
            CityOfficer seat = m_server.CityOfficers.TryGetValue(city, out posts) ? posts.Find(o => o.Index == 1 && o.PlayerId == m_server.Player.Id) : null;
            var heroes = new List<Hero>();
            if (seat != null)
                heroes = m_server.Player.Heroes.FindAll(h => Array.IndexOf(seat.Guards, h.Id) >= 0);
            MsgWriter w = new MsgWriter().Byte(3).Int(city).Int(0).Byte(heroes.Count);
            foreach (Hero h in heroes)
                w.Int(h.TypeId).Int(1000).Int(1000);
            Send(MSG_CITY_PREFECT_OPT, w);
        }

        public const short MSG_CITY_PLAYER_DAMAGE_LIST = 1050;

        // CMsgOccupyCityOpt type 10 {byte 1, int city, ...}: who did most damage fighting for the
        // city's posts. stCityPlayerDamageList: byte end flag, byte count, each {int rank, int damage,
        // long id, 3 hero types, 3 ranks, name (16)}; the city's officers, by their force.
        [Handles(MSG_OCCUPY_CITY_OPT, 10)]
        void OnQueryCityDamage(MsgReader r)
        {
            r.Byte();
            r.Byte();
            int city = r.Int();
            List<CityOfficer> posts;
            var fighters = m_server.CityOfficers.TryGetValue(city, out posts) ? new List<CityOfficer>(posts) : new List<CityOfficer>();
            fighters.Sort((a, b) => OfficerForce(b).CompareTo(OfficerForce(a)));
            MsgWriter w = new MsgWriter().Byte(1).Byte(fighters.Count);
            for (int i = 0; i < fighters.Count; i++)
            {
                CityOfficer o = fighters[i];
                w.Int(i + 1).Int(OfficerForce(o) / 4).Int64(o.PlayerId);
                foreach (int hero in o.Heroes)
                    w.Int(hero);
                w.Int(1).Int(1).Int(1);
                w.Fixed(o.Name, NameSize);
            }
            Send(MSG_CITY_PLAYER_DAMAGE_LIST, w);
        }

        // CMsgOccupyCityGeneralsOpt type 1: the player's garrisons. stOccupyCityGeneralsOpt: byte type,
        // byte count, each {int city, int occupy time, byte place, 3 attack and 3 defence hero ids}.
        [Handles(MSG_OCCUPY_CITY_GENERALS_OPT, 1)]
        void OnQueryGarrisons(MsgReader r)
        {
            Player p = m_server.Player;
            var held = new List<KeyValuePair<int, CityOfficer>>();
            foreach (KeyValuePair<int, List<CityOfficer>> city in m_server.CityOfficers)
                foreach (CityOfficer o in city.Value)
                    if (o.PlayerId == p.Id)
                        held.Add(new KeyValuePair<int, CityOfficer>(city.Key, o));
            SendPostGuards(1, held);
        }

        // The posts' list of a 1036 answer of type ACT: each {int city, int held since, byte post, six ids}.
        void SendPostGuards(byte act, List<KeyValuePair<int, CityOfficer>> posts)
        {
            MsgWriter w = new MsgWriter().Byte(act).Byte(posts.Count);
            foreach (KeyValuePair<int, CityOfficer> g in posts)
            {
                w.Int(g.Key).Int(g.Value.OccupyTime).Byte(g.Value.Index);
                foreach (long guard in g.Value.Guards)
                    w.Int64(guard);
            }
            Send(MSG_OCCUPY_CITY_GENERALS_OPT, w);
        }

        // CMsgOccupyCityGeneralsOpt type 3 (retreat): byte count, each {3 + 3 hero ids, int city, int 0,
        // byte post}: the player leaves its post in the city. Answered with the same type, each {int city,
        // int 0, byte post, six 0 ids}: nobody of the player's guards it now. A post not the player's is
        // refused with no answer.
        [Handles(MSG_OCCUPY_CITY_GENERALS_OPT, 3)]
        void OnRetreatFromPosts(MsgReader r)
        {
            r.Byte();
            int n = r.Byte();
            var left = new List<KeyValuePair<int, byte>>();
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < 6; j++)
                    r.Int64();
                int city = r.Int();
                r.Int();
                byte post = r.Byte();
                List<CityOfficer> posts;
                if (m_server.CityOfficers.TryGetValue(city, out posts) && posts.RemoveAll(o => o.PlayerId == m_server.Player.Id && o.Index == post) > 0)
                {
                    left.Add(new KeyValuePair<int, byte>(city, post));
                    // The master leaves: the city has none.
                    if (post == 1)
                        m_server.Cities[city] = new CityHold { CityId = city };
                }
                else
                    m_server.Log("tcp: retreat from " + city + " post " + post + " refused");
            }
            if (left.Count == 0)
                return;
            MsgWriter w = new MsgWriter().Byte(3).Byte(left.Count);
            foreach (KeyValuePair<int, byte> l in left)
            {
                w.Int(l.Key).Int(0).Byte(l.Value);
                for (int j = 0; j < 6; j++)
                    w.Int64(0);
            }
            Send(MSG_OCCUPY_CITY_GENERALS_OPT, w);
        }

        // CMsgOccupyCityGeneralsOpt type 2 (the master's defenders): byte count, each {3 + 3 hero ids, int
        // city, int 0, byte post}: the heroes guarding the player's post. Answered with the same type, each
        // {int city, int held since, byte post, the six ids}; a post not the player's is left out.
        [Handles(MSG_OCCUPY_CITY_GENERALS_OPT, 2)]
        void OnSetPostGuards(MsgReader r)
        {
            r.Byte();
            int n = r.Byte();
            var set = new List<KeyValuePair<int, CityOfficer>>();
            for (int i = 0; i < n; i++)
            {
                long[] guards = new long[6];
                for (int j = 0; j < 6; j++)
                    guards[j] = r.Int64();
                int city = r.Int();
                r.Int();
                byte post = r.Byte();
                List<CityOfficer> posts;
                CityOfficer mine = m_server.CityOfficers.TryGetValue(city, out posts) ? posts.Find(o => o.PlayerId == m_server.Player.Id && o.Index == post) : null;
                if (mine == null)
                    continue;
                mine.Guards = guards;
                if (post == 1)
                    SetMasterHeroes(mine);
                set.Add(new KeyValuePair<int, CityOfficer>(city, mine));
            }
            SendPostGuards(2, set);
        }

        // CMsgWorldPrizeOpt type 1 (query): stWorldPrizeOpt type 1, the master's prize flag, the
        // prizes: {byte prize type (1 ordinary salary, 2 the player's post's), int city, int office,
        // int payouts, int drawn at, int occupied at}. Type 2 (draw {0, 1, prize type, city, ...}):
        // that salary's payouts are paid (the prizes, then the reply type 2); nothing to draw is
        // answered with the query's state again.
        [Handles(MSG_WORLD_PRIZE_OPT, 1)]
        void OnQuerySalary(MsgReader r)
        {
            SendSalary(1);
        }

        [Handles(MSG_WORLD_PRIZE_OPT, 2)]
        void OnDrawSalary(MsgReader r)
        {
            r.Byte();
            r.Int();
            r.Byte();
            byte prizeType = r.Byte();
            int city = r.Int();
            Player p = m_server.Player;
            string[] post = prizeType == 2 ? PostSalary(city) : null;
            int payouts = prizeType == 1 ? p.SalaryPayouts : post != null ? p.CitySalaryPayouts : 0;
            if (payouts <= 0)
            {
                SendSalary(1);
                return;
            }
            int money = (post != null ? Tables.Int(post, 5) : SalaryMoney) * payouts, emoney = (post != null ? Tables.Int(post, 8) : SalaryEmoney) * payouts;
            ChangeMoney(money);
            ChangeEmoney(emoney);
            if (post != null)
                p.CitySalaryPayouts = 0;
            else
                p.SalaryPayouts = 0;
            // stAwardCommonPrize on the world prize's channel (63): what was paid, then the draw's reply.
            Send(MSG_AWARD_COMMON_PRIZE, new MsgWriter().Byte(0).Int(post != null ? 64 : 63).Byte(2)
                .Int(1).Int(money).Int(0).Int(0).Int(0)
                .Int(2).Int(emoney).Int(0).Int(0).Int(0));
            SendSalary(2);
        }

        // award_config.csv's ordinary salary (type 63): money and e-money a payout.
        const int SalaryMoney = 5000, SalaryEmoney = 10;

        void SendSalary(byte type)
        {
            Player p = m_server.Player;
            CityOfficer post = PlayerPost();
            MsgWriter w = new MsgWriter().Byte(type).Int(0).Byte(post != null ? 2 : 1);
            w.Byte(1).Int(0).Int(0).Int(p.SalaryPayouts).Int(p.SalaryPayouts > 0 ? 0 : Player.UnixNow()).Int(0);
            if (post != null)
                w.Byte(2).Int(PostCity(post)).Int(post.Index).Int(p.CitySalaryPayouts).Int(p.CitySalaryPayouts > 0 ? 0 : Player.UnixNow()).Int(post.OccupyTime);
            Send(MSG_WORLD_PRIZE_OPT, w);
        }

        // The player's first post in the cities (its salary: prize type 2), and its city.
        CityOfficer PlayerPost()
        {
            foreach (List<CityOfficer> posts in m_server.CityOfficers.Values)
                foreach (CityOfficer o in posts)
                    if (o.PlayerId == m_server.Player.Id)
                        return o;
            return null;
        }

        int PostCity(CityOfficer post)
        {
            foreach (KeyValuePair<int, List<CityOfficer>> city in m_server.CityOfficers)
                if (city.Value.Contains(post))
                    return city.Key;
            return 0;
        }

        // award_config.csv's post salary (type 64, by city level and post) of the player's post in the city; null: none.
        string[] PostSalary(int city)
        {
            CityOfficer post = PlayerPost();
            string[] cityRow = Tables.Row("city_type.csv", city);
            if (post == null || PostCity(post) != city || cityRow == null)
                return null;
            return Tables.Rows("award_config.csv").Find(o => Tables.Int(o, 1) == 64 && Tables.Int(o, 2) == Tables.Int(cityRow, 1) && Tables.Int(o, 3) == post.Index);
        }

        // CMsgQueryUserTradeInfo (empty). stQueryUserTradeInfo: buy city, sale city, goods carried,
        // news level, buys today, refreshes today.
        [Handles(MSG_QUERY_USER_TRADE_INFO)]
        void OnQueryTrade(MsgReader r)
        {
            SendTrade();
        }

        void SendTrade()
        {
            Player p = m_server.Player;
            Send(MSG_QUERY_USER_TRADE_INFO, new MsgWriter().Int(p.TradeBuyCity).Int(p.TradeSaleCity).Int(p.TradeGoods)
                .Int(p.TradeNewsLevel).Int(p.TradeBuyTimes).Int(p.TradeRefreshTimes));
        }

        // CMsgUserTradeOpt: byte act (0 buy, 1 sale, 2 refresh), int goods id. stUserTradeOpt: byte act,
        // 3 ints (buy: the goods; sale: money, e-money, honour earned). A buy with goods already
        // carried or no buys left, a sale with none, or a refresh short of e-money is not done:
        // the player's trade state is sent again instead.
        [Handles(MSG_USER_TRADE_OPT, 0)]
        void OnTradeBuy(MsgReader r)
        {
            r.Byte();
            int goods = r.Int();
            Player p = m_server.Player;
            int price = TradeGoodsPrice(goods);
            if (p.TradeGoods != 0 || p.TradeBuyTimes >= Player.TradeBuysADay || price < 0 || !ChangeMoney(-price))
            {
                SendTrade();
                return;
            }
            p.TradeGoods = goods;
            p.TradeBuyTimes++;
            Send(MSG_USER_TRADE_OPT, new MsgWriter().Byte(0).Int(goods).Int(0).Int(0));
        }

        [Handles(MSG_USER_TRADE_OPT, 1)]
        void OnTradeSale(MsgReader r)
        {
            Player p = m_server.Player;
            int price = TradeGoodsPrice(p.TradeGoods);
            if (p.TradeGoods == 0 || price < 0)
            {
                SendTrade();
                return;
            }
            // The sale price and honour (trade_goods.csv's sell columns) times the news level's rate
            // (config.csv's type 101, thousandths): the honour as tokens (405001) and as the title's prestige.
            int rate = NewsRates[p.TradeNewsLevel - 1];
            int money = price * 2 * rate / 1000;
            int honor = TradeGoodsHonor(p.TradeGoods) * rate / 1000;
            ChangeMoney(money);
            GiveItem(405001, honor);
            p.TitleExp += honor;
            SendAttrib(ATTRIB_TITLE_STATE_EXP, p.TitleExp);
            p.TradeGoods = 0;
            p.TradeNewsLevel = 1;
            Send(MSG_USER_TRADE_OPT, new MsgWriter().Byte(1).Int(money).Int(0).Int(honor));
            SendTrade();
        }

        [Handles(MSG_USER_TRADE_OPT, 2)]
        void OnTradeRefresh(MsgReader r)
        {
            Player p = m_server.Player;
            int cost = Player.TradeRefreshCost * (p.TradeRefreshTimes + 1);
            if (p.TradeGoods == 0 && p.TradeNewsLevel < 5 && ChangeEmoney(-cost))
            {
                p.TradeRefreshTimes++;
                p.TradeNewsLevel++;
                Send(MSG_USER_TRADE_OPT, new MsgWriter().Byte(2).Int(p.TradeNewsLevel).Int(0).Int(0));
            }
            SendTrade();
        }

        // config.csv's type 101: the sale's rate by news level, in thousandths.
        static readonly int[] NewsRates = { 1000, 1200, 1500, 2000, 3000 };

        // trade_goods.csv: what each goods costs (-1: no such goods; it sells for twice that) and
        // the honour its sale brings.
        static int TradeGoodsPrice(int goods)
        {
            switch (goods)
            {
                case 111: return 1000;
                case 112: return 1500;
                case 113: return 2000;
                case 211: return 1200;
                case 212: return 1800;
                case 213: return 2400;
                default: return -1;
            }
        }

        static int TradeGoodsHonor(int goods)
        {
            return 10 + 5 * (goods % 10 - 1);
        }

        // CMsgQueryDrunkeryInfo (empty). stQueryDrunkeryInfo: int city, int hero type, int award type,
        // int award value, byte games today, byte rounds this game, byte sure wins bought,
        // int wins (a bit a round), int awards drawn, int lucky draw id.
        [Handles(MSG_QUERY_DRUNKERY_INFO)]
        void OnQueryTavern(MsgReader r)
        {
            SendTavern();
        }

        void SendTavern()
        {
            Player p = m_server.Player;
            Send(MSG_QUERY_DRUNKERY_INFO, new MsgWriter().Int(p.PubCity).Int(PubHero(p)).Int(1).Int(100)
                .Byte(p.PubGames).Byte(p.PubRounds).Byte(p.PubSureWins).Int(p.PubWinFlag).Int(p.PubAwardFlag).Int(0));
        }

        // The tavern's hero: generals_weekly.csv's hero of the week PubHeroesMet weeks after the
        // server's (the week of the year as the client counts it, Utils.GetDayOfWeek), round the table.
        static int PubHero(Player p)
        {
            List<string[]> weeks = Tables.Rows("generals_weekly.csv");
            DateTime now = Server.Now, first = new DateTime(now.Year, 1, 1);
            int week = (now.DayOfYear + (int)first.DayOfWeek - 1) / 7 + 1;
            return weeks.Count == 0 ? 0 : Tables.Int(weeks[(week - 1 + p.PubHeroesMet) % weeks.Count], 1);
        }

        // Rounds in a game and games a day (fun_config.csv's 300700 times; task_template.csv's
        // tavern task, data11), and the paid sure win's price (300700's fees: base, growth, limit).
        public const int PubRoundsAGame = 5;
        public const int PubGamesADay = 3;

        static int PubSureWinCost(Player p)
        {
            return System.Math.Min(20 + 10 * p.PubSureWins, 50);
        }

        // CMsgDrunkeryOpt: byte act (0 guess, 1 paid sure win, 2 refresh the hero, 3 draw the award),
        // byte round (1-based). stDrunkeryOpt: byte act, byte result (guesses: 2 win, 3 lose).
        // The guess's hands are the server's: a free guess wins the odd rounds and loses the even.
        [Handles(MSG_DRUNKERY_OPT, 0)]
        [Handles(MSG_DRUNKERY_OPT, 1)]
        void OnTavernGuess(MsgReader r)
        {
            byte act = r.Byte();
            byte round = r.Byte();
            Player p = m_server.Player;
            if (p.PubGames >= PubGamesADay || round != p.PubRounds + 1 || round > PubRoundsAGame || (act == 1 && !ChangeEmoney(-PubSureWinCost(p))))
            {
                SendTavern();
                return;
            }
            bool win = act == 1 || round % 2 == 1;
            if (act == 1)
                p.PubSureWins++;
            if (win)
                p.PubWinFlag |= 1 << (round - 1);
            p.PubRounds = round;
            if (p.PubRounds >= PubRoundsAGame)
            {
                p.PubGames++;
                p.PubRounds = 0;
                p.PubWinFlag = 0;
                p.PubHeroesMet++;
            }
            Send(MSG_DRUNKERY_OPT, new MsgWriter().Byte(act).Byte(win ? 2 : 3));
        }

        [Handles(MSG_DRUNKERY_OPT, 2)]
        void OnTavernRefresh(MsgReader r)
        {
            Player p = m_server.Player;
            if (p.PubRounds == 0)
            {
                p.PubHeroesMet++;
                Send(MSG_DRUNKERY_OPT, new MsgWriter().Byte(2).Byte(0));
            }
            else
                SendTavern();
        }

        [Handles(MSG_DRUNKERY_OPT, 3)]
        void OnTavernAward(MsgReader r)
        {
            r.Byte();
            byte round = r.Byte();
            Player p = m_server.Player;
            int bit = round >= 1 && round <= 32 ? 1 << (round - 1) : 0;
            if (bit == 0 || (p.PubAwardFlag & bit) != 0)
            {
                SendTavern();
                return;
            }
            p.PubAwardFlag |= bit;
            ChangeMoney(100);
            Send(MSG_DRUNKERY_OPT, new MsgWriter().Byte(3).Byte(round));
        }

        // CMsgQueryDrunkeryRank (empty). stCityPubRank: byte count, the rows.
        [Handles(MSG_QUERY_DRUNKERY_RANK)]
        void OnQueryTavernRank(MsgReader r)
        {
            Send(MSG_QUERY_DRUNKERY_RANK, new MsgWriter().Byte(0));
        }

        public const short MSG_QUERY_CITY_TASK = 1444;
        const byte CITY_TASK_PUBLISH_QUERY = 13;
        const byte CITY_TASK_PUBLISH = 14;
        const byte CITY_TASK_PUBLISH_CANCEL = 15;
        const byte CITY_TASK_PUBLISH_REFRESH = 20;
        const byte CITY_TASK_PUBLISH_AWARD = 23;
        const int CONFIG_CITY_TASK_REFRESH_COST = 123;
        // config.csv's type 149: the publishes a day a post (data1..data5 for posts 1..5) gives.
        const int CONFIG_CITY_TASK_PUBLISH_TIMES = 149;

        // The publishes a day the player's posts give (its posts 1..5 in the cities).
        int CityTaskPublishesADay()
        {
            string[] cfg = Tables.Row("config.csv", CONFIG_CITY_TASK_PUBLISH_TIMES);
            int times = 0;
            foreach (List<CityOfficer> posts in m_server.CityOfficers.Values)
                foreach (CityOfficer o in posts)
                    if (o.PlayerId == m_server.Player.Id && o.Index >= 1 && o.Index <= 5 && cfg != null)
                        times += Tables.Int(cfg, o.Index);
            return times;
        }

        // CMsgTaskOpt 13 (the city task the player may publish): stTaskOpt 13, data1 the task's
        // template, data3 the tasks published today.
        [Handles(MSG_TASK_OPT, CITY_TASK_PUBLISH_QUERY)]
        void OnQueryCityTaskPublish(MsgReader r)
        {
            SendCityTaskPublish();
        }

        void SendCityTaskPublish()
        {
            Player p = m_server.Player;
            Send(MSG_TASK_OPT, new MsgWriter().Byte(CITY_TASK_PUBLISH_QUERY).Int64(0).Int(p.CityTaskOffer).Int(0).Int(p.CityTasksPublished.Count).Int(0).Int(0));
        }

        // CMsgTaskOpt 14 {long 0 (the player's own cities), int template}: the offered task is
        // published in the player's city (stTaskOpt 14, its publish id) and another (the other city
        // task of task_template.csv) offered. A task not offered, or with no publishes left, is
        // answered with the offer again.
        [Handles(MSG_TASK_OPT, CITY_TASK_PUBLISH)]
        void OnPublishCityTask(MsgReader r)
        {
            r.Byte();
            r.Int64();
            int template = r.Int();
            Player p = m_server.Player;
            if (template != p.CityTaskOffer || p.CityTasksPublished.Count >= CityTaskPublishesADay())
            {
                SendCityTaskPublish();
                return;
            }
            int id = p.NextCityTaskPublishId++;
            int city = 0;
            foreach (KeyValuePair<int, List<CityOfficer>> posts in m_server.CityOfficers)
                if (posts.Value.Exists(o => o.PlayerId == p.Id))
                    city = posts.Key;
            p.CityTasksPublished.Add(new[] { id, template, city, 0, 0 });
            p.CityTaskOffer = template == 7001 ? 7002 : 7001;
            Send(MSG_TASK_OPT, new MsgWriter().Byte(CITY_TASK_PUBLISH).Int64(id).Int(0).Int(0).Int(0).Int(0).Int(0));
        }

        // CMsgTaskOpt 20 {long 0 (the player's own offer)}: another city task offered (the other of
        // task_template.csv's two) for config.csv's type 123 data1 in e-money; answered stTaskOpt 20, then
        // the offer (13). Short of e-money: refused with no answer.
        [Handles(MSG_TASK_OPT, CITY_TASK_PUBLISH_REFRESH)]
        void OnRefreshCityTaskOffer(MsgReader r)
        {
            Player p = m_server.Player;
            string[] cfg = Tables.Row("config.csv", CONFIG_CITY_TASK_REFRESH_COST);
            if (!ChangeEmoney(-(cfg != null ? Tables.Int(cfg, 1) : 0)))
            {
                m_server.Log("tcp: city task refresh refused");
                return;
            }
            p.CityTaskOffer = p.CityTaskOffer == 7001 ? 7002 : 7001;
            Send(MSG_TASK_OPT, new MsgWriter().Byte(CITY_TASK_PUBLISH_REFRESH).Int64(0).Int(0).Int(0).Int(0).Int(0).Int(0));
            SendCityTaskPublish();
        }

        // CMsgTaskOpt 15 {long publish id}: the player takes back a task it published (none takes one
        // here); answered stTaskOpt 15, the id. One not published is refused with no answer.
        [Handles(MSG_TASK_OPT, CITY_TASK_PUBLISH_CANCEL)]
        void OnCancelCityTask(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            if (m_server.Player.CityTasksPublished.RemoveAll(t => t[0] == id) == 0)
            {
                m_server.Log("tcp: city task " + id + " cancel refused");
                return;
            }
            Send(MSG_TASK_OPT, new MsgWriter().Byte(CITY_TASK_PUBLISH_CANCEL).Int64(id).Int(0).Int(0).Int(0).Int(0).Int(0));
        }

        // CMsgTaskOpt 23 {long publish id}: the publisher's reward for the completions of its task not
        // yet drawn, award_config.csv's type 52 row of its template (Award0 1: coins) each; answered
        // stTaskOpt 23 (the client asks the list again). Nothing to draw: refused with no answer.
        [Handles(MSG_TASK_OPT, CITY_TASK_PUBLISH_AWARD)]
        void OnDrawCityTaskAward(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            int[] t = m_server.Player.CityTasksPublished.Find(x => x[0] == id);
            string[] award = t == null ? null : Tables.Rows("award_config.csv").Find(a => Tables.Int(a, 1) == 52 && Tables.Int(a, 2) == t[1]);
            if (award == null || t[3] <= t[4])
            {
                m_server.Log("tcp: city task " + id + " award refused");
                return;
            }
            ChangeMoney(Tables.Int(award, 5) * (t[3] - t[4]));
            t[4] = t[3];
            Send(MSG_TASK_OPT, new MsgWriter().Byte(CITY_TASK_PUBLISH_AWARD).Int64(id).Int(0).Int(0).Int(0).Int(0).Int(0));
        }

        // CMsgQueryCityTask (empty). stQueryCityTask: byte count, each {int city level, int publish id,
        // int template, byte completed, byte prizes drawn, byte state (1: nobody has taken it)}: the
        // tasks the player published.
        [Handles(MSG_QUERY_CITY_TASK)]
        void OnQueryPublishedCityTasks(MsgReader r)
        {
            Player p = m_server.Player;
            MsgWriter w = new MsgWriter().Byte(p.CityTasksPublished.Count);
            foreach (int[] t in p.CityTasksPublished)
            {
                string[] city = Tables.Row("city_type.csv", t[2]);
                w.Int(city != null ? Tables.Int(city, 1) : 0).Int(t[0]).Int(t[1]).Byte(t[3]).Byte(t[4]).Byte(1);
            }
            Send(MSG_QUERY_CITY_TASK, w);
        }
    }
}
