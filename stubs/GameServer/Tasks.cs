// Stand-in for the game's servers (not the real server): the tasks and growth jobs — the task board
// (action and city tasks, the task box), the grow-up road's rewards, missed rewards recovered; the month's
// sign-in (sign today, make up a missed day for gold, the running days' rewards), its rewards from
// award_config.csv; the day's three stamina gifts (config.csv 219-221: open and end times, stamina,
// the gold a late claim costs).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        // Days of this month signed (bit day - 1), the day of the last sign (yyyymmdd), days signed in a
        // row and the running days' rewards taken (bit day - 1; bit 8: the first eight days' login is
        // over, so the running days' page shows; the account "fresh" is in his first days).
        public int SignDays;
        public int SignedOn;
        public int RunningDays = 3;
        public int RunningDaysAward = GameSession.FIRST_DAYS_OVER;
        // The stamina gifts taken (bit slot) on the day StaminaGiftDay (yyyymmdd).
        public int StaminaGifts;
        public int StaminaGiftDay;
    }

    public partial class GameSession
    {
        public const short MSG_SIGNIN_DAYS = 1413;
        public const short MSG_QUERY_SIGNIN_DAYS = 1419;

        // CMsgSignInDays acts.
        const byte SIGN_TODAY = 1;
        const byte SIGN_RUNNING_DAYS_AWARD = 2;
        const byte SIGN_MAKE_UP = 3;

        // award_config.csv types: a month's day (Data0 month, Data1 day), the running days (Data0 day),
        // the first days' login (Data0 day: the running days' rewards before bit 8 is set).
        const int AWARD_SIGN_MONTH = 2;
        const int AWARD_SIGN_DAYS = 3;
        const int AWARD_FIRST_DAYS = 53;
        public const int FIRST_DAYS_OVER = 1 << 8;
        // config.csv: the gold a make-up costs (data1).
        const int CONFIG_SIGN_FILL_COST = 14;

        public const short MSG_STRENGTH_OPT = 1402;

        // CMsgStrengthOpt acts of the stamina gifts: the slots' state, the open slot's gift, a late gift.
        const byte GIFT_QUERY = 3;
        const byte GIFT_TAKE = 4;
        const byte GIFT_LATE = 5;
        const int CONFIG_STAMINA_GIFT = 219;
        const short ATTRIB_STRENGTH = 3;

        // Seconds into the day as the client counts them (from 00:00, before 05:00 as the day before).
        static int DaySeconds()
        {
            DateTime now = Server.Now;
            int s = (int)now.TimeOfDay.TotalSeconds;
            return s < 5 * 3600 ? s + 86400 : s;
        }

        // The gifts taken today (a new day takes none).
        static int GiftsTaken(Player p)
        {
            if (p.StaminaGiftDay != DayNumber(SignDate()))
            {
                p.StaminaGiftDay = DayNumber(SignDate());
                p.StaminaGifts = 0;
            }
            return p.StaminaGifts;
        }

        // stStrengthOpt 3: byte act, byte slots opened by now, byte gifts taken (bit slot).
        [Handles(MSG_STRENGTH_OPT, GIFT_QUERY)]
        void OnStaminaGiftQuery(MsgReader r)
        {
            int opened = 0;
            string[] window;
            while (opened < 3 && (window = Tables.Row("config.csv", CONFIG_STAMINA_GIFT + opened)) != null && DaySeconds() >= Tables.Int(window, 1))
            {
                opened++;
            }
            Send(MSG_STRENGTH_OPT, new MsgWriter().Byte(GIFT_QUERY).Byte(opened).Byte(GiftsTaken(m_server.Player)));
        }

        // CMsgStrengthOpt 4 (the open slot's gift, free until its end) or 5 with the slot (1-based, a
        // slot opened before, for gold); refused when taken, not open, or (late) without the gold.
        [Handles(MSG_STRENGTH_OPT, GIFT_TAKE)]
        [Handles(MSG_STRENGTH_OPT, GIFT_LATE)]
        void OnStaminaGift(MsgReader r)
        {
            byte act = r.Byte();
            int slot = act == GIFT_LATE ? r.Byte() - 1 : -1;
            Player p = m_server.Player;
            int now = DaySeconds();
            if (act == GIFT_TAKE)
            {
                for (int i = 0; i < 3; i++)
                {
                    string[] window = Tables.Row("config.csv", CONFIG_STAMINA_GIFT + i);
                    if (window != null && now >= Tables.Int(window, 1) && now <= Tables.Int(window, 2))
                    {
                        slot = i;
                    }
                }
            }
            string[] gift = slot < 0 || slot > 2 ? null : Tables.Row("config.csv", CONFIG_STAMINA_GIFT + slot);
            if (gift == null || now < Tables.Int(gift, 1) || (GiftsTaken(p) & (1 << slot)) != 0
                || (act == GIFT_LATE && !ChangeEmoney(-Tables.Int(gift, 4))))
            {
                m_server.Log("tcp: stamina gift " + act + " of slot " + slot + " refused");
                return;
            }
            p.StaminaGifts |= 1 << slot;
            p.Strength += Tables.Int(gift, 3);
            SendAttrib(ATTRIB_STRENGTH, Tables.Int(gift, 3));
            Send(MSG_STRENGTH_OPT, new MsgWriter().Byte(act).Byte(slot + 1).Byte(p.StaminaGifts));
        }

        // The sign-in day, as the client counts it: a day starts at 05:00.
        static DateTime SignDate()
        {
            return Server.Now.AddHours(-5);
        }

        static int DayNumber(DateTime date)
        {
            return date.Year * 10000 + date.Month * 100 + date.Day;
        }

        // CMsgQuerySignInDays: empty. stSignInfo: int today signed, int days signed (bits), int running
        // days, int running days' rewards taken (bits).
        [Handles(MSG_QUERY_SIGNIN_DAYS)]
        void OnQuerySignIn(MsgReader r)
        {
            Player p = m_server.Player;
            Send(MSG_QUERY_SIGNIN_DAYS, new MsgWriter().Int(p.SignedOn == DayNumber(SignDate()) ? 1 : 0)
                .Int(p.SignDays).Int(p.RunningDays).Int(p.RunningDaysAward));
        }

        // CMsgSignInDays: byte act, byte day. stSignOpt: byte act, int day, int bits (days signed, or the
        // running days' rewards taken). What can't be signed (today again, a day to come, a make-up
        // without the gold) is not answered.
        [Handles(MSG_SIGNIN_DAYS)]
        void OnSignIn(MsgReader r)
        {
            byte act = r.Byte();
            int day = r.Byte();
            Player p = m_server.Player;
            DateTime today = SignDate();
            int bit = 1 << (day - 1);
            if (act == SIGN_RUNNING_DAYS_AWARD)
            {
                if (day < 1 || day > p.RunningDays || (p.RunningDaysAward & bit) != 0)
                {
                    m_server.Log("tcp: running days' reward " + day + " refused");
                    return;
                }
                GiveAward((p.RunningDaysAward & FIRST_DAYS_OVER) != 0 ? AWARD_SIGN_DAYS : AWARD_FIRST_DAYS, day, 0);
                p.RunningDaysAward |= bit;
                Send(MSG_SIGNIN_DAYS, new MsgWriter().Byte(act).Int(day).Int(p.RunningDaysAward));
                return;
            }
            bool signToday = act == SIGN_TODAY;
            if (day < 1 || day > today.Day || (p.SignDays & bit) != 0 || (signToday && p.SignedOn == DayNumber(today))
                || (!signToday && !ChangeEmoney(-SignFillCost())))
            {
                m_server.Log("tcp: sign-in " + act + " of day " + day + " refused");
                return;
            }
            p.SignDays |= bit;
            if (signToday)
            {
                p.SignedOn = DayNumber(today);
            }
            GiveAward(AWARD_SIGN_MONTH, today.Month, day);
            Send(MSG_SIGNIN_DAYS, new MsgWriter().Byte(act).Int(day).Int(p.SignDays));
        }

        static int SignFillCost()
        {
            string[] row = Tables.Row("config.csv", CONFIG_SIGN_FILL_COST);
            return row == null ? 0 : Tables.Int(row, 1);
        }

        // The coins and gold of the award_config.csv row of that type and data, given to the player.
        void GiveAward(int type, int data0, int data1)
        {
            foreach (string[] row in Tables.Rows("award_config.csv"))
            {
                if (Tables.Int(row, 1) != type || Tables.Int(row, 2) != data0 || Tables.Int(row, 3) != data1)
                {
                    continue;
                }
                for (int award = 4; award + 1 < row.Length; award += 3)
                {
                    if (Tables.Int(row, award) == AWARD_MONEY)
                    {
                        ChangeMoney(Tables.Int(row, award + 1));
                    }
                    else if (Tables.Int(row, award) == AWARD_EMONEY)
                    {
                        ChangeEmoney(Tables.Int(row, award + 1));
                    }
                }
            }
        }
    }
}

namespace GameServer
{
    // One task of the player's (stTaskInfo): its template (task_template.csv), progress and state.
    // Data1 > 0: done (the grow-up road's: Data1 reached, Data2 the progress shown); Complete: its
    // reward taken; a city task's Data4 > 0: accepted, Time its end; a road task's Data3: bit 0 its
    // base reward taken, bit 1 its time-limited one (Data4 1: reached in time).
    public class TaskRecord
    {
        public long Id;
        public int Template;
        public int Data1, Data2, Data3, Data4;
        public byte Complete;
        public int Time;
    }

    public partial class Player
    {
        // The task board's action tasks (one done, its reward waiting; one to collect, answer, talk), the
        // city tasks on offer, the grow-up road's three stages (two reached), the stage hunt's event tasks
        // (activity 71: 3 of 3 normal stages cleared, 4 of 10), the achievements.
        public List<TaskRecord> Tasks = new List<TaskRecord>
        {
            new TaskRecord { Id = 101, Template = 4001, Data1 = 1 },
            new TaskRecord { Id = 102, Template = 4002 },
            new TaskRecord { Id = 103, Template = 4003 },
            new TaskRecord { Id = 104, Template = 4004 },
            new TaskRecord { Id = 201, Template = 7001 },
            new TaskRecord { Id = 202, Template = 7002 },
            new TaskRecord { Id = 301, Template = 9001, Data1 = 1, Data2 = 5, Data4 = 1 },
            new TaskRecord { Id = 302, Template = 9002, Data1 = 1, Data2 = 3 },
            new TaskRecord { Id = 303, Template = 9003, Data2 = 4 },
            new TaskRecord { Id = 900001, Template = 71001, Data1 = 3 },
            new TaskRecord { Id = 900002, Template = 71002, Data1 = 4 },
            // The skin collection's exchanges (activity type 131): Data1 trades made.
            new TaskRecord { Id = 900101, Template = 13101 },
            new TaskRecord { Id = 900102, Template = 13102 },
            // The achievements (task type 8): one reached, its reward waiting; one under way.
            new TaskRecord { Id = 401, Template = 8001, Data1 = 5 },
            new TaskRecord { Id = 402, Template = 8002, Data1 = 3 },
            // The day's map events (task type 5): the trade run and the tavern game (the rumours' rows).
            new TaskRecord { Id = 501, Template = 6001 },
            new TaskRecord { Id = 502, Template = 6002 },
            // The daily tasks (task type 3): one done, its reward waiting; one under way.
            new TaskRecord { Id = 601, Template = 3001, Data1 = 1 },
            new TaskRecord { Id = 602, Template = 3002 },
        };
        public long NextTaskId = 1000;
        // Action tasks handed in today (one before the game starts), the task box's levels taken (bit
        // level - 1), refreshes today.
        public int ActionTasksDone = 1;
        public long TaskBoxTaken;
        public int TaskRefreshes;
        // City tasks taken today (the client's fun user times 0, against config.csv 89's data3); when
        // their free refresh is due again (unix time).
        public int CityTaskAccepts;
        public int CityTaskRefreshCDEnd;
        // Missed rewards to recover: function (fun_open.csv) -> times left.
        public Dictionary<int, int> BackAwardTimes = new Dictionary<int, int> { { 1001, 2 }, { 3002, 1 } };
    }

    public partial class GameSession
    {
        public const short MSG_TASK_OPT = 1418;
        public const short MSG_TASK_LIST = 1420;

        // CMsgTaskOpt acts (TaskOptType); the reply carries the same act.
        const byte TASK_LIST = 0;
        const byte TASK_COMPLETE = 1;
        const byte TASK_UPDATE = 2;
        const byte TASK_INTEGRAL = 3;
        const byte TASK_PROACTIVE = 5;
        const byte TASK_REFRESH = 6;
        const byte TASK_BOX = 7;
        const byte TASK_DROP = 8;
        const byte TASK_EXECUTE = 9;
        const byte CITY_TASK_ACCEPT = 16;
        const byte TASK_NOT_FOUND = 17;
        const byte CITY_TASK_SWEEP = 18;
        const byte CITY_TASK_DROP = 19;
        const byte CITY_TASK_REFRESH = 21;
        const byte ROAD_BASE_AWARD = 24;

        // task_template.csv task types; award_config.csv types: a task's reward (Data0 its template),
        // the task box (Data0 level, Data1 tasks needed), the road's base reward, a recovered reward.
        const int TASK_TYPE_ACTION = 4;
        const int TASK_TYPE_CITY = 7;
        const int TASK_TYPE_ROAD = 9;
        const int TASK_TYPE_EVENT = 11;
        const int TASK_TYPE_ACHIEVE = 8;
        const short ATTRIB_ACHIEVEMENTS = 0x11;
        // task_template.csv columns: require type, data1, data2 (a task is done when its progress meets
        // data1, or data2 for require type 45001).
        const int TASK_COL_REQUIRE = 2, TASK_COL_DATA1 = 11, TASK_COL_DATA2 = 12;
        const int TASK_REQUIRE_DATA2 = 45001, TASK_REQUIRE_FIGHT = 400;
        // An event task of require type 131 is the skin collection's exchange: the hero items of its
        // data1/data2, data3/data4, data5/data6 pairs (type, count) for its reward, at most data7 times.
        const int TASK_REQUIRE_COLLECT = 131, TASK_COL_DATA7 = 27;
        const int AWARD_COLLECT = 13100;
        const int AWARD_TASK = 5;
        // The event tasks' rewards (the stage hunt's award type).
        const int AWARD_EVENT_TASK = 7100;
        const int AWARD_TASK_BOX = 15;
        const int AWARD_ROAD_BASE = 61;
        const int AWARD_ROAD_LIMIT = 57;
        const int AWARD_GET_BACK = 87;
        // config.csv: the action tasks' refresh (data1 gold, data2 most a day, data3 free ones); the
        // prize channel of the road's rewards (COMMON_PRIZE_CHANNEL_RTASK_LEVEL).
        const int CONFIG_ACTION_REFRESH = 29;
        const int PRIZE_CHANNEL_ROAD = 97;
        // config.csv: a city task's sweep (data1 the VIP level the client asks, data2 its gold).
        const int CONFIG_CITY_TASK_SWEEP = 251;
        const int FUN_USER_CITY_TASK = 0;
        // The action tasks handed in today (FUN_USER_TYPE_TASK_PROACTIVE), as the task box counts them.
        const int FUN_USER_ACTION_TASKS_DONE = 6;
        // The city tasks' function (fun_open.csv) and its refresh's cooldown (config.csv, CD type).
        const int FUN_CITY_TASK = 1002;
        public const int CD_CITY_TASK_REFRESH = 904;

        static int TaskType(TaskRecord t)
        {
            string[] row = Tables.Row("task_template.csv", t.Template);
            return row == null ? 0 : Tables.Int(row, 1);
        }

        // The achievements handed in (the login's nAchievementCompleteTimes, 1014 type 0x11).
        static int AchievementsDone(Player p)
        {
            return p.Tasks.FindAll(x => TaskType(x) == TASK_TYPE_ACHIEVE && x.Complete != 0).Count;
        }

        TaskRecord FindTask(long id)
        {
            return m_server.Player.Tasks.Find(t => t.Id == id);
        }

        // stTaskOpt: byte act, long data, int data1..data4, int time.
        void SendTaskOpt(byte act, long data, TaskRecord t = null)
        {
            MsgWriter w = new MsgWriter().Byte(act).Int64(data);
            if (t == null)
            {
                w.Int(0).Int(0).Int(0).Int(0).Int(0);
            }
            else
            {
                w.Int(t.Data1).Int(t.Data2).Int(t.Data3).Int(t.Data4).Int(t.Time);
            }
            Send(MSG_TASK_OPT, w);
        }

        // stTaskList: int task type (0: all), byte end flag, byte count, count x stTaskInfo (long id,
        // int template, int data1..data4, byte reward taken, int time, 16-byte publisher name).
        void SendTaskList(int type)
        {
            List<TaskRecord> tasks = m_server.Player.Tasks.FindAll(t => type == 0 || TaskType(t) == type);
            MsgWriter w = new MsgWriter().Int(type).Byte(1).Byte(tasks.Count);
            foreach (TaskRecord t in tasks)
            {
                w.Int64(t.Id).Int(t.Template).Int(t.Data1).Int(t.Data2).Int(t.Data3).Int(t.Data4).Byte(t.Complete).Int(t.Time).Fixed("", 16);
            }
            Send(MSG_TASK_LIST, w);
            if (type == 0 || type == TASK_TYPE_CITY)
            {
                SendFunUserTimes(FUN_USER_CITY_TASK, m_server.Player.CityTaskAccepts);
            }
        }

        // CMsgTaskOpt: byte act, long data, int extra, int data2, int data3, int 0.
        // 0: the list of a task type (0: all, and then the grow-up road's, which the client keeps apart).
        [Handles(MSG_TASK_OPT, TASK_LIST)]
        void OnTaskList(MsgReader r)
        {
            r.Byte();
            int type = (int)r.Int64();
            SendTaskList(type);
            if (type == 0)
            {
                SendTaskList(TASK_TYPE_ROAD);
            }
        }

        // 1: hand in a done task (its progress meets its template) for its reward (award_config type 5, an
        // event task's 7100; a city task handed in leaves the offer, a guild task counts for the day, an
        // achievement counts among those handed in); the list of its type follows.
        [Handles(MSG_TASK_OPT, TASK_COMPLETE)]
        void OnTaskComplete(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            TaskRecord t = FindTask(id);
            if (t == null)
            {
                SendTaskOpt(TASK_NOT_FOUND, id);
                return;
            }
            string[] row = Tables.Row("task_template.csv", t.Template);
            if (row != null && TaskType(t) == TASK_TYPE_EVENT && Tables.Int(row, TASK_COL_REQUIRE) == TASK_REQUIRE_COLLECT)
            {
                CollectExchange(t, row);
                return;
            }
            bool done = row != null && (Tables.Int(row, TASK_COL_REQUIRE) == TASK_REQUIRE_DATA2 ? t.Data2 >= Tables.Int(row, TASK_COL_DATA2) : t.Data1 >= Tables.Int(row, TASK_COL_DATA1));
            if (!done || t.Complete != 0)
            {
                m_server.Log("tcp: task " + id + " not done or its reward taken: refused");
                return;
            }
            t.Complete = 1;
            if (TaskType(t) == TASK_TYPE_ACTION)
            {
                m_server.Player.ActionTasksDone++;
            }
            GiveAward(TaskType(t) == TASK_TYPE_EVENT ? AWARD_EVENT_TASK : AWARD_TASK, t.Template, 0);
            m_server.Player.DayTaskScore += AwardAmount(AWARD_TASK, t.Template, AWARD_DAY_TASK_SCORE);
            if (TaskType(t) == TASK_TYPE_CITY)
            {
                m_server.Player.Tasks.Remove(t);
            }
            SendTaskOpt(TASK_COMPLETE, id, t);
            if (TaskType(t) == TASK_TYPE_GUILD)
            {
                GuildTaskDone();
            }
            if (TaskType(t) == TASK_TYPE_ACHIEVE)
            {
                // The achievements handed in, which the achievements' tab counts (1014 type 0x11 sets it).
                SendAttrib(ATTRIB_ACHIEVEMENTS, AchievementsDone(m_server.Player));
            }
            SendTaskList(TaskType(t));
        }

        // The skin collection's exchange: the items taken, one trade more, the reward; the trade's
        // progress (act 2) comes before its hand-in, on which the page shows the trades left; the
        // event tasks' list follows.
        void CollectExchange(TaskRecord t, string[] row)
        {
            Player p = m_server.Player;
            bool enough = t.Data1 < Tables.Int(row, TASK_COL_DATA7);
            for (int c = TASK_COL_DATA1; c < TASK_COL_DATA1 + 6; c += 2)
            {
                enough &= Tables.Int(row, c) == 0 || p.HeroItemAmount(Tables.Int(row, c)) >= Tables.Int(row, c + 1);
            }
            if (!enough)
            {
                m_server.Log("tcp: exchange " + t.Id + " short of items or trades: refused");
                return;
            }
            for (int c = TASK_COL_DATA1; c < TASK_COL_DATA1 + 6; c += 2)
            {
                if (Tables.Int(row, c) != 0)
                {
                    TakeHeroItem(Tables.Int(row, c), Tables.Int(row, c + 1));
                }
            }
            t.Data1++;
            GiveAward(AWARD_COLLECT, t.Template, 0);
            SendTaskOpt(TASK_UPDATE, t.Id, t);
            SendTaskOpt(TASK_COMPLETE, t.Id, t);
            SendTaskList(TASK_TYPE_EVENT);
        }

        // 3: the daily tasks' score and its boxes taken (data: bit level - 1; data1: the score).
        [Handles(MSG_TASK_OPT, TASK_INTEGRAL)]
        void OnTaskIntegral(MsgReader r)
        {
            Player p = m_server.Player;
            Send(MSG_TASK_OPT, new MsgWriter().Byte(TASK_INTEGRAL).Int64(p.DayTaskBoxes).Int(p.DayTaskScore).Int(0).Int(0).Int(0).Int(0));
        }

        // 5: the task box's levels taken, action tasks handed in, refreshes made (data, data1, data2);
        // the box counts the tasks handed in by their use counter, told first.
        [Handles(MSG_TASK_OPT, TASK_PROACTIVE)]
        void OnTaskProactive(MsgReader r)
        {
            Player p = m_server.Player;
            SendFunUserTimes(FUN_USER_ACTION_TASKS_DONE, p.ActionTasksDone);
            Send(MSG_TASK_OPT, new MsgWriter().Byte(TASK_PROACTIVE).Int64(p.TaskBoxTaken).Int(p.ActionTasksDone).Int(p.TaskRefreshes).Int(0).Int(0).Int(0));
        }

        // 6: new action tasks for the ones not done (free for config.csv 29's data3 a day, then its
        // gold, at most data2 a day); the action list follows.
        [Handles(MSG_TASK_OPT, TASK_REFRESH)]
        void OnTaskRefresh(MsgReader r)
        {
            Player p = m_server.Player;
            string[] cfg = Tables.Row("config.csv", CONFIG_ACTION_REFRESH);
            if (cfg == null || p.TaskRefreshes >= Tables.Int(cfg, 2)
                || (p.TaskRefreshes >= Tables.Int(cfg, 3) && !ChangeEmoney(-Tables.Int(cfg, 1))))
            {
                m_server.Log("tcp: action task refresh refused");
                return;
            }
            p.TaskRefreshes++;
            foreach (TaskRecord t in p.Tasks)
            {
                if (TaskType(t) == TASK_TYPE_ACTION && t.Data1 <= 0)
                {
                    t.Id = p.NextTaskId++;
                }
            }
            SendTaskOpt(TASK_REFRESH, 0);
            SendTaskList(TASK_TYPE_ACTION);
        }

        // 7: the task box of a level (award_config type 15) once enough action tasks are handed in.
        [Handles(MSG_TASK_OPT, TASK_BOX)]
        void OnTaskBox(MsgReader r)
        {
            r.Byte();
            r.Int64();
            int level = r.Int();
            Player p = m_server.Player;
            string[] box = Tables.Rows("award_config.csv").Find(row => Tables.Int(row, 1) == AWARD_TASK_BOX && Tables.Int(row, 2) == level);
            long bit = 1L << (level - 1);
            if (box == null || p.ActionTasksDone < Tables.Int(box, 3) || (p.TaskBoxTaken & bit) != 0)
            {
                m_server.Log("tcp: task box " + level + " refused");
                return;
            }
            p.TaskBoxTaken |= bit;
            GiveAward(AWARD_TASK_BOX, level, Tables.Int(box, 3));
            SendTaskOpt(TASK_BOX, p.TaskBoxTaken);
        }

        // 8: drop an action task.
        [Handles(MSG_TASK_OPT, TASK_DROP)]
        void OnTaskDrop(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            TaskRecord t = FindTask(id);
            if (t == null || TaskType(t) != TASK_TYPE_ACTION)
            {
                SendTaskOpt(TASK_NOT_FOUND, id);
                return;
            }
            m_server.Player.Tasks.Remove(t);
            SendTaskOpt(TASK_DROP, id);
        }

        // 9: an action task carried out (talked, collected, answered): done; its progress follows (act 2),
        // which the board shows.
        [Handles(MSG_TASK_OPT, TASK_EXECUTE)]
        void OnTaskExecute(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            TaskRecord t = FindTask(id);
            if (t == null)
            {
                SendTaskOpt(TASK_NOT_FOUND, id);
                return;
            }
            t.Data1 = 1;
            SendTaskOpt(TASK_EXECUTE, id, t);
            SendTaskOpt(TASK_UPDATE, id, t);
        }

        // A won fight of a stage that an action or guild task asks for (require type 400, data2 the
        // stage) does the task; its progress follows (act 2), which the board shows.
        void ActionTaskFightWon(int stage)
        {
            foreach (TaskRecord t in m_server.Player.Tasks)
            {
                string[] row = Tables.Row("task_template.csv", t.Template);
                if ((TaskType(t) == TASK_TYPE_ACTION || TaskType(t) == TASK_TYPE_GUILD) && t.Data1 <= 0 && Tables.Int(row, TASK_COL_REQUIRE) == TASK_REQUIRE_FIGHT
                    && Tables.Int(row, TASK_COL_DATA2) == stage)
                {
                    t.Data1 = 1;
                    SendTaskOpt(TASK_UPDATE, t.Id, t);
                }
            }
        }

        // 16: accept a city task (one at a time; its troops out, Data4, until Time); 19: drop it.
        [Handles(MSG_TASK_OPT, CITY_TASK_ACCEPT)]
        [Handles(MSG_TASK_OPT, CITY_TASK_DROP)]
        void OnCityTask(MsgReader r)
        {
            byte act = r.Byte();
            long id = r.Int64();
            TaskRecord t = FindTask(id);
            if (t == null || TaskType(t) != TASK_TYPE_CITY)
            {
                SendTaskOpt(TASK_NOT_FOUND, id);
                return;
            }
            if (act == CITY_TASK_ACCEPT)
            {
                if (t.Data1 > 0 || m_server.Player.Tasks.Exists(o => TaskType(o) == TASK_TYPE_CITY && o.Data4 > 0))
                {
                    m_server.Log("tcp: city task " + id + " refused: one is under way");
                    return;
                }
                string[] cfg = Tables.Row("config.csv", 89);
                t.Data4 = 1;
                t.Time = Player.UnixNow() + (cfg == null ? 3600 : Tables.Int(cfg, 2));
                SendFunUserTimes(FUN_USER_CITY_TASK, ++m_server.Player.CityTaskAccepts);
            }
            else
            {
                t.Data4 = 0;
                t.Time = 0;
            }
            SendTaskOpt(act, id, t);
        }

        // 18: the accepted city task swept for config.csv 251's gold: done, its troops back; its progress
        // follows (act 2), which the board shows (the client reads nothing of act 18).
        [Handles(MSG_TASK_OPT, CITY_TASK_SWEEP)]
        void OnCityTaskSweep(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            TaskRecord t = FindTask(id);
            string[] cfg = Tables.Row("config.csv", CONFIG_CITY_TASK_SWEEP);
            if (t == null || TaskType(t) != TASK_TYPE_CITY || t.Data4 <= 0 || t.Data1 > 0
                || !ChangeEmoney(-(cfg == null ? 0 : Tables.Int(cfg, 2))))
            {
                m_server.Log("tcp: city task " + id + " sweep refused");
                return;
            }
            t.Data1 = 1;
            t.Data4 = 0;
            SendTaskOpt(CITY_TASK_SWEEP, id, t);
            SendTaskOpt(TASK_UPDATE, id, t);
        }

        // 21: new city tasks on offer for the ones not taken, once the refresh's cooldown (config.csv
        // 904: data1 seconds) is over; it starts again, and its seconds (1019 op 1) and the city list
        // follow.
        [Handles(MSG_TASK_OPT, CITY_TASK_REFRESH)]
        void OnCityTaskRefresh(MsgReader r)
        {
            Player p = m_server.Player;
            if (p.CityTaskRefreshCDEnd > Player.UnixNow())
            {
                m_server.Log("tcp: city task refresh refused: its cooldown runs");
                return;
            }
            foreach (TaskRecord t in p.Tasks)
            {
                if (TaskType(t) == TASK_TYPE_CITY && t.Data4 <= 0 && t.Data1 <= 0)
                {
                    t.Id = p.NextTaskId++;
                }
            }
            string[] cd = Tables.Row("config.csv", CD_CITY_TASK_REFRESH);
            p.CityTaskRefreshCDEnd = Player.UnixNow() + (cd == null ? 0 : Tables.Int(cd, 1));
            Send(MSG_USER_CD_TIME_OPT, new MsgWriter().Byte(1).Byte(1).Int(CD_CITY_TASK_REFRESH).Int(Math.Max(p.CityTaskRefreshCDEnd - Player.UnixNow(), 0)).Byte(0));
            SendTaskOpt(CITY_TASK_REFRESH, 0);
            SendTaskList(TASK_TYPE_CITY);
        }

        // 1019 op 0 (a function's cooldown cleared: byte n, n x {int function, int 0, byte 0}): the city
        // tasks' (function 1002) refresh cooldown, free when it is over, else for config.csv 904's
        // data3 in gold; answered as a clearing (op 2, the cooldown's type). The refresh (21) follows.
        [Handles(MSG_USER_CD_TIME_OPT, 0)]
        void OnClearFunctionCD(MsgReader r)
        {
            r.Byte();
            int n = r.Byte();
            Player p = m_server.Player;
            for (int i = 0; i < n; i++)
            {
                int function = r.Int();
                r.Int();
                r.Byte();
                string[] cd = Tables.Row("config.csv", CD_CITY_TASK_REFRESH);
                if (function != FUN_CITY_TASK || (p.CityTaskRefreshCDEnd > Player.UnixNow() && !ChangeEmoney(-(cd == null ? 0 : Tables.Int(cd, 3)))))
                {
                    m_server.Log("tcp: clearing the cooldown of function " + function + " refused");
                    continue;
                }
                p.CityTaskRefreshCDEnd = 0;
                Send(MSG_USER_CD_TIME_OPT, new MsgWriter().Byte(2).Byte(1).Int(CD_CITY_TASK_REFRESH).Int(0).Byte(0));
            }
        }

        // 24: a reached grow-up road stage's base reward (award_config type 61), once, and with it the
        // time-limited one (type 57) of a stage reached in time (Data4 1); their prize lists (1027, the
        // road's channel) and the reply, on which the client asks for the road again.
        [Handles(MSG_TASK_OPT, ROAD_BASE_AWARD)]
        void OnRoadBaseAward(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            TaskRecord t = FindTask(id);
            string[] row = t == null ? null : Tables.Row("task_template.csv", t.Template);
            if (t == null || TaskType(t) != TASK_TYPE_ROAD || t.Data1 < Tables.Int(row, 11) || (t.Data3 & 1) != 0)
            {
                m_server.Log("tcp: grow-up road reward of task " + id + " refused");
                return;
            }
            t.Data3 |= 1;
            GiveAward(AWARD_ROAD_BASE, t.Template, 0);
            SendPrizeList(PRIZE_CHANNEL_ROAD, AWARD_ROAD_BASE, t.Template);
            if (t.Data4 == 1 && (t.Data3 & 2) == 0)
            {
                t.Data3 |= 2;
                GiveAward(AWARD_ROAD_LIMIT, t.Template, 0);
                SendPrizeList(PRIZE_CHANNEL_ROAD, AWARD_ROAD_LIMIT, t.Template);
            }
            SendTaskOpt(ROAD_BASE_AWARD, id, t);
        }

        // stAwardCommonPrize (1027): byte 0, int channel, byte count, count x {int prize type, int
        // amount, int 0, int 0, int 0}: the award_config row's prizes.
        void SendPrizeList(int channel, int type, int data0)
        {
            string[] row = Tables.Rows("award_config.csv").Find(a => Tables.Int(a, 1) == type && Tables.Int(a, 2) == data0);
            List<int[]> prizes = new List<int[]>();
            for (int award = 4; row != null && award + 1 < row.Length; award += 3)
            {
                if (Tables.Int(row, award) != 0)
                {
                    prizes.Add(new[] { Tables.Int(row, award), Tables.Int(row, award + 1) });
                }
            }
            MsgWriter w = new MsgWriter().Byte(0).Int(channel).Byte(prizes.Count);
            foreach (int[] prize in prizes)
            {
                w.Int(prize[0]).Int(prize[1]).Int(0).Int(0).Int(0);
            }
            Send(MSG_AWARD_COMMON_PRIZE, w);
        }
            public const short MSG_QUERY_USER_GET_BACK_AWARD = 1479;
        public const short MSG_USER_GET_BACK_AWARD_OPT = 1480;

        // CMsgQueryUserGetBackAward: empty. stUserGetBackAward: int count, count x {int function,
        // int times left}.
        [Handles(MSG_QUERY_USER_GET_BACK_AWARD)]
        void OnQueryGetBackAward(MsgReader r)
        {
            Dictionary<int, int> times = m_server.Player.BackAwardTimes;
            MsgWriter w = new MsgWriter().Int(times.Count);
            foreach (KeyValuePair<int, int> fun in times)
            {
                w.Int(fun.Key).Int(fun.Value);
            }
            Send(MSG_QUERY_USER_GET_BACK_AWARD, w);
        }

        // CMsgGetBackAwardOpt: byte mode (1 perfect, 2 normal), int function. back_award.csv's row of
        // that function and mode for the player's level (ID, name, function, mode, cost type 2 gold
        // else coins, cost, level) gives its cost and its reward (award_config type 87). The reply
        // (stGetBackAwardOpt: the same two) carries no result: what has no times left or can't be paid
        // is not answered.
        [Handles(MSG_USER_GET_BACK_AWARD_OPT)]
        void OnGetBackAward(MsgReader r)
        {
            byte mode = r.Byte();
            int fun = r.Int();
            Player p = m_server.Player;
            string[] best = null;
            foreach (string[] row in Tables.Rows("back_award.csv"))
            {
                if (Tables.Int(row, 2) == fun && Tables.Int(row, 3) == mode && Tables.Int(row, 6) <= p.Level
                    && (best == null || Tables.Int(row, 6) > Tables.Int(best, 6)))
                {
                    best = row;
                }
            }
            int left;
            if (best == null || !p.BackAwardTimes.TryGetValue(fun, out left) || left <= 0
                || !(Tables.Int(best, 4) == 2 ? ChangeEmoney(-Tables.Int(best, 5)) : ChangeMoney(-Tables.Int(best, 5))))
            {
                m_server.Log("tcp: missed reward of function " + fun + " (mode " + mode + ") refused");
                return;
            }
            p.BackAwardTimes[fun] = left - 1;
            GiveAward(AWARD_GET_BACK, Tables.Int(best, 0), 0);
            Send(MSG_USER_GET_BACK_AWARD_OPT, new MsgWriter().Byte(mode).Int(fun));
        }
}
}

namespace GameServer
{
    public partial class Player
    {
        // The daily tasks' score (their rewards' award type 3) and its boxes taken (bit level - 1).
        public int DayTaskScore;
        public long DayTaskBoxes;
    }

    public partial class GameSession
    {
        const byte TASK_SCORE_BOX = 4;
        // award_config.csv: a daily task's score in its reward (award type 3); the score's boxes
        // (type 6: Data0 level, Data1 the score needed).
        const int AWARD_DAY_TASK_SCORE = 3;
        const int AWARD_SCORE_BOX = 6;

        // The amount of an award type in the award_config.csv row of that type and data0.
        static int AwardAmount(int type, int data0, int award)
        {
            string[] row = Tables.Rows("award_config.csv").Find(a => Tables.Int(a, 1) == type && Tables.Int(a, 2) == data0);
            int amount = 0;
            for (int c = 4; row != null && c + 1 < row.Length; c += 3)
            {
                amount += Tables.Int(row, c) == award ? Tables.Int(row, c + 1) : 0;
            }
            return amount;
        }

        // 4: the score's box of a level (CMsgTaskOpt: byte act, long 0, int level), once the score
        // reaches it; answered with the boxes taken (data), what can't be taken is not answered.
        [Handles(MSG_TASK_OPT, TASK_SCORE_BOX)]
        void OnTaskScoreBox(MsgReader r)
        {
            r.Byte();
            r.Int64();
            int level = r.Int();
            Player p = m_server.Player;
            string[] box = Tables.Rows("award_config.csv").Find(row => Tables.Int(row, 1) == AWARD_SCORE_BOX && Tables.Int(row, 2) == level);
            long bit = 1L << (level - 1);
            if (box == null || p.DayTaskScore < Tables.Int(box, 3) || (p.DayTaskBoxes & bit) != 0)
            {
                m_server.Log("tcp: daily tasks' box " + level + " refused");
                return;
            }
            p.DayTaskBoxes |= bit;
            GiveAward(AWARD_SCORE_BOX, level, Tables.Int(box, 3));
            SendTaskOpt(TASK_SCORE_BOX, p.DayTaskBoxes);
        }
    }
}
