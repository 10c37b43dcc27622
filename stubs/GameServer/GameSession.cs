// Stand-in for the game's servers (not the real server): one client's TCP connection, answering the
// login and the queries the client's loading waits for; each area's handlers (stubs/GameServer/<Area>.cs,
// methods marked [Handles]) answer its jobs' messages; every other message is logged with its id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;

namespace GameServer
{
    /// <summary>Marks a GameSession method (MsgReader) as the answer to a message id, or to one act of it
    /// (the body's first byte, the act or type byte of most requests). The reader starts at the body's start.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class HandlesAttribute : Attribute
    {
        public readonly short MsgId;
        public readonly int Act;

        public HandlesAttribute(short msgId, int act = -1)
        {
            MsgId = msgId;
            Act = act;
        }
    }

    public partial class GameSession
    {
        // The [Handles] methods of every area's file, by (message id, act or -1).
        static readonly Dictionary<KeyValuePair<short, int>, MethodInfo> Handlers = FindHandlers();

        // Message ids (the client's MSGID_TYPE).
        public const short MSG_LOGIN = 1001;
        public const short MSG_PLAYER_INFO = 1002;
        public const short MSG_GENERALS_LIST = 1003;
        public const short MSG_ITEM_LIST_INFO = 1006;
        public const short MSG_PLAYER_MAP_OPT = 1009;
        public const short MSG_ACTION = 1011;
        public const short MSG_GENERALS_ESTABLISH = 1405;

        // Actions of MSG_ACTION (stAction.TYPE); the server answers with the same code.
        const byte ACT_QUERY_GENERALS_LIST = 1;
        const byte ACT_HEART_BEAT = 2;
        const byte ACT_QUERY_ITEM_LIST = 3;
        const byte ACT_QUERY_SERVER_RUN_DAYS = 5;
        const byte ACT_CLIENT_LOGIN_QUERY_END = 11;

        // stLogin.TYPE reply codes.
        const byte LOGIN_FAIL = 1;
        const byte LOGIN_SUCCESS = 6;
        // CMsgLogin's type of a login again after the link dropped.
        const byte LOGIN_AGAIN = 5;

        // Sizes of the fixed string fields in replies (the client writes names as 16 bytes and the
        // newbie-guide progress as 256 bytes, CMsgRegister / CMsgNewGuideProcessOpt; NetMsgFactory
        // reads them so). Other strings: 1-byte length + UTF-8.
        public const int NameSize = 16;
        public const int GuideProcessSize = 256;

        private readonly Server m_server;
        private readonly TcpClient m_client;
        private readonly NetworkStream m_stream;
        private readonly Socket m_socket;
        private readonly object m_sendLock = new object();
        private bool m_loggedIn;
        // From the moment the client's bytes are taken until the requests in them are answered.
        private volatile bool m_reading;
        // The session the player last logged in on: a test's change to his record made "elsewhere"
        // (ChangeGoldElsewhere ...) is told to the client there.
        static GameSession s_playerSession;

        public GameSession(Server server, TcpClient client)
        {
            m_server = server;
            m_client = client;
            m_stream = client.GetStream();
            m_socket = client.Client;
        }

        public void Run()
        {
            FrameCutter cutter = new FrameCutter();
            byte[] buf = new byte[4096];
            long nextTick = 0;
            try
            {
                while (true)
                {
                    // Each second the server's clock brings its due events (the siege's, the mystery
                    // shop's) on the session the player last logged in on.
                    if (this == s_playerSession && DateTime.UtcNow.Ticks >= nextTick)
                    {
                        nextTick = DateTime.UtcNow.Ticks + TimeSpan.TicksPerSecond;
                        lock (m_server.Turn)
                        lock (m_server.Player)
                        {
                            GwTick();
                            MysteryTick();
                        }
                    }
                    if (!m_client.Client.Poll(250000, SelectMode.SelectRead))
                    {
                        continue;
                    }
                    lock (m_server.Turn)
                    {
                        m_reading = true;
                        int n = m_stream.Read(buf, 0, buf.Length);
                        if (n <= 0)
                        {
                            break;
                        }
                        m_server.LastTraffic = DateTime.UtcNow.Ticks;
                        foreach (KeyValuePair<short, byte[]> frame in cutter.Add(buf, n))
                        {
                            Handle(frame.Key, frame.Value);
                        }
                        m_reading = false;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (SocketException)
            {
            }
            catch (InvalidOperationException e)
            {
                m_server.Log("tcp: " + e.Message + ", closing");
            }
            m_server.Log("tcp: client closed");
            if (this == s_playerSession)
                lock (m_server.Turn)
                    m_server.MarkGuildOnline(null);
            Close();
            m_reading = false;
        }

        /// <summary>Every byte the client sent is read and its requests answered (the replies written).</summary>
        public bool Idle
        {
            get
            {
                try
                {
                    // The bytes waiting first: the reader marks itself before it takes them.
                    return m_socket.Available == 0 && !m_reading;
                }
                catch (ObjectDisposedException)
                {
                    return !m_reading;
                }
            }
        }

        public void Close()
        {
            try { m_client.Close(); } catch (Exception) { }
        }

        void Send(short msgId, MsgWriter body)
        {
            byte[] frame = Wire.Frame(msgId, body.ToArray());
            lock (m_sendLock)
            {
                m_stream.Write(frame, 0, frame.Length);
                m_stream.Flush();
                m_server.LastTraffic = DateTime.UtcNow.Ticks;
            }
        }

        void Handle(short msgId, byte[] body)
        {
            MsgReader r = new MsgReader(body);
            if (msgId == MSG_LOGIN)
            {
                OnLogin(r);
                return;
            }
            if (msgId == MSG_REGISTER)
            {
                OnRegister(r);
                return;
            }
            if (!m_loggedIn)
            {
                m_server.Log("tcp: message " + msgId + " (" + body.Length + " bytes) before login, not answered");
                return;
            }
            MethodInfo handler;
            if ((body.Length > 0 && Handlers.TryGetValue(new KeyValuePair<short, int>(msgId, body[0]), out handler))
                || Handlers.TryGetValue(new KeyValuePair<short, int>(msgId, -1), out handler))
            {
                try
                {
                    lock (m_server.Player)
                    {
                        handler.Invoke(this, new object[] { r });
                    }
                }
                catch (TargetInvocationException e)
                {
                    m_server.Log("tcp: message " + msgId + ": " + e.InnerException);
                }
                return;
            }
            switch (msgId)
            {
                case MSG_PLAYER_MAP_OPT:
                    OnPlayerMapOpt(r, body.Length);
                    break;
                case MSG_ACTION:
                    OnAction(r);
                    break;
                case MSG_GENERALS_ESTABLISH:
                    OnGeneralsEstablish(r);
                    break;
                default:
                    m_server.Log("tcp: message " + msgId + " (" + body.Length + " bytes) not answered");
                    break;
            }
        }

        static Dictionary<KeyValuePair<short, int>, MethodInfo> FindHandlers()
        {
            var found = new Dictionary<KeyValuePair<short, int>, MethodInfo>();
            foreach (MethodInfo m in typeof(GameSession).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                foreach (HandlesAttribute h in m.GetCustomAttributes(typeof(HandlesAttribute), false))
                {
                    found.Add(new KeyValuePair<short, int>(h.MsgId, h.Act), m);
                }
            }
            return found;
        }

        // CMsgLogin: int peer IP, byte type (0 login, 5 reconnect), string
        // "device=..&platform=..&channel=..&serverId=..&account=NAME&isAdult=..&timestamp=..&check=..".
        void OnLogin(MsgReader r)
        {
            int peerIp = r.Int();
            byte type = r.Byte();
            string info = r.LowStr();
            string account = LoginField(info, "account");
            if (type == LOGIN_AGAIN && m_server.RefuseReconnect)
            {
                m_server.Log("tcp: login type " + type + " by '" + account + "': link cut");
                Close();
                return;
            }
            Player player = m_server.Account(account);
            if (player == null)
            {
                // An account with no role here: the client registers one (Account.cs OnRegister).
                m_server.Log("tcp: login type " + type + " by '" + account + "': no role");
                Send(MSG_LOGIN, new MsgWriter().Int(peerIp).Byte(account.Length == 0 ? LOGIN_FAIL : LOGIN_NO_ROLE));
                return;
            }
            m_server.Log("tcp: login type " + type + " by '" + account + "': success");
            m_loggedIn = true;
            m_server.MarkGuildOnline(player);
            m_server.Player = player;
            s_playerSession = this;
            // Days online in a row (a title condition): a login the day after the last adds one, a
            // later one starts again at 1; a record not yet logged in keeps its own. The day is the clock's date.
            int day = (int)(Server.Now.Ticks / TimeSpan.TicksPerDay);
            if (player.LastLoginDay > 0 && day != player.LastLoginDay)
                player.DaysOnline = day == player.LastLoginDay + 1 ? player.DaysOnline + 1 : 1;
            player.LastLoginDay = day;
            // The player's data goes first: the client checks the newbie-guide flags it carries as
            // soon as the success code arrives (loginSuccess -> SwitchSceneByLoginSuccess).
            SendPlayerInfo(player);
            Send(MSG_LOGIN, new MsgWriter().Int(peerIp).Byte(LOGIN_SUCCESS));
        }

        static string LoginField(string info, string key)
        {
            foreach (string pair in info.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && pair.Substring(0, eq) == key)
                {
                    return pair.Substring(eq + 1);
                }
            }
            return string.Empty;
        }

        // stPlayerInfo, in its field order.
        void SendPlayerInfo(Player p)
        {
            MsgWriter w = new MsgWriter();
            w.Int64(p.Id);
            w.Int(p.Level).Int(p.Exp).Int(p.Face);
            w.Int(p.CorpsDonate);           // nCorpsDonate
            w.Int(p.Money).Int(p.Emoney);
            w.Int(0);                       // nEMoneyPay
            w.Int(p.Vip);
            w.Int(p.ArenaScore);            // nArenaScore
            w.Int(p.Strength);
            w.Int(0);                       // nSignTimes
            w.Int(0);                       // nSkillPoint
            w.Int(0).Int(0);                // nDrawItemFreeTime, nDrawGeneralsFreeTime
            w.Int(p.ProactivePoint);
            w.Int(0);                       // nEnsureGeneralsFlag
            w.Int(p.MapId);
            w.Int64(p.CorpsId);             // nCorpsID
            w.Int(m_server.FindGuild(p.CorpsId) != null ? m_server.FindGuild(p.CorpsId).MapId : 0); // nCorpFireMapID
            w.Fixed(p.Name, NameSize);
            w.Fixed(p.NewbieGuideProcess, GuideProcessSize);
            w.Int(0).Int(0);                // nBlessValue, nWonderPoint
            w.Int(p.NewbieGuideFlag);
            w.Int(0).Int(0);                // nFriendLev, nFriendExp
            w.Int(0);                       // nArmySciencePoint
            w.Int(0);                       // nAutoBattle
            w.Int(p.Title).Int(p.TitleExp); // nTitle, nTitleStateExp
            w.Int(p.OfficalMoney);          // nOfficalMoney
            w.Int(AchievementsDone(p));     // nAchievementCompleteTimes
            w.Int(0).Int(0);                // nWorldGeneralsTypeID, nWorldSkin
            w.LowStr(p.Account);
            w.Int(0);                       // nGeneralsPoint
            w.Int(p.ExpeditionScore);       // nExpeditionScore
            w.Int(Player.UnixNow());        // nServerTime
            Send(MSG_PLAYER_INFO, w);
        }

        // CMsgPlayerMapOpt: byte type (0 enter), long player id, int map id, 3 ints, short, short link id.
        void OnPlayerMapOpt(MsgReader r, int size)
        {
            byte type = r.Byte();
            long playerId = r.Int64();
            int mapId = r.Int();
            if (type != 0)
            {
                m_server.Log("tcp: message " + MSG_PLAYER_MAP_OPT + " type " + type + " (" + size + " bytes) not answered");
                return;
            }
            Player p = m_server.Player;
            p.MapId = mapId;
            // A guild war's battlefield (dict_corp_war.csv's maps): the client has shown its guide, seen from now on.
            if (Tables.Rows("dict_corp_war.csv").Exists(row => Tables.Int(row, 5) == mapId))
                p.NewbieGuideFlag |= GW_GUIDE_FLAG;
            m_server.Log("tcp: player " + playerId + " enters map " + mapId);
            // stPlayerMapOpt: the player's own entry, at the map's origin.
            MsgWriter w = new MsgWriter();
            w.Byte(0).Int64(p.Id).Int(mapId);
            w.Int(0).Int(0).Int(0);         // nPosX, nPosY, nPosZ
            w.Short(0).Short(0);            // usDirection, usLinkID
            w.Byte(0);                      // ucStatus
            w.Int(0).Int(0);                // nGeneralsTypeID, nGeneralsSkinID
            w.Int(p.Vip).Int(p.Level);
            w.Int(0).Int(0);                // nTitle, nMountID
            w.Int64(p.CorpsId);             // nCorpsID
            w.Fixed(p.Name, NameSize);
            w.Fixed(m_server.FindGuild(p.CorpsId) != null ? m_server.FindGuild(p.CorpsId).Name : string.Empty, NameSize); // strCorpName
            Send(MSG_PLAYER_MAP_OPT, w);
        }

        // CMsgAction: byte action, int data, int data2. stAction reply: same layout.
        void OnAction(MsgReader r)
        {
            byte act = r.Byte();
            int data = r.Int();
            int data2 = r.Int();
            switch (act)
            {
                case ACT_HEART_BEAT:
                    if (m_server.HoldHeartbeats)
                    {
                        m_server.Log("tcp: heartbeat held");
                        break;
                    }
                    Send(MSG_ACTION, new MsgWriter().Byte(act).Int(Player.UnixNow()).Int(0));
                    break;
                case ACT_QUERY_SERVER_RUN_DAYS:
                    // nData: days the server has run (1 = opened today); nDataAddition: role creation time.
                    Send(MSG_ACTION, new MsgWriter().Byte(act).Int(1).Int(m_server.Player.CreateTime));
                    break;
                case ACT_CLIENT_LOGIN_QUERY_END:
                    // Sent last of the login queries; the reply releases the loading screen.
                    m_server.Log("tcp: login queries done");
                    Send(MSG_ACTION, new MsgWriter().Byte(act).Int(0).Int(0));
                    break;
                case ACT_QUERY_GENERALS_LIST:
                    // stRoleList: nDataAddition, ucEndFlag = 1, byte count = 0 (no generals).
                    Send(MSG_GENERALS_LIST, new MsgWriter().Int(data2).Byte(1).Byte(0));
                    break;
                case ACT_QUERY_ITEM_LIST:
                    // stItemList: nDataAddition, ucEndFlag = 1, byte count = 0 (no items).
                    Send(MSG_ITEM_LIST_INFO, new MsgWriter().Int(data2).Byte(1).Byte(0));
                    break;
                default:
                    m_server.Log("tcp: message " + MSG_ACTION + " action " + act + " (" + data + "," + data2 + ") not answered");
                    break;
            }
        }

        // CMsgGeneralsEstablishOpt: byte action, byte type (1 duplicate ...), 3 longs. stGeneralsEstablish
        // reply: the same layout, echoing the request (a query carries zeros: the stand-in's
        // line-ups are empty; a set is taken as sent).
        void OnGeneralsEstablish(MsgReader r)
        {
            byte act = r.Byte();
            byte type = r.Byte();
            long id1 = r.Int64();
            long id2 = r.Int64();
            long id3 = r.Int64();
            Send(MSG_GENERALS_ESTABLISH, new MsgWriter().Byte(act).Byte(type).Int64(id1).Int64(id2).Int64(id3));
        }
    }
}
