// Stand-in for the game's servers (not the real server): the guild war (castle siege) and the guild
// resource war's rankings, answering the guild-war jobs' requests from this small state: the castles
// of dict_corp_war.csv and the guilds holding them (and their seven towers: who holds each, the teams
// stationed on it, each guild's orders), the guilds that declared war on each and the war's scores, and
// the guild-war players' and the resource war's scores (with each role's in a guild: the points his fights won), world state as
// the guilds are (Server.Guilds). The player's own guild is the guild area's (Guild.cs); every castle is held
// by another guild, and the player's guild's leader or deputy declares war on one (1061 op 1).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class GwCastle
    {
        public int Id;
        public long OwnerCorps;
        public string OwnerName;
        public string OwnerMaster = "";
        public List<GwWanted> Wanted = new List<GwWanted>();   // guilds at war on it (up to 3)
        public int Defenders;
        public int Score;                                       // the holder's score in this war
        public int Kills;
        public Dictionary<long, byte[]> Orders = new Dictionary<long, byte[]>();   // each guild's order on each tower (1 attack, 2 defend)
        public long[] TowerCorps = new long[7];                 // a tower taken by another guild (0: the holder's)
        public string[] TowerCorpsName = new string[7];
        public List<GwGuard> Guards = new List<GwGuard>();      // the teams stationed on its towers

        public long TowerOwner(int t) { return TowerCorps[t] != 0 ? TowerCorps[t] : OwnerCorps; }
        public string TowerOwnerName(int t) { return TowerCorps[t] != 0 ? TowerCorpsName[t] : OwnerName; }
    }

    // A team of up to three heroes (dict_generals_type.csv type ids) in a place (slot) of a tower.
    public class GwGuard
    {
        public int Tower;
        public int Slot;
        public long UserId;
        public long CorpsId;
        public string User;
        public string Corps;
        public long[] Heroes = new long[3];
        public int[] Types = new int[3];
        public byte State;                                      // 1: under attack
        public GwGuard Foe;                                     // the team it attacks, until FightEnd (unix time)
        public int FightEnd;
    }

    public class GwWanted
    {
        public string Corps;
        public int Force;
        public int Attackers;
        public long CorpsId;
        public int Score;
        public int Kills;
    }

    public class GwScore
    {
        public long UserId;
        public string User;
        public string Corps;
        public int Score;
        public int Kills;
        public int Streak;
    }

    public partial class Server
    {
        // The castles by dict_corp_war.csv id, with their holders (world state: every account sees them).
        public SortedDictionary<int, GwCastle> GwCastles = new SortedDictionary<int, GwCastle>
        {
            { 1, new GwCastle { Id = 1, OwnerCorps = 30001, OwnerName = "Wei", OwnerMaster = "CaoPi", Defenders = 12, Score = 450, Kills = 6, Wanted = { new GwWanted { CorpsId = 30002, Corps = "Shu", Force = 52000, Attackers = 9, Score = 300, Kills = 4 } },
                Guards =
                {
                    new GwGuard { Tower = 0, Slot = 0, UserId = 40003, CorpsId = 30001, User = "XuChu", Corps = "Wei", Types = new[] { 101010, 102010, 0 } },
                    new GwGuard { Tower = 6, Slot = 0, UserId = 40004, CorpsId = 30001, User = "XiahouYuan", Corps = "Wei", Types = new[] { 103010, 0, 0 } },
                    new GwGuard { Tower = 6, Slot = 1, UserId = 40003, CorpsId = 30001, User = "XuChu", Corps = "Wei", Types = new[] { 104010, 0, 0 } },
                    // the South gate's two places taken
                    new GwGuard { Tower = 2, Slot = 0, UserId = 40004, CorpsId = 30001, User = "XiahouYuan", Corps = "Wei", Types = new[] { 102010, 0, 0 } },
                    new GwGuard { Tower = 2, Slot = 1, UserId = 40003, CorpsId = 30001, User = "XuChu", Corps = "Wei", Types = new[] { 103010, 0, 0 } },
                } } },
            { 2, new GwCastle { Id = 2, OwnerCorps = 30002, OwnerName = "Shu", Defenders = 8 } },
            { 3, new GwCastle { Id = 3, OwnerCorps = 30003, OwnerName = "Wu", Defenders = 5 } },
        };
        // The guild-war scores of the last war (players), and the resource war's (players, guilds).
        public List<GwScore> GwPlayerScores = new List<GwScore>
        {
            new GwScore { UserId = 40001, User = "ZhangFei", Corps = "Shu", Score = 900, Kills = 12, Streak = 4 },
            new GwScore { UserId = 40002, User = "GanNing", Corps = "Wu", Score = 640, Kills = 7, Streak = 2 },
        };
        public List<GwScore> GwResourceScores = new List<GwScore>
        {
            new GwScore { User = "XuChu", Corps = "Wei", Score = 3200 },
            new GwScore { User = "ZhaoYun", Corps = "Shu", Score = 2100 },
        };

        /// <summary>The resource war's players' scores: the other players', and each role's in a guild:
        /// the points his fights won (Player.ResBossPoints), for the guild he is in.</summary>
        public List<GwScore> GwResourceRanking()
        {
            List<GwScore> list = new List<GwScore>(GwResourceScores);
            foreach (Player p in Roles())
            {
                Guild g = FindGuild(p.CorpsId);
                int score = 0;
                foreach (KeyValuePair<string, int> n in p.ResBossPoints)
                    score += n.Value;
                if (g != null)
                    list.Add(new GwScore { UserId = p.Id, User = p.Name, Corps = g.Name, Score = score });
            }
            return list;
        }

        GwCastle m_gwHeld;                                      // the castle GuildAtWar gave a guild, and its holder before
        long m_gwHeldOwner;
        string m_gwHeldOwnerName;

        /// <summary>Another guild holds a castle and its leader has declared war on another (only a
        /// test calls this): the guild holds castle `held` and is at war on castle `target`; (0, 0)
        /// gives the castle back to its holder and ends the war (its teams leave the towers).</summary>
        public void GuildAtWar(long corpsId, int held, int target)
        {
            Guild g = FindGuild(corpsId);
            lock (Player)
            {
                GameSession.GwForgetGuild(this, corpsId);
                if (m_gwHeld != null)
                {
                    m_gwHeld.OwnerCorps = m_gwHeldOwner;
                    m_gwHeld.OwnerName = m_gwHeldOwnerName;
                    m_gwHeld = null;
                }
                GwCastle c2;
                if (GwCastles.TryGetValue(held, out c2))
                {
                    m_gwHeld = c2;
                    m_gwHeldOwner = c2.OwnerCorps;
                    m_gwHeldOwnerName = c2.OwnerName;
                    c2.OwnerCorps = corpsId;
                    c2.OwnerName = g.Name;
                }
                if (GwCastles.TryGetValue(target, out c2))
                    c2.Wanted.Add(new GwWanted { CorpsId = corpsId, Corps = g.Name, Force = GuildPower(g) });
            }
        }
    }

    public partial class GameSession
    {
        public const short GW_MSG_CORPS_BATTLE = 1061;
        public const short GW_MSG_CORPS_CASTLES_LIST = 1062;
        const byte GW_BATTLE_DECLARE = 1;       // stCorpsBattle.TYPE.TYPE_JOIN_BATTLE

        // The castle the player's guild declared war on (0: none).
        int GwTarget()
        {
            foreach (GwCastle c in m_server.GwCastles.Values)
            {
                if (m_server.Player.CorpsId != 0 && c.Wanted.Exists(g => g.CorpsId == m_server.Player.CorpsId))
                {
                    return c.Id;
                }
            }
            return 0;
        }

        // A disbanded guild's declarations of war and orders lapse, its teams leave the towers (their
        // fights end) and the towers it took go back to the castles' holders.
        void GwForgetGuild(long corpsId)
        {
            GwForgetGuild(m_server, corpsId);
        }

        internal static void GwForgetGuild(Server s, long corpsId)
        {
            foreach (GwCastle c in s.GwCastles.Values)
            {
                c.Wanted.RemoveAll(g => g.CorpsId == corpsId);
                c.Guards.RemoveAll(g => g.CorpsId == corpsId);
                c.Orders.Remove(corpsId);
                c.Guards.ForEach(x => x.State = 0);
                for (int t = 0; t < c.TowerCorps.Length; t++)
                {
                    if (c.TowerCorps[t] == corpsId)
                        c.TowerCorps[t] = 0;
                }
            }
        }

        // CMsgCorpsBattle op 1: byte op, int castle, int tower, int flag. The leader or deputy of a
        // guild with no target yet declares war on a castle another guild holds (a guild holding no
        // castle: one of dict_corp_war.csv's level 1), beside at most two other guilds. stCorpsBattle:
        // byte op, int castle, int 0, int 0, 3 x n64 0. What the guild can't meet is not answered
        // (the client has no refusal for it).
        [Handles(GW_MSG_CORPS_BATTLE, GW_BATTLE_DECLARE)]
        void OnGwDeclareWar(MsgReader r)
        {
            r.Byte();
            int castleId = r.Int();
            Guild g = MyGuild();
            GuildMember me = Me(g);
            GwCastle c;
            m_server.GwCastles.TryGetValue(castleId, out c);
            string[] row = Tables.Row("dict_corp_war.csv", castleId);
            bool holds = false;
            foreach (GwCastle other in m_server.GwCastles.Values)
            {
                holds |= g != null && other.OwnerCorps == g.Id;
            }
            if (me == null || me.Position > Guild.POS_DEPUTY || c == null || row == null || c.OwnerCorps == g.Id
                || GwTarget() != 0 || c.Wanted.Count >= 3 || (!holds && Tables.Int(row, 3) != 1))
            {
                m_server.Log("tcp: guild war declaration refused");
                return;
            }
            c.Wanted.Add(new GwWanted { CorpsId = g.Id, Corps = g.Name, Force = m_server.GuildPower(g) });
            MsgWriter w = new MsgWriter().Byte(GW_BATTLE_DECLARE).Int(castleId).Int(0).Int(0);
            for (int i = 0; i < 3; i++)
            {
                w.Int64(0);
            }
            Send(GW_MSG_CORPS_BATTLE, w);
        }
        const byte GW_BATTLE_FIGHT = 2;         // stCorpsBattle.TYPE: a team attacks, 3: the tower has no defender
        const byte GW_BATTLE_NO_DEFENDER = 3;

        // CMsgCorpsBattle op 2: byte op, int castle, int tower, int place of the player's team on it,
        // 3 x n64 hero. The team attacks a team of the tower's holder: both are under attack (state
        // 1) until the fight ends (GwTick, GW_FIGHT_SECONDS later); told as stCorpsBattle op 2 {castle,
        // tower, place} and the tower's two teams (1063 type 3), or op 3 when no team of the holder guards it.
        [Handles(GW_MSG_CORPS_BATTLE, GW_BATTLE_FIGHT)]
        void OnGwAttack(MsgReader r)
        {
            r.Byte();
            int castleId = r.Int();
            int tower = r.Int();
            int slot = r.Int();
            GwCastle c;
            m_server.GwCastles.TryGetValue(castleId, out c);
            GwGuard mine = c == null ? null : c.Guards.Find(x => x.Tower == tower && x.UserId == m_server.Player.Id && x.Slot == slot);
            if (mine == null || mine.State == 1)
            {
                m_server.Log("tcp: guild war attack refused");
                return;
            }
            GwGuard defender = c.Guards.Find(x => x.Tower == tower && x.CorpsId == c.TowerOwner(tower) && x.CorpsId != mine.CorpsId);
            byte result = defender == null ? GW_BATTLE_NO_DEFENDER : GW_BATTLE_FIGHT;
            MsgWriter w = new MsgWriter().Byte(result).Int(castleId).Int(tower).Int(slot);
            for (int i = 0; i < 3; i++)
                w.Int64(0);
            Send(GW_MSG_CORPS_BATTLE, w);
            if (defender != null)
            {
                mine.State = defender.State = 1;
                mine.Foe = defender;
                mine.FightEnd = Player.UnixNow() + GW_FIGHT_SECONDS;
                SendGwGuards(GW_GUARD_CHANGE, castleId, c, tower, new List<GwGuard> { mine, defender });
            }
        }

        const byte GW_BATTLE_ORDER = 4;         // stCorpsBattle.TYPE: the guild's order on a tower

        // CMsgCorpsBattle op 4: byte op, int castle, int tower, int flag (1 attack, 2 defend). The
        // leader or deputy of a guild at war on the castle, or holding it, orders his guild to attack
        // or defend a tower (one tower for each order). Answered as stCorpsBattle op 4 {castle, tower,
        // flag}; what the guild can't order is not answered (the client checks the rank itself).
        [Handles(GW_MSG_CORPS_BATTLE, GW_BATTLE_ORDER)]
        void OnGwOrder(MsgReader r)
        {
            r.Byte();
            int castleId = r.Int();
            int tower = r.Int();
            int flag = r.Int();
            Guild g = MyGuild();
            GuildMember me = Me(g);
            GwCastle c;
            m_server.GwCastles.TryGetValue(castleId, out c);
            if (me == null || me.Position > Guild.POS_DEPUTY || c == null || tower < 0 || tower > 6 || flag < 1 || flag > 2
                || (c.OwnerCorps != g.Id && !c.Wanted.Exists(x => x.CorpsId == g.Id)))
            {
                m_server.Log("tcp: guild war order refused");
                return;
            }
            byte[] orders;
            if (!c.Orders.TryGetValue(g.Id, out orders))
                c.Orders[g.Id] = orders = new byte[7];
            for (int t = 0; t < orders.Length; t++)
            {
                if (orders[t] == flag)
                    orders[t] = 0;
            }
            orders[tower] = (byte)flag;
            MsgWriter w = new MsgWriter().Byte(GW_BATTLE_ORDER).Int(castleId).Int(tower).Int(flag);
            for (int i = 0; i < 3; i++)
                w.Int64(0);
            Send(GW_MSG_CORPS_BATTLE, w);
        }

        // The session that asked for the castles (OpenSiege tells its client).
        static GameSession s_gwSession;

        // The day of the last siege OpenSiege brought.
        static DateTime s_gwDay;

        /// <summary>The server's clock moves `secondsIn` seconds into the window of dict_fix_activity.csv's
        /// guild-war row: the running siege's, else the clock's day's, or the day after the last
        /// siege this brought (the clock goes into no siege run before), or (open false) back; the
        /// client is told the time as by a heartbeat, and the clock's ticks open, run and end the
        /// siege (only a test calls this). False without a session or row.</summary>
        public static bool OpenSiege(bool open, int secondsIn = 1)
        {
            GameSession s = s_gwSession;
            string[] row = GwSiegeRow();
            if (s == null || row == null)
                return false;
            lock (s.m_server.Player)
            {
                if (open && !s_gwOpen)
                    s_gwDay = Server.Now.Date > s_gwDay ? Server.Now.Date : s_gwDay.AddDays(1);
                Server.ClockShift = open ? (int)(s_gwDay.AddSeconds(Tables.Int(row, 4) + secondsIn) - DateTime.Now).TotalSeconds : Server.ClockBase;
                s.Send(MSG_ACTION, new MsgWriter().Byte(ACT_HEART_BEAT).Int(Player.UnixNow()).Int(0));
            }
            return true;
        }

        static string[] GwSiegeRow()
        {
            string[] row = null;
            foreach (string[] r in Tables.Rows("dict_fix_activity.csv"))
            {
                if (Tables.Int(r, 11) == 4024)
                    row = r;
            }
            return row;
        }

        // The siege by the server's clock: open inside the window (as the client counts it), the
        // seconds of it counted for the towers' points.
        static bool s_gwOpen;
        static int s_gwCounted;
        // No table gives a tower fight's length.
        const int GW_FIGHT_SECONDS = 5;

        // A tick of the server's clock: the siege opens when the clock enters the window (the client
        // is told the time at once), its due tower fights end, each held tower adds its points for
        // each of its periods passed (config.csv 458/462/464: a small, middle or big tower's period
        // and points), and when the window ends a player on a battlefield gets the war's result.
        void GwTick()
        {
            string[] row = GwSiegeRow();
            if (row == null)
                return;
            int start = Tables.Int(row, 4), end = Tables.Int(row, 5), now = (int)Server.Now.TimeOfDay.TotalSeconds;
            bool open = now > start && now < end;
            if (open && !s_gwOpen)
            {
                s_gwCounted = now - start;
                Send(MSG_ACTION, new MsgWriter().Byte(ACT_HEART_BEAT).Int(Player.UnixNow()).Int(0));
            }
            int counted = Math.Min(now, end) - start;
            foreach (GwCastle c in m_server.GwCastles.Values)
            {
                GwEndFights(c);
                for (int t = 0; t < c.TowerCorps.Length && c.Wanted.Count > 0 && (s_gwOpen || open) && counted > s_gwCounted; t++)
                {
                    string[] tower = Tables.Row("config.csv", t < 4 ? 458 : t < 6 ? 462 : 464);
                    int points = (counted / Tables.Int(tower, 4) - s_gwCounted / Tables.Int(tower, 4)) * Tables.Int(tower, 5);
                    GwWanted g = c.Wanted.Find(x => x.CorpsId == c.TowerOwner(t));
                    if (g != null)
                        g.Score += points;
                    else if (c.TowerOwner(t) == c.OwnerCorps)
                        c.Score += points;
                }
            }
            s_gwCounted = Math.Max(counted, s_gwCounted);
            if (s_gwOpen && !open)
                GwSendResult();
            s_gwOpen = open;
        }

        // A fight come to its end: the team with the heroes of more power (an account's hero his
        // force, HeroForce; another player's hero as its type's at level 1, Fighter.Power) wins, the
        // loser's team leaves the tower, and the winner's guild takes the tower when none of its
        // holder's teams is left on it.
        void GwEndFights(GwCastle c)
        {
            foreach (GwGuard a in c.Guards.FindAll(x => x.Foe != null && x.FightEnd <= Player.UnixNow()))
            {
                GwGuard d = a.Foe;
                a.Foe = null;
                if (a.State != 1 || d.State != 1 || !c.Guards.Contains(d))
                    continue;
                GwGuard won = GwPower(a) > GwPower(d) ? a : d, lost = won == a ? d : a;
                won.State = lost.State = 0;
                c.Guards.Remove(lost);
                lost.Types = new int[3];
                MsgWriter report = c.Guards.Exists(x => x.Tower == a.Tower && x.CorpsId == c.TowerOwner(a.Tower)) ? null : GwTake(c, won);
                SendGwGuards(GW_GUARD_CHANGE, c.Id, c, a.Tower, new List<GwGuard> { won, lost });
                if (report != null)
                {
                    Send(GW_MSG_CORPS_BATTLE_REPORT, report);
                    SendGwTowerOwners(c.Id);
                }
            }
        }

        int GwPower(GwGuard g)
        {
            int power = 0;
            Player owner = m_server.Role(g.UserId);
            for (int i = 0; i < 3; i++)
            {
                Hero h = owner != null ? owner.FindHero(g.Heroes[i]) : null;
                if (g.Types[i] != 0)
                    power += h != null ? HeroForce(owner, h) : Fighter.Of(new Hero { Partner = g.Types[i] / 1000, Star = g.Types[i] % 1000 / 10 }).Power;
            }
            return power;
        }

        // The team's guild takes its tower: the tower's new holder, and the battlefield's report of it.
        static MsgWriter GwTake(GwCastle c, GwGuard g)
        {
            MsgWriter report = new MsgWriter().Byte(GW_REPORT_CAPTURE).Byte(g.Tower).Int64(g.UserId).Int64(0).Int64(g.CorpsId)
                .Int64(c.TowerOwner(g.Tower)).Fixed(g.User, 16).Fixed("", 16).Fixed(g.Corps, 16).Fixed(c.TowerOwnerName(g.Tower), 16);
            c.TowerCorps[g.Tower] = g.CorpsId;
            c.TowerCorpsName[g.Tower] = g.Corps;
            return report;
        }

        const int GW_GUIDE_FLAG = 1024;         // CNewbieGuideManager's NEW_GUIDE_FLAG_CORPS_BATTLE

        /// <summary>The player has (not) seen the guild war's first-time guide: the server's guide flag
        /// changes and the client is told it as by the answer to its guide flag query (1031 type 0;
        /// only a test calls this). False without a session.</summary>
        public static bool GuildWarGuideSeen(bool seen)
        {
            GameSession s = s_gwSession;
            if (s == null)
                return false;
            lock (s.m_server.Player)
            {
                Player p = s.m_server.Player;
                p.NewbieGuideFlag = seen ? p.NewbieGuideFlag | GW_GUIDE_FLAG : p.NewbieGuideFlag & ~GW_GUIDE_FLAG;
                s.Send(MSG_NEW_GUIDE_OPT, new MsgWriter().Byte(0).Int(0).Int(0).Int(p.NewbieGuideFlag).Fixed(p.Name, NameSize));
            }
            return true;
        }

        public const short GW_MSG_CORPS_BATTLE_OVER = 1066;
        public const short GW_MSG_CORPS_BATTLE_REPORT = 1069;
        const byte GW_REPORT_CAPTURE = 0;       // CorpsBattleReportType.CorpsBattleRt_CaptureSite

        // At the siege's end the war of the battlefield the player is on (dict_corp_war.csv's map) goes
        // to the guild with the most points, the holder or one at war on it: stCorpsBattleOver (pushed):
        // int castle, n64 winner, int its points, its name, its leader's name.
        void GwSendResult()
        {
            foreach (GwCastle c in m_server.GwCastles.Values)
            {
                string[] row = Tables.Row("dict_corp_war.csv", c.Id);
                if (row == null || Tables.Int(row, 5) != m_server.Player.MapId)
                    continue;
                long winner = c.OwnerCorps;
                string name = c.OwnerName, master = c.OwnerMaster;
                int score = c.Score;
                foreach (GwWanted g in c.Wanted)
                {
                    if (g.Score > score)
                    {
                        winner = g.CorpsId;
                        name = g.Corps;
                        master = "";
                        score = g.Score;
                    }
                }
                Send(GW_MSG_CORPS_BATTLE_OVER, new MsgWriter().Int(c.Id).Int64(winner).Int(score).Fixed(name, 16).Fixed(master, 16));
            }
        }

        public const short GW_MSG_CORPS_BATTLE_SCORE_LIST = 1065;
        public const short GW_MSG_CORPS_BATTLE_TOWER_OWNER_INFO = 1067;
        public const short GW_MSG_CORPS_BATTLE_PLAYER_SCORE_LIST = 1068;
        public const short GW_MSG_QUERY_USER_CORPS_RESOURCE_RANK = 1484;
        public const short GW_MSG_QUERY_CORPS_RESOURCE_RANK = 1485;

        // CMsgCorpsCastleListInfo: byte op (1 all castles, 2 one castle), byte 0, byte occupy flag,
        // int castle. stCorpsCastleList: byte op, byte end flag, byte occupy flag, int target castle
        // the player's guild declared war on (0: none), byte count, count x castle.
        [Handles(GW_MSG_CORPS_CASTLES_LIST)]
        void OnGwCastleList(MsgReader r)
        {
            s_gwSession = this;
            byte op = r.Byte();
            r.Byte();
            r.Byte();
            int castleId = r.Int();
            List<GwCastle> list = new List<GwCastle>();
            foreach (GwCastle c in m_server.GwCastles.Values)
            {
                if (op == 1 || c.Id == castleId)
                {
                    list.Add(c);
                }
            }
            MsgWriter w = new MsgWriter().Byte(op).Byte(1).Byte(0).Int(GwTarget()).Byte(list.Count);
            foreach (GwCastle c in list)
            {
                w.Int(c.Id).Int(c.Wanted.Count).Int(c.Defenders).Int64(c.OwnerCorps);
                for (int i = 0; i < 3; i++)
                {
                    GwWanted g = i < c.Wanted.Count ? c.Wanted[i] : null;
                    w.Int(g == null ? 0 : g.Force).Int(g == null ? 0 : g.Attackers).Fixed(g == null ? "" : g.Corps, 16);
                }
                w.Fixed(c.OwnerName, 16);
            }
            Send(GW_MSG_CORPS_CASTLES_LIST, w);
        }

        // CMsgCorpsBattlePlayerScoreList (no body). stCorpsBattlePlayerScoreList: byte count, count x
        // (n64 user, int rank, int score, int kills, int streak, user name, guild name), by score.
        [Handles(GW_MSG_CORPS_BATTLE_PLAYER_SCORE_LIST)]
        void OnGwPlayerScores(MsgReader r)
        {
            List<GwScore> list = Ranked(m_server.GwPlayerScores);
            MsgWriter w = new MsgWriter().Byte(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                GwScore s = list[i];
                w.Int64(s.UserId).Int(i + 1).Int(s.Score).Int(s.Kills).Int(s.Streak).Fixed(s.User, 16).Fixed(s.Corps, 16);
            }
            Send(GW_MSG_CORPS_BATTLE_PLAYER_SCORE_LIST, w);
        }

        // The resource war's player ranking (no body): int my rank, int my score (0, 0: no guild),
        // byte end flag, int count, count x (int rank, user name, guild name, int score), by score.
        [Handles(GW_MSG_QUERY_USER_CORPS_RESOURCE_RANK)]
        void OnGwResourceUserRank(MsgReader r)
        {
            List<GwScore> list = Ranked(m_server.GwResourceRanking());
            int mine = list.FindIndex(s => s.UserId == m_server.Player.Id);
            MsgWriter w = new MsgWriter().Int(mine + 1).Int(mine < 0 ? 0 : list[mine].Score).Byte(1).Int(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                w.Int(i + 1).Fixed(list[i].User, 16).Fixed(list[i].Corps, 16).Int(list[i].Score);
            }
            Send(GW_MSG_QUERY_USER_CORPS_RESOURCE_RANK, w);
        }

        // The resource war's guild ranking (no body): the players' scores summed by guild; int my
        // guild's rank, int its score (0, 0: no guild), byte end flag, int count, count x (int rank, guild name, int score).
        [Handles(GW_MSG_QUERY_CORPS_RESOURCE_RANK)]
        void OnGwResourceCorpsRank(MsgReader r)
        {
            Dictionary<string, GwScore> byCorps = new Dictionary<string, GwScore>();
            foreach (GwScore s in m_server.GwResourceRanking())
            {
                if (!byCorps.ContainsKey(s.Corps))
                {
                    byCorps[s.Corps] = new GwScore { Corps = s.Corps };
                }
                byCorps[s.Corps].Score += s.Score;
            }
            List<GwScore> list = Ranked(new List<GwScore>(byCorps.Values));
            Guild g = MyGuild();
            int mine = g == null ? -1 : list.FindIndex(s => s.Corps == g.Name);
            MsgWriter w = new MsgWriter().Int(mine + 1).Int(mine < 0 ? 0 : list[mine].Score).Byte(1).Int(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                w.Int(i + 1).Fixed(list[i].Corps, 16).Int(list[i].Score);
            }
            Send(GW_MSG_QUERY_CORPS_RESOURCE_RANK, w);
        }

        // CMsgCorpsBattleScoreList: int castle. stCorpsBattleScoreList: int castle, byte end flag, byte
        // count, count x (n64 guild, byte camp 1 attacker/2 defender, int force, int score, int kills, name).
        [Handles(GW_MSG_CORPS_BATTLE_SCORE_LIST)]
        void OnGwScoreBoard(MsgReader r)
        {
            int castleId = r.Int();
            GwCastle c;
            m_server.GwCastles.TryGetValue(castleId, out c);
            MsgWriter w = new MsgWriter().Int(castleId).Byte(1).Byte(c == null ? 0 : 1 + c.Wanted.Count);
            if (c != null)
            {
                w.Int64(c.OwnerCorps).Byte(2).Int(0).Int(c.Score).Int(c.Kills).Fixed(c.OwnerName, 16);
                foreach (GwWanted g in c.Wanted)
                {
                    w.Int64(g.CorpsId).Byte(1).Int(g.Force).Int(g.Score).Int(g.Kills).Fixed(g.Corps, 16);
                }
            }
            Send(GW_MSG_CORPS_BATTLE_SCORE_LIST, w);
        }

        // CMsgCorpsBattleTowerOwnerInfo: int castle. stCorpsBattleTowerOwnerInfo: int castle, byte
        // count, count x (byte tower 0-6, the player's guild's order on it, n64 holder, holder's name): the castle's
        // holder holds its seven towers but those another guild took. Pushed too when a tower is taken.
        [Handles(GW_MSG_CORPS_BATTLE_TOWER_OWNER_INFO)]
        void OnGwTowerOwners(MsgReader r)
        {
            SendGwTowerOwners(r.Int());
        }

        void SendGwTowerOwners(int castleId)
        {
            GwCastle c;
            m_server.GwCastles.TryGetValue(castleId, out c);
            byte[] orders = null;
            if (c != null)
                c.Orders.TryGetValue(m_server.Player.CorpsId, out orders);
            MsgWriter w = new MsgWriter().Int(castleId).Byte(c == null ? 0 : c.TowerCorps.Length);
            if (c != null)
            {
                for (int t = 0; t < c.TowerCorps.Length; t++)
                {
                    w.Byte(t).Byte(orders == null ? 0 : orders[t]).Int64(c.TowerOwner(t)).Fixed(c.TowerOwnerName(t), 16);
                }
            }
            Send(GW_MSG_CORPS_BATTLE_TOWER_OWNER_INFO, w);
        }

        public const short GW_MSG_CORPS_BATTLE_TOWER_GUARD = 1063;
        public const short GW_MSG_CORPS_BATTLE_GENERALS_OPT = 1064;
        public const short GW_MSG_QUERY_GENERALS_LEFT_LIFE = 1054;
        const byte GW_GUARD_MINE = 2;           // stCorpsBattleTowerGuard types: 1 one tower, 2 my teams, 3 a change
        const byte GW_GUARD_CHANGE = 3;
        const byte GW_GENERALS_SET = 1;         // stCorpsBattleGeneralsOpt types: 1 set, 2 withdrawn, refusals 3-5
        const byte GW_RETREAT_FIGHTING = 3;
        const byte GW_SET_NO_PLACE = 4;
        const byte GW_SET_NOT_OWNER = 5;

        // CMsgCorpsBattleTowerGuard: byte op (1 one tower's teams, 2 the player's teams), byte 0, byte
        // tower, int castle. Answered with the teams asked for.
        [Handles(GW_MSG_CORPS_BATTLE_TOWER_GUARD)]
        void OnGwTowerGuards(MsgReader r)
        {
            byte op = r.Byte();
            r.Byte();
            int tower = r.Byte();
            int castleId = r.Int();
            GwCastle c;
            m_server.GwCastles.TryGetValue(castleId, out c);
            if (op == GW_GUARD_MINE)
                tower = 0;
            List<GwGuard> list = c == null || tower > 6 ? new List<GwGuard>()
                : c.Guards.FindAll(g => op == GW_GUARD_MINE ? g.UserId == m_server.Player.Id : g.Tower == tower);
            SendGwGuards(op, castleId, c, tower, list);
        }

        // stCorpsBattleTowerGuard: byte op, byte end flag, byte tower, int castle, int protected time, n64
        // the tower's holder, its name, byte count, count x (byte state, byte tower, int place, n64 user,
        // n64 guild, user name, guild name, 3 x int hero type, 3 x int rank, 3 x int life); a team
        // withdrawn has no heroes.
        void SendGwGuards(byte op, int castleId, GwCastle c, int tower, List<GwGuard> list)
        {
            MsgWriter w = new MsgWriter().Byte(op).Byte(1).Byte(tower).Int(castleId).Int(0)
                .Int64(c == null ? 0 : c.TowerOwner(tower)).Fixed(c == null ? "" : c.TowerOwnerName(tower), 16).Byte(list.Count);
            foreach (GwGuard g in list)
            {
                w.Byte(g.State).Byte(g.Tower).Int(g.Slot).Int64(g.UserId).Int64(g.CorpsId).Fixed(g.User, 16).Fixed(g.Corps, 16);
                foreach (int t in g.Types)
                    w.Int(t);
                for (int i = 0; i < 3; i++)
                    w.Int(0);
                foreach (int t in g.Types)
                    w.Int(t == 0 ? 0 : 1000);
            }
            Send(GW_MSG_CORPS_BATTLE_TOWER_GUARD, w);
        }

        // The places for teams on a tower: config.csv's 465 (towers 0-4) and 466 (towers 5, 6).
        static int GwPlaces(int tower)
        {
            string[] row = Tables.Row("config.csv", tower < 5 ? 465 : 466);
            return row == null ? 0 : Tables.Int(row, tower < 5 ? tower + 1 : tower - 4);
        }

        // CMsgCorpsBattleGeneralsOpt: byte op (1 station, 2 withdraw), byte tower, int place, int castle,
        // 3 x n64 hero. A guild's member stations a team of his heroes in a free place of a tower of
        // the castle his guild holds or is at war on: on a tower no team of its holder guards, the
        // guild takes the tower; on another guild's guarded tower the team is one of its attackers.
        // He withdraws a team not under attack. stCorpsBattleGeneralsOpt: byte op, byte tower, byte
        // place, int castle, 3 x n64 hero, or a refusal: 3 the team is under attack, 4 no such free
        // place, 5 not his guild's war. The change follows as the tower's team (1063 type 3); a tower
        // taken, as the towers' holders (1067) and the battlefield's report (stCorpsBattleReport,
        // pushed: byte type 0 taken, byte tower, n64 attacker, n64 defender, n64 their guilds, their
        // names, their guilds' names).
        [Handles(GW_MSG_CORPS_BATTLE_GENERALS_OPT)]
        void OnGwGenerals(MsgReader r)
        {
            byte op = r.Byte();
            int tower = r.Byte();
            int slot = r.Int();
            int castleId = r.Int();
            long[] heroes = { r.Int64(), r.Int64(), r.Int64() };
            GwCastle c;
            m_server.GwCastles.TryGetValue(castleId, out c);
            Guild g = MyGuild();
            GwGuard mine = c == null ? null : c.Guards.Find(x => x.Tower == tower && x.UserId == m_server.Player.Id);
            if (c == null || g == null || tower > 6 || (op != GW_GENERALS_SET && (mine == null || mine.Slot != slot)))
            {
                m_server.Log("tcp: guild war team change refused");
                return;
            }
            byte result = op;
            MsgWriter report = null;
            if (op == GW_GENERALS_SET)
            {
                if (c.OwnerCorps != g.Id && !c.Wanted.Exists(x => x.CorpsId == g.Id))
                    result = GW_SET_NOT_OWNER;
                else if (slot >= GwPlaces(tower) || c.Guards.Exists(x => x.Tower == tower && x.Slot == slot && x != mine))
                    result = GW_SET_NO_PLACE;
                else
                {
                    if (mine == null)
                    {
                        mine = new GwGuard { Tower = tower, UserId = m_server.Player.Id, User = m_server.Player.Name };
                        c.Guards.Add(mine);
                    }
                    mine.Slot = slot;
                    mine.CorpsId = g.Id;
                    mine.Corps = g.Name;
                    mine.Heroes = heroes;
                    for (int i = 0; i < 3; i++)
                    {
                        Hero h = m_server.Player.Heroes.Find(x => x.Id == heroes[i]);
                        mine.Types[i] = h == null ? 0 : h.TypeId;
                    }
                    if (c.TowerOwner(tower) != g.Id && !c.Guards.Exists(x => x.Tower == tower && x.CorpsId == c.TowerOwner(tower)))
                        report = GwTake(c, mine);
                }
            }
            else if (mine.State == 1)
                result = GW_RETREAT_FIGHTING;
            else
            {
                c.Guards.Remove(mine);
                mine.Types = new int[3];
            }
            MsgWriter w = new MsgWriter().Byte(result).Byte(tower).Byte(slot).Int(castleId);
            foreach (long h in heroes)
                w.Int64(h);
            Send(GW_MSG_CORPS_BATTLE_GENERALS_OPT, w);
            if (result == op)
                SendGwGuards(GW_GUARD_CHANGE, castleId, c, tower, new List<GwGuard> { mine });
            if (report != null)
            {
                Send(GW_MSG_CORPS_BATTLE_REPORT, report);
                SendGwTowerOwners(castleId);
            }
        }

        // CMsgQueryGeneralsLeftLife type 3: the life left of the player's heroes in the guild war.
        // stQueryGeneralsLeftLife: byte type, byte count, count x (n64 hero, int life, int max life,
        // int time of death, 0 alive); the stand-in's heroes are unhurt.
        [Handles(GW_MSG_QUERY_GENERALS_LEFT_LIFE, 3)]
        void OnGwHeroLife(MsgReader r)
        {
            List<Hero> heroes = m_server.Player.Heroes;
            MsgWriter w = new MsgWriter().Byte(3).Byte(heroes.Count);
            foreach (Hero h in heroes)
                w.Int64(h.Id).Int(1000).Int(1000).Int(0);
            Send(GW_MSG_QUERY_GENERALS_LEFT_LIFE, w);
        }

        static List<GwScore> Ranked(List<GwScore> scores)
        {
            List<GwScore> list = new List<GwScore>(scores);
            list.Sort((a, b) => b.Score.CompareTo(a.Score));
            return list;
        }
    }
}
