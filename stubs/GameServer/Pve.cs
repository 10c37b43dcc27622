// Stand-in for the game's servers (not the real server): the PvE jobs' answers (story stages and their
// stars, attempts and sweeps, chapter chests; the drill, the treasure map, the expedition...), computed
// from the player's PvE progress kept below.
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    public partial class Player
    {
        // Story stages (duplicate_type.csv: chapters 101 and 102, stages chapter*1000 + 10*n).
        // The furthest normal / elite stage cleared, the stars of each cleared stage, the fights used
        // today and the attempts bought, the chests taken (bit t-1 for tier t) by chapter.
        public int StoryStep = 101020;
        public int EliteStep = 0;
        public Dictionary<int, int> StageStars = new Dictionary<int, int> { { 101010, 3 }, { 101020, 1 } };
        public Dictionary<int, int> StageFights = new Dictionary<int, int> { { 101010, 2 } };
        public Dictionary<int, int> StageBought = new Dictionary<int, int>();
        public Dictionary<int, int> ChapterChests = new Dictionary<int, int>();
        // Attempts a stage gives a day (duplicate_type.csv limit_times); purchases (fun_config.csv
        // 3004 at VIP 0: two a day, 10 gold and 10 more each time).
        public const int StageLimit = 5;
        public const int StageBuys = 2;
        public int StageBuyCost(int bought) { return Math.Min(10 + 10 * bought, 50); }
        public static readonly int[] Chapters = { 101, 102 };
        public const int ChapterStages = 3;

        // The drill (duplicate_type.csv type 3: stages 301001-301003): the stage reached since the
        // last reset (0: none), the highest ever cleared, resets used and bought today.
        public int DrillStep = 0;
        public int DrillHighest = 301002;
        public int DrillResetsUsed = 0;
        public int DrillResetsBought = 0;
        public const int DrillFirst = 301001, DrillLast = 301003;
        public const int DrillFreeResets = 2;       // config.csv type 37
        public const int DrillResetCost = 20;

        // The treasure map (duplicate_type.csv type 8: floors 401001-401004): the floor cleared in
        // this run (0: none), the best floor ever, fights used and bought today, resets used and
        // bought, the buffs bought (bits: 4 life, 2 attack, 1 defence), the chest taken today.
        public int TreasureStep = 401001;
        public int TreasureBest = 401004;
        public int TreasureUsed = 1, TreasureBought = 0;
        public int TreasureResetsUsed = 0, TreasureResetsBought = 0;
        public int TreasureBuff = 0;
        public bool TreasureChestTaken = false;
        public const int TreasureFreeResets = 1, TreasureJump = 2;     // config.csv type 110
        public const int TreasureBuffCost = 20;                       // config.csv type 111
        public const int TreasureFreeFights = 2;                      // config.csv type 111 data5
        public const int TreasureResetCost = 50;                      // fun_config.csv 3011

        // The expedition (duplicate_type.csv type 30: pass n is 660000 + 2n - 1, its chest the id
        // after): the last id done in this run (pass won or chest opened), the furthest pass ever
        // won, resets used today.
        public int ExpeditionStep = 660003;
        public int ExpeditionHighest = 660005;
        public int ExpeditionResetsUsed = 0;
        public int ExpeditionDraws = 0;                               // the last chest's draws after its first
        public const int ExpeditionFreeResets = 1;                    // config.csv type 159

        // The personal boss: fights used and bought today (none yet), buffs bought (bits: 1 critical,
        // 2 attack, 4 attack speed).
        public int BossFought = 0, BossBought = 0, BossBuff = 0;
        public const int BossBuffCost = 10;                           // config.csv type 120
        public const int BossBuys = 2;                                // fun_config.csv 3013 at VIP 0
        public const int BossFreeFights = 2;                          // config.csv type 120 data5
        public int BossBuyCost(int bought) { return Math.Min(20 + 20 * bought, 100); }
        // The player's best damage on the boss today (its rank row shows once it fought) and the
        // fight that dealt it (its heroes' own damage, its length).
        public int BossDamage = 0;
        public Battle BossBest;

        // The team boss: the team the player is in (0: none), its fights left and bought today.
        public int TeamId = 0;
        public int TeamBossLeft = 2, TeamBossBought = 0;
        public const int TeamBossFree = 2;                            // config.csv type 43

        // The world boss: the inspiration bought today (thousandths), its prices, steps and caps
        // (config.csv 97, 98).
        public int BossInspire = 0;
        public const int BossInspireCoins = 1000, BossInspireGold = 10;
        public const int BossInspireCoinAdd = 50, BossInspireGoldAdd = 100;
        public const int BossInspireCoinCap = 200, BossInspireGoldCap = 500;
        // The world boss's cooldown after a fight (unix time it ends), its length.
        public int BossCDEnd;
        public const int BossCDSeconds = 60;
    }

    // The world boss, up on the world map (a map unit is 1000): its fight (duplicate_type.csv),
    // its life, the damage others dealt it.
    public class WorldBoss
    {
        public int X = 6000, Z = 8000;
        public int DuplicateId = 95001;
        public int MaxLife = 1000000, Life = 640000;
        public List<BossRankRow> Ranks = new List<BossRankRow>
        {
            new BossRankRow { Id = 20004, Name = "Ma Chao", Damage = 210000 },
            new BossRankRow { Id = 20005, Name = "Huang Zhong", Damage = 150000 },
        };
    }

    // The boss's damage ranks by level group (config.csv 33/34: 1 lv 1-29, 2 lv 30-49 ...): the
    // other players on them; the player joins its group's rank with its damage.
    public class BossRankRow
    {
        public long Id;
        public string Name;
        public int Group, Damage;
    }

    public partial class Server
    {
        public readonly WorldBoss Boss = new WorldBoss();

        // Team boss teams: the next id a created team gets (the player's is the only team).
        public int NextTeamId = 1;

        public readonly List<BossRankRow> BossRanks = new List<BossRankRow>
        {
            new BossRankRow { Id = 20001, Name = "Guan Yu", Group = 2, Damage = 30000 },
            new BossRankRow { Id = 20002, Name = "Zhang Fei", Group = 2, Damage = 8000 },
            new BossRankRow { Id = 20003, Name = "Zhao Yun", Group = 1, Damage = 5000 },
        };

        // The expedition's rivals, one a pass (pass n: the n-th), with their line-up's hero types
        // (dict_generals_type.csv).
        public readonly List<ExpeditionRival> ExpeditionRivals = new List<ExpeditionRival>
        {
            new ExpeditionRival { Id = 20011, Name = "Yuan Shao", Level = 28, Force = 3200, Heroes = new[] { 104010, 105010 } },
            new ExpeditionRival { Id = 20012, Name = "Dong Zhuo", Level = 31, Force = 4100, Heroes = new[] { 101010, 103010, 105010 } },
            new ExpeditionRival { Id = 20013, Name = "Lu Bu", Level = 35, Force = 5600, Heroes = new[] { 102010, 104020, 105020 } },
        };
    }

    public class ExpeditionRival
    {
        public long Id;
        public string Name;
        public int Level, Force;
        public int[] Heroes;
    }

    public partial class GameSession
    {
        public const short MSG_DUPLICATE_OPT = 1012;
        public const short MSG_QUERY_DUPLICATE_STAR = 1013;
        public const short MSG_CHAPTER_REWARD = 1406;
        public const short MSG_QUERY_CHAPTER_INFO = 1457;

        // CMsgDuplicateOpt: byte act, int dupId, int d1, d2, d3, 3 longs (heroes). stDuplicateOpt reply:
        // byte act, int dupId, byte n + n longs, int d1, d2, d3.
        struct DupOpt
        {
            public byte Act;
            public int Id, D1, D2, D3;
            public long[] Heroes;
        }

        static DupOpt ReadDupOpt(MsgReader r)
        {
            DupOpt o = new DupOpt();
            o.Act = r.Byte();
            o.Id = r.Int();
            o.D1 = r.Int();
            o.D2 = r.Int();
            o.D3 = r.Int();
            o.Heroes = new[] { r.Int64(), r.Int64(), r.Int64() };
            return o;
        }

        void SendDupOpt(int act, int id, int d1 = 0, int d2 = 0, int d3 = 0)
        {
            Send(MSG_DUPLICATE_OPT, new MsgWriter().Byte(act).Int(id).Byte(0).Int(d1).Int(d2).Int(d3));
        }

        static int Get(Dictionary<int, int> d, int key)
        {
            int v;
            return d.TryGetValue(key, out v) ? v : 0;
        }

        static int ChapterStars(Player p, int chapter)
        {
            int sum = 0;
            foreach (KeyValuePair<int, int> s in p.StageStars)
            {
                if (s.Key / 1000 == chapter)
                    sum += s.Value;
            }
            return sum;
        }

        [Handles(MSG_DUPLICATE_OPT, 2)]
        void OnStoryStep(MsgReader r)
        {
            SendDupOpt(2, m_server.Player.StoryStep);
        }

        [Handles(MSG_DUPLICATE_OPT, 3)]
        void OnEliteStep(MsgReader r)
        {
            SendDupOpt(3, m_server.Player.EliteStep);
        }

        // Fights used today at a stage (d1).
        [Handles(MSG_DUPLICATE_OPT, 5)]
        void OnStageFights(MsgReader r)
        {
            DupOpt o = ReadDupOpt(r);
            SendDupOpt(5, o.Id, Get(m_server.Player.StageFights, o.Id));
        }

        // Attempts bought today at a stage (d1).
        [Handles(MSG_DUPLICATE_OPT, 4)]
        void OnStageBought(MsgReader r)
        {
            DupOpt o = ReadDupOpt(r);
            SendDupOpt(4, o.Id, Get(m_server.Player.StageBought, o.Id));
        }

        // Buying attempts gives the stage's day of attempts back for gold; the client asks only after
        // a fight was used (its own check); the purchases left and the gold are the server's.
        [Handles(MSG_DUPLICATE_OPT, 1)]
        void OnStageBuy(MsgReader r)
        {
            DupOpt o = ReadDupOpt(r);
            Player p = m_server.Player;
            int bought = Get(p.StageBought, o.Id);
            if (Get(p.StageFights, o.Id) == 0 || bought >= Player.StageBuys || !ChangeEmoney(-p.StageBuyCost(bought)))
            {
                m_server.Log("tcp: stage " + o.Id + ": buying attempts refused");
                SendDupOpt(4, o.Id, Get(p.StageBought, o.Id));
                return;
            }
            p.StageFights[o.Id] = 0;
            p.StageBought[o.Id] = bought + 1;
            SendDupOpt(1, o.Id);
        }

        // A sweep of a cleared stage, d1 times (as many as its fights left and the stamina allow):
        // each uses a fight and the stage's stamina and gives its coins and exp (duplicate_type.csv);
        // the act's answer with the rounds, then the prizes as 1021 (one round each).
        [Handles(MSG_DUPLICATE_OPT, 6)]
        void OnStageSweep(MsgReader r)
        {
            DupOpt o = ReadDupOpt(r);
            Player p = m_server.Player;
            int cost = StageValue(o.Id, DUP_STRENGTH);
            int times = Math.Min(Math.Min(o.D1, Player.StageLimit - Get(p.StageFights, o.Id)), cost > 0 ? p.Strength / cost : o.D1);
            if (!p.StageStars.ContainsKey(o.Id) || times <= 0)
            {
                m_server.Log("tcp: stage " + o.Id + ": sweep refused");
                SendDupOpt(6, o.Id, 0);
                return;
            }
            p.StageFights[o.Id] = Get(p.StageFights, o.Id) + times;
            TakeStamina(o.Id, times);
            int money = StageValue(o.Id, DUP_MONEY), exp = StageValue(o.Id, DUP_PLAYER_EXP);
            ChangeMoney(money * times);
            AddExp(exp * times);
            // The rounds' count first: the client's result waits for that many prizes.
            SendDupOpt(6, o.Id, times);
            for (int i = 0; i < times; i++)
                SendStagePrizes(o.Id, p.StageStars[o.Id], money, exp, 0);
            SendDupOpt(5, o.Id, p.StageFights[o.Id]);
        }

        // duplicate_type.csv's columns the server reads: the stamina a fight takes, the first star's
        // goal (star_type1, star_data11; the next four columns on), what a win pays.
        const int DUP_STRENGTH = 7, DUP_STAR = 12, DUP_MONEY = 26, DUP_PLAYER_EXP = 27, DUP_ROLE_EXP = 28;

        static int StageValue(int id, int column)
        {
            string[] row = Tables.Row("duplicate_type.csv", id);
            return row == null ? 0 : Tables.Int(row, column);
        }

        // The coins an award_config.csv row (type, data0, data1) gives (Award0 1: Value0).
        static int AwardCoins(int type, int data0, int data1)
        {
            foreach (string[] row in Tables.Rows("award_config.csv"))
                if (Tables.Int(row, 1) == type && Tables.Int(row, 2) == data0 && Tables.Int(row, 3) == data1 && Tables.Int(row, 4) == 1)
                    return Tables.Int(row, 5);
            return 0;
        }

        // Takes the stage's stamina for TIMES fights and tells the client; false, nothing taken, when short.
        bool TakeStamina(int id, int times)
        {
            Player p = m_server.Player;
            int cost = StageValue(id, DUP_STRENGTH) * times;
            if (p.Strength < cost)
                return false;
            p.Strength -= cost;
            if (cost > 0)
                SendAttrib(ATTRIB_STRENGTH, -cost);
            return true;
        }

        // stAwardPrize: type, condition (the stage), star, end flag (one batch), n, [extra, prize type
        // (1 coins, 5 the player's exp, 6 the fighting heroes' exp), amount]; none when nothing is paid.
        void SendStagePrizes(int id, int star, int money, int exp, int heroExp)
        {
            List<int[]> prizes = new List<int[]> { new[] { 1, money }, new[] { 5, exp }, new[] { 6, heroExp } };
            prizes.RemoveAll(x => x[1] <= 0);
            if (prizes.Count == 0)
                return;
            MsgWriter w = new MsgWriter().Byte(0).Int(id).Int(star).Byte(1).Byte(prizes.Count);
            foreach (int[] x in prizes)
                w.Byte(0).Int(x[0]).Int(x[1]);
            Send(MSG_AWARD_PRIZE, w);
        }

        // A won fight pays what its stage's row gives: coins, the player's exp, each fighting hero's
        // exp; the result (1021, before the win) shows it with the stars earned.
        void PayStageWin(Battle b, int stars)
        {
            int id = b.DuplicateId, money = StageValue(id, DUP_MONEY), exp = StageValue(id, DUP_PLAYER_EXP), heroExp = StageValue(id, DUP_ROLE_EXP);
            ChangeMoney(money);
            AddExp(exp);
            foreach (Fighter f in b.Own)
                HeroTakesExp(f.Id, heroExp);
            SendStagePrizes(id, stars, money, exp, heroExp);
        }

        /// <summary>The player's stamina changed by DELTA elsewhere (spent on other jobs, or given
        /// back): only a test calls this, to leave it short of a stage's and then restore it. The
        /// session is the one the player last logged in on. False without a session or when it would
        /// go below nothing.</summary>
        public static bool ChangeStaminaElsewhere(int delta)
        {
            GameSession s = s_playerSession;
            Player p = s == null ? null : s.m_server.Player;
            if (p == null || p.Strength + delta < 0)
                return false;
            lock (p)
            {
                p.Strength += delta;
                s.SendAttrib(ATTRIB_STRENGTH, delta);
            }
            return true;
        }

        // CMsgQueryDuplicateStar: byte n, [int dupId, byte star]; the reply the same with the stars.
        [Handles(MSG_QUERY_DUPLICATE_STAR)]
        void OnStageStars(MsgReader r)
        {
            int n = r.Byte();
            MsgWriter w = new MsgWriter().Byte(n);
            for (int i = 0; i < n; i++)
            {
                int id = r.Int();
                r.Byte();
                w.Int(id).Byte(Get(m_server.Player.StageStars, id));
            }
            Send(MSG_QUERY_DUPLICATE_STAR, w);
        }

        // CMsgQueryChapterInfo: byte type (0 normal, 1 elite). Reply: type, n, [chapter, stars, chests].
        [Handles(MSG_QUERY_CHAPTER_INFO)]
        void OnChapterInfo(MsgReader r)
        {
            byte type = r.Byte();
            Player p = m_server.Player;
            MsgWriter w = new MsgWriter().Byte(type);
            if (type != 0)
            {
                Send(MSG_QUERY_CHAPTER_INFO, w.Byte(0));
                return;
            }
            w.Byte(Player.Chapters.Length);
            foreach (int c in Player.Chapters)
                w.Int(c).Byte(ChapterStars(p, c)).Byte(Get(p.ChapterChests, c));
            Send(MSG_QUERY_CHAPTER_INFO, w);
        }

        // CMsgChapterReward: byte act (0 query, 1 take), int chapter, byte tier, short. Reply: act,
        // chapter, tier, short chests taken. Tier t needs t stars a stage of the chapter; it gives
        // its award_config.csv row's coins (type 1: data0 the chapter, data1 the tier).
        [Handles(MSG_CHAPTER_REWARD)]
        void OnChapterChest(MsgReader r)
        {
            byte act = r.Byte();
            int chapter = r.Int();
            byte tier = r.Byte();
            Player p = m_server.Player;
            int taken = Get(p.ChapterChests, chapter);
            if (act == 1)
            {
                int bit = 1 << (tier - 1);
                if (tier < 1 || tier > 3 || (taken & bit) != 0 || ChapterStars(p, chapter) < tier * Player.ChapterStages)
                {
                    m_server.Log("tcp: chapter " + chapter + " chest " + tier + " refused");
                    act = 0;
                }
                else
                {
                    taken |= bit;
                    p.ChapterChests[chapter] = taken;
                    ChangeMoney(AwardCoins(1, chapter, tier));
                }
            }
            Send(MSG_CHAPTER_REWARD, new MsgWriter().Byte(act).Int(chapter).Byte(tier).Short(taken));
        }

        // ---- The drill (barracks raid) ----

        // Fun-user counters (eFunUserTimesType) the drill's resets are counted by, sent as MSG_ACTION
        // act 9 (nData the counter, nDataAddition its value).
        const byte FUN_USER_DRILL_RESET_USE = 24, FUN_USER_DRILL_RESET_BUY = 25;
        const byte ACT_FUN_USER_TIMES_PVE = 9;

        void SendFunUserTimes(int counter, int value)
        {
            Send(MSG_ACTION, new MsgWriter().Byte(ACT_FUN_USER_TIMES_PVE).Int(counter).Int(value));
        }

        void SendDrillStep(Player p)
        {
            SendFunUserTimes(FUN_USER_DRILL_RESET_USE, p.DrillResetsUsed);
            SendFunUserTimes(FUN_USER_DRILL_RESET_BUY, p.DrillResetsBought);
            SendDupOpt(8, p.DrillStep, p.DrillResetsUsed, p.DrillResetsBought);
        }

        [Handles(MSG_DUPLICATE_OPT, 8)]
        void OnDrillStep(MsgReader r)
        {
            SendDrillStep(m_server.Player);
        }

        [Handles(MSG_DUPLICATE_OPT, 13)]
        void OnDrillHighest(MsgReader r)
        {
            SendDupOpt(13, m_server.Player.DrillHighest);
        }

        // A reset takes the drill back to its first stage; it uses one of the day's resets.
        [Handles(MSG_DUPLICATE_OPT, 9)]
        void OnDrillReset(MsgReader r)
        {
            Player p = m_server.Player;
            if (p.DrillResetsUsed >= Player.DrillFreeResets + p.DrillResetsBought || p.DrillStep == 0)
            {
                m_server.Log("tcp: drill reset refused");
                SendDrillStep(p);
                return;
            }
            p.DrillResetsUsed++;
            p.DrillStep = 0;
            SendFunUserTimes(FUN_USER_DRILL_RESET_USE, p.DrillResetsUsed);
            SendDupOpt(9, 0);
        }

        // Buying a reset costs gold.
        [Handles(MSG_DUPLICATE_OPT, 10)]
        void OnDrillBuyReset(MsgReader r)
        {
            Player p = m_server.Player;
            if (!ChangeEmoney(-Player.DrillResetCost))
            {
                m_server.Log("tcp: drill reset purchase refused (gold)");
                SendDrillStep(p);
                return;
            }
            p.DrillResetsBought++;
            SendFunUserTimes(FUN_USER_DRILL_RESET_BUY, p.DrillResetsBought);
            SendDupOpt(10, 0);
        }

        // A sweep clears, from the start, every stage up to the highest ever cleared, for their coins.
        [Handles(MSG_DUPLICATE_OPT, 14)]
        void OnDrillSweep(MsgReader r)
        {
            Player p = m_server.Player;
            if (p.DrillStep != 0 || p.DrillHighest == 0)
            {
                m_server.Log("tcp: drill sweep refused");
                SendDrillStep(p);
                return;
            }
            for (int id = Player.DrillFirst; id <= p.DrillHighest; id++)
                ChangeMoney(StageValue(id, DUP_MONEY));
            p.DrillStep = p.DrillHighest;
            SendDupOpt(14, p.DrillStep);
        }
    
        // Fighting the drill's next stage (act 7, no answer of its own the client reads): the stage
        // line-up against its defender; a win reaches the stage (and the highest, if further), the
        // new step is sent (1012/8).
        [Handles(MSG_DUPLICATE_OPT, 7)]
        void OnDrillFight(MsgReader r)
        {
            DupOpt o = ReadDupOpt(r);
            Player p = m_server.Player;
            Battle b = new Battle { DuplicateId = o.Id, Type = 0, RivalId = 0 };
            b.Own.AddRange(StageFighters(p));
            if (o.Id != (p.DrillStep == 0 ? Player.DrillFirst : p.DrillStep + 1) || o.Id > Player.DrillLast || b.Own.Count == 0)
            {
                m_server.Log("tcp: drill fight " + o.Id + " refused");
                SendDupOpt(0, o.Id);
                return;
            }
            b.Enemy.Add(PveDefender(o.Id, o.Id % 1000));
            StartStageBattle(b, "Barracks " + o.Id % 1000);
        }

        // A PvE fight's defender (a dict_generals_type.csv hero), stronger with n.
        static Fighter PveDefender(int id, int n)
        {
            return new Fighter { Id = id * 10L, TypeId = 104010, Level = n, Life = 600 * n, Attack = 20 * n, Defend = 5 * n };
        }

        // What a PvE mode's fight's end changes (the story's and the world boss's apart); a won
        // drill stage, treasure floor, expedition pass or Nanman stage pays its stage's prizes.
        void EndPveFight(Battle b, bool won)
        {
            Player p = m_server.Player;
            if (won && (b.DuplicateId >= Player.DrillFirst && b.DuplicateId <= Player.DrillLast || IsExpedition(b.DuplicateId)
                || b.DuplicateId > 401000 && b.DuplicateId <= 401004 || NmrqSection(b.DuplicateId) >= 0))
                PayStageWin(b, 0);
            if (b.DuplicateId >= Player.DrillFirst && b.DuplicateId <= Player.DrillLast && won)
            {
                p.DrillStep = b.DuplicateId;
                p.DrillHighest = Math.Max(p.DrillHighest, b.DuplicateId);
                SendDrillStep(p);
            }
            else if (IsExpedition(b.DuplicateId) && won)
            {
                p.ExpeditionStep = b.DuplicateId;
                p.ExpeditionHighest = Math.Max(p.ExpeditionHighest, b.DuplicateId);
            }
            else if (b.DuplicateId == BossDuplicateId)
                EndBossFight(b);
            else if (IsBgmzGate(b.DuplicateId))
                EndBgmzFight(b, won);
            else if (b.DuplicateId > 401000 && b.DuplicateId <= 401004 && won)
            {
                p.TreasureStep = b.DuplicateId;
                p.TreasureBest = Math.Max(p.TreasureBest, b.DuplicateId);
            }
            else if (NmrqSection(b.DuplicateId) >= 0 && won)
                EndNmrqFight(b);
            else if (b.DuplicateId == TeamBossDuplicateId && won)
                PayTeamBossWin(b);
        }
    
        // ---- The treasure map (CMsgTreasureChallengeOpt 1450: act, floor, d1[, 5 ints, 3 heroes]) ----

        public const short MSG_TREASURE_CHALLENGE_OPT = 1450;
        const byte FUN_USER_TREASURE_USE = 26, FUN_USER_TREASURE_BUY = 27, FUN_USER_TREASURE_RESET_USE = 29,
            FUN_USER_TREASURE_RESET_BUY = 30;

        // stTreasureChallengeOpt: act, floor, d1-d6, 3 heroes.
        void SendTreasure(int act, int floor, int d1 = 0, int d2 = 0, int d3 = 0, int d4 = 0, int d5 = 0, int d6 = 0)
        {
            Send(MSG_TREASURE_CHALLENGE_OPT, new MsgWriter().Byte(act).Int(floor).Int(d1).Int(d2).Int(d3).Int(d4).Int(d5).Int(d6)
                .Int64(0).Int64(0).Int64(0));
        }

        // The run's state: the floor reached, buffs, fights bought, chest taken, the floor cleared,
        // the best floor, fights used; the counters the panel's buttons read.
        [Handles(MSG_TREASURE_CHALLENGE_OPT, 0)]
        void OnTreasureQuery(MsgReader r)
        {
            Player p = m_server.Player;
            SendFunUserTimes(FUN_USER_TREASURE_USE, p.TreasureUsed);
            SendFunUserTimes(FUN_USER_TREASURE_BUY, p.TreasureBought);
            SendFunUserTimes(FUN_USER_TREASURE_RESET_USE, p.TreasureResetsUsed);
            SendFunUserTimes(FUN_USER_TREASURE_RESET_BUY, p.TreasureResetsBought);
            SendTreasure(0, p.TreasureStep, p.TreasureBuff, p.TreasureBought, p.TreasureChestTaken ? 1 : 0, p.TreasureStep, p.TreasureBest, p.TreasureUsed);
        }

        // Buffs for this run, for gold.
        [Handles(MSG_TREASURE_CHALLENGE_OPT, 7)]
        void OnTreasureBuff(MsgReader r)
        {
            r.Byte();
            r.Int();
            int buff = r.Int() & 7 & ~m_server.Player.TreasureBuff;
            Player p = m_server.Player;
            int count = (buff & 1) + ((buff >> 1) & 1) + ((buff >> 2) & 1);
            if (count == 0 || !ChangeEmoney(-count * Player.TreasureBuffCost))
            {
                m_server.Log("tcp: treasure buff " + buff + " refused");
                OnTreasureQuery(r);
                return;
            }
            p.TreasureBuff |= buff;
            SendTreasure(7, 0, p.TreasureBuff);
        }

        // Fighting the next floor (act 1: floor, buffs, 5 ints, 3 heroes) with the heroes picked,
        // with a fight left today: the act's answer, then the fight against the floor's defender; it
        // uses one of the day's fights. A win clears the floor (the best, if further); the panel asks
        // for the run's state when it opens again.
        [Handles(MSG_TREASURE_CHALLENGE_OPT, 1)]
        void OnTreasureFight(MsgReader r)
        {
            r.Byte();
            int floor = r.Int();
            r.Int();
            for (int i = 0; i < 5; i++)
                r.Int();
            Player p = m_server.Player;
            Battle b = new Battle { DuplicateId = floor, Type = 0, RivalId = 0 };
            for (int i = 0; i < 3; i++)
            {
                Fighter f = OwnFighter(p, r.Int64());
                if (f != null)
                    b.Own.Add(f);
            }
            if (floor != Math.Max(p.TreasureStep, 401000) + 1 || floor > 401004 || b.Own.Count == 0 || p.TreasureUsed >= Player.TreasureFreeFights + p.TreasureBought)
            {
                m_server.Log("tcp: treasure fight " + floor + " refused");
                OnTreasureQuery(r);
                return;
            }
            p.TreasureUsed++;
            SendFunUserTimes(FUN_USER_TREASURE_USE, p.TreasureUsed);
            SendTreasure(1, floor);
            b.Enemy.Add(PveDefender(floor, floor % 1000));
            StartStageBattle(b, "Treasure floor " + floor % 1000);
        }

        // The auto-sweep clears the floors the best run passed by the jump (config.csv 110), for their coins.
        [Handles(MSG_TREASURE_CHALLENGE_OPT, 8)]
        void OnTreasureAuto(MsgReader r)
        {
            Player p = m_server.Player;
            int to = p.TreasureBest - Player.TreasureJump;
            if (to > p.TreasureStep)
            {
                for (int id = Math.Max(p.TreasureStep, 401000) + 1; id <= to; id++)
                    ChangeMoney(StageValue(id, DUP_MONEY));
                p.TreasureStep = to;
            }
            else
                m_server.Log("tcp: treasure auto-sweep: nothing to sweep");
            SendTreasure(8, p.TreasureStep);
        }

        // A reset starts the run again from the first floor (buffs go with it).
        [Handles(MSG_TREASURE_CHALLENGE_OPT, 2)]
        void OnTreasureReset(MsgReader r)
        {
            Player p = m_server.Player;
            if (p.TreasureResetsUsed >= Player.TreasureFreeResets + p.TreasureResetsBought)
            {
                m_server.Log("tcp: treasure reset refused");
                OnTreasureQuery(r);
                return;
            }
            p.TreasureResetsUsed++;
            p.TreasureStep = 0;
            p.TreasureBuff = 0;
            SendFunUserTimes(FUN_USER_TREASURE_RESET_USE, p.TreasureResetsUsed);
            SendTreasure(2, 0);
        }

        [Handles(MSG_TREASURE_CHALLENGE_OPT, 6)]
        void OnTreasureBuyReset(MsgReader r)
        {
            Player p = m_server.Player;
            if (!ChangeEmoney(-Player.TreasureResetCost))
            {
                m_server.Log("tcp: treasure reset purchase refused (gold)");
                OnTreasureQuery(r);
                return;
            }
            p.TreasureResetsBought++;
            SendFunUserTimes(FUN_USER_TREASURE_RESET_BUY, p.TreasureResetsBought);
            SendTreasure(6, 0);
        }

        // The day's chest of the highest milestone (award_config.csv type 48) the best floor reached;
        // d1 is its floor's level.
        [Handles(MSG_TREASURE_CHALLENGE_OPT, 5)]
        void OnTreasureChest(MsgReader r)
        {
            r.Byte();
            r.Int();
            int level = r.Int();
            Player p = m_server.Player;
            if (p.TreasureChestTaken || level < 1 || level > p.TreasureBest % 1000)
            {
                m_server.Log("tcp: treasure chest " + level + " refused");
                OnTreasureQuery(r);
                return;
            }
            p.TreasureChestTaken = true;
            int coins = 0;
            foreach (string[] row in Tables.Rows("award_config.csv"))
                if (Tables.Int(row, 1) == 48 && Tables.Int(row, 2) % 1000 <= level && Tables.Int(row, 4) == 1)
                    coins = Tables.Int(row, 5);
            ChangeMoney(coins);
            SendTreasure(5, 0, level);
        }
    
        // ---- The expedition (1012 acts 0, 15, 16, 18) ----

        const byte FUN_USER_EXPEDITION_RESET_USE = 55;

        static bool IsExpedition(int id)
        {
            return id > 660000 && id <= 660030;
        }

        void SendExpeditionStep(int act, Player p, int sweep)
        {
            SendFunUserTimes(FUN_USER_EXPEDITION_RESET_USE, p.ExpeditionResetsUsed);
            SendDupOpt(act, p.ExpeditionStep, sweep, p.ExpeditionHighest, p.ExpeditionDraws);
        }

        [Handles(MSG_DUPLICATE_OPT, 16)]
        void OnExpeditionStep(MsgReader r)
        {
            SendExpeditionStep(16, m_server.Player, 0);
        }

        public const short MSG_QUERY_EXPEDITION_OTHER_PLAYER_INFO = 1470;

        // A pass's rival (CMsgQueryExpeditionOtherPlayerInfo: int pass). Reply: pass, user, level,
        // name 16, force, n, [hero type, level, rank, life, max life] (full life: no fight is kept).
        [Handles(MSG_QUERY_EXPEDITION_OTHER_PLAYER_INFO)]
        void OnExpeditionRival(MsgReader r)
        {
            int id = r.Int();
            int pass = (id - 660000 + 1) / 2;
            ExpeditionRival rival = IsExpedition(id) && id % 2 == 1 && pass <= m_server.ExpeditionRivals.Count ? m_server.ExpeditionRivals[pass - 1] : null;
            MsgWriter w = new MsgWriter().Int(id);
            if (rival == null)
            {
                m_server.Log("tcp: expedition " + id + ": no rival");
                Send(MSG_QUERY_EXPEDITION_OTHER_PLAYER_INFO, w.Int64(0).Int(0).Fixed("", NameSize).Int(0).Byte(0));
                return;
            }
            w.Int64(rival.Id).Int(rival.Level).Fixed(rival.Name, NameSize).Int(rival.Force).Byte(rival.Heroes.Length);
            foreach (int type in rival.Heroes)
                w.Int(type).Int(rival.Level).Int(0).Int(1000).Int(1000);
            Send(MSG_QUERY_EXPEDITION_OTHER_PLAYER_INFO, w);
        }

        // A reset starts the run again; the passes won before can be swept (d1: the furthest).
        [Handles(MSG_DUPLICATE_OPT, 15)]
        void OnExpeditionReset(MsgReader r)
        {
            Player p = m_server.Player;
            if (p.ExpeditionResetsUsed >= Player.ExpeditionFreeResets)
            {
                m_server.Log("tcp: expedition reset refused");
                SendExpeditionStep(16, p, 0);
                return;
            }
            p.ExpeditionResetsUsed++;
            p.ExpeditionStep = 0;
            SendExpeditionStep(15, p, p.ExpeditionHighest);
        }

        // A sweep passes the next id of the run (a pass won before, or its chest).
        [Handles(MSG_DUPLICATE_OPT, 18)]
        void OnExpeditionSweep(MsgReader r)
        {
            DupOpt o = ReadDupOpt(r);
            Player p = m_server.Player;
            if (!IsExpedition(o.Id) || o.Id != p.ExpeditionStep + (p.ExpeditionStep == 0 ? 660001 : 1) || o.Id > p.ExpeditionHighest + 1)
            {
                m_server.Log("tcp: expedition sweep of " + o.Id + " refused");
                SendExpeditionStep(16, p, 0);
                return;
            }
            p.ExpeditionStep = o.Id;
            SendDupOpt(18, o.Id);
        }

        // Enter (1012 act 0): an expedition chest with no heroes is opened when its pass is the
        // run's last won; the prize comes as 1027, then the step.
        [Handles(MSG_DUPLICATE_OPT, 0)]
        void OnDuplicateEnter(MsgReader r)
        {
            DupOpt o = ReadDupOpt(r);
            Player p = m_server.Player;
            if (IsExpedition(o.Id) && o.Id % 2 == 0)
            {
                SendDupOpt(0, o.Id);
                // A luck-draw chest (duplicate_type luck_drop_type 33) opened already is drawn again
                // for gold, as often as fun_config 3027 allows the VIP level.
                string[] draws = Tables.Row("fun_config.csv", 302700 + p.Vip);
                bool again = o.Id == p.ExpeditionStep && Tables.Int(Tables.Row("duplicate_type.csv", o.Id), 64) == 33 && draws != null
                    && p.ExpeditionDraws < Tables.Int(draws, 4)
                    && ChangeEmoney(-Math.Min(Tables.Int(draws, 5) + Tables.Int(draws, 6) * p.ExpeditionDraws, Tables.Int(draws, 7)));
                if (o.Id != p.ExpeditionStep + 1 && !again)
                {
                    m_server.Log("tcp: expedition chest " + o.Id + " refused");
                    SendExpeditionStep(16, p, 0);
                    return;
                }
                p.ExpeditionDraws = again ? p.ExpeditionDraws + 1 : 0;
                p.ExpeditionStep = o.Id;
                int coins = AwardCoins(70, o.Id, 0);
                ChangeMoney(coins);
                // stAwardCommonPrize: wallow check, channel (1 duplicate), n, [type 1 coins, amount, 0, 0, 0].
                Send(MSG_AWARD_COMMON_PRIZE, new MsgWriter().Byte(0).Int(1).Byte(1).Int(1).Int(coins).Int(0).Int(0).Int(0));
                SendExpeditionStep(16, p, 0);
                return;
            }
            if (IsExpedition(o.Id))
            {
                EnterExpeditionPass(o);
                return;
            }
            if (IsStoryStage(o.Id))
            {
                EnterStage(o);
                return;
            }
            if (o.Id == PrologueDuplicateId)
            {
                EnterPrologueFight();
                return;
            }
            m_server.Log("tcp: duplicate " + o.Id + ": entering a fight not answered");
        }

        // Challenging the run's next pass with the heroes picked: the answer hides the loading, the
        // fight against the pass's rival's heroes (at the full life 1470 shows) starts. Refused: the
        // answer alone.
        void EnterExpeditionPass(DupOpt o)
        {
            Player p = m_server.Player;
            int pass = (o.Id - 660000 + 1) / 2;
            Battle b = new Battle { DuplicateId = o.Id, Type = 0, RivalId = 0 };
            foreach (long id in o.Heroes)
            {
                Fighter f = OwnFighter(p, id);
                if (f != null)
                    b.Own.Add(f);
            }
            SendDupOpt(0, o.Id);
            if (o.Id != (p.ExpeditionStep == 0 ? 660001 : p.ExpeditionStep + 1) || pass > m_server.ExpeditionRivals.Count || b.Own.Count == 0)
            {
                m_server.Log("tcp: expedition pass " + o.Id + ": fight refused");
                return;
            }
            ExpeditionRival rival = m_server.ExpeditionRivals[pass - 1];
            for (int i = 0; i < rival.Heroes.Length; i++)
                b.Enemy.Add(new Fighter { Id = rival.Id * 10 + i, TypeId = rival.Heroes[i], Level = rival.Level, Life = 1000, Attack = 50, Defend = 20 });
            StartStageBattle(b, rival.Name);
        }

        // ---- A story stage's fight ----

        static bool IsStoryStage(int id)
        {
            return Array.IndexOf(Player.Chapters, id / 1000) >= 0 && id % 10 == 0 && id % 1000 / 10 >= 1 && id % 1000 / 10 <= Player.ChapterStages;
        }

        // The stage after the furthest cleared (the next chapter's first after a chapter's last).
        static int NextStage(int step)
        {
            return step % 1000 / 10 < Player.ChapterStages ? step + 10 : (step / 1000 + 1) * 1000 + 10;
        }

        // The stage's defender (a dict_generals_type.csv hero), stronger further on.
        static List<Fighter> StageDefenders(int id)
        {
            int n = id % 1000 / 10;
            return new List<Fighter> { new Fighter { Id = id * 10, TypeId = 104010, Level = n, Life = 600 * n, Attack = 20 * n, Defend = 5 * n } };
        }

        // Entering a stage reached (cleared or the next), with a fight left today and its stamina
        // (taken): the answer hides the loading, the fight starts with the stage's line-up (establish
        // type 1) against its defender. Refused: the answer alone, no fight.
        void EnterStage(DupOpt o)
        {
            Player p = m_server.Player;
            long[] lineUp;
            Battle b = new Battle { DuplicateId = o.Id, Type = 0, RivalId = 0 };
            if (p.Establish.TryGetValue(1, out lineUp))
                foreach (long id in lineUp)
                {
                    Fighter f = OwnFighter(p, id);
                    if (f != null)
                        b.Own.Add(f);
                }
            bool reached = p.StageStars.ContainsKey(o.Id) || o.Id == NextStage(p.StoryStep);
            if (!reached || b.Own.Count == 0 || Get(p.StageFights, o.Id) >= Player.StageLimit || !TakeStamina(o.Id, 1))
            {
                m_server.Log("tcp: stage " + o.Id + ": fight refused");
                SendDupOpt(0, o.Id);
                return;
            }
            b.Enemy.AddRange(StageDefenders(o.Id));
            SendDupOpt(0, o.Id);
            StartStageBattle(b, "Stage " + o.Id / 1000 % 100 + "-" + o.Id % 1000 / 10);
        }

        // As StartBattle, with the stage's defenders in the enemy's lines (no other player).
        void StartStageBattle(Battle b, string enemyName)
        {
            Player p = m_server.Player;
            b.Id = ++p.LastBattleId;
            b.StartTime = Player.UnixNow();
            p.Battle = b;
            SendBattleLine(BATTLE_START, b, string.Empty);
            int i = 0;
            foreach (Fighter f in b.Own)
                SendBattleLine(BATTLE_CONTENT, b, "#1," + FighterLine(p.Id, p.Name, p.Face, p.Level, f, -300, i++ % 3));
            i = 0;
            foreach (Fighter f in b.Enemy)
            {
                // A stage's defenders are its own (create type 1, field 58), not another player's.
                string[] fields = FighterLine(0, enemyName, 1, f.Level, f, 300, i++ % 3).Split(',');
                fields[58] = "1";
                SendBattleLine(BATTLE_CONTENT, b, "#2," + string.Join(",", fields));
            }
            StringBuilder random = new StringBuilder("#97");
            foreach (Fighter f in b.Own)
                random.Append("," + f.Id + ",1010|1010|1111|0101|0|0|0");
            foreach (Fighter f in b.Enemy)
                random.Append("," + f.Id + ",0101|0101|1010|0101|0|0|0");
            SendBattleLine(BATTLE_CONTENT, b, random.ToString());
            SendBattleLine(BATTLE_CONTENT, b, "#9,");
            m_server.Log("tcp: battle " + b.Id + " (stage " + b.DuplicateId + ") started");
        }

        // A won stage uses one of the day's fights (the client counts it so too), pays its prizes,
        // keeps the best of its stars and the stars the fight earned by its report (duplicate_type's
        // three goals: 1 the win, 2 no more heroes lost than data1, 3 the win in data1 seconds), and
        // the next is reached.
        void EndStageFight(Battle b, bool won)
        {
            Player p = m_server.Player;
            if (!won)
                return;
            p.StageFights[b.DuplicateId] = Get(p.StageFights, b.DuplicateId) + 1;
            int stars = 0, count = 0;
            for (int i = 0; i < 3; i++)
            {
                int type = StageValue(b.DuplicateId, DUP_STAR + 4 * i), data = StageValue(b.DuplicateId, DUP_STAR + 4 * i + 1);
                if (type == 1 || type == 2 && b.OwnLost <= data || type == 3 && b.TimeMs <= data * 1000)
                {
                    stars |= 1 << i;
                    count++;
                }
            }
            p.StageStars[b.DuplicateId] = Math.Max(count, Get(p.StageStars, b.DuplicateId));
            PayStageWin(b, stars);
            if (b.DuplicateId == NextStage(p.StoryStep))
                p.StoryStep = b.DuplicateId;
            ActionTaskFightWon(b.DuplicateId);
        }
    
        // ---- The personal boss (CMsgBossOpt 1022: act, d1, d2, d3, 3 heroes; stBossOpt the same) ----

        public const short MSG_BOSS_OPT = 1022;
        const byte FUN_USER_BOSS_USE = 10, FUN_USER_BOSS_BUY = 32;

        void SendBoss(Player p, int act, int d1, int d2, int d3)
        {
            SendFunUserTimes(FUN_USER_BOSS_USE, p.BossFought);
            SendFunUserTimes(FUN_USER_BOSS_BUY, p.BossBought);
            Send(MSG_BOSS_OPT, new MsgWriter().Byte(act).Int(d1).Int(d2).Int(d3).Int64(0).Int64(0).Int64(0));
        }

        [Handles(MSG_BOSS_OPT, 1)]
        void OnBossQuery(MsgReader r)
        {
            Player p = m_server.Player;
            SendBoss(p, 1, p.BossFought, p.BossBought, p.BossBuff);
        }

        // Buffs for the day's fights: d1 the whole set wanted; the new ones cost gold.
        [Handles(MSG_BOSS_OPT, 6)]
        void OnBossBuff(MsgReader r)
        {
            r.Byte();
            Player p = m_server.Player;
            int buff = r.Int() & 7;
            int added = buff & ~p.BossBuff;
            int count = (added & 1) + ((added >> 1) & 1) + ((added >> 2) & 1);
            if (count == 0 || !ChangeEmoney(-count * Player.BossBuffCost))
            {
                m_server.Log("tcp: boss buff " + buff + " refused");
                SendBoss(p, 6, p.BossBuff, 0, 0);
                return;
            }
            p.BossBuff |= added;
            SendBoss(p, 6, p.BossBuff, 0, 0);
        }

        [Handles(MSG_BOSS_OPT, 7)]
        void OnBossBuyFight(MsgReader r)
        {
            Player p = m_server.Player;
            if (p.BossBought >= Player.BossBuys || !ChangeEmoney(-p.BossBuyCost(p.BossBought)))
            {
                m_server.Log("tcp: boss fight purchase refused");
                SendBoss(p, 1, p.BossFought, p.BossBought, p.BossBuff);
                return;
            }
            p.BossBought++;
            SendBoss(p, 7, p.BossFought, p.BossBought, 0);
        }
    
        // Fight (act 4, the heroes picked), with a fight left today: the boss's fight
        // (duplicate_type.csv type 11) against its full life; it uses one of the day's fights.
        public const int BossDuplicateId = 96001;

        [Handles(MSG_BOSS_OPT, 4)]
        void OnBossFight(MsgReader r)
        {
            r.Byte(); r.Int(); r.Int(); r.Int();
            Player p = m_server.Player;
            Battle b = new Battle { DuplicateId = BossDuplicateId, Type = 0, RivalId = 0 };
            for (int i = 0; i < 3; i++)
            {
                Fighter f = OwnFighter(p, r.Int64());
                if (f != null)
                    b.Own.Add(f);
            }
            if (b.Own.Count == 0 || p.BossFought >= Player.BossFreeFights + p.BossBought)
            {
                m_server.Log("tcp: boss fight refused");
                SendBoss(p, 1, p.BossFought, p.BossBought, p.BossBuff);
                return;
            }
            p.BossFought++;
            b.Enemy.Add(new Fighter { Id = BossDuplicateId * 10L, TypeId = 104010, Level = 60, Life = BossLife, Attack = 3000, Defend = 20 });
            StartStageBattle(b, "Boss");
        }

        // The fight's end: the damage the heroes dealt, today's best if better; the result (act 5:
        // the rank in the player's group, the damage, the boss's life) and the day's fights.
        void EndBossFight(Battle b)
        {
            Player p = m_server.Player;
            int total = 0;
            foreach (int d in b.Damage.Values)
                total += d;
            if (p.BossBest == null || total > p.BossDamage)
            {
                p.BossDamage = total;
                p.BossBest = b;
            }
            int rank = 1 + m_server.BossRanks.FindAll(x => x.Group == BossGroup(p.Level) && x.Damage > p.BossDamage).Count;
            SendBoss(p, 5, rank, total, BossLife);
            SendBoss(p, 1, p.BossFought, p.BossBought, p.BossBuff);
            m_server.Log("tcp: boss dealt " + total);
        }

        public const short MSG_BOSS_DAMAGE_LIST = 1023;
        public const short MSG_BOSS_DETAIL_DAMAGE = 1024;
        public const int BossLife = 100000;

        // The player's damage today (act 2): the day's best fight, by the heroes that fought it and
        // each one's own damage. stMyBossOpt: user (0: not fought today), 3 [hero, type, damage],
        // time (ms), boss life, level, name 16.
        [Handles(MSG_BOSS_OPT, 2)]
        void OnBossMyDamage(MsgReader r)
        {
            Player p = m_server.Player;
            Battle b = p.BossBest;
            MsgWriter w = new MsgWriter().Int64(b != null ? p.Id : 0);
            for (int i = 0; i < 3; i++)
            {
                Fighter f = b != null && i < b.Own.Count ? b.Own[i] : null;
                w.Int64(f != null ? f.Id : 0).Int(f != null ? f.TypeId : 0).Int(f != null && b.Damage.ContainsKey(f.Id) ? b.Damage[f.Id] : 0);
            }
            w.Int(b != null ? b.TimeMs : 0).Int(BossLife).Int(p.Level).Fixed(p.Name, NameSize);
            Send(MSG_BOSS_DETAIL_DAMAGE, w);
        }

        static int BossGroup(int level)
        {
            return level < 30 ? 1 : level < 50 ? 2 : level < 70 ? 3 : 4;
        }

        // A group's damage rank (d1 group, d2 page): one page, best damage first. stBossDamageListOpt:
        // group, page, pages, n, [rank, time, damage, boss life, user, name 16, n, hero types].
        [Handles(MSG_BOSS_OPT, 3)]
        void OnBossRank(MsgReader r)
        {
            r.Byte();
            int group = r.Int();
            int page = r.Int();
            Player p = m_server.Player;
            List<BossRankRow> rows = m_server.BossRanks.FindAll(x => x.Group == group);
            if (p.BossFought > 0 && BossGroup(p.Level) == group)
                rows.Add(new BossRankRow { Id = p.Id, Name = p.Name, Group = group, Damage = p.BossDamage });
            rows.Sort((a, b) => b.Damage.CompareTo(a.Damage));
            MsgWriter w = new MsgWriter().Int(group).Int(page).Int(1).Byte(rows.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                w.Int(i + 1).Int(0).Int(rows[i].Damage).Int(BossLife).Int64(rows[i].Id).Fixed(rows[i].Name, NameSize);
                w.Byte(3).Int(0).Int(0).Int(0);
            }
            Send(MSG_BOSS_DAMAGE_LIST, w);
        }
    
        // ---- The team boss (CMsgDuplicateTeamOpt 1025: act, team, int64 user; the reply the same) ----

        public const short MSG_DUPLICATE_TEAM_OPT = 1025;
        public const short MSG_QUERY_DUPLICATE_TEAM_MEMBER = 1029;

        void SendTeam(int act, int team, long user)
        {
            Send(MSG_DUPLICATE_TEAM_OPT, new MsgWriter().Byte(act).Int(team).Int64(user));
        }

        // A new team with the player as its leader (refused, as "no such team", while in one).
        [Handles(MSG_DUPLICATE_TEAM_OPT, 1)]
        void OnTeamCreate(MsgReader r)
        {
            Player p = m_server.Player;
            if (p.TeamId != 0)
            {
                SendTeam(10, p.TeamId, p.Id);
                return;
            }
            p.TeamId = m_server.NextTeamId++;
            SendTeam(1, p.TeamId, p.Id);
        }

        // Quick join (team 0): no other team is open, so the answer is no team.
        [Handles(MSG_DUPLICATE_TEAM_OPT, 2)]
        void OnTeamJoin(MsgReader r)
        {
            r.Byte();
            int team = r.Int();
            Player p = m_server.Player;
            if (team != 0 && team == p.TeamId)
            {
                SendTeam(2, p.TeamId, p.Id);
                return;
            }
            SendTeam(team == 0 ? 2 : 10, 0, p.Id);
        }

        [Handles(MSG_DUPLICATE_TEAM_OPT, 3)]
        void OnTeamLeave(MsgReader r)
        {
            r.Byte();
            int team = r.Int();
            Player p = m_server.Player;
            if (team == 0 || team != p.TeamId)
            {
                SendTeam(10, team, p.Id);
                return;
            }
            p.TeamId = 0;
            SendTeam(3, team, p.Id);
        }

        // The team's fight (act 4, duplicate_type.csv 97001, type 4), with a fight left today: the
        // members' heroes (their team-boss line-up, establish type 2) against the boss; it uses one of
        // the day's fights. Refused (no such team) otherwise.
        public const int TeamBossDuplicateId = 97001;
        const byte FUN_USER_TEAM_BOSS_USE = 12;

        [Handles(MSG_DUPLICATE_TEAM_OPT, 4)]
        void OnTeamFight(MsgReader r)
        {
            r.Byte();
            int team = r.Int();
            Player p = m_server.Player;
            long[] lineUp;
            Fighter f = p.Establish.TryGetValue(2, out lineUp) ? OwnFighter(p, lineUp[0]) : null;
            if (team == 0 || team != p.TeamId || f == null || p.TeamBossLeft <= 0)
            {
                m_server.Log("tcp: team boss fight refused");
                SendTeam(10, team, p.Id);
                return;
            }
            p.TeamBossLeft--;
            SendFunUserTimes(FUN_USER_TEAM_BOSS_USE, Player.TeamBossFree + p.TeamBossBought - p.TeamBossLeft);
            SendTeam(4, team, p.Id);
            Battle b = new Battle { DuplicateId = TeamBossDuplicateId, Type = 0, RivalId = 0 };
            b.Own.Add(f);
            b.Enemy.Add(PveDefender(TeamBossDuplicateId, 5));
            StartStageBattle(b, "Team boss");
        }

        // A won fight pays the fighting hero's fragments (his fragment item), award_config.csv type 30's
        // count (Award0 8: a hero's fragments; type 31's more are by teammates, and the team has none),
        // into his items and, as stAwardCommonPrize on the team award's channel (30), with the item as
        // the prize type, which the result panel's icon reads.
        void PayTeamBossWin(Battle b)
        {
            string[] row = Tables.Rows("award_config.csv").Find(a => Tables.Int(a, 1) == 30 && Tables.Int(a, 4) == 8);
            if (row == null)
                return;
            int type = Player.FragmentBase + m_server.Player.FindHero(b.Own[0].Id).Partner, amount = Tables.Int(row, 5);
            GiveHeroItem(type, amount);
            Send(MSG_AWARD_COMMON_PRIZE, new MsgWriter().Byte(0).Int(30).Byte(1).Int(type).Int(amount).Int(0).Int(0).Int(0));
        }

        // Fights left (d) and bought (the user field) today.
        [Handles(MSG_DUPLICATE_TEAM_OPT, 5)]
        void OnTeamTimes(MsgReader r)
        {
            Player p = m_server.Player;
            SendTeam(5, p.TeamBossLeft, p.TeamBossBought);
        }

        // CMsgQueryDuplicateTeamMember: int64 0, int team. stTeamBossTeamateOpt: leader, team, n, [user, face,
        // level, fights left, hero type, name 16, hero level, rank, star, force].
        [Handles(MSG_QUERY_DUPLICATE_TEAM_MEMBER)]
        void OnTeamMembers(MsgReader r)
        {
            r.Int64();
            int team = r.Int();
            Player p = m_server.Player;
            MsgWriter w = new MsgWriter().Int64(team == p.TeamId ? p.Id : 0).Int(team);
            if (team == 0 || team != p.TeamId)
            {
                Send(MSG_QUERY_DUPLICATE_TEAM_MEMBER, w.Byte(0));
                return;
            }
            // The member's hero: the one its team-boss line-up (establish type 2) holds, if any.
            long[] lineUp;
            Hero h = p.Establish.TryGetValue(2, out lineUp) ? p.FindHero(lineUp[0]) : null;
            w.Byte(1).Int64(p.Id).Int(p.Face).Int(p.Level).Int(p.TeamBossLeft).Int(h != null ? h.TypeId : 0).Fixed(p.Name, NameSize)
                .Int(h != null ? h.Level : 0).Int(h != null ? h.Rank : 0).Int(h != null ? h.Star : 0).Int(h != null ? HeroForce(p, h) : 0);
            Send(MSG_QUERY_DUPLICATE_TEAM_MEMBER, w);
        }

        // ---- The world boss (CMsgWorldBossOpt 1038: act, 3 ints; stWorldBossOpt: act, 5 ints) ----

        public const short MSG_WORLD_BOSS_OPT = 1038;
        public const short MSG_WORLD_BOSS_DAMAGE_LIST = 1039;

        void SendWorldBoss(int act, int d1 = 0, int d2 = 0, int d3 = 0, int d4 = 0, int d5 = 0)
        {
            Send(MSG_WORLD_BOSS_OPT, new MsgWriter().Byte(act).Int(d1).Int(d2).Int(d3).Int(d4).Int(d5));
        }

        // Where it stands on the world map (thousandths), its life, its fight (config.csv 2030).
        [Handles(MSG_WORLD_BOSS_OPT, 1)]
        void OnWorldBossInfo(MsgReader r)
        {
            WorldBoss b = m_server.Boss;
            SendWorldBoss(1, b.X, 0, b.Z, b.MaxLife, b.DuplicateId);
        }

        // Status (1 up, 2 killed), life left, full life.
        [Handles(MSG_WORLD_BOSS_OPT, 2)]
        void OnWorldBossStatus(MsgReader r)
        {
            WorldBoss b = m_server.Boss;
            SendWorldBoss(2, b.Life > 0 ? 1 : 2, b.Life, b.MaxLife);
        }

        // The player's inspiration (thousandths of attack added).
        [Handles(MSG_WORLD_BOSS_OPT, 7)]
        void OnWorldBossInspiration(MsgReader r)
        {
            SendWorldBoss(7, m_server.Player.BossInspire);
        }

        // Inspiring for coins (act 5) or gold (act 6), config.csv 97 (costs, additions) and 98 (caps);
        // refused (9) when the boss is down, the cap reached or the money short.
        [Handles(MSG_WORLD_BOSS_OPT, 5)]
        [Handles(MSG_WORLD_BOSS_OPT, 6)]
        void OnWorldBossInspire(MsgReader r)
        {
            byte act = r.Byte();
            Player p = m_server.Player;
            bool coins = act == 5;
            int cap = coins ? Player.BossInspireCoinCap : Player.BossInspireGoldCap;
            if (m_server.Boss.Life <= 0 || p.BossInspire >= cap
                || !(coins ? ChangeMoney(-Player.BossInspireCoins) : ChangeEmoney(-Player.BossInspireGold)))
            {
                m_server.Log("tcp: world boss inspiration refused");
                SendWorldBoss(9, p.BossInspire);
                return;
            }
            p.BossInspire = Math.Min(cap, p.BossInspire + (coins ? Player.BossInspireCoinAdd : Player.BossInspireGoldAdd));
            SendWorldBoss(act, p.BossInspire);
        }

        // Fight (act 4): the stage line-up (establish type 1), its attack raised by the inspiration,
        // against the boss with the life it has left; no answer of its own (the client reads none),
        // the fight starts (2001). Refused while the boss is down, cooling down or with no hero.
        public const short MSG_WORLD_BOSS_OVER_INFO = 1040;
        const int CD_WORLD_BOSS = 903;

        [Handles(MSG_WORLD_BOSS_OPT, 4)]
        void OnWorldBossFight(MsgReader r)
        {
            Player p = m_server.Player;
            WorldBoss boss = m_server.Boss;
            Battle b = new Battle { DuplicateId = boss.DuplicateId, Type = 0, RivalId = 0 };
            foreach (Fighter f in StageFighters(p))
            {
                f.Attack = f.Attack * (1000 + p.BossInspire) / 1000;
                b.Own.Add(f);
            }
            if (boss.Life <= 0 || p.BossCDEnd > Player.UnixNow() || b.Own.Count == 0)
            {
                m_server.Log("tcp: world boss fight refused");
                return;
            }
            b.Enemy.Add(new Fighter { Id = boss.DuplicateId * 10L, TypeId = 104010, Level = 60, Life = boss.Life, Attack = 3000, Defend = 20 });
            StartStageBattle(b, "World boss");
        }

        // The fight's end: the damage the heroes dealt comes off the boss's life and into the rank;
        // the result's damage (1040: the boss's damage taken, n >= 3, [hero, damage]), the cooldown.
        void EndWorldBossFight(Battle b)
        {
            Player p = m_server.Player;
            WorldBoss boss = m_server.Boss;
            int total = 0;
            MsgWriter w = new MsgWriter();
            List<long> heroes = new List<long>(b.Damage.Keys);
            foreach (long id in heroes)
                total += b.Damage[id];
            boss.Life = Math.Max(0, boss.Life - total);
            BossRankRow mine = boss.Ranks.Find(x => x.Id == p.Id);
            if (mine == null)
                boss.Ranks.Add(mine = new BossRankRow { Id = p.Id, Name = p.Name });
            mine.Damage += total;
            w.Int(boss.MaxLife - boss.Life).Byte(Math.Max(3, heroes.Count));
            for (int i = 0; i < Math.Max(3, heroes.Count); i++)
                w.Int64(i < heroes.Count ? heroes[i] : 0).Int(i < heroes.Count ? b.Damage[heroes[i]] : 0);
            Send(MSG_WORLD_BOSS_OVER_INFO, w);
            p.BossCDEnd = Player.UnixNow() + Player.BossCDSeconds;
            Send(MSG_USER_CD_TIME_OPT, new MsgWriter().Byte(1).Byte(1).Int(CD_WORLD_BOSS).Int(Player.BossCDSeconds).Byte(0));
            m_server.Log("tcp: world boss dealt " + total + ", life left " + boss.Life);
        }

        // The damage rank, best first (stWorldBossDamageList: n, [rank, damage, user, name 16]).
        [Handles(MSG_WORLD_BOSS_OPT, 3)]
        void OnWorldBossRank(MsgReader r)
        {
            List<BossRankRow> rows = new List<BossRankRow>(m_server.Boss.Ranks);
            rows.Sort((a, b) => b.Damage.CompareTo(a.Damage));
            MsgWriter w = new MsgWriter().Byte(rows.Count);
            for (int i = 0; i < rows.Count; i++)
                w.Int(i + 1).Int(rows[i].Damage).Int64(rows[i].Id).Fixed(rows[i].Name, NameSize);
            Send(MSG_WORLD_BOSS_DAMAGE_LIST, w);
        }
    }

    // ---- The Nanman invasion (CMsgManZuOpt 1033) ----

    public partial class Player
    {
        // Its sections (config.csv 115: each one's last stage, five stages a section): the stage
        // reached in each since the last reset (0: none), the furthest ever passed, the resets used
        // and bought today (config.csv 112: one free; fun_config.csv 3008 at VIP 0: one purchase).
        public int[] NmrqStep = { 510102, 0, 0, 0, 0 };
        public int NmrqHighest = 510105;
        public int NmrqResetsUsed = 0, NmrqResetsBought = 0;
        // The life the fights left each hero since the last reset (a hero not here: whole).
        public Dictionary<long, int> NmrqLife = new Dictionary<long, int>();
        public const int NmrqBuys = 1;
        public int NmrqBuyCost(int bought) { return Math.Min(20 + 20 * bought, 100); }
    }

    public partial class GameSession
    {
        public const short MSG_MAN_ZU_OPT = 1033;
        public const short MSG_BATTLE_TIME_CHECK = 2008;
        const byte FUN_USER_MAN_ZU_RESET_USE = 22, FUN_USER_MAN_ZU_RESET_BUY = 23;

        // The section a stage is of (-1: none).
        static int NmrqSection(int id)
        {
            for (int i = 0; i < 5; i++)
            {
                int last = ConfigData(115, i + 1);
                if (last > 0 && id <= last && id > last - 5)
                    return i;
            }
            return -1;
        }

        // A hero's life left in the invasion, F its fighter at whole life.
        static int NmrqLifeLeft(Player p, Fighter f)
        {
            int life;
            return p.NmrqLife.TryGetValue(f.Id, out life) ? life : f.Life;
        }

        // stManZuOpt: type, resets used, bought, n, [hero, life, full life], stage, furthest, 5 steps.
        void SendNmrq(int type, int id = 0, List<Hero> heroes = null)
        {
            Player p = m_server.Player;
            MsgWriter w = new MsgWriter().Byte(type).Int(p.NmrqResetsUsed).Int(p.NmrqResetsBought).Byte(heroes == null ? 0 : heroes.Count);
            if (heroes != null)
                foreach (Hero h in heroes)
                    w.Int64(h.Id).Int(NmrqLifeLeft(p, Fighter.Of(h))).Int(Fighter.Of(h).Life);
            w.Int(id).Int(p.NmrqHighest);
            foreach (int step in p.NmrqStep)
                w.Int(step);
            Send(MSG_MAN_ZU_OPT, w);
        }

        // The request: type, 2 ints, stage (or section), 6 ints, n, [hero, 2 ints].
        static int ReadNmrq(MsgReader r, List<long> heroes)
        {
            r.Byte();
            r.Int();
            r.Int();
            int id = r.Int();
            for (int i = 0; i < 6; i++)
                r.Int();
            for (int n = r.Byte(), i = 0; i < n; i++)
            {
                heroes.Add(r.Int64());
                r.Int();
                r.Int();
            }
            return id;
        }

        [Handles(MSG_MAN_ZU_OPT, 1)]
        void OnNmrqStep(MsgReader r)
        {
            SendNmrq(1);
        }

        // The heroes' life, as the fights left it.
        [Handles(MSG_MAN_ZU_OPT, 2)]
        void OnNmrqLife(MsgReader r)
        {
            SendNmrq(2, 0, m_server.Player.Heroes);
        }

        // The next stage of an open section (the first, or the one after a section passed), with the
        // heroes picked that have life left, each fighting with it: the answer, then the fight
        // against its defender. Refused: the step alone.
        [Handles(MSG_MAN_ZU_OPT, 3)]
        void OnNmrqFight(MsgReader r)
        {
            List<long> heroes = new List<long>();
            int id = ReadNmrq(r, heroes);
            Player p = m_server.Player;
            int s = NmrqSection(id);
            Battle b = new Battle { DuplicateId = id, Type = 0, RivalId = 0 };
            foreach (long hero in heroes)
            {
                Fighter f = OwnFighter(p, hero);
                if (f != null && (f.Life = NmrqLifeLeft(p, f)) > 0)
                    b.Own.Add(f);
            }
            if (s < 0 || id != (p.NmrqStep[s] > 0 ? p.NmrqStep[s] + 1 : ConfigData(115, s + 1) - 4)
                || (s > 0 && p.NmrqHighest < ConfigData(115, s)) || b.Own.Count == 0)
            {
                m_server.Log("tcp: manzu fight " + id + " refused");
                SendNmrq(1);
                return;
            }
            SendNmrq(3, id);
            b.Enemy.Add(PveDefender(id, id % 100));
            StartStageBattle(b, "Manzu " + (s + 1) + "-" + id % 100);
        }

        void EndNmrqFight(Battle b)
        {
            Player p = m_server.Player;
            p.NmrqStep[NmrqSection(b.DuplicateId)] = b.DuplicateId;
            p.NmrqHighest = Math.Max(p.NmrqHighest, b.DuplicateId);
            m_server.Log("tcp: manzu " + b.DuplicateId + " won, the heroes' life left " + string.Join(", ", b.Own.ConvertAll(f => f.Id + ": " + NmrqLifeLeft(p, OwnFighter(p, f.Id))).ToArray()));
        }

        // CMsgBattleTimeCheck, sent before a fight's check: battle id, n, [type, crit, hero, target,
        // skill, time, damage (a heal: less than 0)]. The hits an invasion fight dealt the player's
        // heroes stay off their life (at most their whole life, at least none).
        [Handles(MSG_BATTLE_TIME_CHECK)]
        void OnBattleTimeCheck(MsgReader r)
        {
            int battleId = r.Int();
            Player p = m_server.Player;
            Battle b = p.Battle;
            if (b == null || b.Id != battleId || NmrqSection(b.DuplicateId) < 0)
                return;
            for (int n = r.Byte(), i = 0; i < n; i++)
            {
                r.Byte(); r.Byte(); r.Int64();
                long target = r.Int64();
                r.Int(); r.Int();
                int damage = r.Int();
                Fighter f = b.Own.Exists(x => x.Id == target) ? OwnFighter(p, target) : null;
                if (f != null)
                    p.NmrqLife[target] = Math.Max(0, Math.Min(NmrqLifeLeft(p, f) - damage, f.Life));
            }
        }

        // The auto battle of a section (its number) wins its stages passed before, each paying its
        // row (duplicate_type.csv): the answer names the last, then each stage's award (1021, the
        // stage as condition).
        [Handles(MSG_MAN_ZU_OPT, 4)]
        void OnNmrqAuto(MsgReader r)
        {
            int s = ReadNmrq(r, new List<long>()) - 1;
            Player p = m_server.Player;
            int last = s >= 0 && s < 5 ? Math.Min(ConfigData(115, s + 1), p.NmrqHighest) : 0;
            int from = last > 0 ? Math.Max(p.NmrqStep[s], ConfigData(115, s + 1) - 5) + 1 : 0;
            if (last <= 0 || from > last)
            {
                m_server.Log("tcp: manzu auto battle " + (s + 1) + ": nothing to win");
                SendNmrq(1);
                return;
            }
            SendNmrq(4, last);
            for (int id = from; id <= last; id++)
            {
                int money = StageValue(id, DUP_MONEY), exp = StageValue(id, DUP_PLAYER_EXP);
                ChangeMoney(money);
                AddExp(exp);
                SendStagePrizes(id, 0, money, exp, 0);
            }
            p.NmrqStep[s] = last;
        }

        [Handles(MSG_MAN_ZU_OPT, 5)]
        void OnNmrqBuy(MsgReader r)
        {
            Player p = m_server.Player;
            if (p.NmrqResetsBought >= Player.NmrqBuys || !ChangeEmoney(-p.NmrqBuyCost(p.NmrqResetsBought)))
            {
                m_server.Log("tcp: manzu reset purchase refused");
                SendNmrq(1);
                return;
            }
            p.NmrqResetsBought++;
            SendFunUserTimes(FUN_USER_MAN_ZU_RESET_BUY, p.NmrqResetsBought);
            SendNmrq(5);
        }

        // A reset takes every section back to its start, and the heroes' life back to whole.
        [Handles(MSG_MAN_ZU_OPT, 6)]
        void OnNmrqReset(MsgReader r)
        {
            Player p = m_server.Player;
            if (p.NmrqResetsUsed >= ConfigData(112, 3) + p.NmrqResetsBought)
            {
                m_server.Log("tcp: manzu reset refused");
                SendNmrq(1);
                return;
            }
            p.NmrqResetsUsed++;
            p.NmrqStep = new int[5];
            p.NmrqLife.Clear();
            SendFunUserTimes(FUN_USER_MAN_ZU_RESET_USE, p.NmrqResetsUsed);
            SendNmrq(6);
        }
    }

    // ---- The eight-gate maze (CMsgBgmzOpt 1034: act, gate, 3 ints, n, n heroes; stBgmzOpt reply: act,
    // data, the 3 gates offered, n, n longs) ----

    public partial class Player
    {
        // The maze's run: the gates taken (one a step of bgmz_road_path.csv), the draws they brought
        // (lucky_draw.csv ids); the runs begun and bought today.
        public List<int> BgmzTaken = new List<int>();
        public List<int> BgmzDraws = new List<int>();
        public int BgmzRuns = 0, BgmzBought = 0;
        public const int BgmzSteps = 8;
    }

    public partial class GameSession
    {
        public const short MSG_BGMZ_OPT = 1034;
        public const short MSG_QUERY_LUCKY_DRAW_LOG = 1043;
        const byte FUN_USER_BGMZ_JOIN = 14, FUN_USER_BGMZ_BUY = 33;
        const int BgmzDrawType = 1001;

        static bool IsBgmzGate(int id)
        {
            string[] row = Tables.Row("duplicate_type.csv", id);
            return row != null && Tables.Int(row, 2) == 5;
        }

        // Runs left today: config.csv type 79's free runs (data5) and those bought, less those begun.
        static int BgmzLeft(Player p)
        {
            string[] row = Tables.Row("config.csv", 79);
            return (row == null ? 0 : Tables.Int(row, 5)) + p.BgmzBought - p.BgmzRuns;
        }

        // The gates offered for the next step: that step's gate of each road.
        static List<int> BgmzOffers(Player p)
        {
            List<int> offers = new List<int>();
            foreach (string[] row in Tables.Rows("bgmz_road_path.csv"))
            {
                int gate = Tables.Int(row, 1 + p.BgmzTaken.Count);
                if (p.BgmzTaken.Count < Player.BgmzSteps && gate != 0 && !offers.Contains(gate) && offers.Count < 3)
                    offers.Add(gate);
            }
            return offers;
        }

        void SendBgmz(int act, int data, Player p, bool withRoad)
        {
            List<int> offers = BgmzOffers(p);
            MsgWriter w = new MsgWriter().Byte(act).Int(data);
            for (int i = 0; i < 3; i++)
                w.Int(i < offers.Count ? offers[i] : 0);
            w.Byte(withRoad ? p.BgmzTaken.Count : 0);
            if (withRoad)
                foreach (int gate in p.BgmzTaken)
                    w.Int64(gate);
            Send(MSG_BGMZ_OPT, w);
        }

        // The runs left, the gates offered, the road taken.
        [Handles(MSG_BGMZ_OPT, 1)]
        void OnBgmzQuery(MsgReader r)
        {
            Player p = m_server.Player;
            SendFunUserTimes(FUN_USER_BGMZ_JOIN, p.BgmzRuns);
            SendFunUserTimes(FUN_USER_BGMZ_BUY, p.BgmzBought);
            SendBgmz(1, BgmzLeft(p), p, true);
        }

        // A gate offered fought with the heroes picked (the first of a run needs a run left): the
        // gate (act 2: the step fought), then the fight against its keeper, stronger further on.
        // Refused: the gates offered again (act 3).
        [Handles(MSG_BGMZ_OPT, 2)]
        void OnBgmzFight(MsgReader r)
        {
            r.Byte();
            int gate = r.Int();
            r.Int(); r.Int(); r.Int();
            Player p = m_server.Player;
            Battle b = new Battle { DuplicateId = gate, Type = 0, RivalId = 0 };
            for (int i = 0, n = r.Byte(); i < n; i++)
            {
                Fighter f = OwnFighter(p, r.Int64());
                if (f != null)
                    b.Own.Add(f);
            }
            if (!BgmzOffers(p).Contains(gate) || b.Own.Count == 0 || (p.BgmzTaken.Count == 0 && BgmzLeft(p) <= 0))
            {
                m_server.Log("tcp: maze gate " + gate + " refused");
                SendBgmz(3, 0, p, false);
                return;
            }
            SendBgmz(2, gate, p, false);
            b.Enemy.Add(PveDefender(gate, p.BgmzTaken.Count + 1));
            StartStageBattle(b, Tables.Row("duplicate_type.csv", gate)[1]);
        }

        // A gate won is taken (the first begins the day's run); the next gates are offered.
        void EndBgmzFight(Battle b, bool won)
        {
            if (!won)
                return;
            Player p = m_server.Player;
            TakeBgmzGate(p, b.DuplicateId, true);
            SendBgmz(3, 0, p, false);
        }

        // A gate taken brings the next draw of the maze's pool (lucky_draw.csv type 1001), kept in the
        // run's log and, after a fight, told as a draw (1401) for its result; the eighth ends the run.
        void TakeBgmzGate(Player p, int gate, bool tell)
        {
            if (p.BgmzTaken.Count == 0)
            {
                p.BgmzRuns++;
                SendFunUserTimes(FUN_USER_BGMZ_JOIN, p.BgmzRuns);
            }
            List<string[]> pool = Tables.Rows("lucky_draw.csv").FindAll(row => Tables.Int(row, 1) == BgmzDrawType);
            if (pool.Count > 0)
            {
                string[] row = pool[p.BgmzTaken.Count % pool.Count];
                int amount = Math.Max(1, Tables.Int(row, 4));
                GiveItem(Tables.Int(row, 3), amount);
                p.BgmzDraws.Add(Tables.Int(row, 0));
                if (tell)
                    Send(ShopMsg.LuckyDrawOpt, new MsgWriter().Int(BgmzDrawType).Int(0).Byte(1).Int(Tables.Int(row, 0)).Byte(0).Int(amount));
            }
            p.BgmzTaken.Add(gate);
            if (p.BgmzTaken.Count >= Player.BgmzSteps)
            {
                p.BgmzTaken.Clear();
                p.BgmzDraws.Clear();
            }
        }

        // A gate offered swept for gold (config.csv type 145 data1): taken without a fight (act 5).
        [Handles(MSG_BGMZ_OPT, 5)]
        void OnBgmzSweep(MsgReader r)
        {
            r.Byte();
            int gate = r.Int();
            Player p = m_server.Player;
            string[] cost = Tables.Row("config.csv", 145);
            if (!BgmzOffers(p).Contains(gate) || (p.BgmzTaken.Count == 0 && BgmzLeft(p) <= 0) || !ChangeEmoney(-(cost == null ? 0 : Tables.Int(cost, 1))))
            {
                m_server.Log("tcp: maze sweep of " + gate + " refused");
                SendBgmz(3, 0, p, false);
                return;
            }
            TakeBgmzGate(p, gate, false);
            SendBgmz(5, gate, p, false);
            SendBgmz(3, 0, p, false);
        }

        // A run bought for gold (fun_config.csv 3016 at the VIP level: how many, the fee rising).
        [Handles(MSG_BGMZ_OPT, 4)]
        void OnBgmzBuy(MsgReader r)
        {
            Player p = m_server.Player;
            string[] row = Tables.Row("fun_config.csv", 301600 + p.Vip);
            if (row == null || p.BgmzBought >= Tables.Int(row, 4)
                || !ChangeEmoney(-Math.Min(Tables.Int(row, 5) + Tables.Int(row, 6) * p.BgmzBought, Tables.Int(row, 7))))
            {
                m_server.Log("tcp: maze run purchase refused");
                return;
            }
            p.BgmzBought++;
            SendFunUserTimes(FUN_USER_BGMZ_BUY, p.BgmzBought);
            SendBgmz(4, 0, p, false);
        }

        // CMsgQueryLuckyDrawLog: int first, int last draw type. Reply: first, last, n, [draw id, num,
        // byte fragment]: the run's draws of those types.
        [Handles(MSG_QUERY_LUCKY_DRAW_LOG)]
        void OnLuckyDrawLog(MsgReader r)
        {
            int first = r.Int(), last = r.Int();
            List<string[]> rows = new List<string[]>();
            foreach (int id in m_server.Player.BgmzDraws)
            {
                string[] row = Tables.Row("lucky_draw.csv", id);
                if (row != null && Tables.Int(row, 1) >= first && Tables.Int(row, 1) <= last)
                    rows.Add(row);
            }
            MsgWriter w = new MsgWriter().Int(first).Int(last).Byte(rows.Count);
            foreach (string[] row in rows)
                w.Int(Tables.Int(row, 0)).Int(Math.Max(1, Tables.Int(row, 4))).Byte(0);
            Send(MSG_QUERY_LUCKY_DRAW_LOG, w);
        }
    }
}
