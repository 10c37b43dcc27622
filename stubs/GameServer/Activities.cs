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
        // tiers at 60/300).
        public readonly List<ActEvent> Events = new List<ActEvent>
        {
            new ActEvent { Id = 1001 },
            new ActEvent { Id = 401, Data = 0 },
            // The seven-day carnival: day 1 (a hero at level 5; tiers at 3/10) runs, day 2 is not open.
            new ActEvent { Id = 21101, Data = 5 },
        };
    }

    public partial class GameSession
    {
        public const short MSG_QUERY_ACTIVITY = 1434;
        public const short MSG_ACTIVITY_OPT = 1435;

        // CMsgActivityOpt's byte type.
        const byte ACT_OPT_AWARD = 0;
        const byte ACT_OPT_CLICK = 2;

        // An event runs from a day ago to six days on.
        const int ACT_RUN_BEFORE = 86400, ACT_RUN_AFTER = 6 * 86400;

        // activity_type.csv columns; award_config.csv columns.
        const int ACT_TYPE_PLAYER_LEV = 10;
        const int ACT_COL_TYPE = 8, ACT_COL_AWARD_TYPE = 9, ACT_COL_COMPARE1 = 11;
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
            return act != null && Tables.Int(act, ACT_COL_TYPE) == ACT_TYPE_PLAYER_LEV ? m_server.Player.Level : e.Data;
        }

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
