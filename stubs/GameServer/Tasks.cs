// Stand-in for the game's servers (not the real server): the tasks and growth jobs — the month's
// sign-in (sign today, make up a missed day for gold, the running days' rewards), its rewards from
// award_config.csv; the day's three stamina gifts (config.csv 219-221: open and end times, stamina,
// the gold a late claim costs).
using System;

namespace GameServer
{
    public partial class Player
    {
        // Days of this month signed (bit day - 1), the day of the last sign (yyyymmdd), days signed in a
        // row and the running days' rewards taken (bit day - 1; bit 8: the first eight days' login is
        // over, so the running days' page shows).
        public int SignDays;
        public int SignedOn;
        public int RunningDays = 3;
        public int RunningDaysAward = 1 << 8;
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

        // award_config.csv types: a month's day (Data0 month, Data1 day), the running days (Data0 day).
        const int AWARD_SIGN_MONTH = 2;
        const int AWARD_SIGN_DAYS = 3;
        // config.csv: the gold a make-up costs (data1).
        const int CONFIG_SIGN_FILL_COST = 14;

        public const short MSG_STRENGTH_OPT = 1402;

        // CMsgStrengthOpt acts of the stamina gifts: the slots' state, the open slot's gift, a late gift.
        const byte GIFT_QUERY = 3;
        const byte GIFT_TAKE = 4;
        const byte GIFT_LATE = 5;
        const int CONFIG_STAMINA_GIFT = 219;
        const short ATTRIB_STRENGTH = 3;

        // config.csv's row of that type.
        static string[] ConfigRow(int type)
        {
            foreach (string[] row in Tables.Rows("config.csv"))
            {
                if (Tables.Int(row, 0) == type)
                {
                    return row;
                }
            }
            return null;
        }

        // Seconds into the day as the client counts them (from 00:00, before 05:00 as the day before).
        static int DaySeconds()
        {
            DateTime now = DateTime.Now;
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
            while (opened < 3 && ConfigRow(CONFIG_STAMINA_GIFT + opened) != null && DaySeconds() >= Tables.Int(ConfigRow(CONFIG_STAMINA_GIFT + opened), 1))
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
                    string[] window = ConfigRow(CONFIG_STAMINA_GIFT + i);
                    if (window != null && now >= Tables.Int(window, 1) && now <= Tables.Int(window, 2))
                    {
                        slot = i;
                    }
                }
            }
            string[] gift = slot < 0 || slot > 2 ? null : ConfigRow(CONFIG_STAMINA_GIFT + slot);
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
            return DateTime.Now.AddHours(-5);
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
                p.RunningDaysAward |= bit;
                GiveAward(AWARD_SIGN_DAYS, day, 0);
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
            string[] row = ConfigRow(CONFIG_SIGN_FILL_COST);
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
