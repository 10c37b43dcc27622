// Stand-in for the game's servers (not the real server): the guilds (corps). The world's guilds with
// their members (other players, by name, level and rank), applicants, log, settings and level; the
// player's own guild id and donations. Answers the guild list and search (1436), the guild
// operations (1437: create, hand over, disband, settings, rename, bonfire buff), the membership
// operations (1438: apply, cancel, approve, refuse, quit, kick, promote, demote, one-key join,
// donate, impeach, an invitation taken), the member details (1439), the applicants (1459) and the
// log (1460), the guild gift (1401 type 20), the red packets (1522-1525: the player's and the
// guild's, one sent to the guild, a share taken, who took what), a member's invitation of another
// player (1438 op 26), the guild tasks (1418 op 11: one finished at once for gold; a stage's task by
// its fight, handed in by op 1) and the guild boss in
// the grounds (1056/1057: where it stands, its life, the members' damage, inspiration for gold, a
// member's fight: 2001/2002 and its damage on 1058; its cooldown on 1019), the resource boss in the
// world (1481: where it stands, its life, a member's fight and its points; his and his guild's
// resource-war log, 1482/1483; its cooldown on 1019) and the resource war's challenges (1486 the
// players he may fight, 1481 op 5 the fight and its points). What
// the player's rank, money or the guild can't meet gets the refusal code the client handles. A
// leader's invitation (1478) and a member's line on the guild's channel (1404) are other players'
// acts: a test's calls (InviteToGuild, SayInGuild).
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    /// <summary>A member of a guild (or an applicant): another player, or the player himself.</summary>
    public class GuildMember
    {
        public long Id;
        public string Name;
        public int Face = 1;
        public int Level;
        public int Position = Guild.POS_NORMAL;
        public int Donate;
        public int Vip;
        public int Force;                             // another player's; an account counts his heroes' (Server.MemberForce)
        public bool Online;
        public bool Delate;
        public int Time = Player.UnixNow() - 3600;   // login time, or the time of the application
        public int BossDamage;                        // his damage to the guild boss today

        public GuildMember(long id, string name, int level, int vip)
        {
            Id = id;
            Name = name;
            Level = level;
            Vip = vip;
            Force = level * 1000;
        }
    }

    /// <summary>One line of a guild's log (CCorpsLogUnitData.LOG_TYPE).</summary>
    public class GuildLog
    {
        public byte Type;
        public byte Position;
        public string Who;
        public string By;
        public int Count;
        public int Time = Player.UnixNow();
    }

    /// <summary>A lot of the guild's auction: an item, its bid and buy-out prices in gold, who
    /// bids highest (0: nobody).</summary>
    public class GuildLot
    {
        public long Id;
        public int ItemType;
        public int Count;
        public int Price;
        public int BuyOut;
        public long Bidder;
        public int Deadline = Player.UnixNow() + 6 * 3600;
        public int Time;

        // Each bid raises the price a tenth (at least 1).
        public int NextPrice()
        {
            return Price + Math.Max(1, Price / 10);
        }

        /// <summary>The auction every guild holds: two lots.</summary>
        public static void Stock(Guild g)
        {
            g.Lots.Add(new GuildLot { Id = g.Id * 10 + 1, ItemType = 240009, Count = 1, Price = 100, BuyOut = 500 });
            g.Lots.Add(new GuildLot { Id = g.Id * 10 + 2, ItemType = 240010, Count = 5, Price = 50, BuyOut = 200 });
        }
    }

    /// <summary>A red packet sent to a guild: dict_red_bag.csv's kind, its rate (0: x1), the gold
    /// in it, its shares, and who took which share (name, gold).</summary>
    public class GuildRedPacket
    {
        public long Id;
        public int Dict;
        public int Multiply;
        public int Gold;
        public int Shares;
        public string Sender;
        public int Dead = Player.UnixNow() + 86400;
        public readonly List<KeyValuePair<string, int>> Taken = new List<KeyValuePair<string, int>>();

        public int Left()
        {
            int left = Gold;
            foreach (KeyValuePair<string, int> t in Taken)
                left -= t.Value;
            return left;
        }
    }

    /// <summary>A guild: its settings, members, applicants, log and auction.</summary>
    public class Guild
    {
        // Ranks (CCorpsData.TYPE_CORPS_*), join types (2: by approval, else anyone joins at once),
        // log types (CCorpsLogUnitData.LOG_TYPE).
        public const int POS_MASTER = 1;
        public const int POS_DEPUTY = 2;
        public const int POS_NORMAL = 3;
        public const int JOIN_FREE = 1;
        public const int JOIN_APPROVAL = 2;
        public const byte LOG_JOIN = 1;
        public const byte LOG_QUIT = 2;
        public const byte LOG_UP = 3;
        public const byte LOG_DOWN = 4;
        public const byte LOG_DONATE = 5;

        public long Id;
        public string Name;
        public int Face = 1;
        public int Level = 1;
        public int Exp;
        public int JoinType = JOIN_FREE;
        public int NeedForce;
        public int NeedLevel;
        public string Notice = "";
        public int MapId;
        public int DelateEnd;       // the end of the members' impeachment of the leader (0: none)
        public int FireBuff;        // what the members bought of the bonfire's bonus (config.csv 293)
        public int BossLife = -1;   // the guild boss's life left (-1: not hurt yet, its full life)
        public int ResBossLife = -1;    // the resource boss's life left (-1: its full life)
        public readonly List<GuildMember> Members = new List<GuildMember>();
        public readonly List<GuildMember> Applicants = new List<GuildMember>();
        public readonly List<GuildLog> Log = new List<GuildLog>();
        public readonly List<GuildLot> Lots = new List<GuildLot>();
        public readonly List<GuildLot> Sold = new List<GuildLot>();
        public readonly List<GuildRedPacket> RedPackets = new List<GuildRedPacket>();
        public readonly List<long> Invited = new List<long>();   // the players its members invited

        public Guild(long id, string name, int mapId)
        {
            Id = id;
            Name = name;
            MapId = mapId;
            GuildLot.Stock(this);
        }

        public GuildMember Master
        {
            get { return Members.Find(m => m.Position == POS_MASTER); }
        }

        public GuildMember Member(long id)
        {
            return Members.Find(m => m.Id == id);
        }

        public void AddLog(byte type, string who, string by, int count, int position)
        {
            Log.Add(new GuildLog { Type = type, Who = who, By = by, Count = count, Position = (byte)position });
        }

        /// <summary>The member cap: config.csv type 36 (base, per level), as the client counts it.</summary>
        public int MemberCap()
        {
            foreach (string[] row in Tables.Rows("config.csv"))
            {
                if (Tables.Int(row, 0) == 36)
                {
                    return Tables.Int(row, 3) + Level * Tables.Int(row, 4);
                }
            }
            return 0;
        }
    }

    public partial class Server
    {
        /// <summary>The world's guilds: one anyone may join, one that asks for approval (found by
        /// name), one for high levels; the players without a guild, who apply to a guild that is
        /// founded.</summary>
        public readonly List<Guild> Guilds = StartGuilds();
        public readonly List<GuildMember> Guildless = new List<GuildMember>
        {
            new GuildMember(20011, "Zhao Yun", 32, 3),
            new GuildMember(20012, "Ma Chao", 28, 0),
            new GuildMember(20013, "Huang Zhong", 35, 2),
            new GuildMember(20014, "Wei Yan", 30, 1),
        };
        public long NextGuildId = 7101;

        static List<Guild> StartGuilds()
        {
            // nCorpsMapID: the guild grounds' map (map.csv, type 3).
            Guild wolves = new Guild(7001, "Wolves", 5001) { Level = 2, Exp = 120, Notice = "All welcome" };
            // Wolves' leader is away for days: its members may impeach him.
            wolves.Members.Add(new GuildMember(20001, "Liu Bei", 45, 5) { Position = Guild.POS_MASTER, Donate = 300, Time = Player.UnixNow() - 8 * 86400 });
            wolves.Members.Add(new GuildMember(20002, "Guan Yu", 40, 2) { Position = Guild.POS_DEPUTY, Donate = 200, BossDamage = 23000 });
            wolves.Members.Add(new GuildMember(20003, "Zhang Fei", 38, 1) { Donate = 150, BossDamage = 15000 });
            wolves.BossLife = 62000;
            wolves.AddLog(Guild.LOG_JOIN, "Guan Yu", "", 0, 0);
            wolves.AddLog(Guild.LOG_DONATE, "Zhang Fei", "", 150, 0);
            // Two red packets: Guan Yu's with shares left, Zhang Fei's all taken.
            wolves.RedPackets.Add(new GuildRedPacket { Id = 70011, Dict = 1, Gold = 100, Shares = 4, Sender = "Guan Yu" });
            GuildRedPacket gone = new GuildRedPacket { Id = 70012, Dict = 2, Multiply = 1, Gold = 60, Shares = 2, Sender = "Zhang Fei" };
            gone.Taken.Add(new KeyValuePair<string, int>("Liu Bei", 30));
            gone.Taken.Add(new KeyValuePair<string, int>("Guan Yu", 30));
            wolves.RedPackets.Add(gone);
            Guild dragons = new Guild(7003, "Dragons", 5001) { Level = 3, Exp = 900, NeedLevel = 40, Notice = "Veterans only" };
            dragons.Members.Add(new GuildMember(20006, "Cao Cao", 50, 6) { Position = Guild.POS_MASTER, Donate = 500, Online = true });
            Guild tigers = new Guild(7002, "Tigers", 5002) { Level = 1, Exp = 40, JoinType = Guild.JOIN_APPROVAL, NeedLevel = 20, Notice = "Approval needed" };
            tigers.Members.Add(new GuildMember(20015, "Sun Quan", 42, 4) { Position = Guild.POS_MASTER, Donate = 250, Online = true });
            tigers.Members.Add(new GuildMember(20005, "Zhou Yu", 39, 1) { Donate = 120 });
            return new List<Guild> { wolves, tigers, dragons };
        }

        public Guild FindGuild(long id)
        {
            return Guilds.Find(g => g.Id == id);
        }

        /// <summary>An account is online in his guild while his session is the one logged in: p logs in
        /// (null: that session ended); a mark that changes takes its time (his login or logout).</summary>
        public void MarkGuildOnline(Player p)
        {
            foreach (Guild g in Guilds)
                foreach (GuildMember m in g.Members)
                    if (Role(m.Id) != null && m.Online != (p != null && m.Id == p.Id))
                    {
                        m.Online = !m.Online;
                        m.Time = Player.UnixNow();
                    }
        }

        /// <summary>The role of the account whose player id is given, or null (another player).</summary>
        public Player Role(long id)
        {
            return Roles().Find(p => p.Id == id);
        }

        /// <summary>A guild member's (or applicant's) force: an account's, his heroes' (Player.Power),
        /// whoever is logged in; another player's, his own.</summary>
        public int MemberForce(GuildMember m)
        {
            Player role = Role(m.Id);
            return role != null ? role.Power : m.Force;
        }

        /// <summary>A guild's power: its members' forces (MemberForce), as the guilds' board and a siege
        /// declaration count it.</summary>
        public int GuildPower(Guild g)
        {
            int sum = 0;
            foreach (GuildMember m in g.Members)
                sum += MemberForce(m);
            return sum;
        }
    }

    public partial class Player
    {
        /// <summary>The player's guild (0: none), the time he last left one, his guild points (50
        /// earned before), his donations and guild gift draws today.</summary>
        public long CorpsId;
        public int LeaveCorpsTime;
        public int CorpsDonate = 50;
        public int CorpsDonateTimes;
        public int CorpsGiftDraws;
        /// <summary>The red packets the player holds to send to his guild (dict_red_bag.csv's kind).</summary>
        public readonly List<GuildRedPacket> RedPackets = new List<GuildRedPacket>
        {
            new GuildRedPacket { Id = 80001, Dict = 1 },
        };
        /// <summary>The guilds whose leaders invited the player (until he joins one).</summary>
        public readonly List<long> GuildInvites = new List<long>();
        /// <summary>The guild tasks done today.</summary>
        public int GuildTasksDone;
        /// <summary>What the player's gold inspiration adds to his attack on the guild boss (percent).</summary>
        public int GuildBossInspire;
        /// <summary>When the player may fight the guild boss again (unix time; config.csv 906's cooldown).</summary>
        public int GuildBossCDEnd;
        /// <summary>When the player may fight the resource boss again (config.csv 908's cooldown),
        /// challenge a player again (909's), and the points his fights won (his resource-war log,
        /// 1482: the rival beaten, none for the boss).</summary>
        public int ResBossCDEnd;
        public int ResUserCDEnd;
        public readonly List<KeyValuePair<string, int>> ResBossPoints = new List<KeyValuePair<string, int>>();
        /// <summary>The resource-war points of the players of other guilds the player may challenge
        /// (the arena's rivals, by id).</summary>
        public readonly Dictionary<long, int> ResRivalPoints = new Dictionary<long, int> { { 30004, 300 }, { 30003, 200 } };
    }

    public partial class GameSession
    {
        public const short GUILD_MSG_QUERY = 1436;
        public const short GUILD_MSG_OPT = 1437;
        public const short GUILD_MSG_APPLY_OPT = 1438;
        public const short GUILD_MSG_DETAIL = 1439;
        public const short GUILD_MSG_QUERY_APPLY = 1459;
        public const short GUILD_MSG_QUERY_LOG = 1460;
        public const short GUILD_MSG_FUN_USERS = 1451;
        const byte GUILD_FUN_DONATION = 35;     // E_USE_FUN_TYPE.E_FUN_CORP_DONATION
        const short GUILD_ATTRIB_CORPSDONATE = 0x4;     // PLAYER_INFO_CHANGE_TYPE: the player's guild points (added)

        // stCorpsOpt.OPERATE.
        const byte GUILD_OPT_ADD = 1;
        const byte GUILD_OPT_NAME_LENGTH = 2;
        const byte GUILD_OPT_NAME_ILLEGAL = 3;
        const byte GUILD_OPT_NAME_REPEAT = 4;
        const byte GUILD_OPT_TRANSFER = 5;
        const byte GUILD_OPT_DEL = 6;
        const byte GUILD_OPT_NOTICE_LENGTH = 8;
        const byte GUILD_OPT_MODIFY_SET = 10;
        const byte GUILD_OPT_FIRE_COST_EMONEY = 12;
        const byte GUILD_OPT_FIRE_ADD = 13;
        const byte GUILD_OPT_RENAME = 14;

        // stCorpsApplyOpt.OPERATE.
        const byte GUILD_APPLY_JOIN = 1;
        const byte GUILD_APPLY_OUT_NUM = 2;
        const byte GUILD_APPLY_CANCEL = 3;
        const byte GUILD_APPLY_PASS = 4;
        const byte GUILD_APPLY_HAS_TOP = 5;
        const byte GUILD_APPLY_PASS_TO_TARGET = 6;
        const byte GUILD_APPLY_REFUSE = 7;
        const byte GUILD_APPLY_CHANGE = 9;
        const byte GUILD_QUIT = 10;
        const byte GUILD_DRIVE_OUT = 11;
        const byte GUILD_MEMBER_CHANGE = 13;
        const byte GUILD_POSITION_UP = 14;
        const byte GUILD_POSITION_DOWN = 15;
        const byte GUILD_JOIN_ONE_KEY = 16;
        const byte GUILD_JOIN_ONE_KEY_FAIL = 17;
        const byte GUILD_ADD_DONATE = 18;
        const byte GUILD_INVITE = 26;
        const byte GUILD_INVITE_REPLY = 27;
        const byte GUILD_DELATE = 28;
        const byte GUILD_DELATE_CANCEL = 29;

        // Sizes of the guild messages' fixed strings (the client's CMsgCorpsOpt / parseCorps*).
        const int GUILD_NOTICE_SIZE = 256;
        // Members a 1439 reply carries (the client's buffer takes 1024 bytes a message).
        const int GUILD_MEMBERS_A_PAGE = 8;

        Guild MyGuild()
        {
            return m_server.FindGuild(m_server.Player.CorpsId);
        }

        GuildMember Me(Guild g)
        {
            return g == null ? null : g.Member(m_server.Player.Id);
        }

        static string FixedStr(MsgReader r, int size)
        {
            byte[] bytes = new byte[size];
            for (int i = 0; i < size; i++)
            {
                bytes[i] = r.Byte();
            }
            int n = Array.IndexOf(bytes, (byte)0);
            return Encoding.UTF8.GetString(bytes, 0, n < 0 ? size : n);
        }

        // --- 1436: the list, or the guilds whose name holds the key, one a message --------------
        // CMsgQueryCorps: n64 corpsID, key[16]. stCorps: n64 id, name[16], int leave time, int count,
        // byte end flag, count x stCorpInfoSub.
        [Handles(GUILD_MSG_QUERY)]
        void OnGuildQuery(MsgReader r)
        {
            s_guildSession = this;
            r.Int64();
            string key = FixedStr(r, NameSize).Trim();
            Player p = m_server.Player;
            List<Guild> found = m_server.Guilds.FindAll(g => key.Length == 0 || g.Name.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0);
            if (found.Count == 0)
            {
                Send(GUILD_MSG_QUERY, new MsgWriter().Int64(0).Fixed("", NameSize).Int(p.LeaveCorpsTime).Int(0).Byte(1));
                return;
            }
            for (int i = 0; i < found.Count; i++)
            {
                Guild g = found[i];
                MsgWriter w = new MsgWriter().Int64(0).Fixed("", NameSize).Int(p.LeaveCorpsTime).Int(1).Byte(i == found.Count - 1 ? 1 : 0);
                w.Int64(g.Id).Int(g.Members.Count).Int(g.Face).Int(g.Level).Int(g.JoinType).Int(g.NeedForce).Int(g.NeedLevel).Int(GuildPlace(g));
                w.Fixed(g.Name, NameSize).Fixed(g.Master.Name, NameSize).Fixed(g.Notice, GUILD_NOTICE_SIZE);
                w.Byte(g.Applicants.Exists(a => a.Id == p.Id) ? 1 : 0).Int(g.MapId);
                Send(GUILD_MSG_QUERY, w);
            }
        }

        // --- 1439: a guild's details and members, in pages ------------------------------------------
        // CMsgQueryCorpsMemberDetail: byte op, n64 corpsID.
        [Handles(GUILD_MSG_DETAIL)]
        void OnGuildDetail(MsgReader r)
        {
            byte op = r.Byte();
            Guild g = m_server.FindGuild(r.Int64());
            if (g == null)
            {
                m_server.Log("tcp: guild detail of an unknown guild");
                return;
            }
            SendGuildDetail(op, g);
        }

        // stCorpDetailed: byte op, n64 id, face, level, join type, need force, need level, rank, exp,
        // donate, name[16], master[16], notice[256], int amount, byte count, members, int map,
        // int delate end, byte delate allowed, byte end flag.
        void SendGuildDetail(byte op, Guild g)
        {
            int pages = Math.Max(1, (g.Members.Count + GUILD_MEMBERS_A_PAGE - 1) / GUILD_MEMBERS_A_PAGE);
            int donate = 0;
            foreach (GuildMember m in g.Members)
            {
                donate += m.Donate;
            }
            bool delate = g.Members.Exists(m => m.Delate);
            // An impeachment is allowed while the leader is offline.
            bool allowed = !g.Master.Online;
            for (int page = 0; page < pages; page++)
            {
                List<GuildMember> part = g.Members.GetRange(page * GUILD_MEMBERS_A_PAGE, Math.Min(GUILD_MEMBERS_A_PAGE, g.Members.Count - page * GUILD_MEMBERS_A_PAGE));
                MsgWriter w = new MsgWriter().Byte(op).Int64(g.Id).Int(g.Face).Int(g.Level).Int(g.JoinType).Int(g.NeedForce).Int(g.NeedLevel).Int(GuildPlace(g)).Int(g.Exp).Int(donate);
                w.Fixed(g.Name, NameSize).Fixed(g.Master.Name, NameSize).Fixed(g.Notice, GUILD_NOTICE_SIZE);
                w.Int(g.Members.Count).Byte(part.Count);
                foreach (GuildMember m in part)
                {
                    w.Int64(m.Id).Fixed(m.Name, NameSize).Int(m.Face).Int(m.Level).Int(m.Position).Int(m.Donate);
                    w.Byte(m.Online ? 1 : 0).Int(m.Time).Int(m.Vip).Int(m_server.MemberForce(m)).Int(m.Delate ? 1 : 0).Int(m.Donate);
                }
                w.Int(g.MapId).Int(delate ? g.DelateEnd : 0).Byte(allowed ? 1 : 0).Byte(page == pages - 1 ? 1 : 0);
                Send(GUILD_MSG_DETAIL, w);
            }
        }

        // --- 1459: the applicants -------------------------------------------------------------------
        // stCorpsApplyDetail: n64 id, int count, byte end flag, count x (n64 user, face, level, time,
        // force, name[16]).
        [Handles(GUILD_MSG_QUERY_APPLY)]
        void OnGuildQueryApply(MsgReader r)
        {
            Guild g = m_server.FindGuild(r.Int64());
            List<GuildMember> list = g == null ? new List<GuildMember>() : g.Applicants;
            MsgWriter w = new MsgWriter().Int64(g == null ? 0 : g.Id).Int(list.Count).Byte(1);
            foreach (GuildMember a in list)
            {
                w.Int64(a.Id).Int(a.Face).Int(a.Level).Int(a.Time).Int(m_server.MemberForce(a)).Fixed(a.Name, NameSize);
            }
            Send(GUILD_MSG_QUERY_APPLY, w);
        }

        // --- 1460: the log, newest last -------------------------------------------------------------
        // stCorpsLog: n64 id, int count, byte end flag, count x (type, position, who[16], by[16],
        // count, time).
        [Handles(GUILD_MSG_QUERY_LOG)]
        void OnGuildQueryLog(MsgReader r)
        {
            Guild g = m_server.FindGuild(r.Int64());
            List<GuildLog> logs = g == null ? new List<GuildLog>() : g.Log;
            const int aPage = 20;
            int pages = Math.Max(1, (logs.Count + aPage - 1) / aPage);
            for (int page = 0; page < pages; page++)
            {
                List<GuildLog> part = logs.GetRange(page * aPage, Math.Min(aPage, logs.Count - page * aPage));
                MsgWriter w = new MsgWriter().Int64(g == null ? 0 : g.Id).Int(part.Count).Byte(page == pages - 1 ? 1 : 0);
                foreach (GuildLog l in part)
                {
                    w.Byte(l.Type).Byte(l.Position).Fixed(l.Who, NameSize).Fixed(l.By, NameSize).Int(l.Count).Int(l.Time);
                }
                Send(GUILD_MSG_QUERY_LOG, w);
            }
        }

        // --- 1437: the guild's own operations -------------------------------------------------------
        // CMsgCorpsOpt: byte op, n64 d1, n64 d2, int d3, int d4, name[16], notice[256]; stCorpsOpt the same.
        void SendGuildOpt(byte op, long d1, long d2, string name)
        {
            Send(GUILD_MSG_OPT, new MsgWriter().Byte(op).Int64(d1).Int64(d2).Int(0).Int(0).Fixed(name, NameSize).Fixed("", GUILD_NOTICE_SIZE));
        }

        [Handles(GUILD_MSG_OPT, GUILD_OPT_ADD)]
        void OnGuildCreate(MsgReader r)
        {
            r.Byte();
            long face = r.Int64();
            r.Int64();
            r.Int();
            r.Int();
            string name = FixedStr(r, NameSize).Trim();
            string notice = FixedStr(r, GUILD_NOTICE_SIZE);
            Player p = m_server.Player;
            if (p.CorpsId != 0 || name.Length == 0)
            {
                SendGuildOpt(GUILD_OPT_NAME_ILLEGAL, 0, 0, name);
                return;
            }
            if (m_server.Guilds.Exists(g => g.Name == name))
            {
                SendGuildOpt(GUILD_OPT_NAME_REPEAT, 0, 0, name);
                return;
            }
            int cost = 0;
            foreach (string[] row in Tables.Rows("config.csv"))
            {
                if (Tables.Int(row, 0) == 36)
                {
                    cost = Tables.Int(row, 1);
                }
            }
            // config.csv 36: the gold a guild costs (the client compares it with the player's gold).
            if (!ChangeEmoney(-cost))
            {
                SendGuildOpt(GUILD_OPT_NAME_LENGTH, 0, 0, name);
                return;
            }
            Guild guild = new Guild(m_server.NextGuildId++, name, 5001) { Face = (int)face, Notice = notice, JoinType = Guild.JOIN_APPROVAL };
            guild.Members.Add(new GuildMember(p.Id, p.Name, p.Level, p.Vip) { Position = Guild.POS_MASTER, Online = true, Time = Player.UnixNow() });
            // The players without a guild ask to join the new one.
            foreach (GuildMember free in m_server.Guildless)
            {
                guild.Applicants.Add(new GuildMember(free.Id, free.Name, free.Level, free.Vip) { Time = Player.UnixNow() });
            }
            guild.AddLog(Guild.LOG_JOIN, p.Name, "", 0, 0);
            m_server.Guilds.Add(guild);
            LeaveApplications(p.Id);
            p.CorpsId = guild.Id;
            SyncGuildTasks();
            SendGuildOpt(GUILD_OPT_ADD, face, guild.Id, name);
        }

        [Handles(GUILD_MSG_OPT, GUILD_OPT_TRANSFER)]
        void OnGuildTransfer(MsgReader r)
        {
            r.Byte();
            long to = r.Int64();
            Guild g = MyGuild();
            GuildMember me = Me(g);
            GuildMember target = g == null ? null : g.Member(to);
            if (me == null || me.Position != Guild.POS_MASTER || target == null || target == me)
            {
                m_server.Log("tcp: guild hand-over refused");
                return;
            }
            target.Position = Guild.POS_MASTER;
            me.Position = Guild.POS_NORMAL;
            g.AddLog(Guild.LOG_UP, target.Name, me.Name, 0, Guild.POS_MASTER);
            SendGuildOpt(GUILD_OPT_TRANSFER, to, 0, g.Name);
        }

        [Handles(GUILD_MSG_OPT, GUILD_OPT_DEL)]
        void OnGuildDisband(MsgReader r)
        {
            Guild g = MyGuild();
            GuildMember me = Me(g);
            // The client asks only when the leader is alone (corp_delete_error otherwise).
            if (me == null || me.Position != Guild.POS_MASTER || g.Members.Count > 1)
            {
                m_server.Log("tcp: guild disband refused");
                return;
            }
            m_server.Guilds.Remove(g);
            GwForgetGuild(g.Id);
            OutOfGuild(m_server.Player);
            SendGuildOpt(GUILD_OPT_DEL, g.Id, 0, g.Name);
        }

        [Handles(GUILD_MSG_OPT, GUILD_OPT_MODIFY_SET)]
        void OnGuildModify(MsgReader r)
        {
            r.Byte();
            long face = r.Int64();
            long joinType = r.Int64();
            int force = r.Int();
            int level = r.Int();
            FixedStr(r, NameSize);
            string notice = FixedStr(r, GUILD_NOTICE_SIZE);
            Guild g = MyGuild();
            GuildMember me = Me(g);
            if (me == null || me.Position == Guild.POS_NORMAL)
            {
                m_server.Log("tcp: guild settings refused");
                return;
            }
            g.Face = (int)face;
            g.JoinType = (int)joinType;
            g.NeedForce = force;
            g.NeedLevel = level;
            g.Notice = notice;
            SendGuildOpt(GUILD_OPT_MODIFY_SET, face, joinType, g.Name);
        }

        [Handles(GUILD_MSG_OPT, GUILD_OPT_RENAME)]
        void OnGuildRename(MsgReader r)
        {
            r.Byte();
            r.Int64();
            r.Int64();
            r.Int();
            r.Int();
            string name = FixedStr(r, NameSize).Trim();
            Guild g = MyGuild();
            GuildMember me = Me(g);
            if (me == null || me.Position != Guild.POS_MASTER || name.Length == 0)
            {
                SendGuildOpt(GUILD_OPT_NAME_ILLEGAL, 0, 0, name);
                return;
            }
            if (m_server.Guilds.Exists(o => o.Name == name))
            {
                SendGuildOpt(GUILD_OPT_NAME_REPEAT, 0, 0, name);
                return;
            }
            // config.csv 303: the gold a rename costs.
            string[] set = Tables.Rows("config.csv").Find(row => Tables.Int(row, 0) == 303);
            if (set != null && !ChangeEmoney(-Tables.Int(set, 2)))
            {
                m_server.Log("tcp: guild rename: not enough gold");
                return;
            }
            g.Name = name;
            SendGuildOpt(GUILD_OPT_RENAME, 0, 0, name);
        }

        // --- 1438: membership -----------------------------------------------------------------------
        // CMsgCorpsApplyOpt / stCorpsApplyOpt: byte op, n64 corpsID, n64 user.
        void SendGuildApply(byte op, long corpsId, long user)
        {
            Send(GUILD_MSG_APPLY_OPT, new MsgWriter().Byte(op).Int64(corpsId).Int64(user));
        }

        // The player's pending applications are dropped (he joined or founded a guild).
        void LeaveApplications(long user)
        {
            foreach (Guild g in m_server.Guilds)
            {
                g.Applicants.RemoveAll(a => a.Id == user);
            }
        }

        // The player enters guild g: a free guild takes him at once; an approval guild keeps the
        // application (its leader, another player, decides later).
        void JoinGuild(Guild g, byte op)
        {
            Player p = m_server.Player;
            LeaveApplications(p.Id);
            g.Members.Add(new GuildMember(p.Id, p.Name, p.Level, p.Vip) { Online = true, Time = Player.UnixNow() });
            g.AddLog(Guild.LOG_JOIN, p.Name, "", 0, 0);
            p.CorpsId = g.Id;
            SyncGuildTasks();
            SendGuildApply(op, g.Id, p.Id);
        }

        [Handles(GUILD_MSG_APPLY_OPT, GUILD_APPLY_JOIN)]
        void OnGuildApply(MsgReader r)
        {
            r.Byte();
            Guild g = m_server.FindGuild(r.Int64());
            Player p = m_server.Player;
            if (p.CorpsId != 0)
            {
                SendGuildApply(GUILD_APPLY_HAS_TOP, g == null ? 0 : g.Id, p.Id);
                return;
            }
            if (g == null || g.Members.Count >= g.MemberCap())
            {
                SendGuildApply(GUILD_APPLY_OUT_NUM, g == null ? 0 : g.Id, p.Id);
                return;
            }
            if (g.JoinType != Guild.JOIN_APPROVAL)
            {
                JoinGuild(g, GUILD_APPLY_PASS_TO_TARGET);
                return;
            }
            if (!g.Applicants.Exists(a => a.Id == p.Id))
            {
                g.Applicants.Add(new GuildMember(p.Id, p.Name, p.Level, p.Vip) { Time = Player.UnixNow() });
            }
            SendGuildApply(GUILD_APPLY_JOIN, g.Id, p.Id);
        }

        [Handles(GUILD_MSG_APPLY_OPT, GUILD_APPLY_CANCEL)]
        void OnGuildApplyCancel(MsgReader r)
        {
            r.Byte();
            Guild g = m_server.FindGuild(r.Int64());
            if (g == null || g.Applicants.RemoveAll(a => a.Id == m_server.Player.Id) == 0)
            {
                m_server.Log("tcp: no application to cancel");
                return;
            }
            SendGuildApply(GUILD_APPLY_CANCEL, g.Id, m_server.Player.Id);
        }

        [Handles(GUILD_MSG_APPLY_OPT, GUILD_JOIN_ONE_KEY)]
        void OnGuildJoinOneKey(MsgReader r)
        {
            Player p = m_server.Player;
            Guild g = p.CorpsId != 0 ? null : m_server.Guilds.Find(o => o.JoinType != Guild.JOIN_APPROVAL && o.Members.Count < o.MemberCap() && p.Level >= o.NeedLevel);
            if (g == null)
            {
                SendGuildApply(GUILD_JOIN_ONE_KEY_FAIL, 0, p.Id);
                return;
            }
            JoinGuild(g, GUILD_JOIN_ONE_KEY);
        }

        // Approving or refusing an applicant: the leader or a deputy of the player's guild.
        [Handles(GUILD_MSG_APPLY_OPT, GUILD_APPLY_PASS)]
        [Handles(GUILD_MSG_APPLY_OPT, GUILD_APPLY_REFUSE)]
        void OnGuildVerify(MsgReader r)
        {
            byte op = r.Byte();
            r.Int64();
            long user = r.Int64();
            Guild g = MyGuild();
            GuildMember me = Me(g);
            GuildMember applicant = g == null ? null : g.Applicants.Find(a => a.Id == user);
            if (me == null || me.Position == Guild.POS_NORMAL || applicant == null)
            {
                m_server.Log("tcp: guild verify refused");
                return;
            }
            if (op == GUILD_APPLY_PASS && g.Members.Count >= g.MemberCap())
            {
                SendGuildApply(GUILD_APPLY_OUT_NUM, g.Id, user);
                return;
            }
            g.Applicants.Remove(applicant);
            // The applicants changed: the leader's client asks for them again.
            SendGuildApply(GUILD_APPLY_CHANGE, g.Id, user);
            if (op == GUILD_APPLY_PASS)
            {
                applicant.Time = Player.UnixNow();
                g.Members.Add(applicant);
                g.AddLog(Guild.LOG_JOIN, applicant.Name, me.Name, 0, 0);
                // The applicant left the guildless; the other guilds drop his applications.
                m_server.Guildless.RemoveAll(m => m.Id == user);
                foreach (Guild o in m_server.Guilds)
                {
                    o.Applicants.RemoveAll(a => a.Id == user);
                }
                // An account's role is in the guild as by his own join.
                Player role = m_server.Role(user);
                if (role != null)
                {
                    role.CorpsId = g.Id;
                    SyncGuildTasks(role);
                }
                SendGuildApply(GUILD_MEMBER_CHANGE, g.Id, user);
                return;
            }
            SendGuildApply(GUILD_APPLY_REFUSE, g.Id, user);
        }

        [Handles(GUILD_MSG_APPLY_OPT, GUILD_QUIT)]
        void OnGuildQuit(MsgReader r)
        {
            Guild g = MyGuild();
            GuildMember me = Me(g);
            // The leader hands over or disbands; he does not quit.
            if (me == null || me.Position == Guild.POS_MASTER)
            {
                m_server.Log("tcp: guild quit refused");
                return;
            }
            g.Members.Remove(me);
            g.AddLog(Guild.LOG_QUIT, me.Name, "", 0, 0);
            Player p = m_server.Player;
            OutOfGuild(p);
            SendGuildApply(GUILD_QUIT, g.Id, p.Id);
            // Out of the guild, its resource boss is none of his (status 0).
            OnResBossStatus(null);
        }

        // Kicking, promoting, demoting: the leader (a deputy may kick plain members).
        [Handles(GUILD_MSG_APPLY_OPT, GUILD_DRIVE_OUT)]
        [Handles(GUILD_MSG_APPLY_OPT, GUILD_POSITION_UP)]
        [Handles(GUILD_MSG_APPLY_OPT, GUILD_POSITION_DOWN)]
        void OnGuildRank(MsgReader r)
        {
            byte op = r.Byte();
            r.Int64();
            long user = r.Int64();
            Guild g = MyGuild();
            GuildMember me = Me(g);
            GuildMember target = g == null ? null : g.Member(user);
            bool allowed = me != null && target != null && target != me && target.Position != Guild.POS_MASTER
                && (me.Position == Guild.POS_MASTER || (op == GUILD_DRIVE_OUT && me.Position == Guild.POS_DEPUTY && target.Position == Guild.POS_NORMAL));
            if (!allowed)
            {
                m_server.Log("tcp: guild rank change " + op + " refused");
                return;
            }
            if (op == GUILD_DRIVE_OUT)
            {
                g.Members.Remove(target);
                g.AddLog(Guild.LOG_QUIT, target.Name, me.Name, 0, 0);
                target.Position = Guild.POS_NORMAL;
                // An account's role is out as by his own leave; another player joins the guildless.
                Player role = m_server.Role(user);
                if (role != null)
                {
                    OutOfGuild(role);
                }
                else
                {
                    m_server.Guildless.Add(target);
                }
            }
            else if (op == GUILD_POSITION_UP)
            {
                target.Position = Guild.POS_DEPUTY;
                g.AddLog(Guild.LOG_UP, target.Name, me.Name, 0, Guild.POS_DEPUTY);
            }
            else
            {
                target.Position = Guild.POS_NORMAL;
                g.AddLog(Guild.LOG_DOWN, target.Name, me.Name, 0, Guild.POS_NORMAL);
            }
            SendGuildApply(op, g.Id, user);
        }

        // Donating: corpsID is 1 (coins) or 2 (gold); config.csv type 122 gives the price and the
        // points, fun_config the uses a day (the client counts them).
        [Handles(GUILD_MSG_APPLY_OPT, GUILD_ADD_DONATE)]
        void OnGuildDonate(MsgReader r)
        {
            r.Byte();
            long type = r.Int64();
            Guild g = MyGuild();
            GuildMember me = Me(g);
            string[] set = Tables.Rows("config.csv").Find(row => Tables.Int(row, 0) == 122);
            if (me == null || set == null || (type != 1 && type != 2) || m_server.Player.CorpsDonateTimes >= DonationsADay())
            {
                m_server.Log("tcp: guild donation refused");
                return;
            }
            int score = Tables.Int(set, type == 1 ? 1 : 3);
            int price = Tables.Int(set, type == 1 ? 2 : 4);
            if (!(type == 1 ? ChangeMoney(-price) : ChangeEmoney(-price)))
            {
                m_server.Log("tcp: guild donation: not enough money");
                return;
            }
            Player p = m_server.Player;
            me.Donate += score;
            g.Exp += Tables.Int(set, 5);
            p.CorpsDonate += score;
            p.CorpsDonateTimes++;
            g.AddLog(Guild.LOG_DONATE, me.Name, "", score, 0);
            // stFunUsers: byte count, count x (byte use type, short times): the donations used today.
            Send(GUILD_MSG_FUN_USERS, new MsgWriter().Byte(1).Byte(GUILD_FUN_DONATION).Short(p.CorpsDonateTimes));
            SendAttrib(GUILD_ATTRIB_CORPSDONATE, score);
            SendGuildApply(GUILD_ADD_DONATE, type, p.Id);
        }

        // fun_config.csv: the donations a day at the player's VIP (3018 * 100 + VIP, else 3018).
        int DonationsADay()
        {
            string[] row = Tables.Rows("fun_config.csv").Find(o => Tables.Int(o, 0) == 301800 + m_server.Player.Vip)
                ?? Tables.Rows("fun_config.csv").Find(o => Tables.Int(o, 0) == 3018);
            return row == null ? 0 : Tables.Int(row, 4);
        }

        [Handles(GUILD_MSG_APPLY_OPT, GUILD_DELATE)]
        [Handles(GUILD_MSG_APPLY_OPT, GUILD_DELATE_CANCEL)]
        void OnGuildDelate(MsgReader r)
        {
            byte op = r.Byte();
            Guild g = MyGuild();
            GuildMember me = Me(g);
            if (me == null || me.Position == Guild.POS_MASTER || g.Master.Online)
            {
                m_server.Log("tcp: guild impeachment refused");
                return;
            }
            me.Delate = op == GUILD_DELATE;
            if (!g.Members.Exists(m => m.Delate))
            {
                g.DelateEnd = 0;
            }
            else if (g.DelateEnd == 0)
            {
                g.DelateEnd = Player.UnixNow() + 86400;
            }
            // The reply's corpsID carries the impeachment's end.
            SendGuildApply(op, g.DelateEnd, me.Id);
        }
        // --- 1478 / 1438 op27: invitations ---------------------------------------------------------
        public const short GUILD_MSG_INVITE = 1478;
        // The answers to the player's reply (corp_invite_reply_state_<n>): joined, the invitation no
        // longer stands, the guild is full, he is in a guild already.
        const long GUILD_INVITE_JOINED = 0;
        const long GUILD_INVITE_GONE = 1;
        const long GUILD_INVITE_FULL = 2;
        const long GUILD_INVITE_IN_GUILD = 3;

        // The session that last asked for the guild list (the one a leader's invitation reaches).
        static GameSession s_guildSession;

        /// <summary>The leader of guild `id` invites the player (another player's act: only a test
        /// calls this). The invitation is kept and pushed (stCorpsInvite: who[16], guild[16], n64 id,
        /// int emblem, int level). False without a session or such a guild.</summary>
        public static bool InviteToGuild(long id)
        {
            GameSession s = s_guildSession;
            Guild g = s == null ? null : s.m_server.FindGuild(id);
            if (g == null)
                return false;
            Player p = s.m_server.Player;
            lock (p)
            {
                if (!p.GuildInvites.Contains(id))
                    p.GuildInvites.Add(id);
                s.Send(GUILD_MSG_INVITE, new MsgWriter().Fixed(g.Master.Name, NameSize).Fixed(g.Name, NameSize).Int64(g.Id).Int(g.Face).Int(g.Level));
            }
            return true;
        }

        /// <summary>A member of the player's guild speaks on the guild's channel (another player's act:
        /// only a test calls this): the line goes to the player (stChatBroadcast, channel 2). False
        /// without a session or such a member.</summary>
        public static bool SayInGuild(string name, string text)
        {
            GameSession s = s_guildSession;
            GuildMember m = s == null ? null : s.Me(s.MyGuild()) == null ? null : s.MyGuild().Members.Find(x => x.Name == name);
            if (m == null)
                return false;
            lock (s.m_server.Player)
            {
                s.Send(MSG_CHATBROADCAST, ChatLine(CHAT_ARMY, m.Id, 0, m.Face, m.Level, m.Vip, m.Name, text));
            }
            return true;
        }

        // CMsgCorpsApplyOpt op27 {guild}: the player takes an invitation. Joined: corpsID 0, the
        // guild in the target field; else corpsID carries why not.
        [Handles(GUILD_MSG_APPLY_OPT, GUILD_INVITE_REPLY)]
        void OnGuildInviteReply(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            Player p = m_server.Player;
            Guild g = m_server.FindGuild(id);
            long answer = p.CorpsId != 0 ? GUILD_INVITE_IN_GUILD
                : g == null || !p.GuildInvites.Contains(id) ? GUILD_INVITE_GONE
                : g.Members.Count >= g.MemberCap() ? GUILD_INVITE_FULL : GUILD_INVITE_JOINED;
            if (answer != GUILD_INVITE_JOINED)
            {
                SendGuildApply(GUILD_INVITE_REPLY, answer, id);
                return;
            }
            LeaveApplications(p.Id);
            p.GuildInvites.Clear();
            g.Members.Add(new GuildMember(p.Id, p.Name, p.Level, p.Vip) { Online = true, Time = Player.UnixNow() });
            g.AddLog(Guild.LOG_JOIN, p.Name, g.Master.Name, 0, 0);
            p.CorpsId = g.Id;
            SyncGuildTasks();
            SendGuildApply(GUILD_INVITE_REPLY, GUILD_INVITE_JOINED, g.Id);
        }

        // --- 1401 type 20: the guild gift ------------------------------------------------------------
        // CMsgLuckyDrawOpt: int draw type (20, LUCKY_DRAW_TYPE_CORP), int 0. fun_config 3025 (a row a
        // VIP level, 3025 * 100 + VIP): the draws a day and the guild points one costs; the pool is
        // lucky_draw.csv's type 20. The reply as the shops' draws: type, 0, {draw id, byte 1, int num};
        // the points spent and the draws used today (stFunUsers, EDT_FunOpenCorpGift, on which the
        // gift page shows both) go first.
        const int GUILD_GIFT_DRAW = 20;
        const byte GUILD_FUN_GIFT = 83;

        [Handles(1401, GUILD_GIFT_DRAW)]
        void OnGuildGiftDraw(MsgReader r)
        {
            Player p = m_server.Player;
            string[] fun = Tables.Rows("fun_config.csv").Find(o => Tables.Int(o, 0) == 302500 + p.Vip)
                ?? Tables.Rows("fun_config.csv").Find(o => Tables.Int(o, 0) == 3025);
            List<string[]> pool = Tables.Rows("lucky_draw.csv").FindAll(o => Tables.Int(o, 1) == GUILD_GIFT_DRAW);
            if (Me(MyGuild()) == null || fun == null || pool.Count == 0 || p.CorpsGiftDraws >= Tables.Int(fun, 4) || p.CorpsDonate < Tables.Int(fun, 5))
            {
                m_server.Log("tcp: guild gift draw refused");
                return;
            }
            int fee = Tables.Int(fun, 5);
            p.CorpsDonate -= fee;
            p.CorpsGiftDraws++;
            string[] row = pool[new Random().Next(pool.Count)];
            int amount = Math.Max(1, Tables.Int(row, 4));
            ShopGive(Tables.Int(row, 3), amount);
            SendAttrib(GUILD_ATTRIB_CORPSDONATE, -fee);
            Send(GUILD_MSG_FUN_USERS, new MsgWriter().Byte(1).Byte(GUILD_FUN_GIFT).Short(p.CorpsGiftDraws));
            Send(1401, new MsgWriter().Int(GUILD_GIFT_DRAW).Int(0).Byte(1).Int(Tables.Int(row, 0)).Byte(1).Int(amount));
        }

        // A new day (GameSession.NewDay): the guild gift's draws and tasks start over; the client is told (stFunUsers).
        void NewDayOfGuild(Player p)
        {
            p.CorpsGiftDraws = p.GuildTasksDone = 0;
            Send(GUILD_MSG_FUN_USERS, new MsgWriter().Byte(1).Byte(GUILD_FUN_GIFT).Short(0));
            Send(GUILD_MSG_FUN_USERS, new MsgWriter().Byte(1).Byte(GUILD_FUN_TASK).Short(0));
        }

        // --- 1522-1525: red packets ----------------------------------------------------------------
        // CMsgRedBagOpt: byte act (0 mine, 1 the guild's, 2 send, 3 take a share, 4 who took what),
        // n64 packet, int rate, int shares. stRedPacket (1522): byte act, n64 packet, int, int.
        public const short GUILD_MSG_RED_BAG = 1522;
        public const short GUILD_MSG_RED_BAG_MINE = 1523;
        public const short GUILD_MSG_RED_BAG_CORPS = 1524;
        public const short GUILD_MSG_RED_BAG_SPLIT = 1525;
        const byte GUILD_RED_MINE = 0;
        const byte GUILD_RED_CORPS = 1;
        const byte GUILD_RED_SEND = 2;
        const byte GUILD_RED_TAKE = 3;
        const byte GUILD_RED_SPLIT = 4;

        // A packet's line (stRedPacketInofSub): n64 id, int end time, int gold left, sender[16],
        // byte rate, byte taken by the player, byte kind, byte tag.
        void WriteRedPacket(MsgWriter w, GuildRedPacket rp)
        {
            bool mine = rp.Taken.Exists(t => t.Key == m_server.Player.Name);
            w.Int64(rp.Id).Int(rp.Dead).Int(rp.Left()).Fixed(rp.Sender, NameSize).Byte(rp.Multiply).Byte(mine ? 1 : 0).Byte(rp.Dict).Byte(0);
        }

        // dict_red_bag.csv's row of a packet's kind (cost: its gold at rate x1; split_min, split_max).
        static string[] RedPacketKind(int dict)
        {
            return Tables.Rows("dict_red_bag.csv").Find(o => Tables.Int(o, 0) == dict);
        }

        // The player's own packets (stRedPacketMine): byte end, byte count, count x packet; one to
        // send shows its kind's gold, tag 0; one sent (it has a sender) its gold, rate and shares,
        // tag 1 (its button views who took what).
        [Handles(GUILD_MSG_RED_BAG, GUILD_RED_MINE)]
        void OnGuildRedPacketsMine(MsgReader r)
        {
            List<GuildRedPacket> mine = m_server.Player.RedPackets;
            MsgWriter w = new MsgWriter().Byte(1).Byte(mine.Count);
            foreach (GuildRedPacket rp in mine)
            {
                string[] kind = RedPacketKind(rp.Dict);
                bool sent = rp.Sender != null;
                w.Int64(rp.Id).Int(rp.Dead).Int(sent ? rp.Gold : kind == null ? 0 : Tables.Int(kind, 6)).Fixed(m_server.Player.Name, NameSize)
                    .Byte(sent ? rp.Multiply : 0).Byte(sent ? rp.Shares : 0).Byte(rp.Dict).Byte(sent ? 1 : 0);
            }
            Send(GUILD_MSG_RED_BAG_MINE, w);
        }

        // Sending one of his packets to his guild (act 2 {packet, rate - 1, shares}): the kind's gold
        // times the rate, the extra rates paid in gold; shares within the kind's split_min..max; it stays his, sent (once).
        [Handles(GUILD_MSG_RED_BAG, GUILD_RED_SEND)]
        void OnGuildRedPacketSend(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            int rate = r.Int();
            int shares = r.Int();
            Player p = m_server.Player;
            Guild g = MyGuild();
            GuildRedPacket rp = p.RedPackets.Find(o => o.Id == id);
            string[] kind = rp == null || rp.Sender != null ? null : RedPacketKind(rp.Dict);
            if (g == null || kind == null || rate < 0 || shares < Tables.Int(kind, 7) || shares > Tables.Int(kind, 8))
            {
                m_server.Log("tcp: red packet send refused");
                return;
            }
            if (!ChangeEmoney(-Tables.Int(kind, 6) * rate))
            {
                m_server.Log("tcp: red packet send: not enough gold");
                return;
            }
            rp.Multiply = rate;
            rp.Gold = Tables.Int(kind, 6) * (rate + 1);
            rp.Shares = shares;
            rp.Sender = p.Name;
            g.RedPackets.Add(rp);
            Send(GUILD_MSG_RED_BAG, new MsgWriter().Byte(GUILD_RED_SEND).Int64(id).Int(0).Int(0));
        }

        // stRedPacketCorps: guild name[16], byte end, byte count, count x packet.
        [Handles(GUILD_MSG_RED_BAG, GUILD_RED_CORPS)]
        void OnGuildRedPacketsCorps(MsgReader r)
        {
            Guild g = MyGuild();
            List<GuildRedPacket> list = g == null ? new List<GuildRedPacket>() : g.RedPackets;
            MsgWriter w = new MsgWriter().Fixed(g == null ? "" : g.Name, NameSize).Byte(1).Byte(list.Count);
            foreach (GuildRedPacket rp in list)
                WriteRedPacket(w, rp);
            Send(GUILD_MSG_RED_BAG_CORPS, w);
        }

        // A member takes a share of a packet of his guild: the gold left split evenly over the
        // shares left (the last takes the rest); once a player.
        [Handles(GUILD_MSG_RED_BAG, GUILD_RED_TAKE)]
        void OnGuildRedPacketTake(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            Guild g = MyGuild();
            GuildRedPacket rp = g == null ? null : g.RedPackets.Find(o => o.Id == id);
            Player p = m_server.Player;
            if (rp == null || rp.Taken.Count >= rp.Shares || rp.Taken.Exists(t => t.Key == p.Name))
            {
                m_server.Log("tcp: red packet share refused");
                return;
            }
            int share = rp.Left() / (rp.Shares - rp.Taken.Count);
            rp.Taken.Add(new KeyValuePair<string, int>(p.Name, share));
            ChangeEmoney(share);
            Send(GUILD_MSG_RED_BAG, new MsgWriter().Byte(GUILD_RED_TAKE).Int64(id).Int(share).Int(0));
        }

        // stRedPacketSplit: byte end, int gold, int gold left, byte shares, byte shares left, byte
        // count, count x (name[16], int gold).
        [Handles(GUILD_MSG_RED_BAG, GUILD_RED_SPLIT)]
        void OnGuildRedPacketSplit(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            Guild g = MyGuild();
            GuildRedPacket rp = g == null ? null : g.RedPackets.Find(o => o.Id == id);
            if (rp == null)
            {
                m_server.Log("tcp: red packet " + id + " not found");
                return;
            }
            MsgWriter w = new MsgWriter().Byte(1).Int(rp.Gold).Int(rp.Left()).Byte(rp.Shares).Byte(rp.Shares - rp.Taken.Count).Byte(rp.Taken.Count);
            foreach (KeyValuePair<string, int> t in rp.Taken)
                w.Fixed(t.Key, NameSize).Int(t.Value);
            Send(GUILD_MSG_RED_BAG_SPLIT, w);
        }

        // --- 1526: the guild's auction ---------------------------------------------------------------
        // CMsgCorpAuctionOpt: byte act (0 list, 1 buy out, 2 bid, 3 record), byte 0, n64 lot, int
        // price, int 0. stCorpAuction: byte act, byte result, n64 lot, int data, int data2.
        public const short GUILD_MSG_AUCTION = 1526;
        public const short GUILD_MSG_AUCTION_LOTS = 1527;
        public const short GUILD_MSG_AUCTION_LOG = 1528;
        const byte GUILD_AUCTION_LIST = 0;
        const byte GUILD_AUCTION_BUY_OUT = 1;
        const byte GUILD_AUCTION_BID = 2;
        const byte GUILD_AUCTION_RECORD = 3;
        // EFACorpsAuctionRes: done, over, gone, the price changed.
        const byte GUILD_AUCTION_OK = 0;
        const byte GUILD_AUCTION_GONE = 2;
        const byte GUILD_AUCTION_PRICE_CHANGED = 3;
        const int GUILD_AUCTION_LIMIT = 3;

        // stCorpAuctionItemList: byte end, int bonus, byte count, count x (n64 id, int item,
        // short count, int deadline, int price, int buy-out, byte mine, short limit, short bought).
        [Handles(GUILD_MSG_AUCTION, GUILD_AUCTION_LIST)]
        void OnGuildAuctionList(MsgReader r)
        {
            Guild g = MyGuild();
            List<GuildLot> lots = g == null ? new List<GuildLot>() : g.Lots;
            MsgWriter w = new MsgWriter().Byte(1).Int(0).Byte(lots.Count);
            foreach (GuildLot l in lots)
            {
                w.Int64(l.Id).Int(l.ItemType).Short(l.Count).Int(l.Deadline).Int(l.Price).Int(l.BuyOut);
                // The lots a player may win of this auction (the client refuses at its limit), and
                // the ones he won.
                w.Byte(l.Bidder == m_server.Player.Id ? 1 : 0).Short(GUILD_AUCTION_LIMIT).Short(g.Sold.Count);
            }
            Send(GUILD_MSG_AUCTION_LOTS, w);
        }

        [Handles(GUILD_MSG_AUCTION, GUILD_AUCTION_BUY_OUT)]
        [Handles(GUILD_MSG_AUCTION, GUILD_AUCTION_BID)]
        void OnGuildAuctionBid(MsgReader r)
        {
            byte act = r.Byte();
            r.Byte();
            long id = r.Int64();
            int price = r.Int();
            Guild g = MyGuild();
            GuildLot lot = g == null ? null : g.Lots.Find(l => l.Id == id);
            MsgWriter w = new MsgWriter().Byte(act);
            if (lot == null)
            {
                Send(GUILD_MSG_AUCTION, w.Byte(GUILD_AUCTION_GONE).Int64(id).Int(0).Int(0));
                return;
            }
            if (act == GUILD_AUCTION_BID && price != lot.Price)
            {
                Send(GUILD_MSG_AUCTION, w.Byte(GUILD_AUCTION_PRICE_CHANGED).Int64(id).Int(lot.Price).Int(0));
                return;
            }
            int cost = act == GUILD_AUCTION_BID ? lot.Price : lot.BuyOut;
            if (!ChangeEmoney(-cost))
            {
                m_server.Log("tcp: guild auction: not enough gold");
                return;
            }
            if (act == GUILD_AUCTION_BID)
            {
                // The bid holds the lot at that price; the next bid must give more.
                lot.Bidder = m_server.Player.Id;
                lot.Price = lot.NextPrice();
                Send(GUILD_MSG_AUCTION, w.Byte(GUILD_AUCTION_OK).Int64(id).Int(lot.Price).Int(0));
                return;
            }
            g.Lots.Remove(lot);
            lot.Price = cost;
            lot.Time = Player.UnixNow();
            g.Sold.Add(lot);
            Send(GUILD_MSG_AUCTION, w.Byte(GUILD_AUCTION_OK).Int64(id).Int(0).Int(0));
        }

        // stCorpAuctionLog: byte end, byte count, count x (int item, short count, int price, int time).
        [Handles(GUILD_MSG_AUCTION, GUILD_AUCTION_RECORD)]
        void OnGuildAuctionRecord(MsgReader r)
        {
            Guild g = MyGuild();
            List<GuildLot> sold = g == null ? new List<GuildLot>() : g.Sold;
            MsgWriter w = new MsgWriter().Byte(1).Byte(sold.Count);
            foreach (GuildLot l in sold)
            {
                w.Int(l.ItemType).Short(l.Count).Int(l.Price).Int(l.Time);
            }
            Send(GUILD_MSG_AUCTION_LOG, w);
        }
        // --- 1437 12/13: the bonfire's bonus on the grounds ---------------------------------------
        // config.csv 293: the bonus a purchase adds, its gold, the bonus's cap.
        [Handles(GUILD_MSG_OPT, GUILD_OPT_FIRE_COST_EMONEY)]
        void OnGuildBuyFireBuff(MsgReader r)
        {
            Guild g = MyGuild();
            string[] set = Tables.Rows("config.csv").Find(row => Tables.Int(row, 0) == 293);
            if (Me(g) == null || set == null || g.FireBuff + Tables.Int(set, 1) > Tables.Int(set, 3))
            {
                m_server.Log("tcp: bonfire bonus refused");
                return;
            }
            if (!ChangeEmoney(-Tables.Int(set, 2)))
            {
                m_server.Log("tcp: bonfire bonus: not enough gold");
                return;
            }
            g.FireBuff += Tables.Int(set, 1);
            SendGuildOpt(GUILD_OPT_FIRE_COST_EMONEY, 0, 0, g.Name);
        }

        [Handles(GUILD_MSG_OPT, GUILD_OPT_FIRE_ADD)]
        void OnGuildQueryFireBuff(MsgReader r)
        {
            Guild g = MyGuild();
            SendGuildOpt(GUILD_OPT_FIRE_ADD, g == null ? 0 : g.FireBuff, 0, g == null ? "" : g.Name);
        }
    
        // --- guild tasks (task_template.csv type 6) -------------------------------------------------
        const int TASK_TYPE_GUILD = 6;
        const byte TASK_GUILD_QUICK = 11;                // TaskOptType.CompleteSingleCorpTaskOneKey
        const byte GUILD_FUN_TASK = 13;                  // FUN_USER_TYPE_CORPS_TASK_TIMES
        const int CONFIG_GUILD_TASK = 75;                // config.csv: data1 a quick completion's gold, data3 tasks a day

        // An account's role out of his guild (left, disbanded or kicked): no guild, no guild task, the
        // time he left.
        void OutOfGuild(Player p)
        {
            p.CorpsId = 0;
            SyncGuildTasks(p);
            p.LeaveCorpsTime = Player.UnixNow();
        }

        // A member (the session's player, or the role given) holds one guild task (the templates in
        // turn) while today's tasks are not all done; out of a guild he holds none.
        void SyncGuildTasks(Player p = null)
        {
            p = p ?? m_server.Player;
            p.Tasks.RemoveAll(t => TaskType(t) == TASK_TYPE_GUILD && (p.CorpsId == 0 || t.Complete != 0));
            string[] set = Tables.Row("config.csv", CONFIG_GUILD_TASK);
            List<string[]> templates = Tables.Rows("task_template.csv").FindAll(o => Tables.Int(o, 1) == TASK_TYPE_GUILD);
            if (p.CorpsId != 0 && set != null && templates.Count > 0 && p.GuildTasksDone < Tables.Int(set, 3)
                && !p.Tasks.Exists(t => TaskType(t) == TASK_TYPE_GUILD))
            {
                p.Tasks.Add(new TaskRecord { Id = p.NextTaskId++, Template = Tables.Int(templates[p.GuildTasksDone % templates.Count], 0) });
            }
        }

        // CMsgTaskOpt op 11: byte op, long task. A member finishes his guild task at once for
        // config.csv 75's gold: its reward (award_config.csv type 5) is his, today's count grows
        // (stFunUsers) and the next task follows (the guild tasks' list).
        [Handles(MSG_TASK_OPT, TASK_GUILD_QUICK)]
        void OnGuildTaskQuick(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            Player p = m_server.Player;
            TaskRecord t = FindTask(id);
            string[] set = Tables.Row("config.csv", CONFIG_GUILD_TASK);
            if (t == null || TaskType(t) != TASK_TYPE_GUILD || t.Complete != 0 || p.CorpsId == 0 || set == null)
            {
                SendTaskOpt(TASK_NOT_FOUND, id);
                return;
            }
            if (!ChangeEmoney(-Tables.Int(set, 1)))
            {
                m_server.Log("tcp: guild task: not enough gold");
                return;
            }
            t.Data1 = Math.Max(t.Data1, 1);
            t.Complete = 1;
            GiveAward(AWARD_TASK, t.Template, 0);
            SendTaskOpt(TASK_GUILD_QUICK, id, t);
            GuildTaskDone();
            SendTaskList(TASK_TYPE_GUILD);
        }

        // A guild task done (at once, or its fight won and handed in, 1418 op 1): today's count
        // grows (stFunUsers) and the next task follows.
        void GuildTaskDone()
        {
            Send(GUILD_MSG_FUN_USERS, new MsgWriter().Byte(1).Byte(GUILD_FUN_TASK).Short(++m_server.Player.GuildTasksDone));
            SyncGuildTasks();
        }
    
        // --- the guild boss (1056 CMsgCorpBossOpt: byte op, int d1, int d2, int d3) ----------------
        // stCorpBossOpt: byte op, int d1..d5. The boss of config.csv 259 (data1 its duplicate, data2
        // its life) stands in the guild's grounds at config.csv 260 while the guild has hurt it less
        // than its life; 257: data2 the gold an inspiration costs, data3 the VIP it asks, data5 what
        // it adds (tenths of a percent); 258: data2 the most inspiration.
        public const short GUILD_MSG_BOSS = 1056;
        public const short GUILD_MSG_BOSS_DAMAGE = 1057;
        public const short GUILD_MSG_BOSS_OVER = 1058;
        const byte BOSS_INFO = 1, BOSS_STATUS = 2, BOSS_DAMAGE = 3, BOSS_INSPIRE = 6, BOSS_QUERY_INSPIRE = 7, BOSS_DIE = 8, BOSS_INSPIRE_FAIL = 9;
        const int CONFIG_BOSS_INSPIRE = 257, CONFIG_BOSS_SET = 258, CONFIG_BOSS = 259, CONFIG_BOSS_POS = 260;

        static int ConfigData(int type, int data)
        {
            string[] row = Tables.Row("config.csv", type);
            return row == null ? 0 : Tables.Int(row, data);
        }

        void SendBoss(byte op, int d1, int d2, int d3, int d4, int d5)
        {
            Send(GUILD_MSG_BOSS, new MsgWriter().Byte(op).Int(d1).Int(d2).Int(d3).Int(d4).Int(d5));
        }

        // Op 1: where the boss stands, its full life, its duplicate.
        [Handles(GUILD_MSG_BOSS, BOSS_INFO)]
        void OnGuildBossInfo(MsgReader r)
        {
            if (MyGuild() == null)
            {
                return;
            }
            SendBoss(BOSS_INFO, ConfigData(CONFIG_BOSS_POS, 1), ConfigData(CONFIG_BOSS_POS, 2), ConfigData(CONFIG_BOSS_POS, 3),
                ConfigData(CONFIG_BOSS, 2), ConfigData(CONFIG_BOSS, 1));
        }

        // Op 2: the boss's status (1 up, 2 killed, 0 a player in no guild), life left, full life,
        // duplicate, 0 (the player may join).
        [Handles(GUILD_MSG_BOSS, BOSS_STATUS)]
        void OnGuildBossStatus(MsgReader r)
        {
            Guild g = MyGuild();
            int max = ConfigData(CONFIG_BOSS, 2);
            int life = g == null ? 0 : g.BossLife < 0 ? max : g.BossLife;
            SendBoss(BOSS_STATUS, g == null ? 0 : life > 0 ? 1 : 2, life, max, ConfigData(CONFIG_BOSS, 1), 0);
        }

        // Op 3: the members who hurt the boss, by damage (1057: byte count, count x (int rank, int
        // damage, n64 user, name)).
        [Handles(GUILD_MSG_BOSS, BOSS_DAMAGE)]
        void OnGuildBossDamage(MsgReader r)
        {
            Guild g = MyGuild();
            List<GuildMember> list = g == null ? new List<GuildMember>() : g.Members.FindAll(m => m.BossDamage > 0);
            list.Sort((a, b) => b.BossDamage.CompareTo(a.BossDamage));
            MsgWriter w = new MsgWriter().Byte(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                w.Int(i + 1).Int(list[i].BossDamage).Int64(list[i].Id).Fixed(list[i].Name, NameSize);
            }
            Send(GUILD_MSG_BOSS_DAMAGE, w);
        }

        // Op 7: the player's inspiration.
        [Handles(GUILD_MSG_BOSS, BOSS_QUERY_INSPIRE)]
        void OnGuildBossQueryInspire(MsgReader r)
        {
            SendBoss(BOSS_QUERY_INSPIRE, m_server.Player.GuildBossInspire, 0, 0, 0, 0);
        }

        // Op 6: an inspiration for gold while the boss is up, at the VIP it asks, up to the most.
        [Handles(GUILD_MSG_BOSS, BOSS_INSPIRE)]
        void OnGuildBossInspire(MsgReader r)
        {
            Player p = m_server.Player;
            Guild g = MyGuild();
            if (g == null || g.BossLife == 0 || p.Vip < ConfigData(CONFIG_BOSS_INSPIRE, 3)
                || p.GuildBossInspire >= ConfigData(CONFIG_BOSS_SET, 2) || !ChangeEmoney(-ConfigData(CONFIG_BOSS_INSPIRE, 2)))
            {
                SendBoss(BOSS_INSPIRE_FAIL, p.GuildBossInspire, 0, 0, 0, 0);
                return;
            }
            p.GuildBossInspire = Math.Min(ConfigData(CONFIG_BOSS_SET, 2), p.GuildBossInspire + ConfigData(CONFIG_BOSS_INSPIRE, 5) / 10);
            SendBoss(BOSS_INSPIRE, p.GuildBossInspire, 0, 0, 0, 0);
        }
    
        // Op 4: a member fights the boss while it is up and his cooldown is over, with his stages'
        // line-up (establish type 1) against the boss at the life it has left (config.csv 259's
        // duplicate, duplicate_type.csv: type 24, the guild boss's fight, 20 s). Refused: not answered.
        const byte BOSS_FIGHT = 4;
        const int CONFIG_CD_BOSS = 906;

        [Handles(GUILD_MSG_BOSS, BOSS_FIGHT)]
        void OnGuildBossFight(MsgReader r)
        {
            Guild g = MyGuild();
            int max = ConfigData(CONFIG_BOSS, 2);
            StartBossBattle(ConfigData(CONFIG_BOSS, 1), g == null ? 0 : g.BossLife < 0 ? max : g.BossLife, m_server.Player.GuildBossCDEnd, "guild boss", "Dong Zhuo");
        }

        // A member's fight against one of the guild's bosses at the life it has left, with his
        // stages' line-up; refused (not answered) while the boss is down, his cooldown runs or he
        // has no line-up.
        void StartBossBattle(int duplicateId, int life, int cdEnd, string what, string name)
        {
            Battle b = new Battle { DuplicateId = duplicateId, Type = 0 };
            b.Own.AddRange(StageFighters(m_server.Player));
            if (life <= 0 || cdEnd > Player.UnixNow() || b.Own.Count == 0)
            {
                m_server.Log("tcp: " + what + " fight refused");
                return;
            }
            b.Enemy.Add(new Fighter { Id = b.DuplicateId * 10L + 1, TypeId = 104010, Level = 40, Life = life, Attack = 300, Defend = 50 });
            StartStageBattle(b, name);
        }

        // The heroes' damage in a boss fight (a heal counts none), at most the boss's life left.
        static int BossDamageDone(Battle b, int life)
        {
            int total = 0;
            foreach (int d in b.Damage.Values)
                total += Math.Max(d, 0);
            return Math.Min(total, life);
        }

        // The fight's end, won or lost: the heroes' damage hurts the boss (at most its life left)
        // and counts as the member's today; the cooldown starts; 1058 tells the heroes' damage and
        // his damage today before the result (no award: the fight wins nothing itself).
        void EndGuildBossFight(Battle b)
        {
            Player p = m_server.Player;
            Guild g = MyGuild();
            GuildMember me = Me(g);
            if (me == null)
                return;
            int max = ConfigData(CONFIG_BOSS, 2);
            int life = g.BossLife < 0 ? max : g.BossLife;
            int total = BossDamageDone(b, life);
            g.BossLife = life - total;
            me.BossDamage += total;
            p.GuildBossCDEnd = Player.UnixNow() + ConfigData(CONFIG_CD_BOSS, 1);
            MsgWriter w = new MsgWriter().Int(me.BossDamage).Byte(b.Damage.Count);
            foreach (KeyValuePair<long, int> d in b.Damage)
                w.Int64(d.Key).Int(Math.Max(d.Value, 0));
            Send(GUILD_MSG_BOSS_OVER, w);
            if (g.BossLife == 0)
                SendBoss(BOSS_DIE, 0, 0, 0, 0, 0);
        }

        // 1019 op 1: the cooldowns asked for (CMsgUserCDTimeOpt: byte op, byte n, n x {int type,
        // int time, byte flag}); the reply the same, with the seconds left. The guild boss's (906)
        // and the resource boss's (908; 909, the fights on players) are
        // answered, the city tasks' refresh (904, Tasks.cs), and the world boss's (903), the world monsters' (907) by CityWorld.cs; other
        // types are not this stand-in's.
        [Handles(MSG_USER_CD_TIME_OPT, 1)]
        void OnQueryCD(MsgReader r)
        {
            r.Byte();
            int n = r.Byte();
            List<int> types = new List<int>();
            for (int i = 0; i < n; i++)
            {
                int type = r.Int();
                r.Int();
                r.Byte();
                if (type == CONFIG_CD_BOSS || type == CONFIG_CD_RES_BOSS || type == CONFIG_CD_RES_USER || type == CD_WORLD_BOSS || type == CD_CITY_TASK_REFRESH)
                    types.Add(type);
                else if (!AnswerWorldMonsterCD(type, 1))
                    m_server.Log("tcp: cooldown " + type + " not answered");
            }
            if (types.Count == 0)
                return;
            MsgWriter w = new MsgWriter().Byte(1).Byte(types.Count);
            foreach (int type in types)
                w.Int(type).Int(Math.Max((type == CONFIG_CD_BOSS ? m_server.Player.GuildBossCDEnd : type == CONFIG_CD_RES_BOSS ? m_server.Player.ResBossCDEnd
                    : type == CONFIG_CD_RES_USER ? m_server.Player.ResUserCDEnd : type == CD_WORLD_BOSS ? m_server.Player.BossCDEnd : type == CD_CITY_TASK_REFRESH ? m_server.Player.CityTaskRefreshCDEnd : 0) - Player.UnixNow(), 0)).Byte(0);
            Send(MSG_USER_CD_TIME_OPT, w);
        }
    
        // --- a member invites another player (1438 op 26 {corpsID: the player}) ----------------------
        // The reply's n64CorpsID is how it went (string.csv corp_invite_member_state_<n>): 0 sent,
        // 1 he is in a guild, 2 the guild invited him already, 3 no such player or he is offline.
        const int INVITE_SENT = 0, INVITE_IN_GUILD = 1, INVITE_AGAIN = 2, INVITE_NOT_FOUND = 3;

        [Handles(GUILD_MSG_APPLY_OPT, GUILD_INVITE)]
        void OnGuildInvite(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            Guild g = MyGuild();
            if (Me(g) == null)
            {
                m_server.Log("tcp: guild invitation from outside a guild refused");
                return;
            }
            OtherPlayer o = m_server.FindOther(id);
            int state = INVITE_SENT;
            if (o == null || !o.Online)
                state = INVITE_NOT_FOUND;
            else if (m_server.Guilds.Exists(x => x.Member(id) != null))
                state = INVITE_IN_GUILD;
            else if (g.Invited.Contains(id))
                state = INVITE_AGAIN;
            else
                g.Invited.Add(id);
            SendGuildApply(GUILD_INVITE, state, id);
        }

        // --- the resource boss (1481 CMsgCorpsResourceOpt: byte op, n64 user) ---------------------
        // stCorpsResourceOpt: byte op, n64 d1, int d2..d5. The boss of config.csv 2102 (data1 its
        // duplicate) stands in the world at (-3, 8) for every guild while the guild has hurt it less
        // than its life (the stand-in's: 1000).
        public const short GUILD_MSG_RES = 1481;
        public const short GUILD_MSG_RES_USER_LOG = 1482;
        public const short GUILD_MSG_RES_CORPS_LOG = 1483;
        const byte RES_APPEAR = 1, RES_STATUS = 2, RES_FIGHT = 3, RES_DIE = 4, RES_FIGHT_WON = 13;
        const int CONFIG_RES_BOSS = 2102, CONFIG_CD_RES_BOSS = 908, CONFIG_CD_RES_USER = 909, RES_BOSS_LIFE = 1000;

        void SendRes(byte op, long d1, int d2, int d3, int d4, int d5)
        {
            Send(GUILD_MSG_RES, new MsgWriter().Byte(op).Int64(d1).Int(d2).Int(d3).Int(d4).Int(d5));
        }

        int ResBossLife(Guild g)
        {
            return g == null ? 0 : g.ResBossLife < 0 ? RES_BOSS_LIFE : g.ResBossLife;
        }

        // Op 1: where the boss stands (thousandths), its full life, its duplicate.
        [Handles(GUILD_MSG_RES, RES_APPEAR)]
        void OnResBossAppear(MsgReader r)
        {
            if (MyGuild() != null)
                SendRes(RES_APPEAR, -3000, 0, 8000, RES_BOSS_LIFE, ConfigData(CONFIG_RES_BOSS, 1));
        }

        // Op 2: its status (1 up, 2 killed, 0 a player in no guild), life left, full life, duplicate.
        [Handles(GUILD_MSG_RES, RES_STATUS)]
        void OnResBossStatus(MsgReader r)
        {
            Guild g = MyGuild();
            int life = ResBossLife(g);
            SendRes(RES_STATUS, g == null ? 0 : life > 0 ? 1 : 2, life, RES_BOSS_LIFE, ConfigData(CONFIG_RES_BOSS, 1), 0);
        }

        // Op 3: a member fights the boss while it is up and his cooldown is over, with his stages'
        // line-up against the boss at the life it has left. Refused: not answered.
        [Handles(GUILD_MSG_RES, RES_FIGHT)]
        void OnResBossFight(MsgReader r)
        {
            StartBossBattle(ConfigData(CONFIG_RES_BOSS, 1), ResBossLife(MyGuild()), m_server.Player.ResBossCDEnd, "resource boss", "Resource boss");
        }

        // The fight's end: the heroes' damage hurts the boss (at most its life left) and wins the
        // member as many points (op 13: points, damage, before the result); the cooldown starts; a
        // boss killed is told (op 4).
        void EndResBossFight(Battle b)
        {
            Player p = m_server.Player;
            Guild g = MyGuild();
            if (g == null)
                return;
            int life = ResBossLife(g);
            int total = BossDamageDone(b, life);
            g.ResBossLife = life - total;
            p.ResBossPoints.Add(new KeyValuePair<string, int>("", total));
            p.ResBossCDEnd = Player.UnixNow() + ConfigData(CONFIG_CD_RES_BOSS, 1);
            SendRes(RES_FIGHT_WON, total, total, 0, 0, 0);
            if (g.ResBossLife == 0)
                SendRes(RES_DIE, 0, 0, 0, 0, 0);
        }

        // 1482 (no body): the player's resource-war log: byte 0 (the whole list), int count, count x
        // (byte type 1, the rival beaten (none: the boss), int points).
        [Handles(GUILD_MSG_RES_USER_LOG)]
        void OnResUserLog(MsgReader r)
        {
            List<KeyValuePair<string, int>> points = m_server.Player.ResBossPoints;
            MsgWriter w = new MsgWriter().Byte(0).Int(points.Count);
            foreach (KeyValuePair<string, int> n in points)
                w.Byte(1).Fixed(n.Key, NameSize).Int(n.Value);
            Send(GUILD_MSG_RES_USER_LOG, w);
        }

        // 1483 (no body): the guild's log: byte 0, int count, count x (who, byte type 1, whom, int
        // points); the player's fights while in a guild.
        [Handles(GUILD_MSG_RES_CORPS_LOG)]
        void OnResCorpsLog(MsgReader r)
        {
            List<KeyValuePair<string, int>> points = MyGuild() == null ? new List<KeyValuePair<string, int>>() : m_server.Player.ResBossPoints;
            MsgWriter w = new MsgWriter().Byte(0).Int(points.Count);
            foreach (KeyValuePair<string, int> n in points)
                w.Fixed(m_server.Player.Name, NameSize).Byte(1).Fixed(n.Key, NameSize).Int(n.Value);
            Send(GUILD_MSG_RES_CORPS_LOG, w);
        }

        // 1486 (no body): the players of other guilds the player may challenge: int count, count x
        // (n64 user, name, int title, int points, int rank, int force, byte heroes, heroes x (int
        // type, int rank, byte level, byte star)), by points.
        public const short GUILD_MSG_RES_CAN_FIGHT = 1486;
        const byte RES_FIGHT_PLAYER = 5, RES_PVP_WON = 8, RES_PVP_LOST = 9;
        public const int ResPvpDuplicateId = 600201;

        [Handles(GUILD_MSG_RES_CAN_FIGHT)]
        void OnResCanFight(MsgReader r)
        {
            List<KeyValuePair<long, int>> list = new List<KeyValuePair<long, int>>(m_server.Player.ResRivalPoints);
            list.Sort((a, b) => b.Value.CompareTo(a.Value));
            MsgWriter w = new MsgWriter().Int(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                Rival rival = m_server.FindRival(list[i].Key);
                w.Int64(rival.Id).Fixed(rival.Name, NameSize).Int(0).Int(list[i].Value).Int(i + 1).Int(rival.Power).Byte(rival.Heroes.Count);
                foreach (Fighter f in rival.Heroes)
                    w.Int(f.TypeId).Int(1).Byte(f.Level).Byte(f.Star);
            }
            Send(GUILD_MSG_RES_CAN_FIGHT, w);
        }

        // Op 5 {user}: a member challenges one of them with his stages' line-up while the boss is up
        // and his cooldown is over (duplicate_type.csv 600201, type 27). Refused: not answered.
        [Handles(GUILD_MSG_RES, RES_FIGHT_PLAYER)]
        void OnResFightPlayer(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            Player p = m_server.Player;
            Rival rival = m_server.FindRival(id);
            Battle b = new Battle { DuplicateId = ResPvpDuplicateId, Type = 0, RivalId = id };
            b.Own.AddRange(StageFighters(p));
            if (rival == null || !p.ResRivalPoints.ContainsKey(id) || ResBossLife(MyGuild()) <= 0 || b.Own.Count == 0 || p.ResUserCDEnd > Player.UnixNow())
            {
                m_server.Log("tcp: resource war challenge of " + id + " refused");
                return;
            }
            b.Enemy.AddRange(rival.Heroes);
            StartBattle(b);
        }

        // The challenge's end: a win takes a tenth of the rival's points to the player (op 8, the
        // points won), a loss takes none (op 9); the cooldown starts.
        void EndResPvpFight(Battle b, bool won)
        {
            Player p = m_server.Player;
            int points = won ? p.ResRivalPoints[b.RivalId] / 10 : 0;
            p.ResRivalPoints[b.RivalId] -= points;
            p.ResUserCDEnd = Player.UnixNow() + ConfigData(CONFIG_CD_RES_USER, 1);
            if (won)
                p.ResBossPoints.Add(new KeyValuePair<string, int>(m_server.FindRival(b.RivalId).Name, points));
            SendRes(won ? RES_PVP_WON : RES_PVP_LOST, points, 0, 0, 0, 0);
        }
    }
}
