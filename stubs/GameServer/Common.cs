// Stand-in for the game's servers (not the real server): what every area rests on. The open functions
// (MSG_FUN_OPEN 1020: the fun_open.csv rows whose condition the player meets, sent whole on the
// client's query and again, the newly opened ones, when the level changes), the player's attribute
// changes (MSG_PLAYER_ATTRIB_CHANGE 1014: money, gold, level) and the server's copy of the game's
// tables (Config/*.csv beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
    public partial class Player
    {
        // Gold heart rank * 1000 + level, and its exp (what the client's 1014 queries 33/34 ask for).
        public int GoldHeart = 0;
        public int GoldHeartExp = 0;
        // The player's power, as the power boards rank it (the social board, the power race) and the
        // client's total force holds it (1014 type 0x28): his heroes' forces together, as the client
        // adds them (CRoleData.GetTotalForce).
        public int Power
        {
            get
            {
                int power = 0;
                foreach (Hero h in Heroes)
                    power += GameSession.HeroForce(this, h);
                return power;
            }
        }
    }

    public partial class GameSession
    {
        public const short MSG_PLAYER_ATTRIB_CHANGE = 1014;
        public const short MSG_FUN_OPEN = 1020;
        // The rank boards (CMsgQueryRankRec: byte board), several areas' boards.
        public const short MSG_QUERY_RANK_REC = 1417;

        // stFunOpenOpt.TYPE: the whole list (the answer to the query), newly opened functions.
        const byte FUN_OPEN_QUERY = 0;
        const byte FUN_OPEN_SYNC = 1;

        // CommonDefine.PLAYER_INFO_CHANGE_TYPE: coins and gold are added to the client's value, the
        // level and the gold heart are set.
        public const short ATTRIB_COIN = 0x1;
        public const short ATTRIB_CASH = 0x2;
        public const short ATTRIB_LEVEL = 0x5;
        public const short ATTRIB_GOLDHEART_LEVEL = 0x21;
        public const short ATTRIB_GOLDHEART_EXP = 0x22;
        public const short ATTRIB_TOTAL_FORCE = 0x28;
        // The power last told to this session's client (-1: none yet).
        int m_powerSent = -1;

        /// <summary>Tells the client the player's power (1014 type 0x28) when it changed since it was
        /// last told; the client opens its force panel on a rise.</summary>
        void SyncPower()
        {
            int power = m_server.Player.Power;
            if (power != m_powerSent)
            {
                m_powerSent = power;
                SendAttrib(ATTRIB_TOTAL_FORCE, power);
            }
        }

        // CMsgFunOpen: byte act (0 query). stFunOpenOpt: byte act, byte count, count x int id.
        [Handles(MSG_FUN_OPEN, FUN_OPEN_QUERY)]
        void OnFunOpenQuery(MsgReader r)
        {
            SendFunOpen(FUN_OPEN_QUERY, OpenFunctions(m_server.Player, 0));
        }

        void SendFunOpen(byte act, List<int> ids)
        {
            MsgWriter w = new MsgWriter().Byte(act).Byte(ids.Count);
            foreach (int id in ids)
            {
                w.Int(id);
            }
            Send(MSG_FUN_OPEN, w);
        }

        // The fun_open.csv ids whose condition the player meets and that were not yet met at
        // fromLevel (0: all). Conditions the stand-in keeps no state for (task, stage, guild level,
        // title, title right) count as unmet.
        static List<int> OpenFunctions(Player p, int fromLevel)
        {
            List<int> ids = new List<int>();
            foreach (string[] row in Tables.Rows("fun_open.csv"))
            {
                int level = Tables.Int(row, 2);
                if (level > p.Level || level <= fromLevel || Tables.Int(row, 6) > p.Vip)
                {
                    continue;
                }
                if (Tables.Int(row, 3) != 0 || Tables.Int(row, 4) != 0 || Tables.Int(row, 7) != 0 || Tables.Int(row, 8) != 0 || Tables.Int(row, 9) != 0)
                {
                    continue;
                }
                ids.Add(Tables.Int(row, 0));
            }
            return ids;
        }

        /// <summary>Sets the player's level (an area's reply that raises it calls this): the client
        /// gets the functions it opens, then the new level.</summary>
        public void SetLevel(int level)
        {
            Player p = m_server.Player;
            int old = p.Level;
            p.Level = level;
            // The functions first: the level-up summary the new level opens asks for them.
            if (level > old)
            {
                List<int> opened = OpenFunctions(p, old);
                if (opened.Count > 0)
                {
                    SendFunOpen(FUN_OPEN_SYNC, opened);
                }
            }
            SendAttrib(ATTRIB_LEVEL, level);
        }

        /// <summary>Adds to (or, negative, takes from) the player's coins and tells the client.
        /// False, and nothing taken, when the player has too few.</summary>
        public bool ChangeMoney(int delta)
        {
            Player p = m_server.Player;
            if (p.Money + delta < 0)
            {
                return false;
            }
            p.Money += delta;
            SendAttrib(ATTRIB_COIN, delta);
            return true;
        }

        /// <summary>As ChangeMoney, for the player's gold (e-money).</summary>
        public bool ChangeEmoney(int delta)
        {
            Player p = m_server.Player;
            if (p.Emoney + delta < 0)
            {
                return false;
            }
            p.Emoney += delta;
            p.EmoneySpent -= System.Math.Min(delta, 0);
            SendAttrib(ATTRIB_CASH, delta);
            return true;
        }

        // stPlayerAttribChange: short type, int data.
        public void SendAttrib(short type, int data)
        {
            Send(MSG_PLAYER_ATTRIB_CHANGE, new MsgWriter().Short(type).Int(data));
        }

        // CMsgQueryUserAttr: byte type. The answer is the attribute's present value; the client
        // asks for the gold heart (33 level, 34 exp).
        [Handles(MSG_PLAYER_ATTRIB_CHANGE)]
        void OnQueryUserAttr(MsgReader r)
        {
            byte type = r.Byte();
            Player p = m_server.Player;
            switch (type)
            {
                case (byte)ATTRIB_GOLDHEART_LEVEL:
                    SendAttrib(type, p.GoldHeart);
                    break;
                case (byte)ATTRIB_GOLDHEART_EXP:
                    SendAttrib(type, p.GoldHeartExp);
                    break;
                default:
                    m_server.Log("tcp: message " + MSG_PLAYER_ATTRIB_CHANGE + " type " + type + " not answered");
                    break;
            }
        }
    }

    /// <summary>The server's copy of the game's tables: Config/&lt;name&gt; beside the program, the
    /// client's csv files (header line, then rows of comma-separated cells; no cell of the rows the
    /// server reads holds a comma).</summary>
    public static class Tables
    {
        static readonly Dictionary<string, List<string[]>> s_loaded = new Dictionary<string, List<string[]>>();

        public static List<string[]> Rows(string name)
        {
            lock (s_loaded)
            {
                List<string[]> rows;
                if (!s_loaded.TryGetValue(name, out rows))
                {
                    rows = new List<string[]>();
                    string path = Path.Combine(Path.Combine(Path.GetDirectoryName(typeof(Tables).Assembly.Location), "Config"), name);
                    if (File.Exists(path))
                    {
                        string[] lines = File.ReadAllLines(path, Encoding.UTF8);
                        for (int i = 1; i < lines.Length; i++)
                        {
                            if (lines[i].Trim().Length > 0)
                            {
                                rows.Add(lines[i].Split(','));
                            }
                        }
                    }
                    s_loaded.Add(name, rows);
                }
                return rows;
            }
        }

        // The row of NAME whose first cell is id, or null.
        public static string[] Row(string name, int id)
        {
            foreach (string[] row in Rows(name))
            {
                if (Int(row, 0) == id)
                {
                    return row;
                }
            }
            return null;
        }

        public static int Int(string[] row, int column)
        {
            int n;
            return column < row.Length && int.TryParse(row[column], out n) ? n : 0;
        }
    }
}
